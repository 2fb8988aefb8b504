/*
 * Lets a user edit the search criteria and sort order of a FilterOperator in a dialog. The
 * constructor stores the object returned by filter.Clone() as CurrentFilter. It then binds every
 * search field and sort control to one of that object's properties through BindHelper. Find and
 * Cancel only set DialogResult, and after an OK result a caller can read CurrentFilter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BaseLib.FindFilters;
using BaseLib.EntityDialogs;
using Binding = System.Windows.Forms.Binding;

namespace BaseLib.FindOrderForms
{
    public class FindOperator : BaseFindOrderForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox edtLoginEnabled;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox edtSupervisor;
        private BaseLib.PickEntityControls.PickRAOfficeControl edtOffice;
        private BaseLib.PickEntityControls.PickPhysicalPersonControl edtPhyPerson;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edtLogin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private SortOrderControl ordOffice;
        private SortOrderControl ordLoginEnabled;
        private SortOrderControl ordSupervisor;
        private SortOrderControl ordPhyPerson;
        private SortOrderControl ordLogin;
        private System.Windows.Forms.Button buttonReset;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordID;
        private System.Windows.Forms.TextBox edtId;
        private System.Windows.Forms.Label labelID;
        private SortOrderControl ordCreated;
        private System.Windows.Forms.CheckBox edtRobot;
        private SortOrderControl ordRobot;
        private BaseLib.ViewControls.PhoneTextBox edtDirectPhone;
        private System.Windows.Forms.Label label7;
        private SortOrderControl ordDirectPhone;

        /// <summary>
        /// The object the bound controls write into. It is set once in the constructor and stays
        /// readable after the dialog closes.
        /// </summary>
        public FilterOperator CurrentFilter { get; private set; }

        public FindOperator(FilterOperator filter)
        {
            // The controls must exist before the bindings below attach to them.
            InitializeComponent();

            CurrentFilter = filter.Clone() as FilterOperator;

            // The three check boxes are ThreeState in the designer and bind to CheckState
            // properties, so an indeterminate state is stored as well as checked and unchecked.
            BindHelper.AddBinding<FilterOperator>(edtLogin, CurrentFilter, x => x.SearchByLogin);
            BindHelper.AddBinding<FilterOperator>(edtPhyPerson, CurrentFilter, x => x.SearchByFullName);
            BindHelper.AddBinding<FilterOperator>(edtOffice, CurrentFilter, x => x.SearchByOfficeName);
            BindHelper.AddBinding<FilterOperator>(edtSupervisor, CurrentFilter, x => x.SearchBySupervisorCheckState);
            BindHelper.AddBinding<FilterOperator>(edtRobot, CurrentFilter, x => x.SearchByRobotCheckState);
            BindHelper.AddBinding<FilterOperator>(edtLoginEnabled, CurrentFilter, x => x.SearchByIsLogonEnabledCheckState);
            BindHelper.AddBinding<FilterOperator>(edtDirectPhone, CurrentFilter, x => x.SearchByDirectPhone);

            // Each SortOrderControl binds to an OrderBy property, and the designer starts all of
            // them at SortOrder.None.
            BindHelper.AddBinding<FilterOperator>(ordLogin, CurrentFilter, x => x.OrderByLogin);
            BindHelper.AddBinding<FilterOperator>(ordPhyPerson, CurrentFilter, x => x.OrderByFullName);
            BindHelper.AddBinding<FilterOperator>(ordSupervisor, CurrentFilter, x => x.OrderBySupervisor);
            BindHelper.AddBinding<FilterOperator>(ordRobot, CurrentFilter, x => x.OrderByRobot);
            BindHelper.AddBinding<FilterOperator>(ordLoginEnabled, CurrentFilter, x => x.OrderByIsLogonEnabled);
            BindHelper.AddBinding<FilterOperator>(ordOffice, CurrentFilter, x => x.OrderByOfficeName);
            BindHelper.AddBinding<FilterOperator>(ordCreated, CurrentFilter, x => x.OrderByCreated);
            BindHelper.AddBinding<FilterOperator>(ordDirectPhone, CurrentFilter, x => x.OrderByDirectPhone);

            BindHelper.AddBinding<FilterOperator>(ordID, CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding<FilterOperator>(ordUpdated, CurrentFilter, x => x.OrderByUpdated);

            // The designer caps edtId at 19 characters, and this call sets it up further. It binds
            // to the string property IdSearchString rather than to a numeric one.
            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding<FilterOperator>(edtId, CurrentFilter, x => x.IdSearchString);

            // InitializeComponent gives buttonReset no Click handler, so this call is what
            // attaches one.
            FindOrderHelper.RegisterResetHandler(buttonReset);

            // Runs after every binding exists and receives the whole form, so the filter chooses
            // which controls to disable.
            CurrentFilter.DisableUnchangableControls(this);
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog. buttonFind is also the
            // AcceptButton, so pressing Enter comes here too.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // buttonCancel is the form's CancelButton, so pressing Escape also ends here.
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Search fields go in groupBox1, sort controls go in groupBox2, and three buttons sit
        /// below them. Layout stays suspended until all the children are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.edtDirectPhone = new BaseLib.ViewControls.PhoneTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.edtRobot = new System.Windows.Forms.CheckBox();
            this.edtId = new System.Windows.Forms.TextBox();
            this.labelID = new System.Windows.Forms.Label();
            this.edtLoginEnabled = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edtSupervisor = new System.Windows.Forms.CheckBox();
            this.edtOffice = new BaseLib.PickEntityControls.PickRAOfficeControl();
            this.edtPhyPerson = new BaseLib.PickEntityControls.PickPhysicalPersonControl();
            this.label2 = new System.Windows.Forms.Label();
            this.edtLogin = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ordDirectPhone = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordCreated = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordUpdated = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordLoginEnabled = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordOffice = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordSupervisor = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordRobot = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordID = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordPhyPerson = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordLogin = new BaseLib.FindOrderForms.SortOrderControl();
            this.buttonReset = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFind
            // 
            this.buttonFind.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonFind.Location = new System.Drawing.Point(186, 501);
            this.buttonFind.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(95, 28);
            this.buttonFind.TabIndex = 2;
            this.buttonFind.Text = "Знайти";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(296, 501);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(95, 28);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Скасувати";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.edtDirectPhone);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.edtRobot);
            this.groupBox1.Controls.Add(this.edtId);
            this.groupBox1.Controls.Add(this.labelID);
            this.groupBox1.Controls.Add(this.edtLoginEnabled);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.edtSupervisor);
            this.groupBox1.Controls.Add(this.edtOffice);
            this.groupBox1.Controls.Add(this.edtPhyPerson);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.edtLogin);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(11, 10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox1.Size = new System.Drawing.Size(380, 335);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Пошук";
            // 
            // edtDirectPhone
            // 
            this.edtDirectPhone.Location = new System.Drawing.Point(11, 218);
            this.edtDirectPhone.Mask = "+38\\0 00 000 00 00";
            this.edtDirectPhone.Name = "edtDirectPhone";
            this.edtDirectPhone.ResetOnSpace = false;
            this.edtDirectPhone.Size = new System.Drawing.Size(109, 23);
            this.edtDirectPhone.TabIndex = 4;
            this.edtDirectPhone.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(10, 200);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 15);
            this.label7.TabIndex = 136;
            this.label7.Text = "Телефон:";
            // 
            // edtRobot
            // 
            this.edtRobot.AutoSize = true;
            this.edtRobot.Location = new System.Drawing.Point(11, 273);
            this.edtRobot.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtRobot.Name = "edtRobot";
            this.edtRobot.Size = new System.Drawing.Size(59, 19);
            this.edtRobot.TabIndex = 6;
            this.edtRobot.Text = "Робот";
            this.edtRobot.ThreeState = true;
            this.edtRobot.UseVisualStyleBackColor = true;
            // 
            // edtId
            // 
            this.edtId.Location = new System.Drawing.Point(10, 37);
            this.edtId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtId.MaxLength = 19;
            this.edtId.Name = "edtId";
            this.edtId.Size = new System.Drawing.Size(361, 23);
            this.edtId.TabIndex = 0;
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new System.Drawing.Point(7, 18);
            this.labelID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(21, 15);
            this.labelID.TabIndex = 16;
            this.labelID.Text = "ID:";
            // 
            // edtLoginEnabled
            // 
            this.edtLoginEnabled.AutoSize = true;
            this.edtLoginEnabled.Location = new System.Drawing.Point(11, 299);
            this.edtLoginEnabled.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtLoginEnabled.Name = "edtLoginEnabled";
            this.edtLoginEnabled.Size = new System.Drawing.Size(109, 19);
            this.edtLoginEnabled.TabIndex = 7;
            this.edtLoginEnabled.Text = "Вхід дозволено";
            this.edtLoginEnabled.ThreeState = true;
            this.edtLoginEnabled.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 153);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 15);
            this.label3.TabIndex = 7;
            this.label3.Text = "Офіс реєстрації:";
            // 
            // edtSupervisor
            // 
            this.edtSupervisor.AutoSize = true;
            this.edtSupervisor.Location = new System.Drawing.Point(11, 247);
            this.edtSupervisor.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtSupervisor.Name = "edtSupervisor";
            this.edtSupervisor.Size = new System.Drawing.Size(88, 19);
            this.edtSupervisor.TabIndex = 5;
            this.edtSupervisor.Text = "Супервізор";
            this.edtSupervisor.ThreeState = true;
            this.edtSupervisor.UseVisualStyleBackColor = true;
            // 
            // edtOffice
            // 
            this.edtOffice.AllowManualEdit = true;
            this.edtOffice.DisplayText = "";
            this.edtOffice.IsAllowClear = true;
            this.edtOffice.IsRequired = false;
            this.edtOffice.Location = new System.Drawing.Point(10, 172);
            this.edtOffice.Margin = new System.Windows.Forms.Padding(5);
            this.edtOffice.Name = "edtOffice";
            this.edtOffice.Size = new System.Drawing.Size(364, 23);
            this.edtOffice.TabIndex = 3;
            // 
            // edtPhyPerson
            // 
            this.edtPhyPerson.AllowManualEdit = true;
            this.edtPhyPerson.DisplayText = "";
            this.edtPhyPerson.IsAllowClear = true;
            this.edtPhyPerson.IsRequired = false;
            this.edtPhyPerson.Location = new System.Drawing.Point(10, 127);
            this.edtPhyPerson.Margin = new System.Windows.Forms.Padding(5);
            this.edtPhyPerson.Name = "edtPhyPerson";
            this.edtPhyPerson.Size = new System.Drawing.Size(364, 23);
            this.edtPhyPerson.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 108);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Фізична особа:";
            // 
            // edtLogin
            // 
            this.edtLogin.Location = new System.Drawing.Point(10, 82);
            this.edtLogin.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtLogin.Name = "edtLogin";
            this.edtLogin.Size = new System.Drawing.Size(361, 23);
            this.edtLogin.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 63);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Логін:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ordDirectPhone);
            this.groupBox2.Controls.Add(this.ordCreated);
            this.groupBox2.Controls.Add(this.ordUpdated);
            this.groupBox2.Controls.Add(this.ordLoginEnabled);
            this.groupBox2.Controls.Add(this.ordOffice);
            this.groupBox2.Controls.Add(this.ordSupervisor);
            this.groupBox2.Controls.Add(this.ordRobot);
            this.groupBox2.Controls.Add(this.ordID);
            this.groupBox2.Controls.Add(this.ordPhyPerson);
            this.groupBox2.Controls.Add(this.ordLogin);
            this.groupBox2.Location = new System.Drawing.Point(13, 351);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox2.Size = new System.Drawing.Size(380, 132);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Сортування";
            // 
            // ordDirectPhone
            // 
            this.ordDirectPhone.AutoSize = true;
            this.ordDirectPhone.Location = new System.Drawing.Point(8, 106);
            this.ordDirectPhone.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordDirectPhone.Name = "ordDirectPhone";
            this.ordDirectPhone.Size = new System.Drawing.Size(120, 24);
            this.ordDirectPhone.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordDirectPhone.TabIndex = 17;
            this.ordDirectPhone.TabStop = false;
            this.ordDirectPhone.Text = "Телефон";
            this.ordDirectPhone.UseVisualStyleBackColor = true;
            // 
            // ordCreated
            // 
            this.ordCreated.AutoSize = true;
            this.ordCreated.Location = new System.Drawing.Point(245, 78);
            this.ordCreated.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordCreated.Name = "ordCreated";
            this.ordCreated.Size = new System.Drawing.Size(129, 28);
            this.ordCreated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordCreated.TabIndex = 15;
            this.ordCreated.TabStop = false;
            this.ordCreated.Text = "Створено";
            this.ordCreated.UseVisualStyleBackColor = true;
            // 
            // ordUpdated
            // 
            this.ordUpdated.AutoSize = true;
            this.ordUpdated.Location = new System.Drawing.Point(245, 50);
            this.ordUpdated.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordUpdated.Name = "ordUpdated";
            this.ordUpdated.Size = new System.Drawing.Size(128, 28);
            this.ordUpdated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordUpdated.TabIndex = 7;
            this.ordUpdated.TabStop = false;
            this.ordUpdated.Text = "Оновлено";
            this.ordUpdated.UseVisualStyleBackColor = true;
            // 
            // ordLoginEnabled
            // 
            this.ordLoginEnabled.AutoSize = true;
            this.ordLoginEnabled.Location = new System.Drawing.Point(245, 22);
            this.ordLoginEnabled.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordLoginEnabled.Name = "ordLoginEnabled";
            this.ordLoginEnabled.Size = new System.Drawing.Size(131, 28);
            this.ordLoginEnabled.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordLoginEnabled.TabIndex = 3;
            this.ordLoginEnabled.TabStop = false;
            this.ordLoginEnabled.Text = "Вхід дозволено";
            this.ordLoginEnabled.UseVisualStyleBackColor = true;
            // 
            // ordOffice
            // 
            this.ordOffice.AutoSize = true;
            this.ordOffice.Location = new System.Drawing.Point(136, 78);
            this.ordOffice.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOffice.Name = "ordOffice";
            this.ordOffice.Size = new System.Drawing.Size(106, 28);
            this.ordOffice.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOffice.TabIndex = 4;
            this.ordOffice.TabStop = false;
            this.ordOffice.Text = "Офіс";
            this.ordOffice.UseVisualStyleBackColor = true;
            // 
            // ordSupervisor
            // 
            this.ordSupervisor.AutoSize = true;
            this.ordSupervisor.Location = new System.Drawing.Point(136, 50);
            this.ordSupervisor.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordSupervisor.Name = "ordSupervisor";
            this.ordSupervisor.Size = new System.Drawing.Size(106, 28);
            this.ordSupervisor.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordSupervisor.TabIndex = 2;
            this.ordSupervisor.TabStop = false;
            this.ordSupervisor.Text = "Супервізор";
            this.ordSupervisor.UseVisualStyleBackColor = true;
            // 
            // ordRobot
            // 
            this.ordRobot.AutoSize = true;
            this.ordRobot.Location = new System.Drawing.Point(136, 22);
            this.ordRobot.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordRobot.Name = "ordRobot";
            this.ordRobot.Size = new System.Drawing.Size(106, 28);
            this.ordRobot.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordRobot.TabIndex = 16;
            this.ordRobot.TabStop = false;
            this.ordRobot.Text = "Робот";
            this.ordRobot.UseVisualStyleBackColor = true;
            // 
            // ordID
            // 
            this.ordID.AutoSize = true;
            this.ordID.Location = new System.Drawing.Point(8, 78);
            this.ordID.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordID.Name = "ordID";
            this.ordID.Size = new System.Drawing.Size(120, 28);
            this.ordID.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordID.TabIndex = 6;
            this.ordID.TabStop = false;
            this.ordID.Text = "ID";
            this.ordID.UseVisualStyleBackColor = true;
            // 
            // ordPhyPerson
            // 
            this.ordPhyPerson.AutoSize = true;
            this.ordPhyPerson.Location = new System.Drawing.Point(8, 50);
            this.ordPhyPerson.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordPhyPerson.Name = "ordPhyPerson";
            this.ordPhyPerson.Size = new System.Drawing.Size(138, 28);
            this.ordPhyPerson.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordPhyPerson.TabIndex = 1;
            this.ordPhyPerson.TabStop = false;
            this.ordPhyPerson.Text = "Фізична особа";
            this.ordPhyPerson.UseVisualStyleBackColor = true;
            // 
            // ordLogin
            // 
            this.ordLogin.AutoSize = true;
            this.ordLogin.Location = new System.Drawing.Point(8, 22);
            this.ordLogin.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordLogin.Name = "ordLogin";
            this.ordLogin.Size = new System.Drawing.Size(138, 28);
            this.ordLogin.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordLogin.TabIndex = 0;
            this.ordLogin.TabStop = false;
            this.ordLogin.Text = "Логін";
            this.ordLogin.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            this.buttonReset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonReset.Location = new System.Drawing.Point(11, 501);
            this.buttonReset.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(95, 28);
            this.buttonReset.TabIndex = 1;
            this.buttonReset.Text = "Очистити";
            this.buttonReset.UseVisualStyleBackColor = true;
            // 
            // FindOperator
            // 
            this.AcceptButton = this.buttonFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(402, 541);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FindOperator";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Пошук оператора";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
