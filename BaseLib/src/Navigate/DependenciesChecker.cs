/*
 * Checks whether a model view still has linked records before an action goes ahead.
 * CheckDependencies takes the int or long Id and looks up a checker delegate by the view's exact
 * runtime type in a shared static table. It awaits that delegate's per-entity-type link counts. If
 * any counts come back, it shows one warning that lists them and returns false; every other path
 * returns true.
 */
using FlexiCRMService;
using ModelLayer;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.Navigate
{
    public static class DependenciesChecker
    {
        /// <summary>
        /// Returns one count entry per linked entity type; null or empty means nothing depends on
        /// the record.
        /// </summary>
        private delegate ValueTask<EnityCountList[]> DepCheckDelegate(EntityId id);

        static Dictionary<Type, DepCheckDelegate> _depCheckerTable = new();

        public static async ValueTask<bool> CheckDependencies(Model view)
        {
            // Views keyed by neither int nor long cannot be checked and pass.
            if (view is not (ModelView<long> or ModelView<int>)) return true;
            var id = view is ModelView<long> ? (view as ModelView<long>).Id : (view as ModelView<int>).Id;
            EnityCountList[] counters = null;
            var t = view.GetType();
            // Lookup is by exact runtime type, so a subclass of a registered view type is not
            // matched and passes unchecked.
            if (_depCheckerTable.ContainsKey(t))
                counters = await _depCheckerTable[t]((EntityId)id).ConfigureAwait(false);
            else return true;
            if (counters == null || counters.Length == 0) return true;

            var sb = new StringBuilder();
            sb.Append(DepCheckRes.DependMsgHeader);
            foreach (var record in counters)
            {
                var name = Enum.GetName(typeof(EnityType), record.EnityType);

                // The label is the resource named after the enum member; when no resource exists,
                // the raw member name is shown.
                var resStr = DepCheckRes.ResourceManager.GetString(name);
                if (resStr == null) resStr = name;
                sb.AppendLine();
                sb.AppendFormat(DepCheckRes.DependMsgFormat, resStr, record.LinkCount);
            }
            MessageBox.Show(sb.ToString(), DepCheckRes.MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
    }


}
