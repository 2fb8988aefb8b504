using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BaseLib.FindFilters;

namespace BaseLib.FindOrderForms
{
    /// <summary>
    /// Base of the find and sort dialogs of the entity lists. Each dialog binds its controls to a
    /// filter (BindHelper.AddBinding) and returns it as CurrentFilter after OK. When shown, the
    /// text boxes bound to columns searched by pattern get a tooltip explaining * and ?.
    /// </summary>
    public class BaseFindOrderForm : Form
    {
        private ToolTip _wildcardToolTip;

        public BaseFindOrderForm()
        {
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        protected override void OnLoad(EventArgs e)
        {
            // A form whose designer gave it tooltips of its own keeps them instead.
            _ownToolTips = GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(f => typeof(ToolTip).IsAssignableFrom(f.FieldType))
                .Select(f => f.GetValue(this) as ToolTip)
                .Where(t => t != null)
                .ToArray();
            AddWildcardTooltips(this);
            base.OnLoad(e);
        }

        private ToolTip[] _ownToolTips = new ToolTip[0];

        /// <summary>
        /// Gives every text box bound to a pattern-searched filter column the wildcard hint,
        /// unless the form's own tooltips already explain it.
        /// </summary>
        private void AddWildcardTooltips(Control container)
        {
            foreach (Control control in container.Controls)
            {
                if (control is TextBoxBase && IsBoundToPatternColumn(control)
                    && !_ownToolTips.Any(t => !string.IsNullOrEmpty(t.GetToolTip(control))))
                {
                    _wildcardToolTip ??= new ToolTip { AutoPopDelay = 10000 };
                    _wildcardToolTip.SetToolTip(control, FindRes.WildcardTooltip);
                }
                AddWildcardTooltips(control);
            }
        }

        private static bool IsBoundToPatternColumn(Control control)
        {
            foreach (Binding binding in control.DataBindings)
            {
                if (binding.DataSource is FilterBase filter)
                {
                    var member = binding.BindingMemberInfo.BindingField;
                    if (filter.FilterRegister.Any(f => f.FilterRefField == member
                        && (f.CompareMode == CmpMode.WILDCARD || f.CompareMode == CmpMode.SMART_FULL_NAME || f.CompareMode == CmpMode.SMART_BRIEF_NAME)))
                        return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _wildcardToolTip?.Dispose();
            base.Dispose(disposing);
        }
    }
}
