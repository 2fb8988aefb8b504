/*
 * Loads the certificate-command reasons into a combo box, one ActionReasonListItem per reason.
 * Each item shows its caption through ToString, and the caller reads the chosen reason from the
 * selected item's AssignedItem.
 */
using ProxyService.CRMWebService;

namespace CRMIFS.PKI;

/// <summary>A reason of a certificate command in a combo box.</summary>
public class ActionReasonListItem
{
    /// <summary>
    /// The order of this array is the order of the list, so UserPaperRequest is the one selected by
    /// default.
    /// </summary>
    private static readonly (CertActionReasonConst Reason, string Text)[] Reasons =
    {
        (CertActionReasonConst.UserPaperRequest, "Паперова заява користувача"),
        (CertActionReasonConst.UserPhoneRequest, "Звернення користувача телефоном"),
        (CertActionReasonConst.UserElectronicRequest, "Електронна заява користувача"),
        (CertActionReasonConst.UserElectronicSignedRequest, "Електронна заява з підписом користувача"),
        (CertActionReasonConst.ThirdPartyNotification, "Повідомлення третьої сторони"),
        (CertActionReasonConst.UserBreachOfContract, "Порушення користувачем умов договору"),
        (CertActionReasonConst.Other, "Інше"),
    };

    public ActionReasonListItem(CertActionReasonConst reason, string text)
    {
        AssignedItem = reason;
        Text = text;
    }

    public CertActionReasonConst AssignedItem { get; }

    public string Text { get; }

    public override string ToString() => Text;

    /// <summary>Fills the combo box with every reason and selects the first.</summary>
    public static void FillComboBox(ComboBox comboBox)
    {
        // Clearing first keeps repeated calls from adding the reasons twice.
        comboBox.Items.Clear();
        foreach (var (reason, text) in Reasons)
            comboBox.Items.Add(new ActionReasonListItem(reason, text));
        // With the seven fixed reasons this guard always passes; it only keeps SelectedIndex from
        // being set on an empty list.
        if (comboBox.Items.Count > 0)
            comboBox.SelectedIndex = 0;
    }
}
