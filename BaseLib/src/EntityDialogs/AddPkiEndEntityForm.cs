/*
 * Dialog for adding a PKI end entity. It fills the entity held by a PkiEndEntityEditCtx with the
 * chosen base entity, end entity type, keys device and certificate-publish flag. The constructor
 * sets up the initial state, and the event handlers write each user change straight onto
 * EditCtx.Entity. EnableKeysDeviceInterface is the shared step that recomputes which keys-device
 * controls are enabled and required. OK closes the dialog only after EntityDialogHelper validation
 * passes. RegKeysDevice just exposes the device handed to the constructor.
 */
using BaseLib.DbUtils;
using BaseLib.ListItems;
using BaseLib.PickEntityControls;
using ModelLayer;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using System;
using System.Windows.Forms;
using Validator;
using static ArmorinoKeysDev.Logic.ArmorinoKeysDeviceUtils;
using static BaseLib.SharedUtil;

namespace BaseLib.EntityDialogs
{
    public class AddPkiEndEntityForm : Form
    {
		private System.ComponentModel.IContainer components;
		private TabControl tabControl;
		private TabPage pageMain;
		private CheckBox checkBoxAllowCertPublish;
		private Label labelBaseEntity;
		private ComboBox edtEndEntityType;
		private Label labelCustomerType;
		private TabPage tabPageAdditional;
		private TextBox edtComment;
		private Label labelComment;
		private Panel panelButtons;
		private Button buttonCancel;
		private Button buttonOK;
		private GroupBox grboxKeysDevice;
		private CheckBox chboxEnableKeysDevice;
		private Panel panelKeysDevice;
		private PickPkiBaseEntity edtBaseEntity;
		private RadioButton radioExistingDevice;
		private RadioButton radioNewDevice;
		private PickKeysDeviceControl pickKeysDevice;

		/// <summary>
		/// Set once in the constructor; every handler writes its result into EditCtx.Entity.
		/// </summary>
		public PkiEndEntityEditCtx EditCtx { get; private set; }
		/// <summary>
		/// Holds the constructor's keysDevice argument; nothing in this form changes it afterwards.
		/// </summary>
		public KeysDevice RegKeysDevice { get; private set; }

		public bool IsRegisterKeysDevice => chboxEnableKeysDevice.Checked;

		/// <summary>
		/// True only when registration is enabled and the existing-device radio is chosen; an
		/// unchecked box or a new device gives false.
		/// </summary>
		public bool IsExistingKeysDevice => IsRegisterKeysDevice && radioExistingDevice.Checked;

		/// <summary>
		/// Called from the constructor and from the checkbox, radio and base-entity handlers, so
		/// the device controls follow whatever state changed last.
		/// </summary>
		private void EnableKeysDeviceInterface()
		{
			panelKeysDevice.Enabled = IsRegisterKeysDevice;

			// An existing device belongs to a stored base entity, so this option needs a selected
			// item with a non-zero BaseEntityId.
			radioExistingDevice.Enabled = edtBaseEntity.SelectedItem != null && edtBaseEntity.SelectedItem.BaseEntityId != 0;
			// The device picker is required only when registering an existing device, so
			// validation ignores it for a new device or no registration.
			pickKeysDevice.IsRequired = pickKeysDevice.Enabled = IsExistingKeysDevice;

			// Clearing the selection fires pickKeysDevice_ItemSelectionChanged, which resets
			// KeysDeviceId to null.
			if (!IsRegisterKeysDevice)
				pickKeysDevice.SelectedItem = null;
		}

		/// <summary>
		/// Order matters here: EditCtx must be set before EnableKeysDeviceInterface and the
		/// bindings read it.
		/// </summary>
		public AddPkiEndEntityForm(PkiEndEntityEditCtx editCtx, KeysDevice keysDevice)
        {
            InitializeComponent();

            EditCtx = editCtx;

			// Called before any base entity is set, so the existing-device option starts disabled.
			EnableKeysDeviceInterface();

			RegKeysDevice = keysDevice;

			// Set before SelectedItem so the picker already filters to base entities without an
			// end entity when the initial value is applied.
			edtBaseEntity.IsShowOnlyWithoutPkiEndEntity = true;
			edtBaseEntity.SelectedItem = EditCtx.Entity;

			checkBoxAllowCertPublish.CheckedChanged += checkBoxAllowCertPublish_CheckedChanged;
            // Keeps Entity.AllowCertPublish in step with the checkbox, which the handler above
            // forces to stay checked.
            BindHelper.AddBinding(checkBoxAllowCertPublish, EditCtx.Entity, x => x.AllowCertPublish);
            // Fills the combo from the cached end entity types and preselects the entity's current
            // EndEntityTypeId.
            PkiEndEntityTypeListItem.FillComboBox(edtEndEntityType, CachedStorage.Instance.EndEntityType, EditCtx.Entity.EndEntityTypeId);

            EntityDialogHelper.TabPageBindingWorkaround(this);
        }

        private void checkBoxAllowCertPublish_CheckedChanged(object sender, EventArgs e)
        {
            // Re-checks the box on every change, so certificate publishing cannot be switched off;
            // the binding still sees the toggle, so the entity ends up with true.
            checkBoxAllowCertPublish.Checked = true;
        }

        private void cbEnableKeysDevice_CheckedChanged(object sender, EventArgs e)
        {
			EnableKeysDeviceInterface();
		}

        /// <summary>
        /// Items of any other kind leave the entity and the base-entity picker unchanged.
        /// </summary>
        private void edtEndEntityType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (edtEndEntityType.SelectedItem is PkiEndEntityTypeListItem)
            {
                var typeItem = edtEndEntityType.SelectedItem as PkiEndEntityTypeListItem;
                // Throws if the assigned item has no EndEntityTypeId.
                EditCtx.Entity.EndEntityTypeId = typeItem.AssignedItem.EndEntityTypeId.Value;
                // Narrows the base-entity picker to the chosen type.
                edtBaseEntity.BaseEntityType = typeItem.AssignedItem;
            }
        }

        /// <summary>
        /// Being async void, this returns to the event source at the first await, so the device
        /// filter is applied only after both lookups finish.
        /// </summary>
        private async void edtBaseEntity_ItemSelectionChanged(object sender, EventArgs e)
        {
            var selectedItem = edtBaseEntity.SelectedItem;
			
			if (selectedItem != null)
            {
				// The chosen base entity dictates the type, overriding any earlier combo choice.
				EditCtx.Entity.EndEntityTypeId = selectedItem.EndEntityTypeId;
				EditCtx.Entity.BaseEntityId = selectedItem.BaseEntityId;
            }

			EnableKeysDeviceInterface();

			// Skipped when selectedItem is null;
			// the device filter is only set when the base entity resolves to an OfficialPerson.
			if (selectedItem != null && await selectedItem.GetBaseEntityIdValue() is OfficialPerson customer)
				pickKeysDevice.FilterPhysicalPerson = await customer.GetPhysicalPersonValue();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The dialog stays open on invalid data; only valid input closes it with OK.
            if (EntityDialogHelper.IsAllValid(this))
                DialogResult = DialogResult.OK;
            else
                EntityDialogHelper.MsgInvalidData();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Escape closes the dialog the same way.
            DialogResult = DialogResult.Cancel;
        }

		private void radioDevice_CheckedChanged(object sender, EventArgs e)
		{
			EnableKeysDeviceInterface();
		}

		private void pickKeysDevice_ItemSelectionChanged(object sender, EventArgs e)
		{
			// A cleared picker yields null, so the entity then carries no keys device.
			EditCtx.Entity.KeysDeviceId = pickKeysDevice.SelectedItem?.KeysDeviceId;
		}

		/// <summary>
		/// Disposes the designer's component container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: radioNewDevice starts checked, so a new device is the default once
		/// registration is enabled, and edtBaseEntity starts without the end-entity filter that the
		/// constructor then switches on.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddPkiEndEntityForm));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.pageMain = new System.Windows.Forms.TabPage();
			this.edtBaseEntity = new BaseLib.PickEntityControls.PickPkiBaseEntity();
			this.grboxKeysDevice = new System.Windows.Forms.GroupBox();
			this.panelKeysDevice = new System.Windows.Forms.Panel();
			this.pickKeysDevice = new BaseLib.PickEntityControls.PickKeysDeviceControl();
			this.radioExistingDevice = new System.Windows.Forms.RadioButton();
			this.radioNewDevice = new System.Windows.Forms.RadioButton();
			this.chboxEnableKeysDevice = new System.Windows.Forms.CheckBox();
			this.checkBoxAllowCertPublish = new System.Windows.Forms.CheckBox();
			this.labelBaseEntity = new System.Windows.Forms.Label();
			this.edtEndEntityType = new System.Windows.Forms.ComboBox();
			this.labelCustomerType = new System.Windows.Forms.Label();
			this.tabPageAdditional = new System.Windows.Forms.TabPage();
			this.edtComment = new System.Windows.Forms.TextBox();
			this.labelComment = new System.Windows.Forms.Label();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.pageMain.SuspendLayout();
			this.grboxKeysDevice.SuspendLayout();
			this.panelKeysDevice.SuspendLayout();
			this.tabPageAdditional.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Controls.Add(this.pageMain);
			this.tabControl.Controls.Add(this.tabPageAdditional);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			// 
			// pageMain
			// 
			resources.ApplyResources(this.pageMain, "pageMain");
			this.pageMain.Controls.Add(this.edtBaseEntity);
			this.pageMain.Controls.Add(this.grboxKeysDevice);
			this.pageMain.Controls.Add(this.checkBoxAllowCertPublish);
			this.pageMain.Controls.Add(this.labelBaseEntity);
			this.pageMain.Controls.Add(this.edtEndEntityType);
			this.pageMain.Controls.Add(this.labelCustomerType);
			this.pageMain.Name = "pageMain";
			this.pageMain.UseVisualStyleBackColor = true;
			// 
			// edtBaseEntity
			// 
			resources.ApplyResources(this.edtBaseEntity, "edtBaseEntity");
			this.edtBaseEntity.BaseEntityType = null;
			this.edtBaseEntity.DisplayText = "";
			this.edtBaseEntity.IsShowOnlyWithoutPkiEndEntity = false;
			this.edtBaseEntity.IsShowWithoutKeyDevicesOnly = false;
			this.edtBaseEntity.Name = "edtBaseEntity";
			this.edtBaseEntity.ItemSelectionChanged += new System.EventHandler(this.edtBaseEntity_ItemSelectionChanged);
			// 
			// grboxKeysDevice
			// 
			resources.ApplyResources(this.grboxKeysDevice, "grboxKeysDevice");
			this.grboxKeysDevice.Controls.Add(this.panelKeysDevice);
			this.grboxKeysDevice.Controls.Add(this.chboxEnableKeysDevice);
			this.grboxKeysDevice.Name = "grboxKeysDevice";
			this.grboxKeysDevice.TabStop = false;
			// 
			// panelKeysDevice
			// 
			resources.ApplyResources(this.panelKeysDevice, "panelKeysDevice");
			this.panelKeysDevice.Controls.Add(this.pickKeysDevice);
			this.panelKeysDevice.Controls.Add(this.radioExistingDevice);
			this.panelKeysDevice.Controls.Add(this.radioNewDevice);
			this.panelKeysDevice.Name = "panelKeysDevice";
			// 
			// pickKeysDevice
			// 
			resources.ApplyResources(this.pickKeysDevice, "pickKeysDevice");
			this.pickKeysDevice.DisplayText = "";
			this.pickKeysDevice.FilterPhysicalPerson = null;
			this.pickKeysDevice.Name = "pickKeysDevice";
			this.pickKeysDevice.ItemSelectionChanged += new System.EventHandler(this.pickKeysDevice_ItemSelectionChanged);
			// 
			// radioExistingDevice
			// 
			resources.ApplyResources(this.radioExistingDevice, "radioExistingDevice");
			this.radioExistingDevice.Name = "radioExistingDevice";
			this.radioExistingDevice.UseVisualStyleBackColor = true;
			this.radioExistingDevice.CheckedChanged += new System.EventHandler(this.radioDevice_CheckedChanged);
			// 
			// radioNewDevice
			// 
			resources.ApplyResources(this.radioNewDevice, "radioNewDevice");
			this.radioNewDevice.Checked = true;
			this.radioNewDevice.Name = "radioNewDevice";
			this.radioNewDevice.TabStop = true;
			this.radioNewDevice.UseVisualStyleBackColor = true;
			this.radioNewDevice.CheckedChanged += new System.EventHandler(this.radioDevice_CheckedChanged);
			// 
			// chboxEnableKeysDevice
			// 
			resources.ApplyResources(this.chboxEnableKeysDevice, "chboxEnableKeysDevice");
			this.chboxEnableKeysDevice.Name = "chboxEnableKeysDevice";
			this.chboxEnableKeysDevice.UseVisualStyleBackColor = true;
			this.chboxEnableKeysDevice.CheckedChanged += new System.EventHandler(this.cbEnableKeysDevice_CheckedChanged);
			// 
			// checkBoxAllowCertPublish
			// 
			resources.ApplyResources(this.checkBoxAllowCertPublish, "checkBoxAllowCertPublish");
			this.checkBoxAllowCertPublish.Name = "checkBoxAllowCertPublish";
			this.checkBoxAllowCertPublish.UseVisualStyleBackColor = true;
			// 
			// labelBaseEntity
			// 
			resources.ApplyResources(this.labelBaseEntity, "labelBaseEntity");
			this.labelBaseEntity.Name = "labelBaseEntity";
			// 
			// edtEndEntityType
			// 
			resources.ApplyResources(this.edtEndEntityType, "edtEndEntityType");
			this.edtEndEntityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.edtEndEntityType.FormattingEnabled = true;
			this.edtEndEntityType.Name = "edtEndEntityType";
			this.edtEndEntityType.SelectedIndexChanged += new System.EventHandler(this.edtEndEntityType_SelectedIndexChanged);
			// 
			// labelCustomerType
			// 
			resources.ApplyResources(this.labelCustomerType, "labelCustomerType");
			this.labelCustomerType.Name = "labelCustomerType";
			// 
			// tabPageAdditional
			// 
			resources.ApplyResources(this.tabPageAdditional, "tabPageAdditional");
			this.tabPageAdditional.Controls.Add(this.edtComment);
			this.tabPageAdditional.Controls.Add(this.labelComment);
			this.tabPageAdditional.Name = "tabPageAdditional";
			this.tabPageAdditional.UseVisualStyleBackColor = true;
			// 
			// edtComment
			// 
			resources.ApplyResources(this.edtComment, "edtComment");
			this.edtComment.Name = "edtComment";
			// 
			// labelComment
			// 
			resources.ApplyResources(this.labelComment, "labelComment");
			this.labelComment.Name = "labelComment";
			// 
			// panelButtons
			// 
			resources.ApplyResources(this.panelButtons, "panelButtons");
			this.panelButtons.Controls.Add(this.buttonCancel);
			this.panelButtons.Controls.Add(this.buttonOK);
			this.panelButtons.Name = "panelButtons";
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// AddPkiEndEntityForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.panelButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AddPkiEndEntityForm";
			this.ShowInTaskbar = false;
			this.tabControl.ResumeLayout(false);
			this.pageMain.ResumeLayout(false);
			this.pageMain.PerformLayout();
			this.grboxKeysDevice.ResumeLayout(false);
			this.grboxKeysDevice.PerformLayout();
			this.panelKeysDevice.ResumeLayout(false);
			this.panelKeysDevice.PerformLayout();
			this.tabPageAdditional.ResumeLayout(false);
			this.tabPageAdditional.PerformLayout();
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
