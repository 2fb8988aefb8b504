namespace BaseLib.EntityDialogs
{
    partial class AddEditOrganizationForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditOrganizationForm));
            this.tabCtrlMain = new System.Windows.Forms.TabControl();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.pickAddressControl = new BaseLib.PickEntityControls.PickAddressControl();
            this.labelMaxLevel = new System.Windows.Forms.Label();
            this.edtMaxOULevel = new System.Windows.Forms.NumericUpDown();
            this.valFullName = new Validator.OrgNameValidator();
            this.edtOrgFullName = new System.Windows.Forms.TextBox();
            this.labelHead = new System.Windows.Forms.Label();
            this.pickOfficialPersonControl1 = new BaseLib.PickEntityControls.PickOfficialPersonControl();
            this.valShortName = new Validator.OrgNameValidator();
            this.edtOrgShortName = new System.Windows.Forms.TextBox();
            this.udAppOrgId = new System.Windows.Forms.NumericUpDown();
            this.labelAppOrgId = new System.Windows.Forms.Label();
            this.labelFullName = new System.Windows.Forms.Label();
            this.labelShortName = new System.Windows.Forms.Label();
            this.tabPageAdditional = new System.Windows.Forms.TabPage();
            this.chkNullOffice = new System.Windows.Forms.CheckBox();
            this.labelRAOffice = new System.Windows.Forms.Label();
            this.edtRAOfficeId = new BaseLib.PickEntityControls.PickRAOfficeControl();
            this.tabCtrlMain.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtMaxOULevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udAppOrgId)).BeginInit();
            this.tabPageAdditional.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrlMain
            // 
            resources.ApplyResources(this.tabCtrlMain, "tabCtrlMain");
            this.tabCtrlMain.Controls.Add(this.tabPageMain);
            this.tabCtrlMain.Controls.Add(this.tabPageAdditional);
            this.tabCtrlMain.Name = "tabCtrlMain";
            this.tabCtrlMain.SelectedIndex = 0;
            // 
            // tabPageMain
            // 
            resources.ApplyResources(this.tabPageMain, "tabPageMain");
            this.tabPageMain.Controls.Add(this.pickAddressControl);
            this.tabPageMain.Controls.Add(this.labelMaxLevel);
            this.tabPageMain.Controls.Add(this.edtMaxOULevel);
            this.tabPageMain.Controls.Add(this.valFullName);
            this.tabPageMain.Controls.Add(this.labelHead);
            this.tabPageMain.Controls.Add(this.pickOfficialPersonControl1);
            this.tabPageMain.Controls.Add(this.valShortName);
            this.tabPageMain.Controls.Add(this.udAppOrgId);
            this.tabPageMain.Controls.Add(this.edtOrgShortName);
            this.tabPageMain.Controls.Add(this.labelAppOrgId);
            this.tabPageMain.Controls.Add(this.edtOrgFullName);
            this.tabPageMain.Controls.Add(this.labelFullName);
            this.tabPageMain.Controls.Add(this.labelShortName);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.UseVisualStyleBackColor = true;
            // 
            // pickAddressControl
            // 
            resources.ApplyResources(this.pickAddressControl, "pickAddressControl");
            this.pickAddressControl.AddressLocalityCatalog = null;
            this.pickAddressControl.ApartmentType = BaseLib.PickEntityControls.ApartmentLabelType.Office;
            this.pickAddressControl.Name = "pickAddressControl";
            // 
            // labelMaxLevel
            // 
            resources.ApplyResources(this.labelMaxLevel, "labelMaxLevel");
            this.labelMaxLevel.Name = "labelMaxLevel";
            // 
            // edtMaxOULevel
            // 
            resources.ApplyResources(this.edtMaxOULevel, "edtMaxOULevel");
            this.edtMaxOULevel.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.edtMaxOULevel.Name = "edtMaxOULevel";
            this.edtMaxOULevel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // valFullName
            // 
            resources.ApplyResources(this.valFullName, "valFullName");
            this.valFullName.AllowedLanguages = Validator.NameValidator.Language.Ukrainian;
            this.valFullName.ErrorMessage = null;
            this.valFullName.MessageContainer = null;
            this.valFullName.Name = "valFullName";
            this.valFullName.Style = Validator.ValidatorStyle.Default;
            this.valFullName.TabStop = false;
            this.valFullName.ValidateControl = this.edtOrgFullName;
            // 
            // edtOrgFullName
            // 
            resources.ApplyResources(this.edtOrgFullName, "edtOrgFullName");
            this.edtOrgFullName.Name = "edtOrgFullName";
            this.edtOrgFullName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtOrgName_KeyPress);
            // 
            // labelHead
            // 
            resources.ApplyResources(this.labelHead, "labelHead");
            this.labelHead.Name = "labelHead";
            // 
            // pickOfficialPersonControl1
            // 
            resources.ApplyResources(this.pickOfficialPersonControl1, "pickOfficialPersonControl1");
            this.pickOfficialPersonControl1.DisplayText = "";
            this.pickOfficialPersonControl1.FilterByOrganizationId = null;
            this.pickOfficialPersonControl1.IsRequired = false;
            this.pickOfficialPersonControl1.IsShowOnlyWithoutPkiEndEntity = false;
            this.pickOfficialPersonControl1.Name = "pickOfficialPersonControl1";
            this.pickOfficialPersonControl1.ItemSelectionChanged += new System.EventHandler(this.pickOfficialPersonControl1_ItemSelectionChanged);
            // 
            // valShortName
            // 
            resources.ApplyResources(this.valShortName, "valShortName");
            this.valShortName.AllowedLanguages = Validator.NameValidator.Language.Ukrainian;
            this.valShortName.ErrorMessage = null;
            this.valShortName.MessageContainer = null;
            this.valShortName.Name = "valShortName";
            this.valShortName.Style = Validator.ValidatorStyle.Default;
            this.valShortName.TabStop = false;
            this.valShortName.ValidateControl = this.edtOrgShortName;
            // 
            // edtOrgShortName
            // 
            resources.ApplyResources(this.edtOrgShortName, "edtOrgShortName");
            this.edtOrgShortName.Name = "edtOrgShortName";
            this.edtOrgShortName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtOrgName_KeyPress);
            // 
            // udAppOrgId
            // 
            resources.ApplyResources(this.udAppOrgId, "udAppOrgId");
            this.udAppOrgId.Name = "udAppOrgId";
            // 
            // labelAppOrgId
            // 
            resources.ApplyResources(this.labelAppOrgId, "labelAppOrgId");
            this.labelAppOrgId.Name = "labelAppOrgId";
            // 
            // labelFullName
            // 
            resources.ApplyResources(this.labelFullName, "labelFullName");
            this.labelFullName.Name = "labelFullName";
            // 
            // labelShortName
            // 
            resources.ApplyResources(this.labelShortName, "labelShortName");
            this.labelShortName.Name = "labelShortName";
            // 
            // tabPageAdditional
            // 
            resources.ApplyResources(this.tabPageAdditional, "tabPageAdditional");
            this.tabPageAdditional.Controls.Add(this.chkNullOffice);
            this.tabPageAdditional.Controls.Add(this.labelRAOffice);
            this.tabPageAdditional.Controls.Add(this.edtRAOfficeId);
            this.tabPageAdditional.Name = "tabPageAdditional";
            this.tabPageAdditional.UseVisualStyleBackColor = true;
            // 
            // chkNullOffice
            // 
            resources.ApplyResources(this.chkNullOffice, "chkNullOffice");
            this.chkNullOffice.Name = "chkNullOffice";
            this.chkNullOffice.UseVisualStyleBackColor = true;
            this.chkNullOffice.CheckedChanged += new System.EventHandler(this.chkNullOffice_CheckedChanged);
            // 
            // labelRAOffice
            // 
            resources.ApplyResources(this.labelRAOffice, "labelRAOffice");
            this.labelRAOffice.Name = "labelRAOffice";
            // 
            // edtRAOfficeId
            // 
            resources.ApplyResources(this.edtRAOfficeId, "edtRAOfficeId");
            this.edtRAOfficeId.DisplayText = "";
            this.edtRAOfficeId.IsRequired = false;
            this.edtRAOfficeId.Name = "edtRAOfficeId";
            this.edtRAOfficeId.ItemSelectionChanged += new System.EventHandler(this.edtRAOfficeId_ItemSelectionChanged);
            // 
            // AddEditOrganizationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabCtrlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AddEditOrganizationForm";
            this.ShowInTaskbar = false;
            this.tabCtrlMain.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtMaxOULevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udAppOrgId)).EndInit();
            this.tabPageAdditional.ResumeLayout(false);
            this.tabPageAdditional.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabCtrlMain;
        private System.Windows.Forms.TabPage tabPageMain;
        private System.Windows.Forms.TabPage tabPageAdditional;
        private System.Windows.Forms.Label labelAppOrgId;
        private System.Windows.Forms.TextBox edtOrgFullName;
        private System.Windows.Forms.Label labelFullName;
        private System.Windows.Forms.Label labelShortName;
        private System.Windows.Forms.Label labelRAOffice;
        private System.Windows.Forms.NumericUpDown udAppOrgId;
        private System.Windows.Forms.TextBox edtOrgShortName;
        private Validator.OrgNameValidator valShortName;
        private PickEntityControls.PickRAOfficeControl edtRAOfficeId;
        private System.Windows.Forms.Label labelHead;
        private PickEntityControls.PickOfficialPersonControl pickOfficialPersonControl1;
        private Validator.OrgNameValidator valFullName;
        private PickEntityControls.PickAddressControl pickAddressControl;
        private System.Windows.Forms.Label labelMaxLevel;
        private System.Windows.Forms.NumericUpDown edtMaxOULevel;
        private System.Windows.Forms.CheckBox chkNullOffice;
    }
}
