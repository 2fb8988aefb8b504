using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using ModelLayer;

namespace BaseLib.FindFilters
{
    /// <summary>
    /// Base of the search and sort filters of the entity lists. A filter declares its view columns
    /// as FindOrderFields (Initialize) and, for each, the properties SearchBy&lt;Column&gt; (the value
    /// searched for), IsSearchBy&lt;Column&gt; (value types only: whether it is searched) and
    /// OrderBy&lt;Column&gt; (SortOrder or bool). <see cref="Filter"/> turns them into the WHERE and
    /// ORDER BY texts the server inserts after "SELECT ... FROM dbo.vw_&lt;Entity&gt; vw".
    /// <para>
    /// The texts carry no parameters, so every value is a literal: strings are quoted with their
    /// quotes doubled (O'Brien → 'O''Brien'), dates are ISO literals, numbers and flags are plain.
    /// </para>
    /// </summary>
    public abstract class FilterBase : ICloneable
    {
        /// <summary>
        /// Joins two conditions of a WHERE text.
        /// </summary>
        protected const string _and_const = " AND ";

        private HashSet<string> _unchangableProperties = new HashSet<string>();

        protected FilterBase()
        {
            // Initialize may give properties their starting values (e.g. today's date), so it
            // runs once, when the filter is made; a clone copies the values instead.
            FilterRegister = Initialize() ?? new FindOrderField[0];
        }

        /// <summary>
        /// The searchable and sortable columns of this filter, bound to this instance.
        /// </summary>
        public FindOrderField[] FilterRegister { get; private set; }

        /// <summary>
        /// Declares the columns of the filter; called once from the constructor.
        /// </summary>
        protected abstract FindOrderField[] Initialize();

        /// <summary>
        /// The WHERE text (conditions of the searched columns joined with AND) and the ORDER BY
        /// text (the sorted columns in the order they are declared). Either is null when there is
        /// nothing to put in it, so a filter without conditions leaves WhereClause null.
        /// Built anew on every get.
        /// </summary>
        public virtual Filter Filter
        {
            get
            {
                var conditions = new List<string>();
                var order = new List<string>();

                foreach (var column in FilterRegister)
                {
                    try
                    {
                        if (column.IsSearchEnable)
                        {
                            var condition = FormatCondition(column);
                            if (!string.IsNullOrEmpty(condition))
                                conditions.Add(condition);
                        }

                        if (column.OperatingMode.HasFlag(FieldOpMode.Order))
                        {
                            var sortOrder = column.IsOrderEnable;
                            if (sortOrder != SortOrder.None)
                                order.Add(string.Format("vw.{0} {1}", column.DataBaseField,
                                    sortOrder == SortOrder.Descending ? "DESC" : "ASC"));
                        }
                    }
                    catch (FindOrderFieldNotFoundException ex)
                    {
                        // A column declared without its SearchBy/IsSearchBy/OrderBy property takes
                        // no part in the filter.
                        Trace.TraceWarning("{0}: no property {1} for column {2}", GetType().Name, ex.FieldName, column.DataBaseField);
                    }
                }

                return new Filter
                {
                    WhereClause = conditions.Count > 0 ? string.Join(_and_const, conditions) : null,
                    OrderByClause = order.Count > 0 ? string.Join(", ", order) : null
                };
            }
        }

        /// <summary>
        /// The condition of one searched column. FindOrderField formats strings, dates, numbers and
        /// flags; a byte array (a serial number) becomes a binary literal.
        /// </summary>
        private static string FormatCondition(FindOrderField field)
        {
            if (field.SearchFieldType == typeof(byte[]))
            {
                var bytes = field.SearchValue as byte[];
                if (bytes == null || bytes.Length == 0)
                    return null;
                return string.Format("vw.{0} = 0x{1}", field.DataBaseField,
                    string.Concat(bytes.Select(b => b.ToString("X2"))));
            }

            return field.FormatSearchValue();
        }

        /// <summary>
        /// Changes how a column's value is compared, e.g. an exact match instead of the list's
        /// usual prefix search.
        /// </summary>
        public void ChangeSearchMode<TView, TValue>(Expression<Func<TView, TValue>> column, CmpMode compareMode)
            where TView : Model
        {
            var name = MemberName(column.Body);
            foreach (var field in FilterRegister.Where(f => f.DataBaseField == name))
                field.CompareMode = compareMode;
        }

        /// <summary>
        /// Marks a property the user may not change in a find form: the form's controls bound to it
        /// (or to its IsSearchBy switch) are disabled by <see cref="DisableUnchangableControls"/>.
        /// </summary>
        public void AddUnchangableProperty<TValue>(Expression<Func<TValue>> property)
        {
            _unchangableProperties.Add(MemberName(property.Body));
        }

        /// <summary>
        /// Disables every control under <paramref name="container"/> that is bound to an
        /// unchangeable property of this filter.
        /// </summary>
        public void DisableUnchangableControls(Control container)
        {
            if (container == null || _unchangableProperties.Count == 0)
                return;

            foreach (Control control in container.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    if (ReferenceEquals(binding.DataSource, this) && IsUnchangable(binding.BindingMemberInfo.BindingField))
                    {
                        control.Enabled = false;
                        break;
                    }
                }

                DisableUnchangableControls(control);
            }
        }

        private bool IsUnchangable(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return false;
            return _unchangableProperties.Contains(propertyName)
                || (propertyName.StartsWith("Is", StringComparison.Ordinal) && _unchangableProperties.Contains(propertyName.Substring(2)));
        }

        /// <summary>
        /// A copy with the same values and unchangeable properties, whose columns are bound to the
        /// copy. Find forms edit a clone, so cancelling leaves the list's filter as it was.
        /// </summary>
        public object Clone()
        {
            // The copy gets its own column register from its constructor; the values of the
            // filter's own fields (the auto-properties' backing fields included) are then copied
            // over whatever the constructor set.
            var clone = (FilterBase)Activator.CreateInstance(GetType());
            for (var type = GetType(); type != null && type != typeof(FilterBase); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(clone, field.GetValue(this));
            }

            clone._unchangableProperties = new HashSet<string>(_unchangableProperties);
            for (var i = 0; i < FilterRegister.Length && i < clone.FilterRegister.Length; i++)
                clone.FilterRegister[i].CompareMode = FilterRegister[i].CompareMode;
            return clone;
        }

        private static string MemberName(Expression body)
        {
            if (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("The expression must name a property, e.g. x => x.Name.");
        }

        #region Helpers of the text properties bound to find forms

        /// <summary>The value as text while it is searched, otherwise empty.</summary>
        public static string HelperGetStringByInt(long value, bool isSearch)
        {
            return isSearch ? value.ToString() : string.Empty;
        }

        public static string HelperGetStringByShort(short value, bool isSearch)
        {
            return isSearch ? value.ToString() : string.Empty;
        }

        public static string HelperGetStringByByte(byte value, bool isSearch)
        {
            return isSearch ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// Parses typed text; <paramref name="isSearch"/> tells whether it held a number, so empty
        /// or unparsable text switches the search off.
        /// </summary>
        public static long HelperGetInt64ByString(string text, out bool isSearch)
        {
            isSearch = long.TryParse(text?.Trim(), out var value);
            return isSearch ? value : 0;
        }

        public static int HelperGetInt32ByString(string text, out bool isSearch)
        {
            isSearch = int.TryParse(text?.Trim(), out var value);
            return isSearch ? value : 0;
        }

        public static short HelperGetShortByString(string text, out bool isSearch)
        {
            isSearch = short.TryParse(text?.Trim(), out var value);
            return isSearch ? value : (short)0;
        }

        public static byte HelperGetByteByString(string text, out bool isSearch)
        {
            isSearch = byte.TryParse(text?.Trim(), out var value);
            return isSearch ? value : (byte)0;
        }

        /// <summary>
        /// A flag as a three-state check box: indeterminate while it is not searched.
        /// </summary>
        public static CheckState HelperGetCheckState(bool value, bool isSearch)
        {
            if (!isSearch)
                return CheckState.Indeterminate;
            return value ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// The flag of a three-state check box; indeterminate switches the search off.
        /// </summary>
        public static bool HelperSetByCheckState(CheckState state, out bool isSearch)
        {
            isSearch = state != CheckState.Indeterminate;
            return state == CheckState.Checked;
        }

        #endregion
    }
}
