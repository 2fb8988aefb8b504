/*
 * Forces a relogin: it may warn the user, marks relogin as required, records the reason and closes
 * every open form.
 */
using System;
using System.Windows.Forms;

namespace BaseLib.ReloginInitiator
{
    public static class ReloginInitiator
    {
        /// <summary>Why the last relogin was started.</summary>
        public static ReloginReason LastReason { get; private set; }

        public static void InitiateRelogin(ReloginReason reason)
        {
            // While a relogin is pending, further calls do nothing.
            if (VolatileStorage.Instance.IsReloginRequired)
            {
                return;
            }

            // Looks up the message by the enum member's name; with no text, no box is shown.
            string resString = ReloginRes.ResourceManager.GetString(Enum.GetName(typeof(ReloginReason), reason));
            if (!String.IsNullOrEmpty(resString))
            {
                MessageBox.Show(resString, ReloginRes.MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            VolatileStorage.Instance.IsReloginRequired = true;
            LastReason = reason;
            // Runs backwards because each closed form leaves Application.OpenForms, which shifts
            // later indexes.
            for (int i = Application.OpenForms.Count - 1; i >= 0; --i)
            {
                Application.OpenForms[i].Close();
            }
        }
    }
}
