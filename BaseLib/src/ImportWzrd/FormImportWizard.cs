/*
 * Walks the user through three panels that share one client area. ShowStep keeps exactly one of
 * them visible and sets the step title, the Back, Next and Finish buttons and the Enter key to
 * match. The constructor reads the person and the order from ImportWizardBase once. It then
 * prefills every control from them and from the organization, unit, position and date the file
 * names. Changing the organization, the appoint check box or either order radio button runs
 * UpdateAppointState, which keeps the dependent pickers filtered and enabled together. Next from
 * the appointment step and Finish both go through ValidateAppointment, and only Finish writes the
 * public result properties.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AsyncOpLib;
using BaseLib.EntityDialogs;
using BaseLib.ListItems;
using BaseLib.Navigators;
using BaseLib.PickEntityControls;
using ModelLayer;
using ProxyService.CRMWebService;
using ProxyService.EditContext;

namespace BaseLib.ImportWzrd
{
    /// <summary>
    /// The import wizard of one personal data file, in three steps: the person read from the file
    /// (whether such a passport is already registered, with the full card to check and correct it),
    /// the appointment to a position (organization, unit, position, role, date and the order, an
    /// existing one or a new one made from the file's), and a summary. Finish leaves the results in
    /// PhysicalPersonRecord, IsAppointOfficialPerson, IsUseExistingOrgDecree, OrgDecreeData and
    /// AppointJob for the caller to save; the wizard can be shown again with its data after a
    /// failed save.
    /// </summary>
    public class FormImportWizard : Form
    {
        /// <summary>StaffActionTypeId of an appointment, as AppointPositionForm makes it.</summary>
        private const byte AppointActionTypeId = (byte)StaffActionTypeConst.AppointPosition;

        private readonly ImportWizardBase _wizard;
        /// <summary>
        /// The registered order matching the file's order, or null when none was found; when
        /// present it is preselected on the appointment step.
        /// </summary>
        private readonly OrgDecree _foundOrgDecree;
        /// <summary>
        /// The order as read from the file; its number and dates prefill the new-order fields, and
        /// Finish copies its description, body and file extension into a new order.
        /// </summary>
        private readonly OrgDecree _importedOrgDecree;
        /// <summary>
        /// Index into _pages of the step on screen; only ShowStep sets it, and the Next and Back
        /// handlers step from it.
        /// </summary>
        private int _step;

        /// <summary>
        /// The step panels in order; all are docked Fill in the same area, so a step is shown by
        /// hiding the others.
        /// </summary>
        private Panel[] _pages;
        private Label labelStepTitle;
        private Panel panelPerson;
        private TextBox edtPersonSummary;
        private Label labelPersonStatus;
        private Button buttonEditPerson;
        private Panel panelAppoint;
        private CheckBox chkAppoint;
        private GroupBox groupAppoint;
        private PickOrganizationControl pickOrganization;
        private PickOrgUnitControl pickOrgUnit;
        private Label labelOrgUnitTip;
        private PickOrgPositionControl pickOrgPosition;
        private Label labelPositionTip;
        private ComboBox edtRole;
        private DateTimePicker edtInureDate;
        private RadioButton rbExistingDecree;
        private PickOrgDecreeControl pickOrgDecree;
        private Label labelFoundDecree;
        private RadioButton rbNewDecree;
        private TextBox edtDecreeNumber;
        private DateTimePicker edtDecreeDate;
        private DateTimePicker edtDecreeInureDate;
        private Panel panelSummary;
        private TextBox edtSummary;
        private Button buttonBack;
        private Button buttonNext;
        private Button buttonFinish;
        private Button buttonCancel;

        /// <summary>The person to register, read from the file and possibly corrected.</summary>
        public PhysicalPerson PhysicalPersonRecord { get; private set; }

        /// <summary>An appointment job is to be made for the person.</summary>
        public bool IsAppointOfficialPerson { get; private set; }

        /// <summary>OrgDecreeData is a registered order (it has its id); otherwise it is to be added.</summary>
        public bool IsUseExistingOrgDecree { get; private set; }

        /// <summary>The order of the appointment.</summary>
        public OrgDecree OrgDecreeData { get; private set; }

        /// <summary>
        /// The appointment job without its person and order ids, which the caller sets once they
        /// are saved.
        /// </summary>
        public DeferredStaffJob AppointJob { get; private set; }

        /// <summary>
        /// The order of these steps matters. The radio buttons and chkAppoint are set before
        /// UpdateAppointState reads them, and ShowStep(0) runs last so the first page and buttons
        /// reflect everything prefilled.
        /// </summary>
        public FormImportWizard(ImportWizardBase wizard)
        {
            _wizard = wizard;
            InitializeComponent();

            PhysicalPerson existingPerson = null;
            OrgDecree foundDecree = null;
            var person = new PhysicalPerson();
            // The blank record is initialized as a new one before the file's data are imported
            // into it.
            PhysicalPersonNavigator.InitializeNewRecord(person);
            SimpleAsync.Execute(async () =>
            {
                // Awaited one after another: the person is imported first, then the
                // registered-person and registered-order lookups run.
                await wizard.ImportPhysicalPerson(person);
                existingPerson = await wizard.IsPhysicalPersonExist();
                foundDecree = await wizard.IsOrgDecreeExist();
            });
            // The locals filled inside the delegate are read once Execute returns.
            PhysicalPersonRecord = person;
            _foundOrgDecree = foundDecree;

            _importedOrgDecree = new OrgDecree();
            // Unlike the person, the order is imported with a direct call, not inside SimpleAsync.
            wizard.ImportOrgDecree(_importedOrgDecree);

            // A non-null existingPerson means the passport is already registered; that case gets
            // the warning text in dark red, otherwise the neutral check-required text.
            labelPersonStatus.Text = existingPerson != null ? ImportWzrdRes.TextAlreadyInBase : ImportWzrdRes.TextCheckRequired;
            labelPersonStatus.ForeColor = existingPerson != null ? Color.DarkRed : SystemColors.ControlText;
            ShowPersonSummary();

            // The appointment is prefilled with what the file suggests.
            pickOrganization.SelectedItem = wizard.UserSpecifiedOrganization;
            // The unit, position and order pickers are limited to the file's organization before
            // anything is chosen; with no organization the filters get null.
            pickOrgUnit.OrganizationFilter = wizard.UserSpecifiedOrganization;
            pickOrgUnit.SelectedItem = wizard.UserSpecifiedOrgUnit;
            pickOrgPosition.FilterOrganizationId = wizard.UserSpecifiedOrganization?.OrganizationId;
            pickOrgDecree.FilterOrganizationId = wizard.UserSpecifiedOrganization?.OrganizationId;
            // A hint in grey beside the caption, shown only when the file carried a unit code or a
            // position name.
            labelOrgUnitTip.Text = string.IsNullOrEmpty(wizard.UserSpecifiedOrgUnitTip) ? string.Empty : "Код підрозділу у файлі: " + wizard.UserSpecifiedOrgUnitTip;
            labelPositionTip.Text = string.IsNullOrEmpty(wizard.UserSpecifiedPositionTip) ? string.Empty : "Посада у файлі: " + wizard.UserSpecifiedPositionTip;
            // A date missing from the file would fail the picker's range, so ClampDate is applied
            // before every Value assignment.
            edtInureDate.Value = ClampDate(wizard.UserSpecifiedInureDate);
            // With a null organization the role list stays empty.
            FillRoles(wizard.UserSpecifiedOrganization);

            edtDecreeNumber.Text = _importedOrgDecree.DecreeNumber ?? string.Empty;
            edtDecreeDate.Value = ClampDate(_importedOrgDecree.DecreeDate);
            edtDecreeInureDate.Value = ClampDate(_importedOrgDecree.InureDate);

            if (_foundOrgDecree != null)
            {
                // The file's order is already registered: the registered one is offered first.
                pickOrgDecree.SelectedItem = _foundOrgDecree;
                labelFoundDecree.Text = string.Format(ImportWzrdRes.DecreeFormat, _foundOrgDecree.DecreeNumber, _foundOrgDecree.DecreeDate)
                    + Environment.NewLine + ImportWzrdRes.MsgCheckOrgDecree;
                rbExistingDecree.Checked = true;
            }
            else
            {
                labelFoundDecree.Text = string.Empty;
                rbNewDecree.Checked = true;
            }

            // A file with an organization or an order is meant for an appointment.
            chkAppoint.Checked = wizard.UserSpecifiedOrganization != null || !string.IsNullOrEmpty(_importedOrgDecree.DecreeNumber);
            UpdateAppointState();
            ShowStep(0);
        }

        /// <summary>
        /// DateTime.MinValue, the default of an unset DateTime, lies below the picker's minimum and
        /// becomes today's date. Anything above the maximum is cut to the maximum, and values in
        /// range pass unchanged.
        /// </summary>
        private static DateTime ClampDate(DateTime value)
        {
            if (value < DateTimePicker.MinimumDateTime)
                return DateTime.Now.Date;
            return value > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : value;
        }

        /// <summary>
        /// Rebuilds the read-only person text from PhysicalPersonRecord; runs at construction and
        /// after each visit to the person card.
        /// </summary>
        private void ShowPersonSummary()
        {
            var person = PhysicalPersonRecord;
            var text = new StringBuilder();
            text.AppendLine("ПІБ: " + person.GetFormattedName());
            // Gender true is shown as male, false as female.
            text.AppendLine("Стать: " + (person.Gender ? ListItemsRes.GenderMale : ListItemsRes.GenderFemale));
            text.AppendLine("Дата народження: " + person.DateOfBirth.ToShortDateString());
            text.AppendLine("Паспорт: " + person.PassportSeriesNumber + ", виданий " + person.PassportIssueDate.ToShortDateString() + " " + person.PassportAuthority);
            text.AppendLine("РНОКПП (ДРФО): " + person.DRFO);
            text.AppendLine("Адреса реєстрації: " + FormatAddress(person.PassportProvince, person.PassportDistrict, person.PassportLocality,
                person.PassportStreet, person.PassportHouse, person.PassportBldg, person.PassportApartment));
            text.AppendLine("Адреса проживання: " + FormatAddress(person.RealProvince, person.RealDistrict, person.RealLocality,
                person.RealStreet, person.RealHouse, person.RealBldg, person.RealApartment));
            // Blank numbers are skipped, so with none the line ends right after its caption.
            text.AppendLine("Телефони: " + string.Join(", ", new[] { person.PhoneHome, person.PhoneMobile }.Where(p => !string.IsNullOrWhiteSpace(p))));
            text.AppendLine("Ел. пошта: " + string.Join(", ", new[] { person.Email, person.AltEmail }.Where(p => !string.IsNullOrWhiteSpace(p))));
            text.AppendLine("Фото: " + (person.IsPhotoPresent() ? "є" : "немає") + "; зразок підпису: " + (person.IsScanSignPresent() ? "є" : "немає"));
            edtPersonSummary.Text = text.ToString();
        }

        /// <summary>
        /// Joins only the non-blank parts; for example ("A", "", null, "B") gives "A, B", and
        /// all-blank parts give an empty string.
        /// </summary>
        private static string FormatAddress(params string[] parts)
        {
            return string.Join(", ", parts.Where(part => !string.IsNullOrWhiteSpace(part)));
        }

        private void buttonEditPerson_Click(object sender, EventArgs e)
        {
            // The card edits the record itself; it is saved only when the wizard finishes.
            var editCtx = new PhysicalPersonEditCtx(PhysicalPersonRecord, ContextMode.New,
                VolatileStorage.Instance.LoginContext.SignProvider);
            var form = new AddEditPhysicalPersonForm(editCtx, true);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                PhysicalPersonRecord = form.EditCtx.Entity;
            }
            // Rebuilt whatever the dialog result, because the card works on the same record
            // object.
            ShowPersonSummary();
        }

        /// <summary>
        /// Reloads the roles of the given organization, passing along the id of the role chosen
        /// before; a null organization leaves an empty list.
        /// </summary>
        private void FillRoles(Organization organization)
        {
            var current = (edtRole.SelectedItem as OfficialRoleListItem)?.AssignedItem.OfficialRoleId;
            OfficialRole[] roles = new OfficialRole[0];
            if (organization != null)
                SimpleAsync.Execute(async () => roles = await organization.GetAvailableRoles());
            OfficialRoleListItem.CreateComboBoxList(edtRole, roles, current);
        }

        /// <summary>
        /// Runs when the organization changes: each dependent picker is refiltered, and a selection
        /// belonging to another organization is cleared. For example, a unit of organization A is
        /// dropped when B is chosen.
        /// </summary>
        private void pickOrganization_ItemSelectionChanged(object sender, EventArgs e)
        {
            var organization = pickOrganization.SelectedItem;
            var organizationId = organization?.OrganizationId;
            // The unit, position, role and order must belong to the chosen organization.
            pickOrgUnit.OrganizationFilter = organization;
            if (pickOrgUnit.SelectedItem != null && pickOrgUnit.SelectedItem.OrganizationId != organizationId)
                pickOrgUnit.SelectedItem = null;
            pickOrgPosition.FilterOrganizationId = organizationId;
            if (pickOrgPosition.SelectedItem != null && pickOrgPosition.SelectedItem.OrganizationId != organizationId)
                pickOrgPosition.SelectedItem = null;
            pickOrgDecree.FilterOrganizationId = organizationId;
            if (pickOrgDecree.SelectedItem != null && pickOrgDecree.SelectedItem.OrganizationId != organizationId)
                pickOrgDecree.SelectedItem = null;
            FillRoles(organization);
            UpdateAppointState();
        }

        /// <summary>
        /// Disabling groupAppoint disables everything inside it. Unit, position and role need an
        /// organization first. The order picker is usable only with an organization and the
        /// existing-order choice, and the new-order fields only with the new-order choice.
        /// </summary>
        private void UpdateAppointState()
        {
            groupAppoint.Enabled = chkAppoint.Checked;
            bool hasOrganization = pickOrganization.SelectedItem != null;
            pickOrgUnit.ReadOnly = pickOrgPosition.ReadOnly = !hasOrganization;
            edtRole.Enabled = hasOrganization;
            pickOrgDecree.ReadOnly = !hasOrganization || !rbExistingDecree.Checked;
            edtDecreeNumber.Enabled = edtDecreeDate.Enabled = edtDecreeInureDate.Enabled = rbNewDecree.Checked;
        }

        /// <summary>
        /// Checks the appointment step; a missing choice is reported and keeps the wizard on it.
        /// </summary>
        private bool ValidateAppointment()
        {
            // Without an appointment there is nothing to check on this step.
            if (!chkAppoint.Checked)
                return true;
            // Which order is required depends on the radio button: a picked registered order, or a
            // new number that passes IsDecreeNumberValid.
            bool decreeValid = rbExistingDecree.Checked
                ? pickOrgDecree.SelectedItem != null
                : EntityDialogHelper.IsDecreeNumberValid(edtDecreeNumber.Text.Trim());
            if (pickOrganization.SelectedItem == null || pickOrgUnit.SelectedItem == null || pickOrgPosition.SelectedItem == null
                || !(edtRole.SelectedItem is OfficialRoleListItem) || !decreeValid)
            {
                EntityDialogHelper.MsgInvalidData();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows page step (0 to 2) and sets the title from the panel's Tag, e.g. step 1 gives
        /// "Крок 2 з 3. Призначення на посаду".
        /// </summary>
        private void ShowStep(int step)
        {
            _step = step;
            for (int i = 0; i < _pages.Length; i++)
                _pages[i].Visible = i == step;
            labelStepTitle.Text = string.Format("Крок {0} з {1}. {2}", step + 1, _pages.Length, _pages[step].Tag);
            buttonBack.Enabled = step > 0;
            buttonNext.Enabled = step < _pages.Length - 1;
            buttonFinish.Enabled = step == _pages.Length - 1;
            // The summary is rebuilt each time the last page appears, so it reflects changes made
            // after going back.
            if (step == _pages.Length - 1)
                ShowSummary();
            // Enter presses Next on the first two pages and Finish on the last.
            AcceptButton = step == _pages.Length - 1 ? buttonFinish : buttonNext;
        }

        private void ShowSummary()
        {
            var text = new StringBuilder();
            text.AppendLine(ImportWzrdRes.MsgCheckPhy);
            text.AppendLine();
            text.AppendLine("Фізична особа: " + PhysicalPersonRecord.GetFormattedName() + " (" + PhysicalPersonRecord.PassportSeriesNumber + ")");
            if (chkAppoint.Checked)
            {
                text.AppendLine("Призначення на посаду:");
                text.AppendLine("  Організація: " + pickOrganization.SelectedItem?.ShortName);
                text.AppendLine("  Підрозділ: " + pickOrgUnit.SelectedItem?.ShortName);
                text.AppendLine("  Посада: " + pickOrgPosition.SelectedItem?.PositionName);
                text.AppendLine("  Роль: " + (edtRole.SelectedItem as OfficialRoleListItem)?.AssignedItem.RoleName);
                text.AppendLine("  Дата набрання чинності: " + edtInureDate.Value.ToShortDateString());
                // The registered order is listed when that choice has a selection; otherwise the
                // typed number and date are shown as a new order.
                if (rbExistingDecree.Checked && pickOrgDecree.SelectedItem != null)
                    text.AppendLine("  Наказ (наявний): " + string.Format(ImportWzrdRes.DecreeFormat, pickOrgDecree.SelectedItem.DecreeNumber, pickOrgDecree.SelectedItem.DecreeDate));
                else
                    text.AppendLine("  Наказ (новий): " + string.Format(ImportWzrdRes.DecreeFormat, edtDecreeNumber.Text.Trim(), edtDecreeDate.Value));
            }
            else
            {
                text.AppendLine("Без призначення на посаду.");
            }
            edtSummary.Text = text.ToString();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Only the appointment page (index 1) is validated; the person page has no required
            // input here.
            if (_step == 1 && !ValidateAppointment())
                return;
            if (_step < _pages.Length - 1)
                ShowStep(_step + 1);
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            if (_step > 0)
                ShowStep(_step - 1);
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // Checked again at Finish; on failure the wizard returns to the appointment page so
            // the missing choice can be made.
            if (!ValidateAppointment())
            {
                ShowStep(1);
                return;
            }

            IsAppointOfficialPerson = chkAppoint.Checked;
            if (IsAppointOfficialPerson)
            {
                // Validation guarantees the organization, unit, position and role are selected, so
                // these dereferences hold.
                var organizationId = pickOrganization.SelectedItem.OrganizationId;
                IsUseExistingOrgDecree = rbExistingDecree.Checked;
                if (IsUseExistingOrgDecree)
                {
                    // The registered order object is handed on as is.
                    OrgDecreeData = pickOrgDecree.SelectedItem;
                }
                else
                {
                    // A new order keeps the file's scan and description; number and dates are as
                    // edited here.
                    OrgDecreeData = new OrgDecree
                    {
                        OrganizationId = organizationId,
                        DecreeNumber = edtDecreeNumber.Text.Trim(),
                        DecreeDate = edtDecreeDate.Value.Date,
                        InureDate = edtDecreeInureDate.Value.Date,
                        Description = _importedOrgDecree.Description ?? string.Empty,
                        DecreeBody = _importedOrgDecree.DecreeBody,
                        FileNameExtention = _importedOrgDecree.FileNameExtention
                    };
                }

                // Made anew on every finish, so a wizard shown again after a failed save creates
                // the job again.
                AppointJob = new DeferredStaffJob
                {
                    StaffActionTypeId = AppointActionTypeId,
                    OrgUnitId = pickOrgUnit.SelectedItem.OrgUnitId,
                    OrgPositionId = pickOrgPosition.SelectedItem.OrgPositionId,
                    OfficialRoleId = ((OfficialRoleListItem)edtRole.SelectedItem).AssignedItem.OfficialRoleId,
                    InureDate = edtInureDate.Value.Date
                };
            }
            else
            {
                // Results from an earlier finish are cleared, so a wizard shown again without an
                // appointment returns no stale order or job.
                IsUseExistingOrgDecree = false;
                OrgDecreeData = null;
                AppointJob = null;
            }
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #region Layout

        /// <summary>
        /// Adds an auto-sized label at the given point in parent and returns it.
        /// </summary>
        private static Label AddLabel(Control parent, string text, int left, int top)
        {
            var label = new Label { AutoSize = true, Location = new Point(left, top), Text = text };
            parent.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Places, sizes and adds the control, then returns it typed as T so it can be assigned and
        /// configured in one expression.
        /// </summary>
        private static T AddControl<T>(Control parent, T control, int left, int top, int width, int tabIndex) where T : Control
        {
            control.Location = new Point(left, top);
            control.Width = width;
            control.TabIndex = tabIndex;
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Builds all three pages in code and fills _pages. Each page's Tag holds its step title,
        /// which ShowStep reads. Tab indexes are numbered within each container.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            labelStepTitle = new Label
            {
                Dock = DockStyle.Top,
                Font = new Font(Font, FontStyle.Bold),
                Height = 28,
                Padding = new Padding(8, 6, 8, 0),
                Name = "labelStepTitle"
            };

            // Step 1: the person.
            panelPerson = new Panel { Dock = DockStyle.Fill, Name = "panelPerson", Tag = "Фізична особа" };
            labelPersonStatus = AddLabel(panelPerson, string.Empty, 10, 8);
            labelPersonStatus.AutoSize = false;
            labelPersonStatus.Size = new Size(540, 36);
            edtPersonSummary = AddControl(panelPerson, new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                BackColor = SystemColors.Window,
                Height = 280,
                Name = "edtPersonSummary"
            }, 10, 48, 540, 0);
            buttonEditPerson = AddControl(panelPerson, new Button
            {
                Height = 28,
                Name = "buttonEditPerson",
                Text = "Перевірити та виправити...",
                UseVisualStyleBackColor = true
            }, 10, 336, 200, 1);
            buttonEditPerson.Click += buttonEditPerson_Click;

            // Step 2: the appointment.
            panelAppoint = new Panel { Dock = DockStyle.Fill, Name = "panelAppoint", Tag = "Призначення на посаду" };
            chkAppoint = AddControl(panelAppoint, new CheckBox
            {
                AutoSize = true,
                Name = "chkAppoint",
                Text = "Призначити на посаду",
                UseVisualStyleBackColor = true
            }, 10, 6, 300, 0);
            chkAppoint.CheckedChanged += (_, _) => UpdateAppointState();

            groupAppoint = new GroupBox { Location = new Point(10, 30), Size = new Size(540, 346), Name = "groupAppoint", TabIndex = 1 };
            panelAppoint.Controls.Add(groupAppoint);
            AddLabel(groupAppoint, "Організація:", 8, 16);
            pickOrganization = AddControl(groupAppoint, new PickOrganizationControl { Name = "pickOrganization", DisplayText = "" }, 10, 33, 520, 0);
            pickOrganization.ItemSelectionChanged += pickOrganization_ItemSelectionChanged;
            AddLabel(groupAppoint, "Підрозділ:", 8, 60);
            labelOrgUnitTip = AddLabel(groupAppoint, string.Empty, 150, 60);
            labelOrgUnitTip.ForeColor = SystemColors.GrayText;
            pickOrgUnit = AddControl(groupAppoint, new PickOrgUnitControl { Name = "pickOrgUnit", DisplayText = "", HideReorganizing = true }, 10, 77, 520, 1);
            AddLabel(groupAppoint, "Посада:", 8, 104);
            labelPositionTip = AddLabel(groupAppoint, string.Empty, 150, 104);
            labelPositionTip.ForeColor = SystemColors.GrayText;
            pickOrgPosition = AddControl(groupAppoint, new PickOrgPositionControl { Name = "pickOrgPosition", DisplayText = "" }, 10, 121, 520, 2);
            AddLabel(groupAppoint, "Роль:", 8, 148);
            edtRole = AddControl(groupAppoint, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "edtRole" }, 10, 165, 300, 3);
            AddLabel(groupAppoint, "Дата набрання чинності:", 330, 148);
            edtInureDate = AddControl(groupAppoint, new DateTimePicker { Name = "edtInureDate" }, 330, 165, 200, 4);

            rbExistingDecree = AddControl(groupAppoint, new RadioButton { AutoSize = true, Name = "rbExistingDecree", Text = "Наявний наказ:", UseVisualStyleBackColor = true }, 10, 196, 200, 5);
            rbExistingDecree.CheckedChanged += (_, _) => UpdateAppointState();
            pickOrgDecree = AddControl(groupAppoint, new PickOrgDecreeControl { Name = "pickOrgDecree", DisplayText = "" }, 28, 219, 502, 6);
            labelFoundDecree = AddLabel(groupAppoint, string.Empty, 28, 245);
            labelFoundDecree.AutoSize = false;
            labelFoundDecree.Size = new Size(502, 44);
            labelFoundDecree.ForeColor = SystemColors.GrayText;
            rbNewDecree = AddControl(groupAppoint, new RadioButton { AutoSize = true, Name = "rbNewDecree", Text = "Новий наказ з файлу:", UseVisualStyleBackColor = true }, 10, 290, 200, 7);
            rbNewDecree.CheckedChanged += (_, _) => UpdateAppointState();
            AddLabel(groupAppoint, "Номер:", 26, 316);
            edtDecreeNumber = AddControl(groupAppoint, new TextBox { Name = "edtDecreeNumber" }, 76, 313, 120, 8);
            AddLabel(groupAppoint, "від", 202, 316);
            edtDecreeDate = AddControl(groupAppoint, new DateTimePicker { Name = "edtDecreeDate", Format = DateTimePickerFormat.Short }, 228, 313, 110, 9);
            AddLabel(groupAppoint, "чинний з", 344, 316);
            edtDecreeInureDate = AddControl(groupAppoint, new DateTimePicker { Name = "edtDecreeInureDate", Format = DateTimePickerFormat.Short }, 404, 313, 110, 10);

            // Step 3: the summary.
            panelSummary = new Panel { Dock = DockStyle.Fill, Name = "panelSummary", Tag = "Підтвердження" };
            edtSummary = AddControl(panelSummary, new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                BackColor = SystemColors.Window,
                Height = 360,
                Name = "edtSummary"
            }, 10, 8, 540, 0);

            _pages = new[] { panelPerson, panelAppoint, panelSummary };

            var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 46, Name = "panelButtons" };
            buttonBack = AddControl(panelButtons, new Button { Height = 28, Name = "buttonBack", Text = "< Назад", UseVisualStyleBackColor = true }, 168, 9, 88, 0);
            buttonNext = AddControl(panelButtons, new Button { Height = 28, Name = "buttonNext", Text = "Далі >", UseVisualStyleBackColor = true }, 262, 9, 88, 1);
            buttonFinish = AddControl(panelButtons, new Button { Height = 28, Name = "buttonFinish", Text = "Готово", UseVisualStyleBackColor = true }, 368, 9, 88, 2);
            buttonCancel = AddControl(panelButtons, new Button { Height = 28, Name = "buttonCancel", Text = "Скасувати", DialogResult = DialogResult.Cancel, UseVisualStyleBackColor = true }, 462, 9, 88, 3);
            buttonBack.Click += buttonBack_Click;
            buttonNext.Click += buttonNext_Click;
            buttonFinish.Click += buttonFinish_Click;
            buttonCancel.Click += buttonCancel_Click;

            Controls.Add(panelPerson);
            Controls.Add(panelAppoint);
            Controls.Add(panelSummary);
            Controls.Add(labelStepTitle);
            Controls.Add(panelButtons);

            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(562, 460);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "FormImportWizard";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = ImportWzrdRes.MsgTitle;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
