/*
 * Edits one keys device in a two-tab dialog. The constructor builds the controls, fills the model
 * and state lists from the cache, and loads the holder, the RA office and the current users in
 * parallel. The first user list is kept in _initialUsers; the Users tab then changes only the
 * ListView, whose rows carry their PkiEndEntityView in Tag. ApplyDeviceUsers later compares the
 * row ids with _initialUsers to find which subjects to bind or unbind. _shownRegNumber decides
 * whether OnAcceptChanges runs SetRegNumber on the typed number. In view mode the editing controls
 * are disabled and ApplyDeviceUsers does nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AsyncOpLib;
using BaseLib.DbUtils;
using BaseLib.FindFilters;
using BaseLib.History;
using BaseLib.ListItems;
using BaseLib.PickEntityControls;
using CRMIFS.KeysDev;
using FlexiCRMService;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using Validator;

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// A keys device (token, secure or flash medium): its model, registration number, system id,
    /// state, holder and RA office, and the e-signature subjects whose keys it carries (its users).
    /// The device's own fields go into EditCtx when OK is pressed; the caller saves EditCtx and then
    /// calls ApplyDeviceUsers, which binds the added subjects to the saved device and unbinds the
    /// removed ones. The registration and system numbers can be read from a connected PKCS#11
    /// token.
    /// </summary>
    public class AddEditKeysDeviceForm : HistoryForm
    {
        private TabControl tbcMain;
        private TabPage tabPageMain;
        private TabPage tabPageUsers;
        private Label labelModel;
        private ComboBox edtModel;
        private RequireFieldValidator valModel;
        private Label labelRegNumber;
        private TextBox edtRegNumber;
        private RequireFieldValidator valRegNumber;
        private Button buttonReadToken;
        private Label labelSystemDevId;
        private TextBox edtSystemDevId;
        private Label labelState;
        private ComboBox edtState;
        private RequireFieldValidator valState;
        private Label labelHolder;
        /// <summary>The holder; the caller may make it read-only when the holder is fixed.</summary>
        internal PickPhysicalPersonControl pickPhysicalPerson;
        private Label labelRAOffice;
        private PickRAOfficeControl pickRAOffice;
        private Label labelIssued;
        private TextBox edtIssued;
        private CheckBox chkIssueNow;
        /// <summary>
        /// Every row's Tag is the PkiEndEntityView it shows, and ShownUsers casts Tag back, so rows
        /// have to be added through AddUserRow.
        /// </summary>
        private ListView listUsers;
        private Button buttonAddUser;
        private Button buttonRemoveUser;
        private ToolTip toolTip;

        /// <summary>The registration number as it was shown, to tell whether it was edited.</summary>
        private string _shownRegNumber;

        /// <summary>The users the device had when the dialog opened, by end entity id.</summary>
        private readonly HashSet<long> _initialUsers = new HashSet<long>();

        /// <summary>
        /// OnAcceptChanges writes the device fields and the issue flag into this context, and
        /// ApplyDeviceUsers takes the saved device id and the sign provider from it.
        /// </summary>
        public KeysDeviceEditCtx EditCtx { get; private set; }

        public AddEditKeysDeviceForm(KeysDeviceEditCtx editCtx)
            : base(editCtx)
        {
            // BuildLayout has to run first, since every step below fills a control it creates.
            BuildLayout();
            EditCtx = editCtx;
            var entity = editCtx.Entity;

            // Each list is filled from the cached rows, with the entity's current model or state
            // id passed along.
            KeysDeviceModelListItem.FillComboBox(edtModel, CachedStorage.Instance.KeysDeviceModel, entity.KeysDeviceModelId);
            KeysDeviceStateListItem.FillComboBox(edtState, CachedStorage.Instance.KeysDeviceState, entity.KeysDeviceStateId);

            _shownRegNumber = entity.ProductRegNumber ?? string.Empty;
            edtRegNumber.Text = _shownRegNumber;
            edtSystemDevId.Text = entity.SystemDevIdStr ?? string.Empty;
            // "g" is the short date and short time of the current culture; a device with no Issued
            // date shows an empty box.
            edtIssued.Text = entity.Issued?.ToString("g") ?? string.Empty;
            // A device that was never issued is marked as issued when it is given to a holder.
            chkIssueNow.Checked = editCtx.UpdateIssueDate;

            PhysicalPerson holder = null;
            RAOffice office = null;
            PkiEndEntityView[] users = new PkiEndEntityView[0];
            // holder, office and users keep their defaults (null, null, empty) unless a load
            // assigns them; a new device without a KeysDeviceId queries no users, and one without
            // an RA office id skips the office load.
            SimpleAsync.Execute(() => ValueTaskUtil.RunInParallel(
                async () => holder = await entity.GetPhysicHolderValue().ConfigureAwait(false),
                async () => office = entity.RAOfficeId.HasValue ? await entity.GetRAOfficeValue().ConfigureAwait(false) : null,
                async () => users = entity.KeysDeviceId.HasValue
                    ? await QueryUsers("vw.KeysDeviceId = " + entity.KeysDeviceId.Value).ConfigureAwait(false)
                    : new PkiEndEntityView[0]));

            pickPhysicalPerson.SelectedItem = holder;
            pickRAOffice.SelectedItem = office;
            // Each loaded user is both recorded as initial and shown, so ApplyDeviceUsers finds no
            // change until the list is edited.
            foreach (var user in users)
            {
                _initialUsers.Add(user.Id);
                AddUserRow(user);
            }

            // The Remove button is left out here because UpdateUserButtons checks IsView itself.
            if (IsView)
            {
                edtModel.Enabled = edtState.Enabled = false;
                edtRegNumber.ReadOnly = edtSystemDevId.ReadOnly = true;
                buttonReadToken.Enabled = false;
                pickPhysicalPerson.ReadOnly = pickRAOffice.ReadOnly = true;
                chkIssueNow.Enabled = false;
                buttonAddUser.Enabled = false;
            }
            UpdateUserButtons();
            // The Users tab check waits for Load because pickPhysicalPerson is internal and the
            // caller may make it read-only after construction.
            Load += AddEditKeysDeviceForm_Load;
        }

        private void AddEditKeysDeviceForm_Load(object sender, EventArgs e)
        {
            // A device registered for a given holder (while adding an e-signature subject) is
            // bound to that subject by the caller, so its users are not edited here.
            if (IsAdding && pickPhysicalPerson.ReadOnly)
                tbcMain.TabPages.Remove(tabPageUsers);
        }

        /// <summary>
        /// The end entity rows matching the condition (a whole page of them is enough for the
        /// users of one device).
        /// </summary>
        private static async ValueTask<PkiEndEntityView[]> QueryUsers(string whereClause)
        {
            // Only the first page of up to 1000 rows is asked for; the total count is thrown away,
            // and a null result becomes an empty array.
            var (items, _) = await DataSetPager.Service.GetPkiEndEntityViewPaged(new FilterPaged(
                new Filter { WhereClause = whereClause },
                new Paged { CurentPage = 0, PageSize = 1000 })).ConfigureAwait(false);
            return items ?? new PkiEndEntityView[0];
        }

        private void AddUserRow(PkiEndEntityView user)
        {
            // The column order matches the columns added in BuildLayout: id, type, holder,
            // registry number, state.
            var row = new ListViewItem(new[]
            {
                user.Id.ToString(),
                user.EntityTypeName ?? string.Empty,
                user.PhysicFullName ?? string.Empty,
                user.RegistryNumFormatted ?? string.Empty,
                user.EntityStateName ?? string.Empty
            })
            { Tag = user };
            listUsers.Items.Add(row);
        }

        /// <summary>
        /// The ids of the listed rows, in list order, read from each row's Tag.
        /// </summary>
        private IEnumerable<long> ShownUsers => listUsers.Items.Cast<ListViewItem>().Select(item => ((PkiEndEntityView)item.Tag).Id);

        private void UpdateUserButtons()
        {
            // Remove is enabled only outside view mode and only while at least one row is
            // selected.
            buttonRemoveUser.Enabled = !IsView && listUsers.SelectedItems.Count > 0;
        }

        private void buttonAddUser_Click(object sender, EventArgs e)
        {
            // Only subjects without a device are offered: a subject's keys are on one device.
            var form = new PickRecordForms.PickPkiEndEntity(new FilterPKIEndEntity { IsShowOnlyWithoutKeysDev = true });
            // A cancelled pick leaves the list unchanged.
            if (form.ShowDialog(this) != DialogResult.OK)
                return;
            var picked = form.SelectedItem;
            // A pick without an id, or one already listed, is ignored, so the list never holds the
            // same subject twice.
            if (picked?.PkiEndEntityId == null || ShownUsers.Contains(picked.PkiEndEntityId.Value))
                return;

            PkiEndEntityView[] rows = new PkiEndEntityView[0];
            // The picked subject is read again through the view query so its row has every listed
            // column; if nothing matches, no row is added.
            SimpleAsync.Execute(async () => rows = await QueryUsers("vw.Id = " + picked.PkiEndEntityId.Value).ConfigureAwait(false));
            foreach (var row in rows)
                AddUserRow(row);
        }

        private void buttonRemoveUser_Click(object sender, EventArgs e)
        {
            // The selection is copied first, because removing items changes SelectedItems during
            // the loop.
            foreach (ListViewItem item in listUsers.SelectedItems.Cast<ListViewItem>().ToArray())
                listUsers.Items.Remove(item);
            UpdateUserButtons();
        }

        /// <summary>
        /// Reads the serial of a connected token into the registration number and system id.
        /// </summary>
        private void buttonReadToken_Click(object sender, EventArgs e)
        {
            // probe is a blank device that PickKeysDevice fills; when it returns false, both boxes
            // keep their values.
            IKeysDev keysDev = new CustLib.KeysDev.Pkcs11ActiveTokenDev();
            var probe = new KeysDevice();
            try
            {
                if (!keysDev.PickKeysDevice(probe, this))
                    return;
            }
            catch (KeysDevOperationException ex)
            {
                // A provider failure is shown with the provider's type name and message, and the
                // boxes stay as they were.
                ErrorLib.ErrorMsg.ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.Error, ErrorLib.FlexiCRMFacilityCode.KeysDeviceNavigator,
                    ErrorLib.FlexiCRMErrorCode.ErrorKeysDeviceProvider, keysDev.GetType().Name, ex.Message);
                return;
            }
            // The number is already in its stored form, so it is not converted again on OK.
            edtRegNumber.Text = _shownRegNumber = probe.ProductRegNumber ?? string.Empty;
            // A token without a system id clears the box.
            edtSystemDevId.Text = probe.SystemDevIdStr ?? string.Empty;
        }

        protected override bool OnAcceptChanges()
        {
            // Every validator has to pass and both combo boxes need a selected list item; if not,
            // false is returned and the entity is left untouched.
            if (!EntityDialogHelper.IsAllValid(this) || !(edtModel.SelectedItem is KeysDeviceModelListItem model)
                || !(edtState.SelectedItem is KeysDeviceStateListItem state))
            {
                EntityDialogHelper.MsgInvalidData();
                return false;
            }

            var entity = EditCtx.Entity;
            entity.KeysDeviceModelId = model.AssignedItem.KeysDeviceModelId;
            entity.KeysDeviceStateId = state.AssignedItem.KeysDeviceStateId;
            // The text is trimmed before the comparison: with "AB12" shown, a typed "AB12 " trims
            // to "AB12", matches, and SetRegNumber is skipped.
            var regNumber = edtRegNumber.Text.Trim();
            // A typed number is stored the way device numbers are (long or unusual ones hashed);
            // an untouched one stays as it is.
            if (regNumber != _shownRegNumber)
                entity.SetRegNumber(regNumber);
            // An empty or whitespace-only system id is stored as null.
            entity.SystemDevIdStr = string.IsNullOrWhiteSpace(edtSystemDevId.Text) ? null : edtSystemDevId.Text.Trim();
            // A cleared picker stores a null id.
            entity.PhysicHolderId = pickPhysicalPerson.SelectedItem?.PhysicalPersonId;
            entity.RAOfficeId = pickRAOffice.SelectedItem?.RAOfficeId;
            // Only the flag is passed to the context here; the entity's Issued is not set in this
            // form.
            EditCtx.UpdateIssueDate = chkIssueNow.Checked;
            return true;
        }

        /// <summary>
        /// Binds the subjects added in the Users tab to the device and unbinds the removed ones,
        /// each as a signed change of the subject. Call it after the device was saved, so a new
        /// device has its id.
        /// </summary>
        public async ValueTask ApplyDeviceUsers()
        {
            // A device that is not saved yet (no id) or a dialog in view mode changes no users.
            var deviceId = EditCtx.Entity.KeysDeviceId;
            if (deviceId == null || IsView)
                return;

            // For example, initial {1, 2} and shown {2, 3} give added [3] and removed [1].
            var shown = new HashSet<long>(ShownUsers);
            var added = shown.Where(id => !_initialUsers.Contains(id)).ToArray();
            var removed = _initialUsers.Where(id => !shown.Contains(id)).ToArray();

            // The changes run one at a time; if one throws, the rest are skipped and _initialUsers
            // stays unchanged, so a second call tries them all again, and SetKeysDevice skips
            // subjects already set.
            foreach (var id in added)
                await SetKeysDevice(id, deviceId, EditCtx.SignProvider).ConfigureAwait(false);
            foreach (var id in removed)
                await SetKeysDevice(id, null, EditCtx.SignProvider).ConfigureAwait(false);

            // After success the current list becomes the new baseline, so calling again right away
            // changes nothing.
            _initialUsers.Clear();
            foreach (var id in shown)
                _initialUsers.Add(id);
        }

        private static async ValueTask SetKeysDevice(long pkiEndEntityId, long? keysDeviceId, IModelSignProvider signProvider)
        {
            // The subject is read fresh; if it is missing or already points at this device id, no
            // signed update is written.
            var pkiEndEntity = (await DataSetPager.Service.GetPkiEndEntityById(pkiEndEntityId).ConfigureAwait(false)).WrapGetEntityById();
            if (pkiEndEntity == null || pkiEndEntity.KeysDeviceId == keysDeviceId)
                return;
            pkiEndEntity.KeysDeviceId = keysDeviceId;
            // The change is saved through the subject's own edit context, signed with the device
            // dialog's sign provider.
            var ctx = new PkiEndEntityEditCtx(pkiEndEntity, ContextMode.Edit, signProvider);
            await ctx.UpdateDataBase().ConfigureAwait(false);
        }

        private static Label CreateLabel(string name, string text, int top)
        {
            // Labels sit at x = 7 and their fields at x = 10, one row per label.
            return new Label { AutoSize = true, Location = new Point(7, top), Name = name, Text = text };
        }

        private static RequireFieldValidator CreateValidator(string name, Control control)
        {
            // The validator marker sits 6 px right of its control and 2 px lower, and it is
            // skipped by Tab.
            return new RequireFieldValidator
            {
                Location = new Point(control.Right + 6, control.Top + 2),
                Name = name,
                Size = new Size(21, 18),
                Style = ValidatorStyle.Border,
                TabStop = false,
                ValidateControl = control
            };
        }

        private void BuildLayout()
        {
            tbcMain = new TabControl();
            tabPageMain = new TabPage();
            tabPageUsers = new TabPage();
            edtModel = new ComboBox();
            edtRegNumber = new TextBox();
            buttonReadToken = new Button();
            edtSystemDevId = new TextBox();
            edtState = new ComboBox();
            pickPhysicalPerson = new PickPhysicalPersonControl();
            pickRAOffice = new PickRAOfficeControl();
            edtIssued = new TextBox();
            chkIssueNow = new CheckBox();
            listUsers = new ListView();
            buttonAddUser = new Button();
            buttonRemoveUser = new Button();
            toolTip = new ToolTip();
            tbcMain.SuspendLayout();
            tabPageMain.SuspendLayout();
            tabPageUsers.SuspendLayout();
            SuspendLayout();

            // Rows are 50 px apart, and each field sits 19 px below its label (8 → 27, 58 → 77,
            // and so on).
            labelModel = CreateLabel("labelModel", "Модель:", 8);
            edtModel.DropDownStyle = ComboBoxStyle.DropDownList;
            edtModel.Location = new Point(10, 27);
            edtModel.Name = "edtModel";
            edtModel.Size = new Size(300, 23);
            edtModel.TabIndex = 0;
            valModel = CreateValidator("valModel", edtModel);

            labelState = CreateLabel("labelState", "Стан:", 8);
            labelState.Left = 347;
            edtState.DropDownStyle = ComboBoxStyle.DropDownList;
            edtState.Location = new Point(350, 27);
            edtState.Name = "edtState";
            edtState.Size = new Size(160, 23);
            edtState.TabIndex = 1;
            valState = CreateValidator("valState", edtState);

            labelRegNumber = CreateLabel("labelRegNumber", "Реєстраційний номер:", 58);
            edtRegNumber.Location = new Point(10, 77);
            edtRegNumber.MaxLength = 100;
            edtRegNumber.Name = "edtRegNumber";
            edtRegNumber.Size = new Size(300, 23);
            edtRegNumber.TabIndex = 2;
            valRegNumber = CreateValidator("valRegNumber", edtRegNumber);
            toolTip.SetToolTip(edtRegNumber, "Реєстраційний номер носія, зазвичай нанесений на носій і вказаний у його паспорті. " +
                "Номер з 20 і більше символів або з символами, крім латинських літер і цифр, зберігається як його хеш.");

            buttonReadToken.Location = new Point(350, 76);
            buttonReadToken.Name = "buttonReadToken";
            buttonReadToken.Size = new Size(160, 25);
            buttonReadToken.TabIndex = 3;
            buttonReadToken.Text = "Зчитати з токена...";
            buttonReadToken.UseVisualStyleBackColor = true;
            buttonReadToken.Click += buttonReadToken_Click;

            labelSystemDevId = CreateLabel("labelSystemDevId", "Системний ідентифікатор:", 108);
            edtSystemDevId.Location = new Point(10, 127);
            edtSystemDevId.MaxLength = 100;
            edtSystemDevId.Name = "edtSystemDevId";
            edtSystemDevId.Size = new Size(500, 23);
            edtSystemDevId.TabIndex = 4;

            labelHolder = CreateLabel("labelHolder", "Власник (фізична особа):", 158);
            pickPhysicalPerson.DisplayText = "";
            pickPhysicalPerson.Location = new Point(10, 177);
            pickPhysicalPerson.Name = "pickPhysicalPerson";
            pickPhysicalPerson.Size = new Size(500, 23);
            pickPhysicalPerson.TabIndex = 5;

            labelRAOffice = CreateLabel("labelRAOffice", "Центр обслуговування:", 208);
            pickRAOffice.DisplayText = "";
            pickRAOffice.Location = new Point(10, 227);
            pickRAOffice.Name = "pickRAOffice";
            pickRAOffice.Size = new Size(500, 23);
            pickRAOffice.TabIndex = 6;

            labelIssued = CreateLabel("labelIssued", "Видано:", 258);
            edtIssued.Location = new Point(10, 277);
            edtIssued.Name = "edtIssued";
            edtIssued.ReadOnly = true;
            edtIssued.Size = new Size(200, 23);
            edtIssued.TabStop = false;

            chkIssueNow.AutoSize = true;
            chkIssueNow.Location = new Point(225, 279);
            chkIssueNow.Name = "chkIssueNow";
            chkIssueNow.TabIndex = 7;
            chkIssueNow.Text = "Видати зараз (дата видачі — час збереження)";
            chkIssueNow.UseVisualStyleBackColor = true;

            tabPageMain.Controls.AddRange(new Control[]
            {
                labelModel, edtModel, valModel, labelState, edtState, valState,
                labelRegNumber, edtRegNumber, valRegNumber, buttonReadToken,
                labelSystemDevId, edtSystemDevId, labelHolder, pickPhysicalPerson,
                labelRAOffice, pickRAOffice, labelIssued, edtIssued, chkIssueNow
            });
            tabPageMain.Name = "tabPageMain";
            tabPageMain.Padding = new Padding(3);
            tabPageMain.Text = "Основне";
            tabPageMain.UseVisualStyleBackColor = true;

            // Anchored on all four sides, the list grows with the tab while the buttons stay at
            // the bottom.
            listUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listUsers.Columns.Add("ID", 60);
            listUsers.Columns.Add("Тип", 90);
            listUsers.Columns.Add("Власник", 180);
            listUsers.Columns.Add("Реєстр. номер", 100);
            listUsers.Columns.Add("Стан", 80);
            listUsers.FullRowSelect = true;
            listUsers.HideSelection = false;
            listUsers.Location = new Point(8, 8);
            listUsers.Name = "listUsers";
            listUsers.Size = new Size(530, 264);
            listUsers.TabIndex = 0;
            listUsers.UseCompatibleStateImageBehavior = false;
            listUsers.View = View.Details;
            // This keeps the Remove button in step with the selection.
            listUsers.SelectedIndexChanged += (_, _) => UpdateUserButtons();

            buttonAddUser.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonAddUser.Location = new Point(8, 280);
            buttonAddUser.Name = "buttonAddUser";
            buttonAddUser.Size = new Size(110, 27);
            buttonAddUser.TabIndex = 1;
            buttonAddUser.Text = "Додати...";
            buttonAddUser.UseVisualStyleBackColor = true;
            buttonAddUser.Click += buttonAddUser_Click;

            buttonRemoveUser.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonRemoveUser.Location = new Point(124, 280);
            buttonRemoveUser.Name = "buttonRemoveUser";
            buttonRemoveUser.Size = new Size(110, 27);
            buttonRemoveUser.TabIndex = 2;
            buttonRemoveUser.Text = "Вилучити";
            buttonRemoveUser.UseVisualStyleBackColor = true;
            buttonRemoveUser.Click += buttonRemoveUser_Click;

            tabPageUsers.Controls.Add(listUsers);
            tabPageUsers.Controls.Add(buttonAddUser);
            tabPageUsers.Controls.Add(buttonRemoveUser);
            tabPageUsers.Name = "tabPageUsers";
            tabPageUsers.Padding = new Padding(3);
            tabPageUsers.Text = "Користувачі";
            tabPageUsers.UseVisualStyleBackColor = true;

            tbcMain.Controls.Add(tabPageMain);
            tbcMain.Controls.Add(tabPageUsers);
            tbcMain.Dock = DockStyle.Fill;
            tbcMain.Name = "tbcMain";
            tbcMain.SelectedIndex = 0;
            tbcMain.Size = new Size(554, 340);
            tbcMain.TabIndex = 0;

            ClientSize = new Size(560, 420);
            // The base form's Controls hands the tab control to its content panel.
            Controls.Add(tbcMain);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            Name = "AddEditKeysDeviceForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Ключовий носій";
            tbcMain.ResumeLayout(false);
            tabPageMain.ResumeLayout(false);
            tabPageMain.PerformLayout();
            tabPageUsers.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// The tooltip is made without a components container, so it is disposed here by hand.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip?.Dispose();
            base.Dispose(disposing);
        }
    }
}
