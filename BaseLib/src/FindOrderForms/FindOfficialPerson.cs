/*
 * Lets the user edit a copy of the official persons filter: text fields, a role list and a
 * three-state flag for the search, plus twelve sort controls. The constructor builds the controls
 * with FindFormLayout, clones the filter, fills the role list from the cached roles and binds the
 * remaining controls to the clone. The role list is not bound. Find turns the selected list item
 * into the filter's role id, role name and IsSearchByOfficialRoleId flag, then closes the dialog
 * with OK.
 */
using System;
using System.Windows.Forms;
using BaseLib.DbUtils;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.ListItems;

namespace BaseLib.FindOrderForms
{
    /// <summary>
    /// Find and sort dialog of the official persons list.
    /// </summary>
    public class FindOfficialPerson : BaseFindOrderForm
    {
        private TextBox edtId;
        private TextBox edtPhysicalPerson;
        private TextBox edtOrganization;
        private TextBox edtOrgUnit;
        private TextBox edtPositionName;
        private ComboBox edtRole;
        private TextBox edtWorkPhone;
        private TextBox edtMobilePhone;
        private CheckBox chkRoleBoosted;
        private SortOrderControl ordPhysicalPerson;
        private SortOrderControl ordOrganization;
        private SortOrderControl ordOrgUnit;
        private SortOrderControl ordPositionName;
        private SortOrderControl ordRole;
        private SortOrderControl ordPassport;
        private SortOrderControl ordWorkPhone;
        private SortOrderControl ordMobilePhone;
        private SortOrderControl ordRoleBoosted;
        private SortOrderControl ordID;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordCreated;
        private Button buttonReset;
        private Button buttonFind;
        private Button buttonCancel;

        /// <summary>
        /// A clone of the list's filter, returned to the caller after OK.
        /// </summary>
        public FilterOfficialPerson CurrentFilter { get; private set; }

        /// <summary>
        /// InitializeComponent must run first, since every step below uses the controls it creates.
        /// </summary>
        public FindOfficialPerson(FilterOfficialPerson filter)
        {
            InitializeComponent();

            // Clone must return a FilterOfficialPerson, or as gives null and the lines below
            // throw. The role list is then filled from this clone, and its stored role id is used
            // as the selection only while IsSearchByOfficialRoleId is set; otherwise null is
            // passed.
            CurrentFilter = filter.Clone() as FilterOfficialPerson;

            // The role is searched by its id; the empty first entry searches every role.
            OfficialRoleListItem.CreateComboBoxList(edtRole, CachedStorage.Instance.OfficialRoles,
                CurrentFilter.IsSearchByOfficialRoleId ? CurrentFilter.SearchByOfficialRoleId : (int?)null);

            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding(edtId, CurrentFilter, x => x.IdSearchString);
            BindHelper.AddBinding(edtPhysicalPerson, CurrentFilter, x => x.SearchByPhysicalPersonName);
            BindHelper.AddBinding(edtOrganization, CurrentFilter, x => x.SearchByOrganizationName);
            BindHelper.AddBinding(edtOrgUnit, CurrentFilter, x => x.SearchByOrganizationUnitName);
            BindHelper.AddBinding(edtPositionName, CurrentFilter, x => x.SearchByPositionName);
            BindHelper.AddBinding(edtWorkPhone, CurrentFilter, x => x.SearchByWorkPhone);
            BindHelper.AddBinding(edtMobilePhone, CurrentFilter, x => x.SearchByMobilePhone);
            // Bound to a check state, not a bool, because AddCheck created this box with
            // ThreeState on.
            BindHelper.AddBinding(chkRoleBoosted, CurrentFilter, x => x.SearchByRoleBoostedCheckState);

            BindHelper.AddBinding(ordPhysicalPerson, CurrentFilter, x => x.OrderByPhysicalPersonName);
            BindHelper.AddBinding(ordOrganization, CurrentFilter, x => x.OrderByOrganizationName);
            BindHelper.AddBinding(ordOrgUnit, CurrentFilter, x => x.OrderByOrganizationUnitName);
            BindHelper.AddBinding(ordPositionName, CurrentFilter, x => x.OrderByPositionName);
            BindHelper.AddBinding(ordRole, CurrentFilter, x => x.OrderByRoleName);
            BindHelper.AddBinding(ordPassport, CurrentFilter, x => x.OrderByPassportSeriesNumber);
            BindHelper.AddBinding(ordWorkPhone, CurrentFilter, x => x.OrderByWorkPhone);
            BindHelper.AddBinding(ordMobilePhone, CurrentFilter, x => x.OrderByMobilePhone);
            BindHelper.AddBinding(ordRoleBoosted, CurrentFilter, x => x.OrderByIsRoleBoosted);
            BindHelper.AddBinding(ordID, CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding(ordUpdated, CurrentFilter, x => x.OrderByUpdated);
            BindHelper.AddBinding(ordCreated, CurrentFilter, x => x.OrderByCreated);

            // Attached before the role list handler, so on a click the helper's reset runs first,
            // then the blank role entry is selected.
            FindOrderHelper.RegisterResetHandler(buttonReset);
            // The role list is not bound, so the reset clears it separately.
            buttonReset.Click += (_, _) => edtRole.SelectedIndex = 0;

            // A list locked to one unit (the officials of a unit) keeps the unit's name fixed.
            CurrentFilter.DisableUnchangableControls(this);
        }

        /// <summary>
        /// Id and name come from the same list item, so they always describe one role. Any other
        /// selection, including nothing selected, turns the role search off.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            if (edtRole.SelectedItem is OfficialRoleListItem role)
            {
                CurrentFilter.IsSearchByOfficialRoleId = true;
                CurrentFilter.SearchByOfficialRoleId = role.AssignedItem.OfficialRoleId;
                CurrentFilter.SearchByOfficialRoleString = role.AssignedItem.RoleName;
            }
            else
            {
                // SearchByOfficialRoleId keeps its old value, but the constructor ignores it while
                // this flag is false.
                CurrentFilter.IsSearchByOfficialRoleId = false;
                CurrentFilter.SearchByOfficialRoleString = null;
            }
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Example: twelve sorts fill 12 / 2 = 6 full rows, giving a sort group of 23 + 6 × 27 + 6
        /// = 191 pixels. AddCheck adds 29 pixels to the search group.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            var layout = new FindFormLayout(this);
            edtId = layout.AddField("ID:", new TextBox { Name = "edtId", MaxLength = 19 });
            edtPhysicalPerson = layout.AddField("ПІБ:", new TextBox { Name = "edtPhysicalPerson" });
            edtOrganization = layout.AddField("Організація:", new TextBox { Name = "edtOrganization" });
            edtOrgUnit = layout.AddField("Підрозділ:", new TextBox { Name = "edtOrgUnit" });
            edtPositionName = layout.AddField("Посада:", new TextBox { Name = "edtPositionName" });
            edtRole = layout.AddField("Роль:", new ComboBox { Name = "edtRole", DropDownStyle = ComboBoxStyle.DropDownList });
            edtWorkPhone = layout.AddField("Робочий телефон:", new TextBox { Name = "edtWorkPhone" });
            edtMobilePhone = layout.AddField("Мобільний телефон:", new TextBox { Name = "edtMobilePhone" });
            chkRoleBoosted = layout.AddCheck("Підвищені права", true);
            chkRoleBoosted.Name = "chkRoleBoosted";

            ordPhysicalPerson = layout.AddSort("ПІБ");
            ordOrganization = layout.AddSort("Організація");
            ordOrgUnit = layout.AddSort("Підрозділ");
            ordPositionName = layout.AddSort("Посада");
            ordRole = layout.AddSort("Роль");
            ordPassport = layout.AddSort("Паспорт");
            ordWorkPhone = layout.AddSort("Робочий телефон");
            ordMobilePhone = layout.AddSort("Моб. телефон");
            ordRoleBoosted = layout.AddSort("Підвищені права");
            ordID = layout.AddSort("ID");
            ordUpdated = layout.AddSort("Оновлено");
            ordCreated = layout.AddSort("Створено");

            layout.Complete("Пошук та сортування службових осіб", out buttonReset, out buttonFind, out buttonCancel);
            buttonFind.Click += buttonFind_Click;
            buttonCancel.Click += buttonCancel_Click;
            Name = "FindOfficialPerson";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
