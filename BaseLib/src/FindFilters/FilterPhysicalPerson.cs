/*
 * Builds the search filter for physical persons: it registers the view columns that can be
 * searched or sorted, maps the typed ID text onto a numeric ID search, and can narrow results to
 * persons who are not operators. The Filter getter starts from the base filter and appends its own
 * condition to WhereClause, so the base fields are applied first and this rule is added on top.
 */
using System;
using ModelLayer;
using System.Windows.Forms;

namespace BaseLib.FindFilters
{
    /// <summary>
    /// Клас для фільтру пошуку фіз. оіб
    /// </summary>
    public partial class FilterPhysicalPerson : FilterBase
    {
        public FilterPhysicalPerson()
        {
            // DateTime.Now carries the time of day as well as the date, so the default birth date
            // is the moment the filter was created.
            SearchByDateOfBirth = DateTime.Now;
            IsShowNotOperatorsOnly = false;
        }

        /// <summary>
        /// Додавання додаткових полів для фільтрації списку  
        /// </summary>
        protected override FindOrderField[] Initialize()
        {
            // Name fields use wildcard matching and phone fields use substring matching; gender
            // sorts and shows through the "FormattedGender" column.
            return new FindOrderField[] {
                FindOrderField.New<PhysicalPersonView, string>(this, x => x.LastName, CmpMode.WILDCARD, FieldOpMode.SearchAndOrder), // Прізвище
                FindOrderField.New<PhysicalPersonView, string>(this, x => x.FirstName, CmpMode.WILDCARD, FieldOpMode.SearchAndOrder), // Ім'я
                FindOrderField.New<PhysicalPersonView, string>(this, x => x.MiddleName, CmpMode.WILDCARD, FieldOpMode.SearchAndOrder), // По-батькові
                FindOrderField.New<PhysicalPersonView, bool>(this, x => x.Gender, "FormattedGender"), // Стать
                FindOrderField.New<PhysicalPersonView, DateTime>(this, x => x.DateOfBirth), // Дата народження
                FindOrderField.New<PhysicalPersonView, string>(this, x => x.PassportCountryCode), // Паспорт код
                FindOrderField.New<PhysicalPersonView, string>(this, x => x.PassportSeriesNumber), // Паспорт серия и номер
                FindOrderField.New<PhysicalPersonView, string>(this, x => x.DRFO), // РНОКПП
                FindOrderField.New<PhysicalPersonView, string>(this, x => x.DemographicUniqueRecNo), // ЕДДР
                FindOrderField.New<PhysicalPersonView, string>(this, x => x.PhoneMobile, CmpMode.CONTAINS, FieldOpMode.SearchAndOrder), // Телефон мобильный
                FindOrderField.New<PhysicalPersonView, string>(this, x => x.PhoneHome, CmpMode.CONTAINS, FieldOpMode.SearchAndOrder), // Телефон домашний
                FindOrderField.New<PhysicalPersonView, DateTime>(this, x => x.Updated, FieldOpMode.Order), // Дата изменения
                FindOrderField.New<PhysicalPersonView, DateTime>(this, x => x.Created, FieldOpMode.Order), // Дата создания
                FindOrderField.New<PhysicalPersonView, long>(this, x => x.Id), // ID
            };
        }

        public string IdSearchString
        {
            get { return HelperGetStringByInt(SearchById, IsSearchById); }
            set
            {
                bool isSearchByField;
                // The helper returns the parsed ID and reports through its out flag whether the
                // text gave a usable number; that flag alone switches ID search on or off.
                SearchById = HelperGetInt64ByString(value, out isSearchByField);
                IsSearchById = isSearchByField;
            }
        }

        /// <summary>
        /// Відображати лише фізичних осіб, які не являються співробітниками установи
        /// </summary>
        public bool IsShowNotOperatorsOnly { get; set; }

        /// <summary>
        /// Переопределение фильтра
        /// </summary>
        public override Filter Filter
        {
            get
            {
                Filter baseFilter = base.Filter;
                
                // фильтр: отображать только физ. лиц - НЕ являющихся сотрудниками учреждения
                if (IsShowNotOperatorsOnly)
                {
                    // An empty clause gets the condition alone, otherwise it is joined with AND,
                    // so the SQL never starts with a stray AND. The subquery refers to vw.Id, so
                    // it depends on the main query aliasing the view as vw, and operators whose
                    // Deleted is set no longer exclude a person.
                    if (string.IsNullOrEmpty(baseFilter.WhereClause))
                        baseFilter.WhereClause =  " NOT EXISTS(SELECT * FROM dbo.vw_Operator opr WHERE opr.PhysicalPersonId = vw.Id AND opr.Deleted IS NULL)";
                    else
                        baseFilter.WhereClause += " AND  NOT EXISTS(SELECT * FROM dbo.vw_Operator opr WHERE opr.PhysicalPersonId = vw.Id AND opr.Deleted IS NULL)";
                }
                return baseFilter;
            }
        }
    }
}
