namespace BaseLib.ConfigOptionsEditor
{
    partial class ConfigOptionsForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigOptionsForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabTimeouts = new System.Windows.Forms.TabPage();
            this.label20 = new System.Windows.Forms.Label();
            this.nudAcceptableTimeDiff = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.nudSessionTimeout = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.nudPasswordTimeout = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nudInactivityTimeout = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nud2StepTansactTimeout = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPassPolicies = new System.Windows.Forms.TabPage();
            this.label18 = new System.Windows.Forms.Label();
            this.chkSuperUnlimited = new System.Windows.Forms.CheckBox();
            this.radioSmallAndBig = new System.Windows.Forms.RadioButton();
            this.radioSmall = new System.Windows.Forms.RadioButton();
            this.label16 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.nudMaxAllowAuthFails = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.chkResetPasswordAutoGen = new System.Windows.Forms.CheckBox();
            this.chkCheckNewPasswordDiff = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboMinPassStrength = new System.Windows.Forms.ComboBox();
            this.nudMinPassLen = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.tabCertPolicies = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.nudCertExpirationReminderDays = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.chkAllowSimplePasswordLogin = new System.Windows.Forms.CheckBox();
            this.chkVerifySignatureOnUpdate = new System.Windows.Forms.CheckBox();
            this.tabInputFilter = new System.Windows.Forms.TabPage();
            this.edtDefaultEmail = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.chkEnglish = new System.Windows.Forms.CheckBox();
            this.chkRussian = new System.Windows.Forms.CheckBox();
            this.chkUkrainian = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tabPersonalData = new System.Windows.Forms.TabPage();
            this.chkShowPhotoSuper = new System.Windows.Forms.CheckBox();
            this.chkHidePhoto = new System.Windows.Forms.CheckBox();
            this.chkShowPassportSuper = new System.Windows.Forms.CheckBox();
            this.chkHidePassport = new System.Windows.Forms.CheckBox();
            this.tabCertRequestPrefs = new System.Windows.Forms.TabPage();
            this.comboEmailSource = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.comboPhoneSource = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.Cancel = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabTimeouts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAcceptableTimeDiff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSessionTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPasswordTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInactivityTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud2StepTansactTimeout)).BeginInit();
            this.tabPassPolicies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxAllowAuthFails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinPassLen)).BeginInit();
            this.tabCertPolicies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCertExpirationReminderDays)).BeginInit();
            this.tabInputFilter.SuspendLayout();
            this.tabPersonalData.SuspendLayout();
            this.tabCertRequestPrefs.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabTimeouts);
            this.tabControl.Controls.Add(this.tabPassPolicies);
            this.tabControl.Controls.Add(this.tabCertPolicies);
            this.tabControl.Controls.Add(this.tabInputFilter);
            this.tabControl.Controls.Add(this.tabPersonalData);
            this.tabControl.Controls.Add(this.tabCertRequestPrefs);
            this.tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl_DrawItem);
            // 
            // tabTimeouts
            // 
            this.tabTimeouts.BackColor = System.Drawing.SystemColors.Control;
            this.tabTimeouts.Controls.Add(this.label20);
            this.tabTimeouts.Controls.Add(this.nudAcceptableTimeDiff);
            this.tabTimeouts.Controls.Add(this.label19);
            this.tabTimeouts.Controls.Add(this.label14);
            this.tabTimeouts.Controls.Add(this.nudSessionTimeout);
            this.tabTimeouts.Controls.Add(this.label15);
            this.tabTimeouts.Controls.Add(this.label12);
            this.tabTimeouts.Controls.Add(this.label11);
            this.tabTimeouts.Controls.Add(this.label10);
            this.tabTimeouts.Controls.Add(this.nudPasswordTimeout);
            this.tabTimeouts.Controls.Add(this.label3);
            this.tabTimeouts.Controls.Add(this.nudInactivityTimeout);
            this.tabTimeouts.Controls.Add(this.label2);
            this.tabTimeouts.Controls.Add(this.nud2StepTansactTimeout);
            this.tabTimeouts.Controls.Add(this.label1);
            resources.ApplyResources(this.tabTimeouts, "tabTimeouts");
            this.tabTimeouts.Name = "tabTimeouts";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // nudAcceptableTimeDiff
            // 
            resources.ApplyResources(this.nudAcceptableTimeDiff, "nudAcceptableTimeDiff");
            this.nudAcceptableTimeDiff.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudAcceptableTimeDiff.Name = "nudAcceptableTimeDiff";
            this.nudAcceptableTimeDiff.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // nudSessionTimeout
            // 
            resources.ApplyResources(this.nudSessionTimeout, "nudSessionTimeout");
            this.nudSessionTimeout.Maximum = new decimal(new int[] { 14, 0, 0, 0 });
            this.nudSessionTimeout.Name = "nudSessionTimeout";
            this.nudSessionTimeout.Value = new decimal(new int[] { 9, 0, 0, 0 });
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // nudPasswordTimeout
            // 
            resources.ApplyResources(this.nudPasswordTimeout, "nudPasswordTimeout");
            this.nudPasswordTimeout.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.nudPasswordTimeout.Minimum = new decimal(new int[] { 30, 0, 0, 0 });
            this.nudPasswordTimeout.Name = "nudPasswordTimeout";
            this.nudPasswordTimeout.Value = new decimal(new int[] { 180, 0, 0, 0 });
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // nudInactivityTimeout
            // 
            resources.ApplyResources(this.nudInactivityTimeout, "nudInactivityTimeout");
            this.nudInactivityTimeout.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudInactivityTimeout.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudInactivityTimeout.Name = "nudInactivityTimeout";
            this.nudInactivityTimeout.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // nud2StepTansactTimeout
            // 
            resources.ApplyResources(this.nud2StepTansactTimeout, "nud2StepTansactTimeout");
            this.nud2StepTansactTimeout.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.nud2StepTansactTimeout.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nud2StepTansactTimeout.Name = "nud2StepTansactTimeout";
            this.nud2StepTansactTimeout.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabPassPolicies
            // 
            this.tabPassPolicies.BackColor = System.Drawing.SystemColors.Control;
            this.tabPassPolicies.Controls.Add(this.label18);
            this.tabPassPolicies.Controls.Add(this.chkSuperUnlimited);
            this.tabPassPolicies.Controls.Add(this.radioSmallAndBig);
            this.tabPassPolicies.Controls.Add(this.radioSmall);
            this.tabPassPolicies.Controls.Add(this.label16);
            this.tabPassPolicies.Controls.Add(this.label13);
            this.tabPassPolicies.Controls.Add(this.nudMaxAllowAuthFails);
            this.tabPassPolicies.Controls.Add(this.label6);
            this.tabPassPolicies.Controls.Add(this.chkResetPasswordAutoGen);
            this.tabPassPolicies.Controls.Add(this.chkCheckNewPasswordDiff);
            this.tabPassPolicies.Controls.Add(this.label5);
            this.tabPassPolicies.Controls.Add(this.comboMinPassStrength);
            this.tabPassPolicies.Controls.Add(this.nudMinPassLen);
            this.tabPassPolicies.Controls.Add(this.label4);
            resources.ApplyResources(this.tabPassPolicies, "tabPassPolicies");
            this.tabPassPolicies.Name = "tabPassPolicies";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // chkSuperUnlimited
            // 
            resources.ApplyResources(this.chkSuperUnlimited, "chkSuperUnlimited");
            this.chkSuperUnlimited.Name = "chkSuperUnlimited";
            this.chkSuperUnlimited.UseVisualStyleBackColor = true;
            // 
            // radioSmallAndBig
            // 
            resources.ApplyResources(this.radioSmallAndBig, "radioSmallAndBig");
            this.radioSmallAndBig.Name = "radioSmallAndBig";
            this.radioSmallAndBig.TabStop = true;
            this.radioSmallAndBig.UseVisualStyleBackColor = true;
            // 
            // radioSmall
            // 
            resources.ApplyResources(this.radioSmall, "radioSmall");
            this.radioSmall.Name = "radioSmall";
            this.radioSmall.TabStop = true;
            this.radioSmall.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // nudMaxAllowAuthFails
            // 
            resources.ApplyResources(this.nudMaxAllowAuthFails, "nudMaxAllowAuthFails");
            this.nudMaxAllowAuthFails.Maximum = new decimal(new int[] { 25, 0, 0, 0 });
            this.nudMaxAllowAuthFails.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudMaxAllowAuthFails.Name = "nudMaxAllowAuthFails";
            this.nudMaxAllowAuthFails.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // chkResetPasswordAutoGen
            // 
            resources.ApplyResources(this.chkResetPasswordAutoGen, "chkResetPasswordAutoGen");
            this.chkResetPasswordAutoGen.Name = "chkResetPasswordAutoGen";
            this.chkResetPasswordAutoGen.UseVisualStyleBackColor = true;
            this.chkResetPasswordAutoGen.CheckedChanged += new System.EventHandler(this.chkResetPasswordAutoGen_CheckedChanged);
            // 
            // chkCheckNewPasswordDiff
            // 
            resources.ApplyResources(this.chkCheckNewPasswordDiff, "chkCheckNewPasswordDiff");
            this.chkCheckNewPasswordDiff.Name = "chkCheckNewPasswordDiff";
            this.chkCheckNewPasswordDiff.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // comboMinPassStrength
            // 
            this.comboMinPassStrength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMinPassStrength.FormattingEnabled = true;
            this.comboMinPassStrength.Items.AddRange(new object[] {
            resources.GetString("comboMinPassStrength.Items"),
            resources.GetString("comboMinPassStrength.Items1"),
            resources.GetString("comboMinPassStrength.Items2"),
            resources.GetString("comboMinPassStrength.Items3")});
            resources.ApplyResources(this.comboMinPassStrength, "comboMinPassStrength");
            this.comboMinPassStrength.Name = "comboMinPassStrength";
            this.toolTip.SetToolTip(this.comboMinPassStrength, resources.GetString("comboMinPassStrength.ToolTip"));
            // 
            // nudMinPassLen
            // 
            resources.ApplyResources(this.nudMinPassLen, "nudMinPassLen");
            this.nudMinPassLen.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudMinPassLen.Minimum = new decimal(new int[] { 8, 0, 0, 0 });
            this.nudMinPassLen.Name = "nudMinPassLen";
            this.nudMinPassLen.Value = new decimal(new int[] { 8, 0, 0, 0 });
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tabCertPolicies
            // 
            this.tabCertPolicies.BackColor = System.Drawing.SystemColors.Control;
            this.tabCertPolicies.Controls.Add(this.label8);
            this.tabCertPolicies.Controls.Add(this.nudCertExpirationReminderDays);
            this.tabCertPolicies.Controls.Add(this.label7);
            this.tabCertPolicies.Controls.Add(this.chkAllowSimplePasswordLogin);
            this.tabCertPolicies.Controls.Add(this.chkVerifySignatureOnUpdate);
            resources.ApplyResources(this.tabCertPolicies, "tabCertPolicies");
            this.tabCertPolicies.Name = "tabCertPolicies";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // nudCertExpirationReminderDays
            // 
            resources.ApplyResources(this.nudCertExpirationReminderDays, "nudCertExpirationReminderDays");
            this.nudCertExpirationReminderDays.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.nudCertExpirationReminderDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudCertExpirationReminderDays.Name = "nudCertExpirationReminderDays";
            this.nudCertExpirationReminderDays.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // chkAllowSimplePasswordLogin
            // 
            resources.ApplyResources(this.chkAllowSimplePasswordLogin, "chkAllowSimplePasswordLogin");
            this.chkAllowSimplePasswordLogin.Name = "chkAllowSimplePasswordLogin";
            this.chkAllowSimplePasswordLogin.UseVisualStyleBackColor = true;
            // 
            // chkVerifySignatureOnUpdate
            // 
            resources.ApplyResources(this.chkVerifySignatureOnUpdate, "chkVerifySignatureOnUpdate");
            this.chkVerifySignatureOnUpdate.Name = "chkVerifySignatureOnUpdate";
            this.chkVerifySignatureOnUpdate.UseVisualStyleBackColor = true;
            // 
            // tabInputFilter
            // 
            this.tabInputFilter.BackColor = System.Drawing.SystemColors.Control;
            this.tabInputFilter.Controls.Add(this.edtDefaultEmail);
            this.tabInputFilter.Controls.Add(this.label17);
            this.tabInputFilter.Controls.Add(this.chkEnglish);
            this.tabInputFilter.Controls.Add(this.chkRussian);
            this.tabInputFilter.Controls.Add(this.chkUkrainian);
            this.tabInputFilter.Controls.Add(this.label9);
            resources.ApplyResources(this.tabInputFilter, "tabInputFilter");
            this.tabInputFilter.Name = "tabInputFilter";
            // 
            // edtDefaultEmail
            // 
            this.edtDefaultEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            resources.ApplyResources(this.edtDefaultEmail, "edtDefaultEmail");
            this.edtDefaultEmail.Name = "edtDefaultEmail";
            this.edtDefaultEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtDefaultEmail_KeyPress);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // chkEnglish
            // 
            resources.ApplyResources(this.chkEnglish, "chkEnglish");
            this.chkEnglish.Name = "chkEnglish";
            this.chkEnglish.UseVisualStyleBackColor = true;
            this.chkEnglish.CheckedChanged += new System.EventHandler(this.chkLanguge_CheckedChanged);
            // 
            // chkRussian
            // 
            resources.ApplyResources(this.chkRussian, "chkRussian");
            this.chkRussian.Name = "chkRussian";
            this.chkRussian.UseVisualStyleBackColor = true;
            this.chkRussian.CheckedChanged += new System.EventHandler(this.chkLanguge_CheckedChanged);
            // 
            // chkUkrainian
            // 
            resources.ApplyResources(this.chkUkrainian, "chkUkrainian");
            this.chkUkrainian.Name = "chkUkrainian";
            this.chkUkrainian.UseVisualStyleBackColor = true;
            this.chkUkrainian.CheckedChanged += new System.EventHandler(this.chkLanguge_CheckedChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // tabPersonalData
            // 
            this.tabPersonalData.BackColor = System.Drawing.SystemColors.Control;
            this.tabPersonalData.Controls.Add(this.chkShowPhotoSuper);
            this.tabPersonalData.Controls.Add(this.chkHidePhoto);
            this.tabPersonalData.Controls.Add(this.chkShowPassportSuper);
            this.tabPersonalData.Controls.Add(this.chkHidePassport);
            resources.ApplyResources(this.tabPersonalData, "tabPersonalData");
            this.tabPersonalData.Name = "tabPersonalData";
            // 
            // chkShowPhotoSuper
            // 
            resources.ApplyResources(this.chkShowPhotoSuper, "chkShowPhotoSuper");
            this.chkShowPhotoSuper.Name = "chkShowPhotoSuper";
            this.chkShowPhotoSuper.UseVisualStyleBackColor = true;
            // 
            // chkHidePhoto
            // 
            resources.ApplyResources(this.chkHidePhoto, "chkHidePhoto");
            this.chkHidePhoto.Name = "chkHidePhoto";
            this.chkHidePhoto.UseVisualStyleBackColor = true;
            this.chkHidePhoto.CheckedChanged += new System.EventHandler(this.chkHidePhoto_CheckedChanged);
            // 
            // chkShowPassportSuper
            // 
            resources.ApplyResources(this.chkShowPassportSuper, "chkShowPassportSuper");
            this.chkShowPassportSuper.Name = "chkShowPassportSuper";
            this.chkShowPassportSuper.UseVisualStyleBackColor = true;
            // 
            // chkHidePassport
            // 
            resources.ApplyResources(this.chkHidePassport, "chkHidePassport");
            this.chkHidePassport.Name = "chkHidePassport";
            this.chkHidePassport.UseVisualStyleBackColor = true;
            this.chkHidePassport.CheckedChanged += new System.EventHandler(this.chkHidePassport_CheckedChanged);
            // 
            // tabCertRequestPrefs
            // 
            this.tabCertRequestPrefs.BackColor = System.Drawing.SystemColors.Control;
            this.tabCertRequestPrefs.Controls.Add(this.comboEmailSource);
            this.tabCertRequestPrefs.Controls.Add(this.label22);
            this.tabCertRequestPrefs.Controls.Add(this.comboPhoneSource);
            this.tabCertRequestPrefs.Controls.Add(this.label21);
            resources.ApplyResources(this.tabCertRequestPrefs, "tabCertRequestPrefs");
            this.tabCertRequestPrefs.Name = "tabCertRequestPrefs";
            // 
            // comboEmailSource
            // 
            this.comboEmailSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEmailSource.FormattingEnabled = true;
            resources.ApplyResources(this.comboEmailSource, "comboEmailSource");
            this.comboEmailSource.Name = "comboEmailSource";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // comboPhoneSource
            // 
            this.comboPhoneSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPhoneSource.FormattingEnabled = true;
            resources.ApplyResources(this.comboPhoneSource, "comboPhoneSource");
            this.comboPhoneSource.Name = "comboPhoneSource";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // Cancel
            // 
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Name = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // OK
            // 
            resources.ApplyResources(this.OK, "OK");
            this.OK.Name = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // ConfigOptionsForm
            // 
            this.AcceptButton = this.OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigOptionsForm";
            this.tabControl.ResumeLayout(false);
            this.tabTimeouts.ResumeLayout(false);
            this.tabTimeouts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAcceptableTimeDiff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSessionTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPasswordTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInactivityTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud2StepTansactTimeout)).EndInit();
            this.tabPassPolicies.ResumeLayout(false);
            this.tabPassPolicies.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxAllowAuthFails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinPassLen)).EndInit();
            this.tabCertPolicies.ResumeLayout(false);
            this.tabCertPolicies.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCertExpirationReminderDays)).EndInit();
            this.tabInputFilter.ResumeLayout(false);
            this.tabInputFilter.PerformLayout();
            this.tabPersonalData.ResumeLayout(false);
            this.tabPersonalData.PerformLayout();
            this.tabCertRequestPrefs.ResumeLayout(false);
            this.tabCertRequestPrefs.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabTimeouts;
        private System.Windows.Forms.TabPage tabPassPolicies;
        private System.Windows.Forms.TabPage tabCertPolicies;
        private System.Windows.Forms.TabPage tabInputFilter;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.NumericUpDown nudPasswordTimeout;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudInactivityTimeout;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nud2StepTansactTimeout;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboMinPassStrength;
        private System.Windows.Forms.NumericUpDown nudMinPassLen;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudMaxAllowAuthFails;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkResetPasswordAutoGen;
        private System.Windows.Forms.CheckBox chkCheckNewPasswordDiff;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudCertExpirationReminderDays;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox chkAllowSimplePasswordLogin;
        private System.Windows.Forms.CheckBox chkVerifySignatureOnUpdate;
        private System.Windows.Forms.CheckBox chkEnglish;
        private System.Windows.Forms.CheckBox chkRussian;
        private System.Windows.Forms.CheckBox chkUkrainian;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown nudSessionTimeout;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.RadioButton radioSmallAndBig;
        private System.Windows.Forms.RadioButton radioSmall;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox chkSuperUnlimited;
        private System.Windows.Forms.TextBox edtDefaultEmail;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.NumericUpDown nudAcceptableTimeDiff;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TabPage tabPersonalData;
        private System.Windows.Forms.CheckBox chkShowPhotoSuper;
        private System.Windows.Forms.CheckBox chkHidePhoto;
        private System.Windows.Forms.CheckBox chkShowPassportSuper;
        private System.Windows.Forms.CheckBox chkHidePassport;
        private System.Windows.Forms.TabPage tabCertRequestPrefs;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox comboPhoneSource;
        private System.Windows.Forms.ComboBox comboEmailSource;
        private System.Windows.Forms.Label label22;
    }
}
