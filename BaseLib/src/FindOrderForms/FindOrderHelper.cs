/*
 * Clears the search and sort inputs of a find dialog and pushes the cleared values back into the
 * filter object they are bound to. ResetControls walks a control tree and resets each bound
 * control by its type. RegisterResetHandler wires a button so that clicking it resets everything
 * inside that button's parent container.
 */
using System;
using System.Windows.Forms;
using BaseLib.FindFilters;
using BaseLib.PickEntityControls;

namespace BaseLib.FindOrderForms
{
    internal static class FindOrderHelper
    {
        /// <summary>
        /// Only the first data binding of each control is examined. A control with any bindings is
        /// never searched for children, while an unbound one is descended into. For example, an
        /// unbound GroupBox is entered, and a TextBox inside it bound to a FilterBase source gets
        /// empty text.
        /// </summary>
        public static void ResetControls(Control.ControlCollection controls)
        {
            if (controls != null)
            {
                foreach (Control control in controls)
                {
                    if (control.DataBindings.Count > 0)
                    {
                        Binding binding = control.DataBindings[0];
                        if (binding.DataSource is FilterBase)
                        {
                            TextBoxBase textBoxBase = control as TextBoxBase;
                            if (textBoxBase != null)
                            {
                                textBoxBase.Text = string.Empty;
                            }
                            else
                            {
                                ComboBox comboBox = control as ComboBox;
                                if (comboBox != null)
                                {
                                    comboBox.Text = string.Empty;
                                }
                                else
                                {
                                    CheckBox checkBox = control as CheckBox;
                                    if (checkBox != null)
                                    {
                                        // A three-state box returns to Indeterminate rather than
                                        // to unchecked; a two-state box is simply unchecked.
                                        if (checkBox.ThreeState) checkBox.CheckState = CheckState.Indeterminate;
                                        else checkBox.Checked = false;
                                    }
                                    else
                                    {
                                        PickEntityControl pickEntityControl = control as PickEntityControl;
                                        if (pickEntityControl != null)
                                        {
                                            pickEntityControl.Clear();
                                        }
                                        else
                                        {
                                            SortOrderControl sortOrderControl = control as SortOrderControl;
                                            if (sortOrderControl != null)
                                            {
                                                sortOrderControl.SortingOrder = SortOrder.None;
                                            }
                                        }
                                    }
                                }
                            }
                            // WriteValue copies the cleared control value into the filter at once,
                            // without waiting for validation. It also runs for bound controls of
                            // any other type, which then write back their unchanged value.
                            binding.WriteValue();
                        }
                    }
                    else if (control.Controls != null)
                    {
                        ResetControls(control.Controls);
                    }
                 }
             }
        }
        public static void ResetControls(Control form)
        {
            ResetControls(form.Controls);
        }

        public static void RegisterResetHandler(Button buttonReset)
        {
            // The handler is static, so the same delegate can be attached to reset buttons on any
            // number of forms.
            buttonReset.Click += buttonReset_Click;
        }

        private static void buttonReset_Click(object sender, EventArgs e)
        {
            // The reset reaches only the button's parent and the controls under it, so a button
            // placed directly on the form clears the whole form.
            ResetControls((sender as Button).Parent);
        }
    }
}
