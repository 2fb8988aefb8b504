namespace BaseLib.FindOrderForms
{
    partial class FormFindPhysicalPerson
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFindPhysicalPerson));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.edtPhoneHome = new BaseLib.ViewControls.PhoneTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.edtPhoneMobile = new BaseLib.ViewControls.PhoneTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.edtUNZR = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.edtId = new System.Windows.Forms.TextBox();
            this.labelID = new System.Windows.Forms.Label();
            this.IsSearchGender = new System.Windows.Forms.Label();
            this.edtBirthDate = new System.Windows.Forms.DateTimePicker();
            this.IsSearchByBirthDate = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.edtPassport = new System.Windows.Forms.TextBox();
            this.edtMiddleName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.edtGender = new System.Windows.Forms.ComboBox();
            this.edtDRFO = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edtFirstName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edtLastName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ordPhoneHome = new SortOrderControl();
            this.ordPhoneMobile = new SortOrderControl();
            this.ordUNZR = new SortOrderControl();
            this.ordCreated = new SortOrderControl();
            this.ordUpdated = new SortOrderControl();
            this.ordID = new SortOrderControl();
            this.ordDRFO = new SortOrderControl();
            this.ordBirthDate = new SortOrderControl();
            this.ordPassport = new SortOrderControl();
            this.ordGender = new SortOrderControl();
            this.ordMiddleName = new SortOrderControl();
            this.ordFirstName = new SortOrderControl();
            this.ordLastName = new SortOrderControl();
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.wildcartToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.edtPhoneHome);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.edtPhoneMobile);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.edtUNZR);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.edtId);
            this.groupBox1.Controls.Add(this.labelID);
            this.groupBox1.Controls.Add(this.IsSearchGender);
            this.groupBox1.Controls.Add(this.edtBirthDate);
            this.groupBox1.Controls.Add(this.IsSearchByBirthDate);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.edtPassport);
            this.groupBox1.Controls.Add(this.edtMiddleName);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.edtGender);
            this.groupBox1.Controls.Add(this.edtDRFO);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.edtFirstName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.edtLastName);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // edtPhoneHome
            // 
            this.edtPhoneHome.AllowPromptAsInput = false;
            resources.ApplyResources(this.edtPhoneHome, "edtPhoneHome");
            this.edtPhoneHome.Name = "edtPhoneHome";
            this.edtPhoneHome.ResetOnPrompt = false;
            this.edtPhoneHome.ResetOnSpace = false;
            this.edtPhoneHome.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // edtPhoneMobile
            // 
            this.edtPhoneMobile.AllowPromptAsInput = false;
            resources.ApplyResources(this.edtPhoneMobile, "edtPhoneMobile");
            this.edtPhoneMobile.Name = "edtPhoneMobile";
            this.edtPhoneMobile.ResetOnPrompt = false;
            this.edtPhoneMobile.ResetOnSpace = false;
            this.edtPhoneMobile.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // edtUNZR
            // 
            resources.ApplyResources(this.edtUNZR, "edtUNZR");
            this.edtUNZR.Name = "edtUNZR";
            this.edtUNZR.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // edtId
            // 
            resources.ApplyResources(this.edtId, "edtId");
            this.edtId.Name = "edtId";
            // 
            // labelID
            // 
            resources.ApplyResources(this.labelID, "labelID");
            this.labelID.Name = "labelID";
            // 
            // IsSearchGender
            // 
            resources.ApplyResources(this.IsSearchGender, "IsSearchGender");
            this.IsSearchGender.Name = "IsSearchGender";
            // 
            // edtBirthDate
            // 
            resources.ApplyResources(this.edtBirthDate, "edtBirthDate");
            this.edtBirthDate.Name = "edtBirthDate";
            // 
            // IsSearchByBirthDate
            // 
            resources.ApplyResources(this.IsSearchByBirthDate, "IsSearchByBirthDate");
            this.IsSearchByBirthDate.Name = "IsSearchByBirthDate";
            this.IsSearchByBirthDate.UseVisualStyleBackColor = true;
            this.IsSearchByBirthDate.CheckedChanged += new System.EventHandler(this.IsSearchByBirthDate_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // edtPassport
            // 
            resources.ApplyResources(this.edtPassport, "edtPassport");
            this.edtPassport.Name = "edtPassport";
            // 
            // edtMiddleName
            // 
            resources.ApplyResources(this.edtMiddleName, "edtMiddleName");
            this.edtMiddleName.Name = "edtMiddleName";
            this.wildcartToolTip.SetToolTip(this.edtMiddleName, resources.GetString("edtMiddleName.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // edtGender
            // 
            this.edtGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.edtGender.FormattingEnabled = true;
            resources.ApplyResources(this.edtGender, "edtGender");
            this.edtGender.Name = "edtGender";
            this.edtGender.SelectedIndexChanged += new System.EventHandler(this.edtGender_SelectedIndexChanged);
            // 
            // edtDRFO
            // 
            resources.ApplyResources(this.edtDRFO, "edtDRFO");
            this.edtDRFO.Name = "edtDRFO";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // edtFirstName
            // 
            resources.ApplyResources(this.edtFirstName, "edtFirstName");
            this.edtFirstName.Name = "edtFirstName";
            this.wildcartToolTip.SetToolTip(this.edtFirstName, resources.GetString("edtFirstName.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // edtLastName
            // 
            resources.ApplyResources(this.edtLastName, "edtLastName");
            this.edtLastName.Name = "edtLastName";
            this.wildcartToolTip.SetToolTip(this.edtLastName, resources.GetString("edtLastName.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ordPhoneHome);
            this.groupBox2.Controls.Add(this.ordPhoneMobile);
            this.groupBox2.Controls.Add(this.ordUNZR);
            this.groupBox2.Controls.Add(this.ordCreated);
            this.groupBox2.Controls.Add(this.ordUpdated);
            this.groupBox2.Controls.Add(this.ordID);
            this.groupBox2.Controls.Add(this.ordDRFO);
            this.groupBox2.Controls.Add(this.ordBirthDate);
            this.groupBox2.Controls.Add(this.ordPassport);
            this.groupBox2.Controls.Add(this.ordGender);
            this.groupBox2.Controls.Add(this.ordMiddleName);
            this.groupBox2.Controls.Add(this.ordFirstName);
            this.groupBox2.Controls.Add(this.ordLastName);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ordPhoneHome
            // 
            resources.ApplyResources(this.ordPhoneHome, "ordPhoneHome");
            this.ordPhoneHome.Name = "ordPhoneHome";
            this.ordPhoneHome.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordPhoneHome.TabStop = false;
            this.ordPhoneHome.UseVisualStyleBackColor = true;
            // 
            // ordPhoneMobile
            // 
            resources.ApplyResources(this.ordPhoneMobile, "ordPhoneMobile");
            this.ordPhoneMobile.Name = "ordPhoneMobile";
            this.ordPhoneMobile.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordPhoneMobile.TabStop = false;
            this.ordPhoneMobile.UseVisualStyleBackColor = true;
            // 
            // ordUNZR
            // 
            resources.ApplyResources(this.ordUNZR, "ordUNZR");
            this.ordUNZR.Name = "ordUNZR";
            this.ordUNZR.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordUNZR.TabStop = false;
            this.ordUNZR.UseVisualStyleBackColor = true;
            // 
            // ordCreated
            // 
            resources.ApplyResources(this.ordCreated, "ordCreated");
            this.ordCreated.Name = "ordCreated";
            this.ordCreated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordCreated.TabStop = false;
            this.ordCreated.UseVisualStyleBackColor = true;
            // 
            // ordUpdated
            // 
            resources.ApplyResources(this.ordUpdated, "ordUpdated");
            this.ordUpdated.Name = "ordUpdated";
            this.ordUpdated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordUpdated.TabStop = false;
            this.ordUpdated.UseVisualStyleBackColor = true;
            // 
            // ordID
            // 
            resources.ApplyResources(this.ordID, "ordID");
            this.ordID.Name = "ordID";
            this.ordID.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordID.TabStop = false;
            this.ordID.UseVisualStyleBackColor = true;
            // 
            // ordDRFO
            // 
            resources.ApplyResources(this.ordDRFO, "ordDRFO");
            this.ordDRFO.Name = "ordDRFO";
            this.ordDRFO.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordDRFO.TabStop = false;
            this.ordDRFO.UseVisualStyleBackColor = true;
            // 
            // ordBirthDate
            // 
            resources.ApplyResources(this.ordBirthDate, "ordBirthDate");
            this.ordBirthDate.Name = "ordBirthDate";
            this.ordBirthDate.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordBirthDate.TabStop = false;
            this.ordBirthDate.UseVisualStyleBackColor = true;
            // 
            // ordPassport
            // 
            resources.ApplyResources(this.ordPassport, "ordPassport");
            this.ordPassport.Name = "ordPassport";
            this.ordPassport.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordPassport.TabStop = false;
            this.ordPassport.UseVisualStyleBackColor = true;
            // 
            // ordGender
            // 
            resources.ApplyResources(this.ordGender, "ordGender");
            this.ordGender.Name = "ordGender";
            this.ordGender.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordGender.TabStop = false;
            this.ordGender.UseVisualStyleBackColor = true;
            // 
            // ordMiddleName
            // 
            resources.ApplyResources(this.ordMiddleName, "ordMiddleName");
            this.ordMiddleName.Name = "ordMiddleName";
            this.ordMiddleName.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordMiddleName.TabStop = false;
            this.ordMiddleName.UseVisualStyleBackColor = true;
            // 
            // ordFirstName
            // 
            resources.ApplyResources(this.ordFirstName, "ordFirstName");
            this.ordFirstName.Name = "ordFirstName";
            this.ordFirstName.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordFirstName.TabStop = false;
            this.ordFirstName.UseVisualStyleBackColor = true;
            // 
            // ordLastName
            // 
            resources.ApplyResources(this.ordLastName, "ordLastName");
            this.ordLastName.Name = "ordLastName";
            this.ordLastName.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordLastName.TabStop = false;
            this.ordLastName.UseVisualStyleBackColor = true;
            // 
            // buttonFind
            // 
            resources.ApplyResources(this.buttonFind, "buttonFind");
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            // 
            // wildcartToolTip
            // 
            this.wildcartToolTip.AutomaticDelay = 0;
            this.wildcartToolTip.AutoPopDelay = 10000;
            this.wildcartToolTip.InitialDelay = 200;
            this.wildcartToolTip.IsBalloon = true;
            this.wildcartToolTip.ReshowDelay = 100;
            this.wildcartToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.wildcartToolTip.ToolTipTitle = "Шаблони пошуку";
            // 
            // FormFindPhysicalPerson
            // 
            this.AcceptButton = this.buttonFind;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FormFindPhysicalPerson";
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox edtPassport;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox edtGender;
        private System.Windows.Forms.TextBox edtDRFO;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox edtMiddleName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox edtFirstName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edtLastName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private SortOrderControl ordDRFO;
        private SortOrderControl ordBirthDate;
        private SortOrderControl ordPassport;
        private SortOrderControl ordGender;
        private SortOrderControl ordMiddleName;
        private SortOrderControl ordFirstName;
        private SortOrderControl ordLastName;
        private System.Windows.Forms.DateTimePicker edtBirthDate;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox IsSearchByBirthDate;
        private System.Windows.Forms.Button buttonReset;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordID;
        private System.Windows.Forms.TextBox edtId;
        private System.Windows.Forms.Label labelID;
        private System.Windows.Forms.Label IsSearchGender;
        private SortOrderControl ordCreated;
        private System.Windows.Forms.ToolTip wildcartToolTip;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox edtUNZR;
        private SortOrderControl ordUNZR;
        private BaseLib.ViewControls.PhoneTextBox edtPhoneMobile;
        private System.Windows.Forms.Label label7;
        private BaseLib.ViewControls.PhoneTextBox edtPhoneHome;
        private System.Windows.Forms.Label label8;
        private SortOrderControl ordPhoneHome;
        private SortOrderControl ordPhoneMobile;
    }
}
