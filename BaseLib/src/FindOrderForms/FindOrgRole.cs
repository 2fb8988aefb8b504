/*
 * Lets the user edit a copy of the organization roles filter: ID, organization, a role name box, a
 * decree number and a switchable decree date for the search, plus seven sort controls. The role
 * box offers the cached role names but also accepts typed text. Find copies its text into
 * CurrentFilter, then sets DialogResult to OK. All other controls are bound to the clone through
 * BindHelper.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BaseLib.DbUtils;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;

namespace BaseLib.FindOrderForms
{
    /// <summary>
    /// Find and sort dialog of the list of roles made available in organizations.
    /// </summary>
    public class FindOrgRole : BaseFindOrderForm
    {
        private TextBox edtId;
        private TextBox edtOrganization;
        private ComboBox edtRoleName;
        private TextBox edtDecreeNumber;
        private CheckBox isDecreeDateEnabled;
        private DateTimePicker edtDecreeDate;
        private SortOrderControl ordOrganization;
        private SortOrderControl ordRoleName;
        private SortOrderControl ordDecreeNumber;
        private SortOrderControl ordDecreeDate;
        private SortOrderControl ordID;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordCreated;
        private Button buttonReset;
        private Button buttonFind;
        private Button buttonCancel;

        /// <summary>
        /// A clone of the list's filter, returned to the caller after OK.
        /// </summary>
        public FilterOrgRole CurrentFilter { get; private set; }

        /// <summary>
        /// InitializeComponent must run before the lines below, which fill and bind its controls.
        /// </summary>
        public FindOrgRole(FilterOrgRole filter)
        {
            InitializeComponent();

            // Clone must return a FilterOrgRole, or as gives null and the following lines throw.
            CurrentFilter = filter.Clone() as FilterOrgRole;

            // The role is searched by name (with wildcards), so the list only offers the names of
            // the known roles; any text may still be typed.
            edtRoleName.Items.AddRange(CachedStorage.Instance.OfficialRoles
                .Select(role => role.RoleName).Where(name => !string.IsNullOrEmpty(name)).Distinct().ToArray());

            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding(edtId, CurrentFilter, x => x.IdSearchString);
            BindHelper.AddBinding(edtOrganization, CurrentFilter, x => x.SearchByOrganizationShortName);
            // The role box is bound, yet the Find handler still overwrites SearchByRoleName with
            // the box's text, so what is shown on screen wins.
            BindHelper.AddBinding(edtRoleName, CurrentFilter, x => x.SearchByRoleName);
            BindHelper.AddBinding(edtDecreeNumber, CurrentFilter, x => x.SearchByDecreeNumber);
            BindHelper.AddBinding(edtDecreeDate, CurrentFilter, x => x.SearchByDecreeDate);
            BindHelper.AddBinding(isDecreeDateEnabled, CurrentFilter, x => x.IsSearchByDecreeDate);

            BindHelper.AddBinding(ordOrganization, CurrentFilter, x => x.OrderByOrganizationShortName);
            BindHelper.AddBinding(ordRoleName, CurrentFilter, x => x.OrderByRoleName);
            BindHelper.AddBinding(ordDecreeNumber, CurrentFilter, x => x.OrderByDecreeNumber);
            BindHelper.AddBinding(ordDecreeDate, CurrentFilter, x => x.OrderByDecreeDate);
            BindHelper.AddBinding(ordID, CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding(ordUpdated, CurrentFilter, x => x.OrderByUpdated);
            BindHelper.AddBinding(ordCreated, CurrentFilter, x => x.OrderByCreated);

            // The binding may leave the check box as it was, so the date follows it here too.
            edtDecreeDate.Enabled = isDecreeDateEnabled.Checked;

            // Only this helper's reset is attached here; no handler resets the role box
            // separately.
            FindOrderHelper.RegisterResetHandler(buttonReset);

            CurrentFilter.DisableUnchangableControls(this);
        }

        /// <summary>
        /// The text is stored as it is: empty text is not turned into null.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            // Text typed into the role box or picked from its list is taken as it is on screen.
            CurrentFilter.SearchByRoleName = edtRoleName.Text;
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Example: seven sorts need (7 + 1) / 2 = 4 rows, with ordCreated alone in the left column
        /// of the last one, so the sort group is 23 + 4 × 27 + 6 = 137 pixels tall.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            var layout = new FindFormLayout(this);
            edtId = layout.AddField("ID:", new TextBox { Name = "edtId", MaxLength = 19 });
            edtOrganization = layout.AddField("Організація:", new TextBox { Name = "edtOrganization" });
            edtRoleName = layout.AddField("Роль:", new ComboBox { Name = "edtRoleName", DropDownStyle = ComboBoxStyle.DropDown });
            edtDecreeNumber = layout.AddField("Номер наказу:", new TextBox { Name = "edtDecreeNumber" });
            edtDecreeDate = new DateTimePicker { Name = "edtDecreeDate" };
            isDecreeDateEnabled = layout.AddSwitchedField("Дата наказу:", edtDecreeDate);

            ordOrganization = layout.AddSort("Організація");
            ordRoleName = layout.AddSort("Роль");
            ordDecreeNumber = layout.AddSort("Номер наказу");
            ordDecreeDate = layout.AddSort("Дата наказу");
            ordID = layout.AddSort("ID");
            ordUpdated = layout.AddSort("Оновлено");
            ordCreated = layout.AddSort("Створено");

            layout.Complete("Пошук та сортування ролей організацій", out buttonReset, out buttonFind, out buttonCancel);
            buttonFind.Click += buttonFind_Click;
            buttonCancel.Click += buttonCancel_Click;
            Name = "FindOrgRole";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
