/*
 * Lets the user edit a copy of the organization positions filter: ID, organization and position
 * name for the search, plus six sort controls. Every control is bound to the clone, so Find only
 * has to set DialogResult to OK.
 */
using System;
using System.Windows.Forms;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;

namespace BaseLib.FindOrderForms
{
    /// <summary>
    /// Find and sort dialog of the organization positions list.
    /// </summary>
    public class FindOrgPos : BaseFindOrderForm
    {
        private TextBox edtId;
        private TextBox edtOrganization;
        private TextBox edtPositionName;
        private SortOrderControl ordOrganization;
        private SortOrderControl ordPositionName;
        private SortOrderControl ordOrgStampEmpowered;
        private SortOrderControl ordID;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordCreated;
        private Button buttonReset;
        private Button buttonFind;
        private Button buttonCancel;

        /// <summary>
        /// A clone of the list's filter: the caller's filter stays as it was when the dialog is
        /// cancelled; after OK the caller takes this one.
        /// </summary>
        public FilterOrgPos CurrentFilter { get; private set; }

        /// <summary>
        /// InitializeComponent runs first so the fields it sets exist before binding.
        /// </summary>
        public FindOrgPos(FilterOrgPos filter)
        {
            InitializeComponent();

            // Clone must return a FilterOrgPos, or as yields null and the bindings below throw.
            CurrentFilter = filter.Clone() as FilterOrgPos;

            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding(edtId, CurrentFilter, x => x.IdSearchString);
            BindHelper.AddBinding(edtOrganization, CurrentFilter, x => x.SearchByOrganizationShortName);
            BindHelper.AddBinding(edtPositionName, CurrentFilter, x => x.SearchByPositionName);

            BindHelper.AddBinding(ordOrganization, CurrentFilter, x => x.OrderByOrganizationShortName);
            BindHelper.AddBinding(ordPositionName, CurrentFilter, x => x.OrderByPositionName);
            BindHelper.AddBinding(ordOrgStampEmpowered, CurrentFilter, x => x.OrderByOrgStampEmpowered);
            BindHelper.AddBinding(ordID, CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding(ordUpdated, CurrentFilter, x => x.OrderByUpdated);
            BindHelper.AddBinding(ordCreated, CurrentFilter, x => x.OrderByCreated);

            // No control here is left unbound, so, unlike the dialogs with combo boxes, no extra
            // reset handler is needed.
            FindOrderHelper.RegisterResetHandler(buttonReset);

            // A picker limited to one organization locks its organization fields.
            CurrentFilter.DisableUnchangableControls(this);
        }

        /// <summary>
        /// Nothing is copied by hand: every control is bound to CurrentFilter.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Example: six sorts fill three rows, so the sort group is 23 + 3 × 27 + 6 = 110 pixels
        /// tall.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            var layout = new FindFormLayout(this);
            edtId = layout.AddField("ID:", new TextBox { Name = "edtId", MaxLength = 19 });
            edtOrganization = layout.AddField("Організація:", new TextBox { Name = "edtOrganization" });
            edtPositionName = layout.AddField("Назва посади:", new TextBox { Name = "edtPositionName" });

            ordOrganization = layout.AddSort("Організація");
            ordPositionName = layout.AddSort("Посада");
            ordOrgStampEmpowered = layout.AddSort("Право печатки");
            ordID = layout.AddSort("ID");
            ordUpdated = layout.AddSort("Оновлено");
            ordCreated = layout.AddSort("Створено");

            layout.Complete("Пошук та сортування посад", out buttonReset, out buttonFind, out buttonCancel);
            buttonFind.Click += buttonFind_Click;
            buttonCancel.Click += buttonCancel_Click;
            Name = "FindOrgPos";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
