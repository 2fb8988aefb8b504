/*
 * Dialog that writes a reason source and explanation into the PkiRequestConfig given to its
 * constructor, changing that object in place and exposing it again through Config.
 */
using CRMIFS.PKI;
using ProxyService.CRMWebService;
using static ProxyService.CRMWebService.CertActionReasonConst;

namespace CustLib.PKI;

public partial class FormRequestConfig : Form
{
    public PkiRequestConfig Config { get; private set; }

    public FormRequestConfig(PkiRequestConfig config)
    {
        InitializeComponent();
        Config = config;
        // Config is assigned first because the selection handler writes to it if filling selects
        // an item.
        ActionReasonListItem.FillComboBox(edtReqSrc);
    }

    private void cmdOk_Click(object sender, EventArgs e)
    {
        Config.ReasonDetails = edtDetails.Text;
        var item = edtReqSrc.SelectedItem as ActionReasonListItem;
        // With nothing selected, the source falls back to OTHER.
        Config.ReasonSource = item == null ? OTHER : item.AssignedItem;
        DialogResult = DialogResult.OK;
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    private void edtReqSrc_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (edtReqSrc.SelectedItem is ActionReasonListItem) {
            var item = edtReqSrc.SelectedItem as ActionReasonListItem;
            // Written on selection, so ReasonSource changes even if the dialog is later cancelled.
            Config.ReasonSource = item.AssignedItem;
        }
    }
}
