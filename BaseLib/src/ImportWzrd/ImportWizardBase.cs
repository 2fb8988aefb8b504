/*
 * Serves as the shared base for wizards that import a person's details and hiring decree from an
 * XML record file. The static helpers come first in the flow: DetectVersion reads the file's
 * version, CreateWizardForVersion builds the matching derived wizard, and GetRecordPreview pulls
 * out the last name and passport number. The instance helpers query DataSetPager.Service to find
 * an existing person, decree or organization by key, turn a locality code into a catalog path that
 * AutoFill spreads into address fields, and walk an org-unit tree by number. Derived wizards
 * implement the four abstract operations and set the UserSpecified properties.
 */
using BaseLib.DbUtils;
using BaseLib.FindFilters;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.CRMWebService;
using SettingsLib.SettingsModel.SettingsData;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace BaseLib.ImportWzrd
{
    /// <summary>
    /// Базовый класс для всех визардов импорта реквизитов физических лиц и распоряжений об приеме на работу.
    /// </summary>
    public abstract class ImportWizardBase
    {
        #region Resolved during import
        /// <summary>
        /// Организация, указанная при импорте данных.
        /// </summary>
        public Organization UserSpecifiedOrganization { get; protected set; }
        /// <summary>
        /// Only derived wizards set these. Together with the organization and the date they hold
        /// the choices made while an import runs.
        /// </summary>
        public string UserSpecifiedPositionTip { get; protected set; }
        public string UserSpecifiedOrgUnitTip { get; protected set; } 
        public OrgUnit UserSpecifiedOrgUnit { get; protected set; }
        /// <summary>
        /// Дата распоряжения, указанная пользователем
        /// </summary>
        public DateTime UserSpecifiedInureDate { get; protected set; }
        #endregion

        /// <summary>
        /// Looks up a locality by its code and returns the catalog path from GetPath, which
        /// AutoFill turns into address fields. It returns null when nothing is found or the found
        /// row has no positive Id. A null lookup result makes the null-conditional comparison
        /// false, so it takes the same branch.
        /// </summary>
        async protected ValueTask<LocalityCatalogView[]> ProcessLocalityCode(string localityCode)
        {
            LocalityCatalogView foundLocality = await DataSetPager.Service.GetLocalityCatalogByCode(new FlexiCRMService.AlphaNumCode(localityCode));

            if (foundLocality?.Id > 0)
                return await foundLocality.GetPath();
            else
                return null;
        }
        /// <summary>
        /// Ограничить дату снизу значением 01.01.1900.
        /// </summary>
        protected DateTime CheckDateTimeBounds(DateTime input)
        {
            // DateTime comparison uses ticks and ignores Kind, so the Utc kind does not shift the
            // bound. For example, 31.12.1899 comes back as 01.01.1900, while 02.01.1900 is
            // returned unchanged.
            DateTime minDate = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            if (input < minDate)
                return minDate;
            return input;
        }
        /// <summary>
        /// Заполнить реквизиты населенных пунктов проверенными значениями введенными в справочнике.
        /// </summary>
        protected void AutoFill(LocalityCatalogView[] items, out string locality, out byte localityType, out string province, out string district, out bool isDistrictOfCity)
    {
        // These are the defaults when the path holds no matching entry: empty names, the City
        // type, and a district that is not a city district. The items array must not be null,
        // because the foreach over it would throw.
        locality = string.Empty;
        localityType = (byte)FlexiCRMService.LocalityCatalogType.City;
        province = string.Empty;
        district = string.Empty;
        isDistrictOfCity = false;
        // Entries are applied in array order and each match overwrites the earlier value. The last
        // locality-like entry therefore decides locality and localityType, and the last district
        // entry decides isDistrictOfCity.
        foreach (LocalityCatalogView item in items)
        {
            switch ((UkrLocalityTypeConst)item.UkrLocalityTypeId)
            {
                case UkrLocalityTypeConst.Locality:
                case UkrLocalityTypeConst.CityOfRepublicCle:
                    localityType = (byte)FlexiCRMService.LocalityCatalogType.City;
                    locality = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.OblastCle:
                    province = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.Province:
                    province = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.DistrictOrSubDistrict:
                    isDistrictOfCity = false;
                    district = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.SettlementCle:
                    localityType = (byte)FlexiCRMService.LocalityCatalogType.City;
                    locality = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.DistrictOfCity:
                    isDistrictOfCity = true;
                    district = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.Village:
                    localityType = (byte)FlexiCRMService.LocalityCatalogType.Village;
                    locality = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.KushCle:
                    localityType = (byte)FlexiCRMService.LocalityCatalogType.Village;
                    locality = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.LocalityCle:
                    localityType = (byte)FlexiCRMService.LocalityCatalogType.Village;
                    locality = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.TerritoryCle:
                    localityType = (byte)FlexiCRMService.LocalityCatalogType.City;
                    locality = item.LocalityName;
                    break;

                case UkrLocalityTypeConst.City:
                    localityType = (byte)FlexiCRMService.LocalityCatalogType.City;
                    locality = item.LocalityName;
                    break;

                // Any other type leaves all outputs unchanged.
                default:
                    continue;
            }
        }
    }
    /// <summary>
    /// Each concrete wizard supplies these four operations: looking up an existing decree or
    /// person, and saving a new one.
    /// </summary>
    public abstract ValueTask<OrgDecree> IsOrgDecreeExist();
    public abstract void ImportOrgDecree(OrgDecree orgDecree);
    public abstract ValueTask ImportPhysicalPerson(PhysicalPerson newPhysicalPerson);
    public abstract ValueTask<PhysicalPerson> IsPhysicalPersonExist();
    /// <summary>
    /// Определение версии формата импорта.
    /// </summary>
    public static bool DetectVersion(string fileName, out int version)
    {
        bool result = false;
        version = 0;
        PhyPersonRecordPreviewVersion recordVer = null;

        try
        {
            // Reads only the root's Version element. XmlSerializer skips elements the type does
            // not declare, so a full record file still loads, and a file with no Version element
            // yields 0.
            XmlSerializer serializer = new XmlSerializer(typeof(PhyPersonRecordPreviewVersion));
            using (System.IO.StreamReader reader = new System.IO.StreamReader(fileName, System.Text.Encoding.UTF8))
            {
                recordVer = serializer.Deserialize(reader) as PhyPersonRecordPreviewVersion;
            }
            result = true;
            version = recordVer.Version;
            return true;
        }
        catch (Exception)
        {
            result = false;
        }

        if (result == false)
        {
            version = 0;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Создать визард импорта соответствующий указанной версии формата данных для импорта.
    /// </summary>
    public static ImportWizardBase CreateWizardForVersion(int version, string fileName)
    {
        // Versions 0 and 1 map to their wizards, and each is given the file path. Any other number
        // throws VersionNotSupportedException.
        switch (version)
        {
            case 0:
                return new ImportWizardV0(fileName);
            case 1:
                return new Version1.ImportWizardV1(fileName);
            default:
                throw new VersionNotSupportedException();
        }
    }
    /// <summary>
    /// Получение ключевых полей записи для поиска файла по первым символам фамилии и паспорту.
    /// </summary>
    /// <param name="fileName">Путь к файлу записи.</param>
    /// <returns>Ключевые поля записи.</returns>
    /// <exception cref="Exception">Внутренние исключения при работе с xml.</exception>
    public static CacheItem GetRecordPreview(string fileName)
    {
        System.Xml.Serialization.XmlSerializer serializer = new XmlSerializer(typeof(PhyPersonRecordPreview0));

        PhyPersonRecordPreview0 result = null;

        using (System.IO.StreamReader reader = new System.IO.StreamReader(fileName, System.Text.Encoding.UTF8))
        {
            result = serializer.Deserialize(reader) as PhyPersonRecordPreview0;
        }

        // Both fields are upper-cased before they go into the CacheItem. A record missing LastName
        // or PassportSeriesNumber leaves that field null, and the ToUpper call then throws.
        return new CacheItem(fileName, result.PhysicalPerson.LastName.ToUpper(), result.PhysicalPerson.PassportSeriesNumber.ToUpper());
    }
    /// <summary>
    /// Returns the first organization whose number matches, or null. Only one page of size 1 is
    /// requested. Its awaits do not come back to the caller's thread, which the wizard's constructor blocks.
    /// </summary>
    protected async ValueTask<Organization> SuggestOrganization(int OrgNum)
    {
        FilterOrganization filterOrg = new FilterOrganization();
        filterOrg.SearchByOrgNum = OrgNum;
        filterOrg.IsSearchByOrgNum = true;

        ModelLayer.Paged paged = new ModelLayer.Paged();
        paged.PageSize = 1;
        paged.CurentPage = 0;
        var suggestedOrgs = (OrganizationView[])(await DataSetPager.Service.GetOrganizationViewPaged(new FlexiCRMService.FilterPaged(filterOrg.Filter, paged)).ConfigureAwait(false));
        if (suggestedOrgs.Length > 0)
        {
            return await suggestedOrgs[0].GetEntityById().ConfigureAwait(false);
        }
        else
            return null;
    }
    /// <summary>
    /// Определить, что физическое лицо с заданным паспортом есть в базе данных.
    /// </summary>
    async protected ValueTask<PhysicalPerson> IsPhysicalPersonExistInternal(string passportNumber)
    {
        var filterPP = new FilterPhysicalPerson();
        filterPP.SearchByPassportSeriesNumber = passportNumber;
        // The filter asks for an exact match on the passport column, and only the first row of
        // page 0 is fetched.
        filterPP.ChangeSearchMode<PhysicalPersonView, string>(x => x.PassportSeriesNumber, CmpMode.EQUAL);
        ModelLayer.Paged paged = new ModelLayer.Paged();
        paged.CurentPage = 0;
        paged.PageSize = 1;
        var payers = (PhysicalPersonView[])(await DataSetPager.Service.GetPhysicalPersonViewPaged(new FlexiCRMService.FilterPaged(filterPP.Filter, paged)));
        if (payers.Length > 0)
        {
            // The row is checked again with string.CompareTo, which is culture-sensitive and
            // case-sensitive. A row that differs only in case is therefore not taken as a match,
            // and null is returned.
            if (payers[0].PassportSeriesNumber.CompareTo(passportNumber) == 0)
                return await payers[0].GetEntityById();
        }

        return null;
    }
    /// <summary>
    /// Определить, что распоряжение с заданным номером распоряжения и датой есть в базе данных.
    /// </summary>
    async protected ValueTask<OrgDecree> IsOrgDecreeExistInternal(string orgDecreeNumber, DateTime? orgDecreeDate)
    {
        // Without a date, no query is sent and null is returned, so the date filter below always
        // receives a value.
        if (orgDecreeDate.HasValue == false)
            return null;

        var filterOrgDecree = new FilterOrgDecree();
        filterOrgDecree.SearchByDecreeNumber = orgDecreeNumber;
        filterOrgDecree.ChangeSearchMode<OrgDecreeView, string>(x => x.DecreeNumber, CmpMode.EQUAL);
        filterOrgDecree.SearchByDecreeDate = orgDecreeDate.HasValue ? orgDecreeDate.Value : DateTime.Now;
        filterOrgDecree.IsSearchByDecreeDate = orgDecreeDate.HasValue;
        ModelLayer.Paged paged = new ModelLayer.Paged();
        paged.PageSize = 1;
        paged.CurentPage = 0;
        var orgDecrees = (OrgDecreeView[])(await DataSetPager.Service.GetOrgDecreeViewPaged(new FlexiCRMService.FilterPaged(filterOrgDecree.Filter, paged)));
        if (orgDecrees.Length > 0)
        {
            // Both numbers are upper-cased before comparing, so here a difference only in case
            // still counts as a match, unlike the passport check above.
            if (orgDecrees[0].DecreeNumber.ToUpper().CompareTo(orgDecreeNumber.ToUpper()) == 0)
                return await orgDecrees[0].GetEntityById();
        }

        return null;
    }
    /// <summary>
    /// Walks the org-unit tree one level per element of insideNumber; each element is the
    /// InsideParentNum of a child under the current parent. For example, [2, 3, 0] with parent 10
    /// finds unit 2 under 10, say with Id 15. The rest, [3, 0], still has a non-zero element, so
    /// the method recurses with parent 15, finds unit 3 there, and returns it because the remaining
    /// [0] is all zeros. An empty array or a level with no match gives null.
    /// </summary>
    protected OrgUnit SuggestOrgUnitByCode(OrgUnit[] structure, Int32[] insideNumber, Int64 parent)
    {
        if (insideNumber.Length != 0)
        {
            Int32 currentLevel = insideNumber[0];
            // Units without a ParentOUId never match. When several units match, the first one is
            // taken.
            var foundOrgUnits = structure.Where(item => item.InsideParentNum == currentLevel && (item.ParentOUId.HasValue && item.ParentOUId.Value == parent));
            if (foundOrgUnits.Count() > 0)
            {
                if (insideNumber.Length == 1 || insideNumber.Skip(1).Where(item => item != 0).Count() == 0)
                { // path not found or empty.
                    return foundOrgUnits.First();
                }
                return SuggestOrgUnitByCode(structure, insideNumber.Skip(1).ToArray(), foundOrgUnits.First().OrgUnitId.Value);
            }
            else
                return null;
        }
        else
            return null;
    }
    /// <summary>
    /// Protected, so only derived wizards can be constructed; CreateWizardForVersion returns one
    /// for a given version.
    /// </summary>
    protected ImportWizardBase()
    {            
    }
    }
}
