/*
 * Shows an organization decree from an OrgDecreeEditCtx for viewing, creating or editing. The
 * constructor caps field lengths and locks inputs in view mode. It also loads the linked
 * organization into its picker, binds number, dates and description to the entity, and hands the
 * stored file bytes to the file picker. Handlers copy the chosen organization and file onto the
 * entity and keep the effective date from falling before the decree date, while keystrokes in the
 * number box are filtered. On accept, validators, attachment size and number format are checked in
 * that order.
 */
#nullable disable warnings
using AsyncOpLib;
using ErrorLib;
using Validator;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq.Expressions;
using BaseLib.History;
using BaseLib.PickEntityControls;

namespace BaseLib.EntityDialogs
{
    public class FormAddEditOrgDecree : HistoryForm
    {
        private IContainer components;
        private TextBox edtDecreeNumber;
        private TabPage tabPageMain;
        private Label labelDecreeNumber;
        private Label labelOrganization;
        private TabControl tabControl;
        private Label labelInureDate;
        private DateTimePicker dtInureDate;
        private Label labelDecreeDate;
        private DateTimePicker dtDecreeDate;
        private Label labelOrgDecreeFile;
        private Label labelDescription;
        private RichTextBox edtDescription;
        private OpenFileDialog openDecreeFileDlg;
        private PickFileControl pickOrgDecreeFileCtrl;
        /// <summary>
        /// Internal instead of private, so code elsewhere in the same assembly can reach this
        /// picker.
        /// </summary>
        internal PickOrganizationControl pickOrganizationControl;
        private SaveFileDialog saveDecreeFileDialog;
        /// <summary>
        /// Required-field check attached to edtDecreeNumber in InitializeComponent.
        /// </summary>
        private RequireFieldValidator valDecreeNumber;

        #region USER_CODE

        public OrgDecreeEditCtx EditCtx { get; private set; }

        public FormAddEditOrgDecree(OrgDecreeEditCtx editCtx)
            : base(editCtx)
        {
            InitializeComponent();
            // Typed input is capped at 16 characters for the number and 1024 for the description;
            // the number box also upper-cases letters, as set in InitializeComponent.
            edtDecreeNumber.MaxLength = 16;
            edtDescription.MaxLength = 1024;
            // Date pickers have no ReadOnly, so view mode disables them instead.
            if (IsView)
            {
                pickOrganizationControl.ReadOnly = true;
                edtDecreeNumber.ReadOnly = true;
                dtDecreeDate.Enabled = false;
                dtInureDate.Enabled = false;
                edtDescription.ReadOnly = true;
                pickOrgDecreeFileCtrl.ReadOnly = true;
            }

            this.EditCtx = editCtx;
            pickOrgDecreeFileCtrl.OpenFileDialog = openDecreeFileDlg;
            pickOrgDecreeFileCtrl.SaveFileDialog = saveDecreeFileDialog;

            Organization org = null;
            // The organization is loaded before it is assigned to the picker on the next line, so
            // SelectedItem receives the loaded value rather than null.
            SimpleAsync.Execute(async () =>
            {
                org = await EditCtx.Entity.GetOrganizationIdValue();
            });
            pickOrganizationControl.SelectedItem = org;

            edtDecreeNumber.AddBinding(EditCtx.Entity, x => x.DecreeNumber);
            // Dates are pushed to the entity on every change instead of on validation, so the
            // entity is current before accept.
            dtDecreeDate.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            dtInureDate.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            dtDecreeDate.AddBinding(EditCtx.Entity, x => x.DecreeDate);
            dtInureDate.AddBinding(EditCtx.Entity, x => x.InureDate);
            // Decree dates later than the moment the form opened cannot be picked; the limit is
            // fixed at construction and does not advance while the form stays open.
            dtDecreeDate.MaxDate = DateTime.Now;
			edtDescription.AddBinding(EditCtx.Entity, x => x.Description);
            // The picker shows the entity's formatted name, not a file name;
            // pickFileControl_ItemSelectionChanged later takes the stored extension from whatever
            // DisplayName then holds.
            pickOrgDecreeFileCtrl.DisplayName = EditCtx.Entity.GetFormattedName();
            pickOrgDecreeFileCtrl.FileContent = EditCtx.Entity.DecreeBody;
        }

        /// <summary>
        /// The checks stop at the first failure, so one attempt shows at most one message: invalid
        /// fields first, then an oversized attachment, then a bad decree number.
        /// </summary>
        protected override bool OnAcceptChanges()
        {
            if (!EntityDialogHelper.IsAllValid(this))
            {
                EntityDialogHelper.MsgInvalidData();
                return false;
            }
            else if(EntityDialogHelper.IsAttachmentSizeTooBig(EditCtx.Entity.DecreeBody, EntityDialogHelper.MaxAttachmentSizeDecree))
            {
                ErrorMsg.ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.Error, ErrorLib.FlexiCRMFacilityCode.Org, ErrorLib.FlexiCRMErrorCode.AttachmentSizeIsTooBig,EntityDialogHelper.FormatAttachmentSizeMegabytes(EntityDialogHelper.MaxAttachmentSizeDecree));
            }
            else if (!EntityDialogHelper.IsDecreeNumberValid(edtDecreeNumber.Text))
            {
                ErrorMsg.ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.Error, ErrorLib.FlexiCRMFacilityCode.Org, ErrorLib.FlexiCRMErrorCode.IncorrectDecreeNumber);
            }
            else
            {
                return true;
            }

            // Reached after the size or decree-number error has been shown, so the dialog stays
            // open.
            return false;
        }

        /// <summary>
        /// OrganizationId.Value throws if the chosen organization carries no id.
        /// </summary>
        private void pickOrganizationControl_ItemSelectionChanged(object sender, EventArgs e)
        {
            // A cleared selection leaves the previous OrganizationId on the entity.
            if (pickOrganizationControl.SelectedItem != null)
                EditCtx.Entity.OrganizationId = pickOrganizationControl.SelectedItem.OrganizationId.Value;
        }

        /// <summary>
        /// Runs on every file pick and copies the picker's bytes onto the entity, replacing any
        /// earlier body.
        /// </summary>
        private void pickFileControl_ItemSelectionChanged(object sender, EventArgs e)
        {
            EditCtx.Entity.DecreeBody = pickOrgDecreeFileCtrl.FileContent;
            // Only the extension of the display name is stored alongside the bytes; the file name
            // itself is not kept on the entity.
            EditCtx.Entity.FileNameExtention = Path.GetExtension(pickOrgDecreeFileCtrl.DisplayName);
        }

        private void dtDecreeDate_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the effective date from preceding the decree date; if the current effective
            // value is earlier, the picker raises it to the new minimum.
            dtInureDate.MinDate = dtDecreeDate.Value;
        }

        private void edtDecreeNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each typed character is checked on its own with the same rule used for the whole
            // number on accept; control keys such as Backspace always pass through.
            e.Handled = !Char.IsControl(e.KeyChar) && !EntityDialogHelper.IsDecreeNumberValid(e.KeyChar.ToString());
        }

        #endregion USER_CODE

        /// <summary>
        /// Frees the designer container only on an explicit dispose, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized layout and text from resources, and wires the
        /// KeyPress, ItemSelectionChanged and ValueChanged handlers that the rest of the form
        /// relies on; layout stays suspended until all controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormAddEditOrgDecree));
            this.edtDecreeNumber = new TextBox();
            this.tabPageMain = new TabPage();
            this.valDecreeNumber = new RequireFieldValidator();
            this.pickOrganizationControl = new PickOrganizationControl();
            this.pickOrgDecreeFileCtrl = new PickFileControl();
            this.labelOrgDecreeFile = new Label();
            this.labelDescription = new Label();
            this.edtDescription = new RichTextBox();
            this.labelInureDate = new Label();
            this.dtInureDate = new DateTimePicker();
            this.labelDecreeDate = new Label();
            this.dtDecreeDate = new DateTimePicker();
            this.labelDecreeNumber = new Label();
            this.labelOrganization = new Label();
            this.tabControl = new TabControl();
            this.openDecreeFileDlg = new OpenFileDialog();
            this.saveDecreeFileDialog = new SaveFileDialog();
            this.tabPageMain.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.edtDecreeNumber, "edtDecreeNumber");
            this.edtDecreeNumber.CharacterCasing = CharacterCasing.Upper;
            this.edtDecreeNumber.Name = "edtDecreeNumber";
            this.edtDecreeNumber.KeyPress += new KeyPressEventHandler(this.edtDecreeNumber_KeyPress);

            resources.ApplyResources(this.tabPageMain, "tabPageMain");
            this.tabPageMain.Controls.Add(this.valDecreeNumber);
            this.tabPageMain.Controls.Add(this.pickOrganizationControl);
            this.tabPageMain.Controls.Add(this.pickOrgDecreeFileCtrl);
            this.tabPageMain.Controls.Add(this.labelOrgDecreeFile);
            this.tabPageMain.Controls.Add(this.labelDescription);
            this.tabPageMain.Controls.Add(this.edtDescription);
            this.tabPageMain.Controls.Add(this.labelInureDate);
            this.tabPageMain.Controls.Add(this.dtInureDate);
            this.tabPageMain.Controls.Add(this.labelDecreeDate);
            this.tabPageMain.Controls.Add(this.dtDecreeDate);
            this.tabPageMain.Controls.Add(this.edtDecreeNumber);
            this.tabPageMain.Controls.Add(this.labelDecreeNumber);
            this.tabPageMain.Controls.Add(this.labelOrganization);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.valDecreeNumber, "valDecreeNumber");
            this.valDecreeNumber.ErrorMessage = null;
            this.valDecreeNumber.MessageContainer = null;
            this.valDecreeNumber.Name = "valDecreeNumber";
            this.valDecreeNumber.Style = ValidatorStyle.Default;
            this.valDecreeNumber.TabStop = false;
            this.valDecreeNumber.ValidateControl = this.edtDecreeNumber;

            resources.ApplyResources(this.pickOrganizationControl, "pickOrganizationControl");
            this.pickOrganizationControl.DisplayText = "";
            this.pickOrganizationControl.FilterMinOULevel = null;
            this.pickOrganizationControl.Name = "pickOrganizationControl";
            this.pickOrganizationControl.SelectedOrganizationId = 0L;
            this.pickOrganizationControl.ItemSelectionChanged += new EventHandler(this.pickOrganizationControl_ItemSelectionChanged);

            resources.ApplyResources(this.pickOrgDecreeFileCtrl, "pickOrgDecreeFileCtrl");
            this.pickOrgDecreeFileCtrl.DisplayName = "";
            this.pickOrgDecreeFileCtrl.FileContent = null;
            this.pickOrgDecreeFileCtrl.IsRequired = false;
            this.pickOrgDecreeFileCtrl.Name = "pickOrgDecreeFileCtrl";
            this.pickOrgDecreeFileCtrl.ReadOnly = false;
            this.pickOrgDecreeFileCtrl.ItemSelectionChanged += new EventHandler(this.pickFileControl_ItemSelectionChanged);

            resources.ApplyResources(this.labelOrgDecreeFile, "labelOrgDecreeFile");
            this.labelOrgDecreeFile.Name = "labelOrgDecreeFile";

            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";

            resources.ApplyResources(this.edtDescription, "edtDescription");
            this.edtDescription.Name = "edtDescription";

            resources.ApplyResources(this.labelInureDate, "labelInureDate");
            this.labelInureDate.Name = "labelInureDate";

            resources.ApplyResources(this.dtInureDate, "dtInureDate");
            this.dtInureDate.Name = "dtInureDate";

            resources.ApplyResources(this.labelDecreeDate, "labelDecreeDate");
            this.labelDecreeDate.Name = "labelDecreeDate";

            resources.ApplyResources(this.dtDecreeDate, "dtDecreeDate");
            this.dtDecreeDate.Name = "dtDecreeDate";
            this.dtDecreeDate.ValueChanged += new EventHandler(this.dtDecreeDate_ValueChanged);

            resources.ApplyResources(this.labelDecreeNumber, "labelDecreeNumber");
            this.labelDecreeNumber.Name = "labelDecreeNumber";

            resources.ApplyResources(this.labelOrganization, "labelOrganization");
            this.labelOrganization.Name = "labelOrganization";

            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageMain);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;

            resources.ApplyResources(this.openDecreeFileDlg, "openDecreeFileDlg");

            resources.ApplyResources(this.saveDecreeFileDialog, "saveDecreeFileDialog");

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FormAddEditOrgDecree";
            this.ShowInTaskbar = false;
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
