/*
 * Lets the user edit a copy of an organization filter through data-bound controls, which the
 * caller reads back as CurrentFilter after the dialog closes with OK. The constructor clones the
 * filter and binds each search field and sort control to one of the copy's properties. It then
 * wires the shared reset button and finally passes the finished form to
 * DisableUnchangableControls.
 */
using System.Windows.Forms;

using BaseLib.EntityDialogs;
using BaseLib.FindFilters;

namespace BaseLib.FindOrderForms
{
    public partial class FindOrganization : BaseFindOrderForm
    {
        public FilterOrganization CurrentFilter { get; private set; }

        public FindOrganization(FilterOrganization filterOrg)
        {
            InitializeComponent();

            // The controls edit this clone, so the filter passed in stays unchanged when the
            // dialog is cancelled.
            CurrentFilter = filterOrg.Clone() as FilterOrganization;

            // Search
            BindHelper.AddBinding(edtShortName, CurrentFilter, x => x.SearchByShortName);
            BindHelper.AddBinding(medtOrgCode, CurrentFilter, x => x.SearchByOrgNumString);
            BindHelper.AddBinding(edtHeadName, CurrentFilter, x => x.SearchByHeadName);
            // Order
            BindHelper.AddBinding(ordShortName, CurrentFilter, x => x.OrderByShortName);
            BindHelper.AddBinding(ordOrgNum, CurrentFilter, x => x.OrderByOrgNum);
            BindHelper.AddBinding(ordHeadName, CurrentFilter, x => x.OrderByHeadName);
            BindHelper.AddBinding(ordOfficialPersonChildCount, CurrentFilter, x => x.OrderByOfficialPersonChildCount);
            BindHelper.AddBinding(ordOrgUnitChildCount, CurrentFilter, x => x.OrderByOrgUnitChildCount);

            BindHelper.AddBinding(ordID, CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding(ordUpdated, CurrentFilter, x => x.OrderByUpdated);
            BindHelper.AddBinding(ordCreated, CurrentFilter, x => x.OrderByCreated);

            //Search by Id
            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding(edtId, CurrentFilter, x => x.IdSearchString);
            FindOrderHelper.RegisterResetHandler(buttonReset);
            // This is called only after all controls exist and every binding is in place.
            CurrentFilter.DisableUnchangableControls(this);
        }

        private void buttonFind_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes a modal dialog; the caller then reads CurrentFilter.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
