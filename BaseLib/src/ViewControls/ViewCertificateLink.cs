using System;
using System.Windows.Forms;
using ModelLayer;
using BaseLib.Navigate;
using BaseLib.Navigators;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Grid of the links between keys and certificates. Its navigator serves an empty page and
    /// supports neither opening nor finding, so the grid shows only the row number and ID columns
    /// every list has.
    /// </summary>
    public class ViewCertificateLink : ViewNavTable
    {
        public override INavigator InitializeNavigator(INavigatorExView view)
        {
            // Nothing can be opened or searched, so only paging and refresh stay on the toolbar.
            ButtonAddItem.Visible = false;
            ButtonEditItem.Visible = false;
            ButtonDeleteItem.Visible = false;
            return new CertificateLinkNavigator(view);
        }

        /// <summary>
        /// Links are not deleted from the client, so the audit mode adds no "deleted" column.
        /// </summary>
        public ViewCertificateLink() : base(false)
        {
        }
    }
}
