/*
 * Builds a tabbed Windows Forms dialog for entering or viewing a juridical person's details,
 * contacts, tax data and comments, with each checked field paired with a validator control. The
 * constructor lays out the controls first, then widens the id spinner's range, then optionally
 * locks the inputs for viewing, and finally passes the form to a shared helper. Callers read the
 * results back through IsCreateOrganization, AppOrgIdValue and Entity. OK and Cancel close the
 * dialog through their DialogResult values and also serve as the form's accept and cancel buttons.
 */
using ModelLayer;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BaseLib.EntityDialogs
{
    public class FormAddEditJuridicalPerson : Form
    {
        /// <summary>
        /// View selects read-only display; when false, every input stays editable.
        /// </summary>
        public FormAddEditJuridicalPerson(bool View)
        {
            // Must run first: every control field is null until this creates it, so the lines
            // below would throw a NullReferenceException without it.
            InitializeComponent();

            // NumericUpDown defaults to a 0 to 100 range, which would clamp larger ids (for
            // example 5000 would become 100). Widening the range to all of Int32 lets any int be
            // entered and keeps the cast in AppOrgIdValue in range.
            this.udAppOrgId.Minimum = Int32.MinValue;
            this.udAppOrgId.Maximum = Int32.MaxValue;

            // Text fields get ReadOnly, which keeps their text selectable for copying. Combo
            // boxes, pickers and check boxes have no such property, so they are disabled instead.
            if (View)
            {
                this.textBoxName.ReadOnly = true;
                this.textBoxSecName.ReadOnly = true;
                this.comboBoxJuridicalPersonType.Enabled = false;
                this.textBoxERGPOU.ReadOnly = true;
                this.textBoxTaxLicenceNumber.ReadOnly = true;
                this.dateTimeTaxLicenceIssueData.Enabled = false;
                this.textBoxTaxNumber.ReadOnly = true;
                this.textBoxWorkPhone.ReadOnly = true;
                this.textBoxMobilePhone.ReadOnly = true;
                this.textBoxEmail.ReadOnly = true;
                this.textBoxFax.ReadOnly = true;
                this.textBoxLocality.ReadOnly = true;
                this.textBoxState.ReadOnly = true;
                this.textBoxHouse.ReadOnly = true;
                this.textBoxStreet.ReadOnly = true;
                this.textBoxComments.ReadOnly = true;
                // Disabling OK also stops the Enter key from submitting, since OK is the
                // AcceptButton; Cancel stays enabled so the dialog can still be closed.
                this.btnOK.Enabled = false;
                this.comboBoxLocalityType.Enabled = false;
                this.checkBoxVATPayer.Enabled = false;
                this.textBoxTaxLicenceNumber.Enabled = false;
                this.textBoxTaxNumber.Enabled = false;
                this.dateTimeTaxLicenceIssueData.Enabled = false;
                this.textBoxWeb.Enabled = false;
                this.textBoxStateRegion.Enabled = false;
                this.textBoxCorps.Enabled = false;
                this.textBoxApartment.Enabled = false;
                this.comboBoxStreetType.Enabled = false;
                this.dateTimeTaxLicenceIssueData.Enabled = false;
                this.cbCreateAssociatedOrganization.Enabled = false;
                this.udAppOrgId.ReadOnly = true;
            }

            // Runs after both layout and view-mode locking, so the helper sees the form in its
            // final state.
            EntityDialogHelper.TabPageBindingWorkaround(this);
        }
        /// <summary>
        /// Callers can read this but cannot assign it; only code inside this class can set it.
        /// </summary>
        public ModelLayer.JuridicalPerson Entity
        {
            get;
            private set;
        }

        public bool IsCreateOrganization
        {
            get
            {
                // Reads the live checkbox state, so the value depends on when the caller asks, for
                // example after ShowDialog returns.
                return cbCreateAssociatedOrganization.Checked;
            }
        }

        public int AppOrgIdValue
        {
            get
            {
                // NumericUpDown.Value is a decimal. The cast is exact because the constructor
                // bounds the value to the Int32 range and the designer sets no decimal places, so
                // 42 stays 42.
                return (int)udAppOrgId.Value;
            }
        }

        private System.Windows.Forms.TabControl tabControlInfo;
        private System.Windows.Forms.TabPage tabPagePerson;
        private System.Windows.Forms.TabPage tabPageContacts;
        /// <summary>
        /// Masked boxes restrict input to the mask loaded from resources. The two phone boxes
        /// exclude prompts and literals, so their Text holds only the typed characters.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox textBoxMobilePhone;
        private System.Windows.Forms.MaskedTextBox textBoxWorkPhone;
        private System.Windows.Forms.TextBox textBoxState;
        /// <summary>
        /// Each validator is linked through ValidateControl to one input and marks it with an
        /// exclamation mark; the email field uses MailValidator and the state field uses
        /// LiteralValidator.
        /// </summary>
        private Validator.MailValidator validatorEmail;
        private System.Windows.Forms.TextBox textBoxEmail;
        private Validator.RequireFieldValidator validatorHouse;
        private System.Windows.Forms.TextBox textBoxHouse;
        private Validator.RequireFieldValidator validatorStreet;
        private Validator.LiteralValidator validatorState;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox textBoxStreet;
        private System.Windows.Forms.TextBox textBoxFax;
        private System.Windows.Forms.Label labelFax;
        private System.Windows.Forms.Label labelEmail1;
        private System.Windows.Forms.Label labelMobile;
        private System.Windows.Forms.Label labelWorkPhone;
        private System.Windows.Forms.TabPage tabPageOthers;
        private System.Windows.Forms.RichTextBox textBoxComments;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName1;
        private System.Windows.Forms.Label labelName2;
        private System.Windows.Forms.TextBox textBoxSecName;
        private System.Windows.Forms.ComboBox comboBoxJuridicalPersonType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelEGRPOU;
        private Validator.RequireFieldValidator validatorType;
        private Validator.RequireFieldValidator validatorERGPOU;
        private System.Windows.Forms.Label labelWeb;
        private System.Windows.Forms.ComboBox comboBoxStreetType;
        private System.Windows.Forms.Label labelStreetType;
        private System.Windows.Forms.ComboBox comboBoxLocalityType;
        private System.Windows.Forms.Label labelLocalityType;
        private System.Windows.Forms.TextBox textBoxWeb;
        private System.Windows.Forms.TextBox textBoxLocality;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DateTimePicker dateTimeTaxLicenceIssueData;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxVATPayer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxStateRegion;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxApartment;
        private System.Windows.Forms.TextBox textBoxCorps;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MaskedTextBox textBoxERGPOU;
        private System.Windows.Forms.MaskedTextBox textBoxTaxLicenceNumber;
        private System.Windows.Forms.MaskedTextBox textBoxTaxNumber;
        private Validator.RequireFieldValidator validatorName;
        private Validator.RequireFieldValidator ValidatorSecName;
        private Validator.RequireFieldValidator ValidatorLocality;
        private System.Windows.Forms.NumericUpDown udAppOrgId;
        private System.Windows.Forms.CheckBox cbCreateAssociatedOrganization;
        private System.Windows.Forms.TableLayoutPanel formTableLayoutPanel;
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the call comes from the finalizer, where other managed
            // objects must not be touched, so only base cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form disposes its child controls, including every control added in
            // InitializeComponent.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddEditJuridicalPerson));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControlInfo = new System.Windows.Forms.TabControl();
            this.tabPagePerson = new System.Windows.Forms.TabPage();
            this.udAppOrgId = new System.Windows.Forms.NumericUpDown();
            this.cbCreateAssociatedOrganization = new System.Windows.Forms.CheckBox();
            this.ValidatorSecName = new Validator.RequireFieldValidator();
            this.textBoxSecName = new System.Windows.Forms.TextBox();
            this.validatorName = new Validator.RequireFieldValidator();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxERGPOU = new System.Windows.Forms.MaskedTextBox();
            this.validatorERGPOU = new Validator.RequireFieldValidator();
            this.validatorType = new Validator.RequireFieldValidator();
            this.comboBoxJuridicalPersonType = new System.Windows.Forms.ComboBox();
            this.labelEGRPOU = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelName2 = new System.Windows.Forms.Label();
            this.labelName1 = new System.Windows.Forms.Label();
            this.tabPageContacts = new System.Windows.Forms.TabPage();
            this.ValidatorLocality = new Validator.RequireFieldValidator();
            this.textBoxLocality = new System.Windows.Forms.TextBox();
            this.textBoxApartment = new System.Windows.Forms.TextBox();
            this.textBoxCorps = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxStateRegion = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxStreetType = new System.Windows.Forms.ComboBox();
            this.labelStreetType = new System.Windows.Forms.Label();
            this.comboBoxLocalityType = new System.Windows.Forms.ComboBox();
            this.labelLocalityType = new System.Windows.Forms.Label();
            this.textBoxWeb = new System.Windows.Forms.TextBox();
            this.labelWeb = new System.Windows.Forms.Label();
            this.textBoxWorkPhone = new System.Windows.Forms.MaskedTextBox();
            this.textBoxMobilePhone = new System.Windows.Forms.MaskedTextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.textBoxHouse = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.textBoxStreet = new System.Windows.Forms.TextBox();
            this.textBoxState = new System.Windows.Forms.TextBox();
            this.textBoxFax = new System.Windows.Forms.TextBox();
            this.labelFax = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.labelEmail1 = new System.Windows.Forms.Label();
            this.labelMobile = new System.Windows.Forms.Label();
            this.labelWorkPhone = new System.Windows.Forms.Label();
            this.validatorEmail = new Validator.MailValidator();
            this.validatorHouse = new Validator.RequireFieldValidator();
            this.validatorStreet = new Validator.RequireFieldValidator();
            this.validatorState = new Validator.LiteralValidator();
            this.tabPageOthers = new System.Windows.Forms.TabPage();
            this.textBoxComments = new System.Windows.Forms.RichTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.textBoxTaxNumber = new System.Windows.Forms.MaskedTextBox();
            this.textBoxTaxLicenceNumber = new System.Windows.Forms.MaskedTextBox();
            this.dateTimeTaxLicenceIssueData = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxVATPayer = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.formTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tabControlInfo.SuspendLayout();
            this.tabPagePerson.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udAppOrgId)).BeginInit();
            this.tabPageContacts.SuspendLayout();
            this.tabPageOthers.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.formTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tabControlInfo
            // 
            this.formTableLayoutPanel.SetColumnSpan(this.tabControlInfo, 3);
            this.tabControlInfo.Controls.Add(this.tabPagePerson);
            this.tabControlInfo.Controls.Add(this.tabPageContacts);
            this.tabControlInfo.Controls.Add(this.tabPageOthers);
            this.tabControlInfo.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.tabControlInfo, "tabControlInfo");
            this.tabControlInfo.Name = "tabControlInfo";
            this.tabControlInfo.SelectedIndex = 0;
            // 
            // tabPagePerson
            // 
            this.tabPagePerson.Controls.Add(this.udAppOrgId);
            this.tabPagePerson.Controls.Add(this.cbCreateAssociatedOrganization);
            this.tabPagePerson.Controls.Add(this.ValidatorSecName);
            this.tabPagePerson.Controls.Add(this.validatorName);
            this.tabPagePerson.Controls.Add(this.textBoxERGPOU);
            this.tabPagePerson.Controls.Add(this.validatorERGPOU);
            this.tabPagePerson.Controls.Add(this.validatorType);
            this.tabPagePerson.Controls.Add(this.labelEGRPOU);
            this.tabPagePerson.Controls.Add(this.label2);
            this.tabPagePerson.Controls.Add(this.comboBoxJuridicalPersonType);
            this.tabPagePerson.Controls.Add(this.labelName2);
            this.tabPagePerson.Controls.Add(this.textBoxSecName);
            this.tabPagePerson.Controls.Add(this.labelName1);
            this.tabPagePerson.Controls.Add(this.textBoxName);
            resources.ApplyResources(this.tabPagePerson, "tabPagePerson");
            this.tabPagePerson.Name = "tabPagePerson";
            this.tabPagePerson.UseVisualStyleBackColor = true;
            // 
            // udAppOrgId
            // 
            resources.ApplyResources(this.udAppOrgId, "udAppOrgId");
            this.udAppOrgId.Name = "udAppOrgId";
            // 
            // cbCreateAssociatedOrganization
            // 
            resources.ApplyResources(this.cbCreateAssociatedOrganization, "cbCreateAssociatedOrganization");
            this.cbCreateAssociatedOrganization.Name = "cbCreateAssociatedOrganization";
            this.cbCreateAssociatedOrganization.UseVisualStyleBackColor = true;
            // 
            // ValidatorSecName
            // 
            this.ValidatorSecName.ErrorMessage = null;
            resources.ApplyResources(this.ValidatorSecName, "ValidatorSecName");
            this.ValidatorSecName.MessageContainer = null;
            this.ValidatorSecName.Name = "ValidatorSecName";
            this.ValidatorSecName.Style = Validator.ValidatorStyle.ExclamationMark;
            this.ValidatorSecName.TabStop = false;
            this.ValidatorSecName.ValidateControl = this.textBoxSecName;
            // 
            // textBoxSecName
            // 
            resources.ApplyResources(this.textBoxSecName, "textBoxSecName");
            this.textBoxSecName.Name = "textBoxSecName";
            // 
            // validatorName
            // 
            this.validatorName.ErrorMessage = null;
            resources.ApplyResources(this.validatorName, "validatorName");
            this.validatorName.MessageContainer = null;
            this.validatorName.Name = "validatorName";
            this.validatorName.Style = Validator.ValidatorStyle.ExclamationMark;
            this.validatorName.TabStop = false;
            this.validatorName.ValidateControl = this.textBoxName;
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // textBoxERGPOU
            // 
            resources.ApplyResources(this.textBoxERGPOU, "textBoxERGPOU");
            this.textBoxERGPOU.Name = "textBoxERGPOU";
            this.textBoxERGPOU.ResetOnSpace = false;
            // 
            // validatorERGPOU
            // 
            this.validatorERGPOU.ErrorMessage = null;
            resources.ApplyResources(this.validatorERGPOU, "validatorERGPOU");
            this.validatorERGPOU.MessageContainer = null;
            this.validatorERGPOU.Name = "validatorERGPOU";
            this.validatorERGPOU.Style = Validator.ValidatorStyle.ExclamationMark;
            this.validatorERGPOU.TabStop = false;
            this.validatorERGPOU.ValidateControl = this.textBoxERGPOU;
            // 
            // validatorType
            // 
            this.validatorType.ErrorMessage = null;
            resources.ApplyResources(this.validatorType, "validatorType");
            this.validatorType.MessageContainer = null;
            this.validatorType.Name = "validatorType";
            this.validatorType.Style = Validator.ValidatorStyle.ExclamationMark;
            this.validatorType.TabStop = false;
            this.validatorType.ValidateControl = this.comboBoxJuridicalPersonType;
            // 
            // comboBoxJuridicalPersonType
            // 
            this.comboBoxJuridicalPersonType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxJuridicalPersonType, "comboBoxJuridicalPersonType");
            this.comboBoxJuridicalPersonType.FormattingEnabled = true;
            this.comboBoxJuridicalPersonType.Name = "comboBoxJuridicalPersonType";
            // 
            // labelEGRPOU
            // 
            resources.ApplyResources(this.labelEGRPOU, "labelEGRPOU");
            this.labelEGRPOU.Name = "labelEGRPOU";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelName2
            // 
            resources.ApplyResources(this.labelName2, "labelName2");
            this.labelName2.Name = "labelName2";
            // 
            // labelName1
            // 
            resources.ApplyResources(this.labelName1, "labelName1");
            this.labelName1.Name = "labelName1";
            // 
            // tabPageContacts
            // 
            this.tabPageContacts.Controls.Add(this.ValidatorLocality);
            this.tabPageContacts.Controls.Add(this.textBoxApartment);
            this.tabPageContacts.Controls.Add(this.textBoxCorps);
            this.tabPageContacts.Controls.Add(this.label9);
            this.tabPageContacts.Controls.Add(this.label7);
            this.tabPageContacts.Controls.Add(this.textBoxStateRegion);
            this.tabPageContacts.Controls.Add(this.label6);
            this.tabPageContacts.Controls.Add(this.textBoxLocality);
            this.tabPageContacts.Controls.Add(this.comboBoxStreetType);
            this.tabPageContacts.Controls.Add(this.labelStreetType);
            this.tabPageContacts.Controls.Add(this.comboBoxLocalityType);
            this.tabPageContacts.Controls.Add(this.labelLocalityType);
            this.tabPageContacts.Controls.Add(this.textBoxWeb);
            this.tabPageContacts.Controls.Add(this.labelWeb);
            this.tabPageContacts.Controls.Add(this.textBoxWorkPhone);
            this.tabPageContacts.Controls.Add(this.textBoxMobilePhone);
            this.tabPageContacts.Controls.Add(this.label27);
            this.tabPageContacts.Controls.Add(this.textBoxHouse);
            this.tabPageContacts.Controls.Add(this.label28);
            this.tabPageContacts.Controls.Add(this.textBoxStreet);
            this.tabPageContacts.Controls.Add(this.textBoxState);
            this.tabPageContacts.Controls.Add(this.textBoxFax);
            this.tabPageContacts.Controls.Add(this.labelFax);
            this.tabPageContacts.Controls.Add(this.textBoxEmail);
            this.tabPageContacts.Controls.Add(this.labelEmail1);
            this.tabPageContacts.Controls.Add(this.labelMobile);
            this.tabPageContacts.Controls.Add(this.labelWorkPhone);
            this.tabPageContacts.Controls.Add(this.validatorEmail);
            this.tabPageContacts.Controls.Add(this.validatorHouse);
            this.tabPageContacts.Controls.Add(this.validatorStreet);
            this.tabPageContacts.Controls.Add(this.validatorState);
            resources.ApplyResources(this.tabPageContacts, "tabPageContacts");
            this.tabPageContacts.Name = "tabPageContacts";
            this.tabPageContacts.UseVisualStyleBackColor = true;
            // 
            // ValidatorLocality
            // 
            this.ValidatorLocality.ErrorMessage = null;
            resources.ApplyResources(this.ValidatorLocality, "ValidatorLocality");
            this.ValidatorLocality.MessageContainer = null;
            this.ValidatorLocality.Name = "ValidatorLocality";
            this.ValidatorLocality.Style = Validator.ValidatorStyle.ExclamationMark;
            this.ValidatorLocality.TabStop = false;
            this.ValidatorLocality.ValidateControl = this.textBoxLocality;
            // 
            // textBoxLocality
            // 
            resources.ApplyResources(this.textBoxLocality, "textBoxLocality");
            this.textBoxLocality.Name = "textBoxLocality";
            // 
            // textBoxApartment
            // 
            resources.ApplyResources(this.textBoxApartment, "textBoxApartment");
            this.textBoxApartment.Name = "textBoxApartment";
            // 
            // textBoxCorps
            // 
            resources.ApplyResources(this.textBoxCorps, "textBoxCorps");
            this.textBoxCorps.Name = "textBoxCorps";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // textBoxStateRegion
            // 
            resources.ApplyResources(this.textBoxStateRegion, "textBoxStateRegion");
            this.textBoxStateRegion.Name = "textBoxStateRegion";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // comboBoxStreetType
            // 
            this.comboBoxStreetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStreetType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxStreetType, "comboBoxStreetType");
            this.comboBoxStreetType.Name = "comboBoxStreetType";
            // 
            // labelStreetType
            // 
            resources.ApplyResources(this.labelStreetType, "labelStreetType");
            this.labelStreetType.Name = "labelStreetType";
            // 
            // comboBoxLocalityType
            // 
            this.comboBoxLocalityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLocalityType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLocalityType, "comboBoxLocalityType");
            this.comboBoxLocalityType.Name = "comboBoxLocalityType";
            // 
            // labelLocalityType
            // 
            resources.ApplyResources(this.labelLocalityType, "labelLocalityType");
            this.labelLocalityType.Name = "labelLocalityType";
            // 
            // textBoxWeb
            // 
            resources.ApplyResources(this.textBoxWeb, "textBoxWeb");
            this.textBoxWeb.Name = "textBoxWeb";
            // 
            // labelWeb
            // 
            resources.ApplyResources(this.labelWeb, "labelWeb");
            this.labelWeb.Name = "labelWeb";
            // 
            // textBoxWorkPhone
            // 
            resources.ApplyResources(this.textBoxWorkPhone, "textBoxWorkPhone");
            this.textBoxWorkPhone.Name = "textBoxWorkPhone";
            this.textBoxWorkPhone.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // textBoxMobilePhone
            // 
            resources.ApplyResources(this.textBoxMobilePhone, "textBoxMobilePhone");
            this.textBoxMobilePhone.Name = "textBoxMobilePhone";
            this.textBoxMobilePhone.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // textBoxHouse
            // 
            resources.ApplyResources(this.textBoxHouse, "textBoxHouse");
            this.textBoxHouse.Name = "textBoxHouse";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // textBoxStreet
            // 
            resources.ApplyResources(this.textBoxStreet, "textBoxStreet");
            this.textBoxStreet.Name = "textBoxStreet";
            // 
            // textBoxState
            // 
            resources.ApplyResources(this.textBoxState, "textBoxState");
            this.textBoxState.Name = "textBoxState";
            // 
            // textBoxFax
            // 
            resources.ApplyResources(this.textBoxFax, "textBoxFax");
            this.textBoxFax.Name = "textBoxFax";
            // 
            // labelFax
            // 
            resources.ApplyResources(this.labelFax, "labelFax");
            this.labelFax.Name = "labelFax";
            // 
            // textBoxEmail
            // 
            resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
            this.textBoxEmail.Name = "textBoxEmail";
            // 
            // labelEmail1
            // 
            resources.ApplyResources(this.labelEmail1, "labelEmail1");
            this.labelEmail1.Name = "labelEmail1";
            // 
            // labelMobile
            // 
            resources.ApplyResources(this.labelMobile, "labelMobile");
            this.labelMobile.Name = "labelMobile";
            // 
            // labelWorkPhone
            // 
            resources.ApplyResources(this.labelWorkPhone, "labelWorkPhone");
            this.labelWorkPhone.Name = "labelWorkPhone";
            // 
            // validatorEmail
            // 
            this.validatorEmail.ErrorMessage = null;
            resources.ApplyResources(this.validatorEmail, "validatorEmail");
            this.validatorEmail.MessageContainer = null;
            this.validatorEmail.Name = "validatorEmail";
            this.validatorEmail.Style = Validator.ValidatorStyle.ExclamationMark;
            this.validatorEmail.TabStop = false;
            this.validatorEmail.ValidateControl = this.textBoxEmail;
            // 
            // validatorHouse
            // 
            this.validatorHouse.ErrorMessage = null;
            resources.ApplyResources(this.validatorHouse, "validatorHouse");
            this.validatorHouse.MessageContainer = null;
            this.validatorHouse.Name = "validatorHouse";
            this.validatorHouse.Style = Validator.ValidatorStyle.ExclamationMark;
            this.validatorHouse.TabStop = false;
            this.validatorHouse.ValidateControl = this.textBoxHouse;
            // 
            // validatorStreet
            // 
            this.validatorStreet.ErrorMessage = null;
            resources.ApplyResources(this.validatorStreet, "validatorStreet");
            this.validatorStreet.MessageContainer = null;
            this.validatorStreet.Name = "validatorStreet";
            this.validatorStreet.Style = Validator.ValidatorStyle.ExclamationMark;
            this.validatorStreet.TabStop = false;
            this.validatorStreet.ValidateControl = this.textBoxStreet;
            // 
            // validatorState
            // 
            this.validatorState.ErrorMessage = null;
            resources.ApplyResources(this.validatorState, "validatorState");
            this.validatorState.MessageContainer = null;
            this.validatorState.Name = "validatorState";
            this.validatorState.Style = Validator.ValidatorStyle.ExclamationMark;
            this.validatorState.TabStop = false;
            this.validatorState.ValidateControl = this.textBoxState;
            // 
            // tabPageOthers
            // 
            this.tabPageOthers.Controls.Add(this.textBoxComments);
            this.tabPageOthers.Controls.Add(this.label8);
            resources.ApplyResources(this.tabPageOthers, "tabPageOthers");
            this.tabPageOthers.Name = "tabPageOthers";
            this.tabPageOthers.UseVisualStyleBackColor = true;
            // 
            // textBoxComments
            // 
            resources.ApplyResources(this.textBoxComments, "textBoxComments");
            this.textBoxComments.Name = "textBoxComments";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.textBoxTaxNumber);
            this.tabPage1.Controls.Add(this.textBoxTaxLicenceNumber);
            this.tabPage1.Controls.Add(this.dateTimeTaxLicenceIssueData);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.checkBoxVATPayer);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label5);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // textBoxTaxNumber
            // 
            resources.ApplyResources(this.textBoxTaxNumber, "textBoxTaxNumber");
            this.textBoxTaxNumber.Name = "textBoxTaxNumber";
            this.textBoxTaxNumber.ResetOnSpace = false;
            // 
            // textBoxTaxLicenceNumber
            // 
            resources.ApplyResources(this.textBoxTaxLicenceNumber, "textBoxTaxLicenceNumber");
            this.textBoxTaxLicenceNumber.Name = "textBoxTaxLicenceNumber";
            this.textBoxTaxLicenceNumber.ResetOnSpace = false;
            // 
            // dateTimeTaxLicenceIssueData
            // 
            resources.ApplyResources(this.dateTimeTaxLicenceIssueData, "dateTimeTaxLicenceIssueData");
            this.dateTimeTaxLicenceIssueData.Name = "dateTimeTaxLicenceIssueData";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBoxVATPayer
            // 
            resources.ApplyResources(this.checkBoxVATPayer, "checkBoxVATPayer");
            this.checkBoxVATPayer.Name = "checkBoxVATPayer";
            this.checkBoxVATPayer.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // formTableLayoutPanel
            // 
            resources.ApplyResources(this.formTableLayoutPanel, "formTableLayoutPanel");
            this.formTableLayoutPanel.Controls.Add(this.btnOK, 1, 1);
            this.formTableLayoutPanel.Controls.Add(this.tabControlInfo, 0, 0);
            this.formTableLayoutPanel.Controls.Add(this.btnCancel, 2, 1);
            this.formTableLayoutPanel.Name = "formTableLayoutPanel";
            // 
            // FormAddEditJuridicalPerson
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.formTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FormAddEditJuridicalPerson";
            this.ShowInTaskbar = false;
            this.tabControlInfo.ResumeLayout(false);
            this.tabPagePerson.ResumeLayout(false);
            this.tabPagePerson.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udAppOrgId)).EndInit();
            this.tabPageContacts.ResumeLayout(false);
            this.tabPageContacts.PerformLayout();
            this.tabPageOthers.ResumeLayout(false);
            this.tabPageOthers.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.formTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
