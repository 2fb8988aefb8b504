/*
 * Holds lookup lists and configuration fetched from the service in one lazily created instance.
 * The first read of Instance runs the private constructor, which starts every fetch in parallel
 * and blocks until all finish, so that first read carries the whole load cost and later reads
 * reuse the same arrays. The locality catalog works differently: its root level is loaded up
 * front, while child levels are fetched on demand and kept per parent id.
 */
using System.Collections.Generic;
using System.Linq;

using ModelLayer;
using static ProxyService.ValueTaskUtil;
using static ProxyService.DataSetPager;

namespace BaseLib.DbUtils
{
    public class CachedStorage
    {
        private static CachedStorage _instance;
        public static CachedStorage Instance
        {
            get
            {
                // _instance is assigned only here, so once created the cached lists are reused for
                // the rest of the run.
                if (_instance == null)
                {
                    _instance = new CachedStorage();
                }
                return _instance;
            }
        }

        public global::ModelLayer.EndEntityType[] EndEntityType { get; private set; }

        public JuridicalPersonType[] JuridicalPersonTypes { get; private set; }

        public BloodGroup[] BloodGroups { get; private set; }

        public Country[] Countries { get; private set; }

        public LocalityType[] LocalityType { get; private set; }

        public StreetType[] StreetType { get; private set; }

        public PkiEndEntityState[] PkiEndEntityState { get; private set; }

        public KeysDeviceState[] KeysDeviceState { get; private set; }

        public KeysDeviceType[] KeyDeviceType { get; private set; }

        public KeysDeviceModel[] KeysDeviceModel { get; private set; }

        public FlatType[] FlatType { get; private set; }

        public Credential[] Credentials { get; private set; }

        public OfficialRole[] OfficialRoles { get; private set; }

        public StaffActionType[] StaffActionType { get; private set; }

        public CertActionType[] CertActionTypeList { get; private set; }

        public OrgSubType[] OrgSubTypeList { get; private set; }

        public StaffJobStatus[] StaffJobStatusList { get; private set; }

        /// <summary>
        /// Root level of the locality catalog (parent null), filled by the constructor and returned
        /// for any call without a parent.
        /// </summary>
        private LocalityCatalogView[] _localityCatalogRootCache;

        /// <summary>
        /// Child levels keyed by parent id; only non-null keys are stored, since a null parent is
        /// answered from the root cache.
        /// </summary>
        private Dictionary<int?, LocalityCatalogView[]> _localityCatalogCache = new Dictionary<int?, LocalityCatalogView[]>();

        /// <summary>
        /// A null parent returns the root array; otherwise a hit returns the stored array, and a
        /// miss fetches synchronously and stores the result. For example, the first call with 5
        /// queries the service and a second call with 5 returns the same array.
        /// </summary>
        public LocalityCatalogView[] GetLocalityCatalog(int? parent)
        {
            if (parent.HasValue)
            {
                if (_localityCatalogCache.ContainsKey(parent))
                {
                    return _localityCatalogCache[parent];
                }
                else
                {
                    var result = ProxyService.ValueTaskUtil.GetResultSync(Service.GetLocalityCatalogByParent(parent));
                    // If the fetch above throws, this line is not reached, so a later call for the
                    // same parent tries again.
                    _localityCatalogCache.Add(parent, result);
                    return result;
                }
            }
            return _localityCatalogRootCache;
        }

        public IDictionary<string, string> PkiConfig { get; private set; }

        /// <summary>
        /// Unlike the other members, this setter is internal, so other code in the assembly can
        /// replace the loaded options.
        /// </summary>
        public ConfigOptions ConfigurationOptions { get; internal set; }

        private CachedStorage()
        {
            // Each lambda writes its own member, so the parallel fetches share no state;
            // ConfigureAwait(false) lets their continuations run without the captured context,
            // which the synchronous wait here would otherwise hold.
            ProxyService.ValueTaskUtil.GetResultSync(
                RunInParallel(
                    async () => { BloodGroups = await Service.GetBloodGroups().ConfigureAwait(false); },
                    async () => { Countries = await Service.GetCountries().ConfigureAwait(false); },
                    async () => { LocalityType = await Service.GetLocalityTypes().ConfigureAwait(false); },
                    async () => { StreetType = await Service.GetStreetTypes().ConfigureAwait(false); },
                    async () => { FlatType = await Service.GetFlatTypes().ConfigureAwait(false); },
                    async () => { JuridicalPersonTypes = await Service.GetJuridicalPersonTypeList().ConfigureAwait(false); },
                    async () =>
                    {
                        var endEntityTypes = await Service.GetEndEntityTypes().ConfigureAwait(false);
                        // Only end entity types whose id is OfficialPerson are kept; items with a null
                        // id are dropped as well.
                        EndEntityType = endEntityTypes.Where(item => item.EndEntityTypeId.HasValue && item.EndEntityTypeId.Value == (byte)PkiEndEntityTypeId.OfficialPerson).ToArray();
                    },
                    async () => { PkiEndEntityState = await Service.GetPkiEndEntityStateList().ConfigureAwait(false); },
                    async () => { KeysDeviceState = await Service.GetKeysDeviceStateList().ConfigureAwait(false); },
                    async () => { KeysDeviceModel = await Service.GetKeysDeviceModelList().ConfigureAwait(false); },
                    async () => { KeyDeviceType = await Service.GetKeysDeviceTypeList().ConfigureAwait(false); },
                    async () => { Credentials = await Service.GetCredentials().ConfigureAwait(false); },
                    async () => { OfficialRoles = await Service.GetOfficialRoleList().ConfigureAwait(false); },
                    async () => { StaffActionType = await Service.GetStaffActionTypeList().ConfigureAwait(false); },
                    async () => { CertActionTypeList = await Service.GetCertActionTypes().ConfigureAwait(false); },
                    async () => { _localityCatalogRootCache = await Service.GetLocalityCatalogByParent(new FlexiCRMService.Ref<int?>(null)).ConfigureAwait(false); },
                    async () => { OrgSubTypeList = await Service.GetOrgSubTypeList().ConfigureAwait(false); },
                    async () => { StaffJobStatusList = await Service.GetStaffJobStatusList().ConfigureAwait(false); },
                    async () => { PkiConfig = await Service.GetPKIConfiguration().ConfigureAwait(false); },
                    async () => { ConfigurationOptions = await Service.GetConfigOptions().ConfigureAwait(false); }));
        }
    }
}
