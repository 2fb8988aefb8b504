/*
 * Builds a new DeferredStaffJob of the dismissal type in a New-mode edit context. Picking an
 * official person copies the person's ids into the job at once and shows the role from the cached
 * list. It then awaits the unit, organization and position lookups before filling the read-only
 * boxes and unlocking the order picker, filtered to that organization. Picking an order stores its
 * id and offers its effective date. OK copies the picker's date into the job and closes only when
 * validation passes and a person is set.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AsyncOpLib;
using BaseLib.DbUtils;
using BaseLib.PickEntityControls;
using ModelLayer;
using ProxyService.CRMWebService;
using ProxyService.EditContext;

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// Builds a deferred staff job that dismisses an official person from the position on the
    /// date the order takes effect. The dismissed person's unit, position and role are recorded in
    /// the job, so the job list shows them. The caller saves EditCtx after OK.
    /// </summary>
    public class DismissPositionForm : Form
    {
        /// <summary>
        /// StaffActionTypeId of a dismissal; 1 is an appointment (AppointPositionForm).
        /// </summary>
        private const byte DismissActionTypeId = (byte)StaffActionTypeConst.DismissPosition;

        public DeferredStaffJobEditCtx EditCtx { get; private set; }

        private TabControl tabControl;
        private TabPage tabPageMain;
        private Label labelOfficialPerson;
        private PickOfficialPersonControl pickOfficialPersonCtrl;
        private Label labelOrg;
        private TextBox edtOrganization;
        private Label labelOrgUnit;
        private TextBox edtOrgUnit;
        private Label labelPosition;
        private TextBox edtPosition;
        private Label labelRole;
        private TextBox edtRole;
        private Label labelOrgDecree;
        private PickOrgDecreeControl pickOrgDecreeCtrl;
        private Label labelInureDate;
        private DateTimePicker edtInureDate;
        private Panel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;

        public DismissPositionForm(ModelSignProvider.IModelSignProvider? signProvider)
        {
            InitializeComponent();

            // The action type is fixed here. Nothing else in the form changes it.
            var entity = new DeferredStaffJob { StaffActionTypeId = DismissActionTypeId };
            // signProvider is passed through as is and may be null.
            EditCtx = new DeferredStaffJobEditCtx(entity, ContextMode.New, signProvider);

            // The order is chosen among the dismissed person's organization's orders, so it waits
            // for the person.
            pickOrgDecreeCtrl.ReadOnly = true;
        }

        /// <summary>
        /// Async void handler: the person's unit, organization and position are read after the
        /// picker closes and shown when they arrive.
        /// </summary>
        private async void pickOfficialPersonCtrl_ItemSelectionChanged(object sender, EventArgs e)
        {
            var officialPerson = pickOfficialPersonCtrl.SelectedItem;
            var job = EditCtx.Entity;
            if (officialPerson == null)
            {
                job.OfficialPersonId = job.PhysicalPersonId = job.OrgUnitId = job.OrgPositionId = null;
                job.OfficialRoleId = null;
                edtOrganization.Text = edtOrgUnit.Text = edtPosition.Text = edtRole.Text = string.Empty;
                pickOrgDecreeCtrl.ReadOnly = true;
                return;
            }

            job.OfficialPersonId = officialPerson.OfficialPersonId;
            job.PhysicalPersonId = officialPerson.PhysicalPersonId;
            job.OrgUnitId = officialPerson.OrgUnitId;
            job.OrgPositionId = officialPerson.OrgPositionId;
            job.OfficialRoleId = officialPerson.OfficialRoleId;

            // Read synchronously from the cache, so the role shows before the awaits below. If no
            // cached role matches, the box is emptied.
            edtRole.Text = CachedStorage.Instance.OfficialRoles
                .Where(role => role.OfficialRoleId == officialPerson.OfficialRoleId)
                .Select(role => role.RoleName)
                .FirstOrDefault() ?? string.Empty;

            // The three lookups run one after another. The organization is reached only through
            // the unit, so a person without a unit gets no organization from it.
            var orgUnit = await officialPerson.GetOrgUnitIdValue();
            var organization = orgUnit != null ? await orgUnit.GetOrganizationIdValue() : null;
            var position = await officialPerson.GetOrgPositionIdValue();

            // A later choice may have replaced this person while the lookups ran.
            if (!ReferenceEquals(pickOfficialPersonCtrl.SelectedItem, officialPerson))
                return;

            edtOrgUnit.Text = orgUnit?.ShortName ?? string.Empty;
            edtOrganization.Text = organization?.ShortName ?? string.Empty;
            edtPosition.Text = position?.PositionName ?? string.Empty;

            // Falls back to the position's organization. Example: unit null, position in
            // organization 12 gives a filter of 12. If both are null, the filter becomes null.
            var organizationId = organization?.OrganizationId ?? position?.OrganizationId;
            pickOrgDecreeCtrl.FilterOrganizationId = organizationId;
            // Drops an order that belongs to another organization, so the job cannot pair the
            // person with a foreign order.
            if (pickOrgDecreeCtrl.SelectedItem != null && pickOrgDecreeCtrl.SelectedItem.OrganizationId != organizationId)
                pickOrgDecreeCtrl.SelectedItem = null;
            pickOrgDecreeCtrl.ReadOnly = false;
        }

        private void pickOrgDecreeCtrl_ItemSelectionChanged(object sender, EventArgs e)
        {
            // A cleared picker stores null, and the date shown is then left unchanged.
            EditCtx.Entity.OrgDecreeId = pickOrgDecreeCtrl.SelectedItem?.OrgDecreeId;
            // As for an appointment, the order's effective date is offered as the job's date.
            if (pickOrgDecreeCtrl.SelectedItem != null)
                edtInureDate.Value = pickOrgDecreeCtrl.SelectedItem.InureDate;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The person id is checked separately from the validators, because it is set only by
            // the picker handler.
            if (EntityDialogHelper.IsAllValid(this) && EditCtx.Entity.OfficialPersonId.HasValue)
            {
                // .Date drops the time of day held by the DateTimePicker.
                EditCtx.Entity.InureDate = edtInureDate.Value.Date;
                DialogResult = DialogResult.OK;
                return;
            }

            // DialogResult stays unset, so the dialog remains open for correction.
            EntityDialogHelper.MsgInvalidData();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The info boxes are read-only and outside the tab order; they only display what the
        /// person handler fills in.
        /// </summary>
        private static TextBox CreateInfoBox(string name, int top, int tabIndex)
        {
            return new TextBox
            {
                Location = new Point(10, top),
                Name = name,
                ReadOnly = true,
                Size = new Size(469, 23),
                TabIndex = tabIndex,
                TabStop = false
            };
        }

        private static Label CreateLabel(string name, string text, int top)
        {
            return new Label
            {
                AutoSize = true,
                Location = new Point(7, top),
                Margin = new Padding(4, 0, 4, 0),
                Name = name,
                Text = text
            };
        }

        /// <summary>
        /// Builds the layout. Labels and info boxes come from the two helpers, stacked at 49-pixel
        /// steps from y 7, and the buttons sit in a panel docked to the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl = new TabControl();
            tabPageMain = new TabPage();
            pickOfficialPersonCtrl = new PickOfficialPersonControl();
            pickOrgDecreeCtrl = new PickOrgDecreeControl();
            edtInureDate = new DateTimePicker();
            panelButtons = new Panel();
            buttonOK = new Button();
            buttonCancel = new Button();
            tabControl.SuspendLayout();
            tabPageMain.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            labelOfficialPerson = CreateLabel("labelOfficialPerson", "Службова особа:", 7);
            pickOfficialPersonCtrl.DisplayText = "";
            pickOfficialPersonCtrl.IsRequired = true;
            pickOfficialPersonCtrl.Location = new Point(10, 26);
            pickOfficialPersonCtrl.Name = "pickOfficialPersonCtrl";
            pickOfficialPersonCtrl.Size = new Size(469, 23);
            pickOfficialPersonCtrl.TabIndex = 0;
            pickOfficialPersonCtrl.ItemSelectionChanged += pickOfficialPersonCtrl_ItemSelectionChanged;

            labelOrg = CreateLabel("labelOrg", "Організація:", 56);
            edtOrganization = CreateInfoBox("edtOrganization", 75, 1);
            labelOrgUnit = CreateLabel("labelOrgUnit", "Підрозділ:", 105);
            edtOrgUnit = CreateInfoBox("edtOrgUnit", 124, 2);
            labelPosition = CreateLabel("labelPosition", "Посада:", 154);
            edtPosition = CreateInfoBox("edtPosition", 173, 3);
            labelRole = CreateLabel("labelRole", "Роль:", 203);
            edtRole = CreateInfoBox("edtRole", 222, 4);

            labelOrgDecree = CreateLabel("labelOrgDecree", "Наказ:", 252);
            pickOrgDecreeCtrl.DisplayText = "";
            pickOrgDecreeCtrl.Location = new Point(10, 271);
            pickOrgDecreeCtrl.Name = "pickOrgDecreeCtrl";
            pickOrgDecreeCtrl.Size = new Size(469, 23);
            pickOrgDecreeCtrl.TabIndex = 5;
            pickOrgDecreeCtrl.ItemSelectionChanged += pickOrgDecreeCtrl_ItemSelectionChanged;

            labelInureDate = CreateLabel("labelInureDate", "Дата набрання чинності:", 301);
            edtInureDate.Location = new Point(10, 320);
            edtInureDate.Name = "edtInureDate";
            edtInureDate.Size = new Size(218, 23);
            edtInureDate.TabIndex = 6;

            tabPageMain.Controls.Add(labelOfficialPerson);
            tabPageMain.Controls.Add(pickOfficialPersonCtrl);
            tabPageMain.Controls.Add(labelOrg);
            tabPageMain.Controls.Add(edtOrganization);
            tabPageMain.Controls.Add(labelOrgUnit);
            tabPageMain.Controls.Add(edtOrgUnit);
            tabPageMain.Controls.Add(labelPosition);
            tabPageMain.Controls.Add(edtPosition);
            tabPageMain.Controls.Add(labelRole);
            tabPageMain.Controls.Add(edtRole);
            tabPageMain.Controls.Add(labelOrgDecree);
            tabPageMain.Controls.Add(pickOrgDecreeCtrl);
            tabPageMain.Controls.Add(labelInureDate);
            tabPageMain.Controls.Add(edtInureDate);
            tabPageMain.Name = "tabPageMain";
            tabPageMain.Padding = new Padding(4, 3, 4, 3);
            tabPageMain.Text = "Основне";
            tabPageMain.UseVisualStyleBackColor = true;

            tabControl.Controls.Add(tabPageMain);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.TabIndex = 0;

            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.Location = new Point(282, 11);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(95, 28);
            buttonOK.TabIndex = 0;
            buttonOK.Text = "ОК";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;

            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(388, 11);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(95, 28);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Скасувати";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;

            panelButtons.Controls.Add(buttonOK);
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Padding = new Padding(10, 8, 10, 10);
            panelButtons.Size = new Size(487, 50);
            panelButtons.TabIndex = 1;

            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(495, 438);
            Controls.Add(tabControl);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "DismissPositionForm";
            Padding = new Padding(4);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Звільнення з посади";
            tabControl.ResumeLayout(false);
            tabPageMain.ResumeLayout(false);
            tabPageMain.PerformLayout();
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
