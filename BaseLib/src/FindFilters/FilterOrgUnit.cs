using System;
using ModelLayer;
using System.Windows.Forms;

namespace BaseLib.FindFilters
{
    /// <summary>
    /// Параметри фільтра для пошуку підрозділів
    /// </summary>
    public partial class FilterOrgUnit : FilterBase
    {
        /// <summary>
        /// Додавання додаткових полів для фільтрації списку  
        /// </summary>
        protected override FindOrderField[] Initialize()
        {
            // Each entry registers one view column; the mode says whether it may be searched,
            // sorted or both. The three ZENROTRA parts share the display column "FormattedZenrotraCode",
            // so they sort and show as one code.
            return new FindOrderField[] {
                FindOrderField.New<OrgUnitView, byte?>(this, x => x.Level, FieldOpMode.Order),
                FindOrderField.New<OrgUnitView, byte?>(this, x => x.OrgNum, "FormattedZenrotraCode"),
                FindOrderField.New<OrgUnitView, byte?>(this, x => x.ProvinceNum, "FormattedZenrotraCode"),
                FindOrderField.New<OrgUnitView, short?>(this, x => x.DistrictNum, "FormattedZenrotraCode"),
                FindOrderField.New<OrgUnitView, string>(this, x => x.FullName,CmpMode.WILDCARD, FieldOpMode.SearchAndOrder),
                FindOrderField.New<OrgUnitView, long?>(this, x => x.HeadId, FieldOpMode.Search), // Керівник
                FindOrderField.New<OrgUnitView, string>(this, x => x.ShortName, FieldOpMode.Search),
                FindOrderField.New<OrgUnitView, string>(this, x => x.OrganizationShortName, CmpMode.WILDCARD, FieldOpMode.SearchAndOrder), 
                FindOrderField.New<OrgUnitView, int>(this, x => x.OrgUnitChildCount, FieldOpMode.Order), // Кількість доч. підрозділів
                FindOrderField.New<OrgUnitView, int>(this, x => x.OfficialPersonChildCount, FieldOpMode.Order), // Кількість фіз. осіб
                FindOrderField.New<OrgUnitView, long>(this, x => x.Id),
                FindOrderField.New<OrgUnitView, DateTime>(this, x => x.Updated, FieldOpMode.Order),
                FindOrderField.New<OrgUnitView, DateTime>(this, x => x.Created, FieldOpMode.Order),
                FindOrderField.New<OrgUnitView, string>(this, x => x.ParentShortName ,CmpMode.WILDCARD, FieldOpMode.Search), 
                FindOrderField.New<OrgUnitView, long?>(this, x => x.EDRPOUCode, FieldOpMode.SearchAndOrder),
                FindOrderField.New<OrgUnitView, long>(this, x => x.OrganizationId, FieldOpMode.Search),
                FindOrderField.New<OrgUnitView, long>(this, x => x.ParentOUId, FieldOpMode.Search),
                FindOrderField.New<OrgUnitView, bool>(this, x => x.IsReorganizing), 
            };
        }

        /// <summary>
        /// Typed text is parsed into SearchById, and IsSearchById records whether parsing gave a
        /// usable value, so text that does not parse switches the Id condition off.
        /// </summary>
        public string IdSearchString
        {
            get { return HelperGetStringByInt(SearchById, IsSearchById); }
            set
            {
                bool isSearchByField;
                SearchById = HelperGetInt64ByString(value, out isSearchByField);
                IsSearchById = isSearchByField;
            }
        }

        /// <summary>
        /// Parsed as a byte, so the organisation number of the ZENROTRA code must fit 0..255 to be
        /// searched.
        /// </summary>
        public string ZenrotraOrgNumSearchString
        {
            get { return HelperGetStringByByte(SearchByOrgNum, IsSearchByOrgNum); }
            set
            {
                bool isSearchByField;
                SearchByOrgNum = HelperGetByteByString(value, out isSearchByField);
                IsSearchByOrgNum = isSearchByField;
            }
        }

        /// <summary>
        /// Parsed as a byte like the organisation number; the flag tells whether the province part
        /// takes part in the search.
        /// </summary>
        public string ZenrotraProvinceNumSearchString
        {
            get { return HelperGetStringByByte(SearchByProvinceNum, IsSearchByProvinceNum); }
            set
            {
                bool isSearchByField;
                SearchByProvinceNum = HelperGetByteByString(value, out isSearchByField);
                IsSearchByProvinceNum = isSearchByField;
            }
        }

        /// <summary>
        /// The district part is parsed as a short, unlike the other two byte-sized ZENROTRA parts.
        /// </summary>
        public string ZenrotraDistrictNumSearchString
        {
            get { return HelperGetStringByShort(SearchByDistrictNum, IsSearchByDistrictNum); }
            set
            {
                bool isSearchByField;
                SearchByDistrictNum = HelperGetShortByString(value, out isSearchByField);
                IsSearchByDistrictNum = isSearchByField;
            }
        }

        /// <summary>
        /// Это поле только для сохранения настроек сортировки
        /// </summary>
        public SortOrder OrderByZenrotraCode
        {
            // Reads only OrderByOrgNum, because the setter always gives all three parts the same
            // order.
            get { return OrderByOrgNum; }
            // One sort choice for the combined code is copied to district, province and
            // organisation number so they never sort apart.
            set { OrderByDistrictNum = OrderByProvinceNum = OrderByOrgNum = value; }
        }

        /// <summary>
        /// Код ЄДРПО для поиска c возможностью вводить буквы
        /// </summary>
        public string EdrpouSearchString
        {
            // Shown through Util.EDRPOUCode2String only while the search is on; otherwise an empty
            // box.
            get { return IsSearchByEDRPOUCode ? Util.EDRPOUCode2String(SearchByEDRPOUCode) : string.Empty; }
            set
            {
                bool isSearch;
                // The text is parsed as Int64 for the stored search value.
                SearchByEDRPOUCode = HelperGetInt64ByString(value, out isSearch);
                IsSearchByEDRPOUCode = isSearch;
            }
        }

        /// <summary>
        /// Пошук по ознаці "Реорганізовується"
        /// </summary>
        public CheckState SearchByIsReorganizingCheckState
        {
            // The stored flag and its on/off switch become one three-state check box.
            get { return HelperGetCheckState(SearchByIsReorganizing, IsSearchByIsReorganizing); }
            set
            {
                bool isSearch;
                // The check state gives both the value and whether the condition applies at all.
                SearchByIsReorganizing = HelperSetByCheckState(value, out isSearch);
                IsSearchByIsReorganizing  = isSearch;
            }
        }

    }
}
