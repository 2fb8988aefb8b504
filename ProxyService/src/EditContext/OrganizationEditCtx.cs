/*
 * Edit context for an Organization. In New mode it also builds and signs a first OrgUnit for the
 * organization. ConfigureEntity gets a second record id and sign slot for that unit from the
 * service, copies the organization's address into it, and keeps the unit's EntitySign in a field.
 * UpdateDataBaseInternal then sends both signs to InsertOrganization. Outside New mode it only
 * calls UpdateOrganization.
 */
using ModelLayer;
using ModelSignProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ProxyService.EditContext
{
    public class OrganizationEditCtx : EditContextBase<Organization>
    {
        public OrganizationEditCtx(Organization model, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry = null, IReadOnlyList<HistoryEntry> historyEntries=null) : base(model, editMode, signProvider, historyEntry, historyEntries)
        {

        }

        public override long RecordId
        {
            get => Entity.OrganizationId.Value;
            set => Entity.OrganizationId = value;
        }

        /// <summary>
        /// Set only by ConfigureEntity in New mode. The insert reads it, so ConfigureEntity must
        /// run before the insert.
        /// </summary>
        private EntitySign altEntitySign;

        protected override async ValueTask ConfigureEntity(SystemParams lockContext)
        {
            if (EditMode==ContextMode.New)
            {
                SystemParams altLockContext = new SystemParams() { RecordId = null };
                // Passing a null RecordId asks the service to issue a new OrgUnit id together with
                // its sign id and lock time, which the code below reads with .Value.
                altLockContext = await DataSetPager.Service.ObtainRecordIdsForSign(new FlexiCRMService.IFlexiCRMService.ObtainRecordIdsForSignRequest((EnityType)EntityTypeConst.OrgUnit, null, altLockContext)).ConfigureAwait(false);
                OrgUnit orgUnit = new OrgUnit();
                // Copies every readable and writable ModelPostAddress property from the
                // organization to the unit. The same PropertyInfo is applied to both objects, so
                // both must be ModelPostAddress instances.
                foreach (var prop in typeof(ModelPostAddress).GetProperties())
                {
                    if (prop.CanRead && prop.CanWrite)
                    {
                        prop.SetValue(orgUnit, prop.GetValue(Entity));
                    }
                }
                orgUnit.OrgUnitId = altLockContext.RecordId;
                orgUnit.OrganizationId = Entity.OrganizationId.GetValueOrDefault();
                orgUnit.ShortName = "ЦА";
                orgUnit.FullName = "Центральний апарат";
                orgUnit.OrgNum = (byte)Entity.OrgNum;
                orgUnit.ProvinceNum = 0;
                orgUnit.DistrictNum = 0;
                orgUnit.IsSubDivision = false;
                // Picks the smallest sub-type id whose OrgNum matches the unit's. For ids {7, 3,
                // 5} it picks 3. If no sub-type matches, OrgSubTypeId stays unset.
                var subTypeIds= (await DataSetPager.Service.GetOrgSubTypeList().ConfigureAwait(false)).Where((x) => x.OrgNum == orgUnit.OrgNum).Select((x) => x.OrgSubTypeId).ToArray();
                if (subTypeIds.Any())
                {
                    orgUnit.OrgSubTypeId = subTypeIds.Min();
                }
                orgUnit.InsideParentNum = 0;

                // Without a lock time from the main lock context, Created and Updated stay unset.
                if (lockContext.LockTime.HasValue)
                {
                    orgUnit.Created = orgUnit.Updated = lockContext.LockTime.Value;
                }

                // The sign of the extra unit uses its own id, sign id and lock time from
                // altLockContext, but the same certificate link as the organization's sign.
                altEntitySign = new EntitySign
                {
                    EntityId = orgUnit.OrgUnitId.Value,
                    EntitySignId = altLockContext.EntitySignId.Value,
                    EntityTypeId = (byte)EntityTypeConst.OrgUnit,
                    LockTime = altLockContext.LockTime.Value,
                    SelectedStateId = null,
                    CertLinkId = _signProvider.CertLinkId
                };
                // The signature covers the built unit and the extra data made from this sign, and
                // the code blocks until it is ready.
                altEntitySign.Signature = _signProvider.SignModel(orgUnit, CreateExtraData(altEntitySign), orgUnit.OrgUnitId).GetAwaiter().GetResult();
            }            
        }

        protected override ValueTask<Organization> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            if (EditMode==ContextMode.New)
            {
                return DataSetPager.Service.InsertOrganization(new FlexiCRMService.IFlexiCRMService.InsertOrganizationRequest(entitySign, altEntitySign, Entity));
            }
            else
            {
                return DataSetPager.Service.UpdateOrganization(new FlexiCRMService.IFlexiCRMService.UpdateOrganizationRequest(entitySign, Entity));
            }            
        }
    }
}
