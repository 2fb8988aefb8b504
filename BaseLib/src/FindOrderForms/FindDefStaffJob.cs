/*
 * Lets the user edit a copy of the deferred staff jobs filter: text fields, an action list and two
 * switchable dates for the search, plus eleven sort controls. The constructor builds the controls
 * with FindFormLayout, clones the filter and fills the action list. It binds every other control
 * to the clone through BindHelper, then passes the form to DisableUnchangableControls. The action
 * list is not bound, so Find copies its value into CurrentFilter just before setting DialogResult
 * to OK.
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
    /// Find and sort dialog of the deferred staff jobs list (appointments and dismissals waiting
    /// for their date).
    /// </summary>
    public class FindDefStaffJob : BaseFindOrderForm
    {
        private TextBox edtId;
        private ComboBox edtStaffAction;
        private TextBox edtPhysicalPerson;
        private TextBox edtOrganization;
        private TextBox edtOrgUnit;
        private TextBox edtPositionName;
        private TextBox edtDecreeNumber;
        private CheckBox isDecreeDateEnabled;
        private DateTimePicker edtDecreeDate;
        private CheckBox isInureDateEnabled;
        private DateTimePicker edtInureDate;
        private SortOrderControl ordStaffAction;
        private SortOrderControl ordPhysicalPerson;
        private SortOrderControl ordOrganization;
        private SortOrderControl ordOrgUnit;
        private SortOrderControl ordPositionName;
        private SortOrderControl ordInureDate;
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
        public FilterDefStaffJob CurrentFilter { get; private set; }

        /// <summary>
        /// InitializeComponent runs first because every later step reads the control fields it
        /// assigns.
        /// </summary>
        public FindDefStaffJob(FilterDefStaffJob filter)
        {
            InitializeComponent();

            // Clone must return a FilterDefStaffJob, otherwise as gives null and the next use of
            // CurrentFilter throws; the caller's filter itself is not modified here.
            CurrentFilter = filter.Clone() as FilterDefStaffJob;

            // The action is searched by its name; the empty first entry searches every action.
            edtStaffAction.Items.Add(string.Empty);
            // Null and empty names are dropped, so the blank entry added above is the only empty
            // one and keeps index 0, which the reset handler selects.
            edtStaffAction.Items.AddRange(CachedStorage.Instance.StaffActionType
                .Select(action => action.StaffActiontName).Where(name => !string.IsNullOrEmpty(name)).ToArray());
            // A null stored name selects the blank entry, and so does a name missing from the
            // list, because FirstOrDefault then returns null. Example: such a filter opens with
            // the blank entry, and pressing Find writes null back, which ends that search.
            edtStaffAction.SelectedItem = edtStaffAction.Items.Cast<string>()
                .FirstOrDefault(name => name == (CurrentFilter.SearchByStaffActiontName ?? string.Empty)) ?? string.Empty;

            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding(edtId, CurrentFilter, x => x.IdSearchString);
            BindHelper.AddBinding(edtPhysicalPerson, CurrentFilter, x => x.SearchByPhysicalPersonName);
            BindHelper.AddBinding(edtOrganization, CurrentFilter, x => x.SearchByOrganizationShortName);
            BindHelper.AddBinding(edtOrgUnit, CurrentFilter, x => x.SearchByOrgUnitShortName);
            BindHelper.AddBinding(edtPositionName, CurrentFilter, x => x.SearchByPositionName);
            BindHelper.AddBinding(edtDecreeNumber, CurrentFilter, x => x.SearchByDecreeNumber);
            BindHelper.AddBinding(edtDecreeDate, CurrentFilter, x => x.SearchByDecreeDate);
            BindHelper.AddBinding(isDecreeDateEnabled, CurrentFilter, x => x.IsSearchByDecreeDate);
            BindHelper.AddBinding(edtInureDate, CurrentFilter, x => x.SearchByInureDate);
            BindHelper.AddBinding(isInureDateEnabled, CurrentFilter, x => x.IsSearchByInureDate);

            BindHelper.AddBinding(ordStaffAction, CurrentFilter, x => x.OrderByStaffActiontName);
            BindHelper.AddBinding(ordPhysicalPerson, CurrentFilter, x => x.OrderByPhysicalPersonName);
            BindHelper.AddBinding(ordOrganization, CurrentFilter, x => x.OrderByOrganizationShortName);
            BindHelper.AddBinding(ordOrgUnit, CurrentFilter, x => x.OrderByOrgUnitShortName);
            BindHelper.AddBinding(ordPositionName, CurrentFilter, x => x.OrderByPositionName);
            BindHelper.AddBinding(ordInureDate, CurrentFilter, x => x.OrderByInureDate);
            BindHelper.AddBinding(ordDecreeNumber, CurrentFilter, x => x.OrderByDecreeNumber);
            BindHelper.AddBinding(ordDecreeDate, CurrentFilter, x => x.OrderByDecreeDate);
            BindHelper.AddBinding(ordID, CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding(ordUpdated, CurrentFilter, x => x.OrderByUpdated);
            BindHelper.AddBinding(ordCreated, CurrentFilter, x => x.OrderByCreated);

            // Brings each picker in line with its switch once the bindings have set the check
            // boxes, whether or not CheckedChanged fired; FindFormLayout handles later changes.
            edtDecreeDate.Enabled = isDecreeDateEnabled.Checked;
            edtInureDate.Enabled = isInureDateEnabled.Checked;

            // The helper's handler is attached first, so on a click it runs before the action list
            // returns to its blank entry.
            FindOrderHelper.RegisterResetHandler(buttonReset);
            // The action list is not bound, so the reset clears it separately.
            buttonReset.Click += (_, _) => edtStaffAction.SelectedIndex = 0;

            CurrentFilter.DisableUnchangableControls(this);
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // An empty action name means every action; the filter skips empty text.
            var action = edtStaffAction.SelectedItem as string;
            CurrentFilter.SearchByStaffActiontName = string.IsNullOrEmpty(action) ? null : action;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The layout also gives buttonCancel DialogResult.Cancel and makes it the CancelButton, so
        /// Escape has the same effect.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The order of the Add calls sets the top-down and tab order of the search fields and
        /// places the sort controls two per row. Example: eleven sorts give (11 + 1) / 2 = 6 rows,
        /// so the sort group is 23 + 6 × 27 + 6 = 191 pixels tall.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            var layout = new FindFormLayout(this);
            edtId = layout.AddField("ID:", new TextBox { Name = "edtId", MaxLength = 19 });
            edtStaffAction = layout.AddField("Дія:", new ComboBox { Name = "edtStaffAction", DropDownStyle = ComboBoxStyle.DropDownList });
            edtPhysicalPerson = layout.AddField("Фізична особа (ПІБ):", new TextBox { Name = "edtPhysicalPerson" });
            edtOrganization = layout.AddField("Організація:", new TextBox { Name = "edtOrganization" });
            edtOrgUnit = layout.AddField("Підрозділ:", new TextBox { Name = "edtOrgUnit" });
            edtPositionName = layout.AddField("Посада:", new TextBox { Name = "edtPositionName" });
            edtDecreeNumber = layout.AddField("Номер наказу:", new TextBox { Name = "edtDecreeNumber" });
            edtDecreeDate = new DateTimePicker { Name = "edtDecreeDate" };
            isDecreeDateEnabled = layout.AddSwitchedField("Дата наказу:", edtDecreeDate);
            edtInureDate = new DateTimePicker { Name = "edtInureDate" };
            isInureDateEnabled = layout.AddSwitchedField("Дата набрання чинності:", edtInureDate);

            ordStaffAction = layout.AddSort("Дія");
            ordPhysicalPerson = layout.AddSort("Фізична особа");
            ordOrganization = layout.AddSort("Організація");
            ordOrgUnit = layout.AddSort("Підрозділ");
            ordPositionName = layout.AddSort("Посада");
            ordInureDate = layout.AddSort("Дата виконання");
            ordDecreeNumber = layout.AddSort("Номер наказу");
            ordDecreeDate = layout.AddSort("Дата наказу");
            ordID = layout.AddSort("ID");
            ordUpdated = layout.AddSort("Оновлено");
            ordCreated = layout.AddSort("Створено");

            layout.Complete("Пошук та сортування кадрових завдань", out buttonReset, out buttonFind, out buttonCancel);
            buttonFind.Click += buttonFind_Click;
            buttonCancel.Click += buttonCancel_Click;
            Name = "FindDefStaffJob";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
