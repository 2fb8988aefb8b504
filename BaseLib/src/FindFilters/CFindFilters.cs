/*
 * Turns one model property into a search condition and a sort setting for a filter object. Each
 * FindOrderField finds its filter values by name through reflection: SearchBy, IsSearchBy and
 * OrderBy followed by the property name. FormatSearchValue reads the current SearchValue and
 * writes a SQL condition on the alias vw, picking the operator and LIKE pattern from CompareMode.
 * The static DefaultMatchingMode and ApplyPatternTrim are shared by all instances and only affect
 * the WILDCARD mode.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using ModelLayer;
using SettingsLib;

namespace BaseLib.FindFilters
{
    /// <summary>
    /// Thrown when the filter has no property with the expected name, or the property has the wrong
    /// type; the missing name is also the exception message.
    /// </summary>
    public class FindOrderFieldNotFoundException : Exception
    {
        public string FieldName { get; private set; }

        public FindOrderFieldNotFoundException(string fieldName)
            : base(fieldName)
        {
            FieldName = fieldName;
        }
    }

    /// <summary>
    /// Класс фильтра поиска и доступа к параметрам ограничения выборки
    /// </summary>
    public class FindOrderField
    {
        /// <summary>
        /// The three prefixes are joined with DataBaseField to name the filter properties, so a
        /// field Name is looked up as SearchByName, IsSearchByName and OrderByName.
        /// </summary>
        private readonly static string SearchFieldNamePrefix = "SearchBy";
        private readonly static string OrderFieldNamePrefix = "OrderBy";
        private static readonly string SearchEnableNamePrefix = "IsSearchBy";
        private string _viewField = null;

        public string DataBaseField { get; private set; }

        /// <summary>
        /// Falls back to DataBaseField when no separate view name was given.
        /// </summary>
        public string ViewField
        {
            get
            {
                return _viewField ?? DataBaseField;
            }
            private set
            {
                _viewField = value;
            }
        }

        public FieldOpMode OperatingMode { get; set; }

        public CmpMode CompareMode { get; set; }

        /// <summary>
        /// Static and shared by every field; decides how a WILDCARD pattern without * or ? is
        /// matched.
        /// </summary>
        public static SettingsLib.Settings.NamesMatchingMode DefaultMatchingMode
        {
            get;
            set;
        }

        /// <summary>
        /// Static; when true, WILDCARD patterns are trimmed before being turned into SQL.
        /// </summary>
        public static bool ApplyPatternTrim
        {
            get;
            set;
        }

        /// <summary>
        /// Holds TValue from New; a Nullable&lt;T&gt; counts as a value type here, so such fields
        /// also need an IsSearchBy flag.
        /// </summary>
        public Type SearchFieldType { get; private set; }

        public string FilterRefField
        {
            get
            {
                return SearchFieldNamePrefix + DataBaseField;
            }
        }

        public string IsSearchEnableRefField
        {
            get
            {
                return SearchEnableNamePrefix + DataBaseField;
            }
        }

        public string OrderRefField
        {
            get
            {
                return OrderFieldNamePrefix + DataBaseField;
            }
        }

        public FilterBase ContainerFilter { get; private set; }

        public bool IsValueType
        {
            get
            {
                return SearchFieldType.IsValueType;
            }
        }

        /// <summary>
        /// The OrderBy property may be a SortOrder or a bool; a bool true reads as Ascending, so
        /// writing Descending to a bool property reads back as Ascending.
        /// </summary>
        public SortOrder IsOrderEnable
        {
            get
            {
                PropertyInfo pi = ContainerFilter.GetType().GetProperty(OrderRefField);

                if (pi != null)
                {
                    if (pi.PropertyType == typeof(SortOrder))
                    {
                        return (SortOrder)pi.GetValue(ContainerFilter, null);
                    }
                    else if (pi.PropertyType == typeof(bool))
                    {
                        return ((bool)pi.GetValue(ContainerFilter, null)) ? SortOrder.Ascending : SortOrder.None;
                    }
                    else
                    {
                        throw new FindOrderFieldNotFoundException(OrderRefField);
                    }
                }
                else
                {
                    throw new FindOrderFieldNotFoundException(OrderRefField);
                }
            }
            set
            {
                PropertyInfo pi = ContainerFilter.GetType().GetProperty(OrderRefField);
                if (pi != null)
                {
                    if (pi.PropertyType == typeof(SortOrder))
                    {
                        pi.SetValue(ContainerFilter, value, null);
                    }
                    else if (pi.PropertyType == typeof(bool))
                    {
                        // A bool property can only store whether sorting is on, so any direction
                        // other than None becomes true.
                        pi.SetValue(ContainerFilter, value != SortOrder.None, null);
                    }
                    else
                    {
                        throw new FindOrderFieldNotFoundException(OrderRefField);
                    }
                }
                else
                {
                    throw new FindOrderFieldNotFoundException(OrderRefField);
                }
            }
        }

        /// <summary>
        /// Returns false when the Search flag is not set; otherwise reference-type fields are
        /// always enabled and value-type fields read their IsSearchBy bool.
        /// </summary>
        public bool IsSearchEnable
        {
            get
            {
                if (OperatingMode.HasFlag(FieldOpMode.Search))
                {
                    // Value types cannot be null, so whether the search is on is kept in a
                    // separate bool property on the filter.
                    if (IsValueType)
                    {
                        PropertyInfo pi = ContainerFilter.GetType().GetProperty(IsSearchEnableRefField);

                        if (pi != null)
                        {
                            if (pi.PropertyType == typeof(bool))
                            {
                                return ((bool)pi.GetValue(ContainerFilter, null));
                            }
                            else
                            {
                                throw new FindOrderFieldNotFoundException(IsSearchEnableRefField);
                            }
                        }
                        else
                        {
                            throw new FindOrderFieldNotFoundException(IsSearchEnableRefField);
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Read through reflection on every access, so it always shows the current value held in
        /// the filter.
        /// </summary>
        public object SearchValue
        {
            get
            {
                PropertyInfo pi = ContainerFilter.GetType().GetProperty(FilterRefField);
                if (pi != null)
                {
                    return pi.GetValue(ContainerFilter, null);
                }
                else
                {
                    throw new FindOrderFieldNotFoundException(FilterRefField);
                }
            }
        }

        /// <summary>
        /// Maps a comparison mode to its SQL operator; all five pattern modes share LIKE with
        /// spaces around it, and any other mode throws.
        /// </summary>
        private string FormatMode(CmpMode mode)
        {
            switch (mode)
            {
                case CmpMode.EQUAL:
                    return "=";

                case CmpMode.LESS:
                    return "<";

                case CmpMode.LESS_OR_EQUAL:
                    return "<=";

                case CmpMode.MORE:
                    return ">";

                case CmpMode.MORE_OR_EQUAL:
                    return ">=";

                case CmpMode.LIKE:
                case CmpMode.CONTAINS:
                case CmpMode.WILDCARD:
                case CmpMode.SMART_FULL_NAME:
                case CmpMode.SMART_BRIEF_NAME:
                    return " LIKE ";

                default:
                    throw new NotImplementedException();
            }
        }

        private string FormatMode()
        {
            return FormatMode(CompareMode);
        }

        /// <summary>
        /// Builds one SQL condition; a null value, a blank string or an unhandled type such as
        /// decimal gives an empty string.
        /// </summary>
        public string FormatSearchValue()
        {
            // Worked out before the value is checked, so an unmapped CompareMode throws even when
            // the result would have been empty.
            string opp = FormatMode();

            object value = SearchValue;

            // A boxed Nullable<DateTime> that has a value is boxed as a plain DateTime, so it
            // matches here; only the date part is written and the time is dropped.
            if (typeof(DateTime).IsInstanceOfType(value))
            {
                return string.Format("vw.{0}{1}CAST('{2:yyyy-MM-dd}' AS date)", DataBaseField, opp, (DateTime)value);
            }
            else if (typeof(string).IsInstanceOfType(value) && !string.IsNullOrWhiteSpace(value as string))
            {
                // Single quotes are doubled so the text stays inside the quoted SQL literal.
                string str = (value as string).Replace("'", "''");
                switch (CompareMode)
                {
                    // Prefix match: abc becomes vw.Name LIKE 'abc%'.
                    case CmpMode.LIKE:
                        return string.Format("vw.{0}{1}'{2}'", DataBaseField,
                            FormatMode(), string.Format("{0}%", str));

                    // Substring match: abc becomes LIKE '%abc%'.
                    case CmpMode.CONTAINS:
                        return string.Format("vw.{0}{1}'{2}'", DataBaseField,
                            FormatMode(), string.Format("%{0}%", str));

                    case CmpMode.WILDCARD:
                        // The trim runs before the * and ? check, so surrounding spaces are not
                        // part of the pattern.
                        if (ApplyPatternTrim)
                        {
                            str = str.Trim();
                        }

                        // Without user wildcards the shared DefaultMatchingMode chooses prefix,
                        // substring or exact match; STRICT and any unknown value both give
                        // equality.
                        if (!str.Contains('*') && !str.Contains('?'))
                        {
                            switch (DefaultMatchingMode)
                            {
                                case SettingsLib.Settings.NamesMatchingMode.BEGINNING_OF_STRING:
                                    return string.Format("vw.{0}{1}'{2}'", DataBaseField,
                                        FormatMode(CmpMode.LIKE), string.Format("{0}%", str));

                                case SettingsLib.Settings.NamesMatchingMode.ANY:
                                    return string.Format("vw.{0}{1}'{2}'", DataBaseField,
                                        FormatMode(CmpMode.CONTAINS), string.Format("%{0}%", str));

                                case SettingsLib.Settings.NamesMatchingMode.STRICT:
                                default:
                                    return string.Format("vw.{0}{1}'{2}'", DataBaseField,
                                        FormatMode(CmpMode.EQUAL), str);
                            }
                        }
                        else
                        {

                            // The user's wildcards become SQL ones: a*b? becomes LIKE 'a%b_'.
                            return string.Format("vw.{0}{1}'{2}'", DataBaseField,
                            FormatMode(), str.Replace('*', '%').Replace('?', '_'));

                        }

                    // Spaces are trimmed and runs of spaces collapsed, so 'abc   de' becomes 'abc
                    // de'.
                    case CmpMode.SMART_FULL_NAME:
                        str = str.Trim();
                        while (str.Contains("  "))
                        {
                            str = str.Replace("  ", " ");
                        }
                        // IndexOf equals LastIndexOf only when there is at most one space; 'abc
                        // de' then gives LIKE 'abc de%', while 'a b c' is used as typed with no %
                        // added.
                        if (!str.Contains('*') && !str.Contains('?') && (str.IndexOf(' ') == str.LastIndexOf(' ')))
                        {
                            return string.Format("vw.{0}{1}'{2}'", DataBaseField, FormatMode(), string.Format("{0}%", str));
                        }
                        else
                        {
                            return string.Format("vw.{0}{1}'{2}'", DataBaseField, FormatMode(), str.Replace('*', '%').Replace('?', '_'));
                        }

                    case CmpMode.SMART_BRIEF_NAME:
                        str = str.Trim();
                        // Text with no dot and no wildcard gets the prefix _._. added, so abc
                        // gives LIKE '_._.abc%': one character, a dot, one character, a dot, then
                        // text starting with abc.
                        if (!str.Contains('*') && !str.Contains('?') && (str.IndexOf('.') == -1))
                        {
                            return string.Format("vw.{0}{1}'{2}'", DataBaseField, FormatMode(), string.Format("_._.{0}%", str));
                        }
                        else
                        {
                            return string.Format("vw.{0}{1}'{2}'", DataBaseField, FormatMode(), str.Replace('*', '%').Replace('?', '_'));
                        }

                    // Every other mode, including EQUAL, LESS and MORE, is written as an exact
                    // string match with =.
                    default:
                        return string.Format("vw.{0}{1}'{2}'", DataBaseField,
                            FormatMode(CmpMode.EQUAL), str);

                }
            }
            else if ((typeof(int).IsInstanceOfType(value)) ||
                (typeof(long).IsInstanceOfType(value)) ||
                (typeof(byte).IsInstanceOfType(value)) ||
                (typeof(short).IsInstanceOfType(value)))
            {
                // Only int, long, byte and short are written as bare numbers; other numeric types
                // fall through to the empty result.
                return string.Format("vw.{0}{1}{2}", DataBaseField, opp, value);
            }
            else if (typeof(bool).IsInstanceOfType(value))
            {
                bool val = (bool)value;
                // Booleans are written as 1 or 0.
                return string.Format("vw.{0}{1}{2}", DataBaseField, opp, val ? 1 : 0);
            }
            else
            {
                return String.Empty;
            }
        }


        /// <summary>
        /// Shortcut that enables both search and ordering.
        /// </summary>
        public static FindOrderField New<TView, TValue>(FilterBase filter, Expression<Func<TView, TValue>> dataBaseField, string viewField = null)
            where TView : Model
        {
            return FindOrderField.New<TView, TValue>(filter, dataBaseField, FieldOpMode.SearchAndOrder, viewField);
        }

        /// <summary>
        /// Chooses the default comparison from TValue: LIKE (prefix match) for strings, equality
        /// for everything else.
        /// </summary>
        public static FindOrderField New<TView, TValue>(FilterBase filter, Expression<Func<TView, TValue>> dataBaseField, FieldOpMode operatingMode, string viewField = null)
    where TView : Model
        {
            CmpMode compare;

            if (typeof(TValue) == typeof(string))
            {
                compare = CmpMode.LIKE;
            }
            else
            {
                compare = CmpMode.EQUAL;
            }

            return New<TView, TValue>(filter, dataBaseField, compare, operatingMode, viewField);
        }

        /// <summary>
        /// The lambda body must be a direct member access such as v =&gt; v.Name; any other body
        /// gives null from the as cast and fails on .Member. The property name becomes
        /// DataBaseField, which in turn names the filter properties and the SQL column.
        /// </summary>
        public static FindOrderField New<TView, TValue>(FilterBase filter, Expression<Func<TView, TValue>> dataBaseField, CmpMode compareMode, FieldOpMode operatingMode, string viewField = null)
            where TView : Model
        {
            return new FindOrderField()
            {
                DataBaseField = (dataBaseField.Body as MemberExpression).Member.Name,
                ContainerFilter = filter,
                OperatingMode = operatingMode,
                CompareMode = compareMode,
                SearchFieldType = typeof(TValue),
                ViewField = viewField
            };
        }

    }

}
