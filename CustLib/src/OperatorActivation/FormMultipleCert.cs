/*
 * A dialog for picking one certificate record from a list. Each record becomes a row showing its
 * serial number, its status as localized text and its expiry date, and the row's Tag keeps the
 * record itself. OK is enabled only while a row is selected, so after an OK result SelectedItem
 * reads the chosen record from that Tag.
 */
namespace CustLib.OperatorActivation
{
    public partial class FormMultipleCert : Form
    {
        /// <summary>
        /// Reads the first selected row, so it needs a selection; with MultiSelect off, there is at
        /// most one.
        /// </summary>
        public CipherLtd.PKI.TCiXObjectRec SelectedItem => ((CipherLtd.PKI.TCiXObjectRec)listViewCertList.SelectedItems[0].Tag);

        private void UpdateOkButton()
        {
            buttonOk.Enabled = (listViewCertList.SelectedItems.Count > 0);
        }

        private string DecodeStatus(CipherLtd.PKI.CiXStatus status)
        {
            // The enum member's name is the resource key, and it is also the fallback text when no
            // resource has that key.
            var resKey = status.ToString();
            var resText = CustLibRes.ResourceManager.GetString(resKey);

            if (resText != null) return resText;
            else return resKey;
        }

        private void FillListView(CipherLtd.PKI.TCiXObjectRec[] certificates)
        {
            foreach (var c in certificates)
            {
                string[] row = { c.SerialNumber, DecodeStatus(c.Status), c.NotAfterDateAsDateTime.ToString() };
                var item = new ListViewItem(row)
                {
                    Tag = c
                };

                listViewCertList.Items.Add(item);
            }
        }

        public FormMultipleCert(CipherLtd.PKI.TCiXObjectRec[] certificates)
        {
            InitializeComponent();
            FillListView(certificates);

            // Runs once after filling, so OK starts disabled because no row is selected yet.
            UpdateOkButton();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Guards OK so the dialog closes with OK only when SelectedItem has a row to read.
            if (listViewCertList.SelectedItems.Count > 0)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void listViewCertList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
        }
    }
}
