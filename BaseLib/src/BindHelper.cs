using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using BaseLib.PickEntityControls;

namespace BaseLib
{
    /// <summary>
    /// Data binding of dialog controls to a property named by a lambda (x => x.LastName), so the
    /// property name is checked by the compiler.
    /// </summary>
    public static class BindHelper
    {
        /// <summary>
        /// Binds the control's value property to the data source's property and returns the
        /// binding. The control's property follows its kind: a sort box its SortingOrder, a check
        /// box Checked (CheckState for a CheckState property), a date picker or number box its
        /// Value, a record picker its SelectedItem (DisplayText for a string property), anything
        /// else its Text. The source is updated as the control changes, so a dialog closed with
        /// Enter still has the last typed or picked value.
        /// </summary>
        public static Binding AddBinding<T>(this Control control, T dataSource, Expression<Func<T, object>> property)
        {
            var member = GetMember(property.Body);
            var valueType = GetMemberType(member);
            var binding = new Binding(GetValuePropertyName(control, valueType), dataSource, member.Name,
                true, DataSourceUpdateMode.OnPropertyChanged);
            // A null string shows as an empty box (Mono's MaskedTextBox fails on a null text).
            if (valueType == typeof(string))
                binding.NullValue = string.Empty;
            control.DataBindings.Add(binding);
            // Mono's combo box raises no TextChanged when an item is picked, so the pick is written
            // to the source here.
            if (control is ComboBox comboBox)
                comboBox.SelectedIndexChanged += (_, _) => binding.WriteValue();
            return binding;
        }

        /// <summary>
        /// A binding of a control's Text to the property, for the caller to adjust and add.
        /// </summary>
        public static Binding CreateTextBinding<T, TValue>(T dataSource, Expression<Func<T, TValue>> property,
            DataSourceUpdateMode updateMode = DataSourceUpdateMode.OnValidation)
        {
            return new Binding("Text", dataSource, GetMember(property.Body).Name, true, updateMode);
        }

        private static MemberInfo GetMember(Expression body)
        {
            // A value-type property reached through Func<T, object> comes wrapped in a conversion.
            if (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member;
            throw new ArgumentException("The expression must name a property of the data source, e.g. x => x.Name.");
        }

        private static Type GetMemberType(MemberInfo member)
        {
            return member switch
            {
                PropertyInfo p => p.PropertyType,
                FieldInfo f => f.FieldType,
                _ => typeof(object),
            };
        }

        private static string GetValuePropertyName(Control control, Type valueType)
        {
            switch (control)
            {
                case FindOrderForms.SortOrderControl _:
                    return nameof(FindOrderForms.SortOrderControl.SortingOrder);
                case CheckBox _:
                    return valueType == typeof(CheckState) ? nameof(CheckBox.CheckState) : nameof(CheckBox.Checked);
                case RadioButton _:
                    return nameof(RadioButton.Checked);
                case DateTimePicker _:
                    return nameof(DateTimePicker.Value);
                case NumericUpDown _:
                    return nameof(NumericUpDown.Value);
                case TrackBar _:
                    return nameof(TrackBar.Value);
                case PickEntityControl _:
                    return valueType == typeof(string) ? nameof(PickEntityControl.DisplayText) : "SelectedItem";
                default:
                    return nameof(Control.Text);
            }
        }
    }
}
