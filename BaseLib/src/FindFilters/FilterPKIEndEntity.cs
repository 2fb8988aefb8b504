using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Serialization;
using ModelLayer;
using System.Windows.Forms;

namespace BaseLib.FindFilters
{
    /// <summary>
    /// Фільтр для пошуку по ЗСК
    /// </summary>
    public partial class FilterPKIEndEntity : FilterBase
    {
        /// <summary>
        /// Додавання додаткових полів для фільтрації списку  
        /// </summary>
        protected override FindOrderField[] Initialize()
        {
            // RegistryNum is a byte array, so it is registered only for ordering; search by number
            // goes through the SQL cast in Filter.
            return new FindOrderField[] { 
                FindOrderField.New<PkiEndEntityView, string>(this, x => x.EntityTypeName), // Статус
                FindOrderField.New<PkiEndEntityView, string>(this, x => x.PhysicFullName, CmpMode.SMART_FULL_NAME, FieldOpMode.SearchAndOrder), // ПІБ
                FindOrderField.New<PkiEndEntityView, string>(this, x => x.EntityStateName), // Стан запису
                FindOrderField.New<PkiEndEntityView, string>(this, x => x.OrgUnitName), // Підрозділ
                FindOrderField.New<PkiEndEntityView, string>(this, x => x.OrgPositionName, CmpMode.WILDCARD, FieldOpMode.SearchAndOrder), // Посада
                FindOrderField.New<PkiEndEntityView, string>(this, x => x.OrganizationName, CmpMode.WILDCARD, FieldOpMode.SearchAndOrder), // Організація
                FindOrderField.New<PkiEndEntityView, string>(this, x => x.OfficialRoleName, CmpMode.WILDCARD, FieldOpMode.SearchAndOrder), // Роль
                FindOrderField.New<PkiEndEntityView, string>(this, x => x.VTokenOwnerUid), // UID елемента пам'яті, « М’який» токен
                FindOrderField.New<PkiEndEntityView, byte[]>(this, x => x.RegistryNum, FieldOpMode.Order, "RegistryNumFormatted"), // RegistryNo
                FindOrderField.New<PkiEndEntityView, DateTime>(this, x => x.Updated, FieldOpMode.Order), // Дата изменения
                FindOrderField.New<PkiEndEntityView, DateTime>(this, x => x.Created, FieldOpMode.Order), // Дата створения
                FindOrderField.New<PkiEndEntityView, long>(this, x => x.Id) // id
            };
        }

        /// <summary>
        /// Typed text becomes SearchById; text that does not parse turns the Id condition off.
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
        /// Пошук по серийному номеру сертифікату
        /// </summary>
        [XmlIgnore]
        public string RegistryNumSearchString
        {
            // The number is given back as plain decimal digits, not in the typed layout.
            get { return IsSearchByRegistryNum ? SearchByRegistryNum.ToString() : string.Empty; }
            set
            {
                // Spaces and any other non-digit characters are dropped, so "12 34-56" searches
                // for 123456.
                String text = value.Replace(" ", String.Empty); // Удалить все пробелы
                var strBuf = new StringBuilder();
                long serial;

                // Извлечь только цифры из строки
                foreach (char curChar in text)
                {
                    if (Char.IsDigit(curChar)) strBuf.Append(curChar);
                }

                // No digits, or more digits than a long holds, fail the parse and turn the number
                // search off while keeping the last SearchByRegistryNum.
                if (long.TryParse(strBuf.ToString(), out serial))
                {
                    SearchByRegistryNum = serial;
                    IsSearchByRegistryNum = true;
                }
                else
                {
                    // SearchByRegistryNum is left unchanged here; only the flag stops it from
                    // being used.
                    IsSearchByRegistryNum = false;
                }
            }
        }

        /// <summary>
        /// Пошук по серийному номеру сертифікату
        /// </summary>
        public long SearchByRegistryNum { get; set; }

        /// <summary>
        /// Признак, что нужно осуществлять поиск по сериному номеру сертификата
        /// </summary>
        public bool IsSearchByRegistryNum { get; set; }

        /// <summary>
        /// Відображати лише записи ЗСК, у яких немає привязаних пристроїв ключової інформації
        /// </summary>
        public bool IsShowOnlyWithoutKeysDev { get; set; }

        /// <summary>
        /// Переопределение фильтра
        /// </summary>
        public override Filter Filter
        {
            // Extra conditions are appended in order to the clause from the registered fields.
            get
            {
                Filter baseFilter = base.Filter;
                // фильтр: отображать лишь записи без привязки к устройствам ключевой информации
                if (IsShowOnlyWithoutKeysDev)
                {
                    // Keeps only records whose KeysDeviceId is NULL, that is with no key device
                    // attached.
                    if (string.IsNullOrEmpty(baseFilter.WhereClause))
                        baseFilter.WhereClause = " KeysDeviceId IS NULL";
                    else
                        baseFilter.WhereClause += " AND  KeysDeviceId IS NULL";
                }

                // фильтр: пошук за номером сертифікату
                if (IsSearchByRegistryNum)
                {
                    // The stored bytes are cast to BIGINT in SQL so they can be compared with the
                    // parsed long; the value is always a long, so only digits reach the query
                    // text.
                    var add = string.Format(" CAST(RegistryNum AS BIGINT) = {0}", SearchByRegistryNum);

                    // The same join rule as above: alone when the clause is empty, after
                    // _and_const otherwise.
                    if (string.IsNullOrEmpty(baseFilter.WhereClause))
                        baseFilter.WhereClause = add;
                    else
                        baseFilter.WhereClause += _and_const + add;
                }

                // Both optional conditions are applied to the returned filter.
                return baseFilter;
            }
        }
    }
}
