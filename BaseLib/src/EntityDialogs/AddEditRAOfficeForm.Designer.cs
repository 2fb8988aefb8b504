namespace BaseLib.EntityDialogs
{
    partial class AddEditRAOfficeForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditRAOfficeForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.phoneValidator2 = new Validator.PhoneValidator();
            this.edtPhone2 = new BaseLib.ViewControls.PhoneTextBox();
            this.phoneValidator1 = new Validator.PhoneValidator();
            this.edtPhone1 = new BaseLib.ViewControls.PhoneTextBox();
            this.mailValidator = new Validator.MailValidator();
            this.edtEmail = new System.Windows.Forms.TextBox();
            this.labelIdNumber = new System.Windows.Forms.Label();
            this.numUpDnIDNumber = new System.Windows.Forms.NumericUpDown();
            this.edtAddress = new BaseLib.PickEntityControls.PickAddressControl();
            this.valName = new Validator.OrgNameValidator();
            this.edtName = new System.Windows.Forms.TextBox();
            this.labelPhone1 = new System.Windows.Forms.Label();
            this.labelEmail = new System.Windows.Forms.Label();
            this.labelPhone2 = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.chboxOwnClientsOnly = new System.Windows.Forms.CheckBox();
            this.tabPageComment = new System.Windows.Forms.TabPage();
            this.edtComment = new System.Windows.Forms.RichTextBox();
            this.tabControl.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnIDNumber)).BeginInit();
            this.tabPageComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageMain);
            this.tabControl.Controls.Add(this.tabPageComment);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageMain
            // 
            resources.ApplyResources(this.tabPageMain, "tabPageMain");
            this.tabPageMain.Controls.Add(this.phoneValidator2);
            this.tabPageMain.Controls.Add(this.phoneValidator1);
            this.tabPageMain.Controls.Add(this.mailValidator);
            this.tabPageMain.Controls.Add(this.labelIdNumber);
            this.tabPageMain.Controls.Add(this.numUpDnIDNumber);
            this.tabPageMain.Controls.Add(this.edtAddress);
            this.tabPageMain.Controls.Add(this.edtEmail);
            this.tabPageMain.Controls.Add(this.edtPhone2);
            this.tabPageMain.Controls.Add(this.valName);
            this.tabPageMain.Controls.Add(this.edtPhone1);
            this.tabPageMain.Controls.Add(this.edtName);
            this.tabPageMain.Controls.Add(this.labelPhone1);
            this.tabPageMain.Controls.Add(this.labelEmail);
            this.tabPageMain.Controls.Add(this.labelPhone2);
            this.tabPageMain.Controls.Add(this.labelName);
            this.tabPageMain.Controls.Add(this.chboxOwnClientsOnly);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.UseVisualStyleBackColor = true;
            // 
            // phoneValidator2
            // 
            resources.ApplyResources(this.phoneValidator2, "phoneValidator2");
            this.phoneValidator2.ErrorMessage = null;
            this.phoneValidator2.MessageContainer = null;
            this.phoneValidator2.Name = "phoneValidator2";
            this.phoneValidator2.Style = Validator.ValidatorStyle.Optional;
            this.phoneValidator2.TabStop = false;
            this.phoneValidator2.ValidateControl = this.edtPhone2;
            // 
            // edtPhone2
            // 
            resources.ApplyResources(this.edtPhone2, "edtPhone2");
            this.edtPhone2.BackColor = System.Drawing.SystemColors.Window;
            this.edtPhone2.Name = "edtPhone2";
            // 
            // phoneValidator1
            // 
            resources.ApplyResources(this.phoneValidator1, "phoneValidator1");
            this.phoneValidator1.ErrorMessage = null;
            this.phoneValidator1.MessageContainer = null;
            this.phoneValidator1.Name = "phoneValidator1";
            this.phoneValidator1.Style = Validator.ValidatorStyle.Optional;
            this.phoneValidator1.TabStop = false;
            this.phoneValidator1.ValidateControl = this.edtPhone1;
            // 
            // edtPhone1
            // 
            resources.ApplyResources(this.edtPhone1, "edtPhone1");
            this.edtPhone1.BackColor = System.Drawing.SystemColors.Window;
            this.edtPhone1.Name = "edtPhone1";
            // 
            // mailValidator
            // 
            resources.ApplyResources(this.mailValidator, "mailValidator");
            this.mailValidator.ErrorMessage = null;
            this.mailValidator.MessageContainer = null;
            this.mailValidator.Name = "mailValidator";
            this.mailValidator.Style = Validator.ValidatorStyle.Optional;
            this.mailValidator.TabStop = false;
            this.mailValidator.ValidateControl = this.edtEmail;
            // 
            // edtEmail
            // 
            resources.ApplyResources(this.edtEmail, "edtEmail");
            this.edtEmail.BackColor = System.Drawing.SystemColors.Window;
            this.edtEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.edtEmail.Name = "edtEmail";
            this.edtEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtEmail_KeyPress);
            // 
            // labelIdNumber
            // 
            resources.ApplyResources(this.labelIdNumber, "labelIdNumber");
            this.labelIdNumber.Name = "labelIdNumber";
            // 
            // numUpDnIDNumber
            // 
            resources.ApplyResources(this.numUpDnIDNumber, "numUpDnIDNumber");
            this.numUpDnIDNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDnIDNumber.Name = "numUpDnIDNumber";
            this.numUpDnIDNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // edtAddress
            // 
            resources.ApplyResources(this.edtAddress, "edtAddress");
            this.edtAddress.AddressLocalityCatalog = null;
            this.edtAddress.ApartmentType = BaseLib.PickEntityControls.ApartmentLabelType.Office;
            this.edtAddress.Name = "edtAddress";
            // 
            // valName
            // 
            resources.ApplyResources(this.valName, "valName");
            this.valName.AllowedLanguages = Validator.NameValidator.Language.None;
            this.valName.ErrorMessage = null;
            this.valName.MessageContainer = null;
            this.valName.Name = "valName";
            this.valName.Style = Validator.ValidatorStyle.Required;
            this.valName.TabStop = false;
            this.valName.ValidateControl = this.edtName;
            // 
            // edtName
            // 
            resources.ApplyResources(this.edtName, "edtName");
            this.edtName.Name = "edtName";
            this.edtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtName_KeyPress);
            // 
            // labelPhone1
            // 
            resources.ApplyResources(this.labelPhone1, "labelPhone1");
            this.labelPhone1.Name = "labelPhone1";
            // 
            // labelEmail
            // 
            resources.ApplyResources(this.labelEmail, "labelEmail");
            this.labelEmail.Name = "labelEmail";
            // 
            // labelPhone2
            // 
            resources.ApplyResources(this.labelPhone2, "labelPhone2");
            this.labelPhone2.Name = "labelPhone2";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // chboxOwnClientsOnly
            // 
            resources.ApplyResources(this.chboxOwnClientsOnly, "chboxOwnClientsOnly");
            this.chboxOwnClientsOnly.Name = "chboxOwnClientsOnly";
            this.chboxOwnClientsOnly.UseVisualStyleBackColor = true;
            // 
            // tabPageComment
            // 
            resources.ApplyResources(this.tabPageComment, "tabPageComment");
            this.tabPageComment.Controls.Add(this.edtComment);
            this.tabPageComment.Name = "tabPageComment";
            this.tabPageComment.UseVisualStyleBackColor = true;
            // 
            // edtComment
            // 
            resources.ApplyResources(this.edtComment, "edtComment");
            this.edtComment.Name = "edtComment";
            // 
            // AddEditRAOfficeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AddEditRAOfficeForm";
            this.ShowInTaskbar = false;
            this.tabControl.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDnIDNumber)).EndInit();
            this.tabPageComment.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageMain;
        private System.Windows.Forms.TabPage tabPageComment;
        private System.Windows.Forms.RichTextBox edtComment;
        private System.Windows.Forms.TextBox edtEmail;
        private BaseLib.ViewControls.PhoneTextBox edtPhone2;
        private Validator.OrgNameValidator valName;
        private BaseLib.ViewControls.PhoneTextBox edtPhone1;
        private System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.Label labelPhone1;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.Label labelPhone2;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.CheckBox chboxOwnClientsOnly;
        private BaseLib.PickEntityControls.PickAddressControl edtAddress;
        private System.Windows.Forms.Label labelIdNumber;
        private System.Windows.Forms.NumericUpDown numUpDnIDNumber;
        private Validator.PhoneValidator phoneValidator2;
        private Validator.PhoneValidator phoneValidator1;
        private Validator.MailValidator mailValidator;
    }
}
