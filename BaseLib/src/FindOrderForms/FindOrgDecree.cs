/*
 * Runs a modal dialog that edits a copy of a decree search filter. The constructor clones the
 * caller's filter and binds each search field and each sort control to that clone. Find and Cancel
 * close the form through DialogResult, and the caller reads FilterSettings once the result is OK.
 * Each date picker is enabled only while its checkbox is ticked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;


namespace BaseLib.FindOrderForms
{
    public class FindOrgDecree : BaseFindOrderForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox edtDecreeNumber;
        private System.Windows.Forms.Label labelDecreeNumber;
        private System.Windows.Forms.MaskedTextBox medtOrgCode;
        private System.Windows.Forms.Label labelOrgCode;
        private System.Windows.Forms.GroupBox groupBox2;
        private SortOrderControl ordInureDate;
        private SortOrderControl ordDecreeDate;
        private SortOrderControl ordDecreeNumber;
        private SortOrderControl ordOrgCode;
        private System.Windows.Forms.DateTimePicker edtInureDate;
        private System.Windows.Forms.DateTimePicker edtDecreeDate;
        private System.Windows.Forms.CheckBox isInureDateEnabled;
        private System.Windows.Forms.CheckBox isDecreeDateEnabled;
        private System.Windows.Forms.Button buttonReset;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordID;
        private System.Windows.Forms.TextBox edtId;
        private System.Windows.Forms.Label labelID;
        private SortOrderControl ordCreated;
        private SortOrderControl ordOrganization;

        /// <summary>
        /// Filter object that the bound controls write into; only the constructor assigns it, and
        /// it holds the clone rather than the instance that was passed in.
        /// </summary>
        public FilterOrgDecree FilterSettings { get; private set; }

        public FindOrgDecree(FilterOrgDecree filterSettings)
        {
            // Must run before any binding, because the bindings below reference controls that
            // exist only after it has created them.
            InitializeComponent();

            // Clone search settings
            FilterSettings = (filterSettings.Clone() as FilterOrgDecree);

            // Bind search settings
            BindHelper.AddBinding<FilterOrgDecree>(medtOrgCode, FilterSettings, x => x.SearchByOrgNumString);
            BindHelper.AddBinding<FilterOrgDecree>(edtDecreeNumber, FilterSettings, x => x.SearchByDecreeNumber);
            BindHelper.AddBinding<FilterOrgDecree>(edtDecreeDate, FilterSettings, x => x.SearchByDecreeDate);
            BindHelper.AddBinding<FilterOrgDecree>(isDecreeDateEnabled, FilterSettings, x => x.IsSearchByDecreeDate);
            BindHelper.AddBinding<FilterOrgDecree>(edtInureDate, FilterSettings, x => x.SearchByInureDate);
            BindHelper.AddBinding<FilterOrgDecree>(isInureDateEnabled, FilterSettings, x => x.IsSearchByInureDate);

            // Bind sort order
            BindHelper.AddBinding<FilterOrgDecree>(ordOrgCode, FilterSettings, x => x.OrderByOrgNum);
            BindHelper.AddBinding<FilterOrgDecree>(ordDecreeNumber, FilterSettings, x => x.OrderByDecreeNumber);
            BindHelper.AddBinding<FilterOrgDecree>(ordDecreeDate, FilterSettings, x => x.OrderByDecreeDate);
            BindHelper.AddBinding<FilterOrgDecree>(ordInureDate, FilterSettings, x => x.OrderByInureDate);
            BindHelper.AddBinding<FilterOrgDecree>(ordOrganization, FilterSettings, x => x.OrderByOrganizationShortName);
            BindHelper.AddBinding<FilterOrgDecree>(ordID, FilterSettings, x => x.OrderById);
            BindHelper.AddBinding<FilterOrgDecree>(ordUpdated, FilterSettings, x => x.OrderByUpdated);
            BindHelper.AddBinding<FilterOrgDecree>(ordCreated, FilterSettings, x => x.OrderByCreated);

            // Sync UI controls's enabling with filters's enabling
            edtDecreeDate.Enabled = isDecreeDateEnabled.Checked;
            edtInureDate.Enabled = isInureDateEnabled.Checked;

            // Restricts the ID box to digits before it is bound to IdSearchString, so the filter
            // receives only numeric text, up to the 19 characters the designer allows.
            EntityDialogHelper.SetNumberOnlyTextBox(edtId);

            BindHelper.AddBinding<FilterOrgDecree>(edtId, FilterSettings, x => x.IdSearchString);

            // The designer attaches no Click handler to buttonReset, so this call is what gives
            // the button any behaviour.
            FindOrderHelper.RegisterResetHandler(buttonReset);

            // Controls disable
            FilterSettings.DisableUnchangableControls(this);
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // On a form shown modally, assigning DialogResult closes it; AcceptButton also routes
            // Enter to this handler.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // buttonCancel also carries DialogResult.Cancel in the designer and is the form's
            // CancelButton, so Escape gives the same result.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on each later toggle and keeps the date picker in step with its checkbox after the
        /// initial sync in the constructor.
        /// </summary>
        private void isDecreeDateEnabled_CheckedChanged(object sender, EventArgs e)
        {
            edtDecreeDate.Enabled = isDecreeDateEnabled.Checked;
        }

        private void isInureDateEnabled_CheckedChanged(object sender, EventArgs e)
        {
            edtInureDate.Enabled = isInureDateEnabled.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, not during finalization,
            // then lets the base form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and positions every control with layout suspended. The org-code mask "9" accepts
        /// one optional digit, shown with a space prompt.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.edtId = new System.Windows.Forms.TextBox();
            this.labelID = new System.Windows.Forms.Label();
            this.isInureDateEnabled = new System.Windows.Forms.CheckBox();
            this.isDecreeDateEnabled = new System.Windows.Forms.CheckBox();
            this.edtInureDate = new System.Windows.Forms.DateTimePicker();
            this.edtDecreeDate = new System.Windows.Forms.DateTimePicker();
            this.edtDecreeNumber = new System.Windows.Forms.TextBox();
            this.labelDecreeNumber = new System.Windows.Forms.Label();
            this.medtOrgCode = new System.Windows.Forms.MaskedTextBox();
            this.labelOrgCode = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ordCreated = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordOrganization = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordUpdated = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordID = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordInureDate = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordDecreeDate = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordDecreeNumber = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordOrgCode = new BaseLib.FindOrderForms.SortOrderControl();
            this.buttonReset = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFind
            // 
            this.buttonFind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonFind.Location = new System.Drawing.Point(125, 455);
            this.buttonFind.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(88, 28);
            this.buttonFind.TabIndex = 9;
            this.buttonFind.Text = "Знайти";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(222, 455);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 28);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Скасувати";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.edtId);
            this.groupBox1.Controls.Add(this.labelID);
            this.groupBox1.Controls.Add(this.isInureDateEnabled);
            this.groupBox1.Controls.Add(this.isDecreeDateEnabled);
            this.groupBox1.Controls.Add(this.edtInureDate);
            this.groupBox1.Controls.Add(this.edtDecreeDate);
            this.groupBox1.Controls.Add(this.edtDecreeNumber);
            this.groupBox1.Controls.Add(this.labelDecreeNumber);
            this.groupBox1.Controls.Add(this.medtOrgCode);
            this.groupBox1.Controls.Add(this.labelOrgCode);
            this.groupBox1.Location = new System.Drawing.Point(12, 10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox1.Size = new System.Drawing.Size(298, 289);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Пошук";
            // 
            // edtId
            // 
            this.edtId.Location = new System.Drawing.Point(10, 39);
            this.edtId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtId.MaxLength = 19;
            this.edtId.Name = "edtId";
            this.edtId.Size = new System.Drawing.Size(278, 23);
            this.edtId.TabIndex = 1;
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new System.Drawing.Point(7, 20);
            this.labelID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(21, 15);
            this.labelID.TabIndex = 16;
            this.labelID.Text = "ID:";
            // 
            // isInureDateEnabled
            // 
            this.isInureDateEnabled.AutoSize = true;
            this.isInureDateEnabled.Location = new System.Drawing.Point(10, 227);
            this.isInureDateEnabled.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.isInureDateEnabled.Name = "isInureDateEnabled";
            this.isInureDateEnabled.Size = new System.Drawing.Size(116, 19);
            this.isInureDateEnabled.TabIndex = 6;
            this.isInureDateEnabled.Text = "Дата виконання:";
            this.isInureDateEnabled.UseVisualStyleBackColor = true;
            this.isInureDateEnabled.CheckedChanged += new System.EventHandler(this.isInureDateEnabled_CheckedChanged);
            // 
            // isDecreeDateEnabled
            // 
            this.isDecreeDateEnabled.AutoSize = true;
            this.isDecreeDateEnabled.Location = new System.Drawing.Point(10, 170);
            this.isDecreeDateEnabled.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.isDecreeDateEnabled.Name = "isDecreeDateEnabled";
            this.isDecreeDateEnabled.Size = new System.Drawing.Size(101, 19);
            this.isDecreeDateEnabled.TabIndex = 4;
            this.isDecreeDateEnabled.Text = "Дата випуску:";
            this.isDecreeDateEnabled.UseVisualStyleBackColor = true;
            this.isDecreeDateEnabled.CheckedChanged += new System.EventHandler(this.isDecreeDateEnabled_CheckedChanged);
            // 
            // edtInureDate
            // 
            this.edtInureDate.Checked = false;
            this.edtInureDate.Location = new System.Drawing.Point(29, 250);
            this.edtInureDate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtInureDate.Name = "edtInureDate";
            this.edtInureDate.Size = new System.Drawing.Size(219, 23);
            this.edtInureDate.TabIndex = 7;
            // 
            // edtDecreeDate
            // 
            this.edtDecreeDate.Checked = false;
            this.edtDecreeDate.Location = new System.Drawing.Point(29, 193);
            this.edtDecreeDate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtDecreeDate.Name = "edtDecreeDate";
            this.edtDecreeDate.Size = new System.Drawing.Size(219, 23);
            this.edtDecreeDate.TabIndex = 5;
            // 
            // edtDecreeNumber
            // 
            this.edtDecreeNumber.Location = new System.Drawing.Point(10, 134);
            this.edtDecreeNumber.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtDecreeNumber.Name = "edtDecreeNumber";
            this.edtDecreeNumber.Size = new System.Drawing.Size(278, 23);
            this.edtDecreeNumber.TabIndex = 3;
            // 
            // labelDecreeNumber
            // 
            this.labelDecreeNumber.AutoSize = true;
            this.labelDecreeNumber.Location = new System.Drawing.Point(7, 115);
            this.labelDecreeNumber.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDecreeNumber.Name = "labelDecreeNumber";
            this.labelDecreeNumber.Size = new System.Drawing.Size(87, 15);
            this.labelDecreeNumber.TabIndex = 2;
            this.labelDecreeNumber.Text = "Номер наказу:";
            // 
            // medtOrgCode
            // 
            this.medtOrgCode.Location = new System.Drawing.Point(10, 86);
            this.medtOrgCode.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.medtOrgCode.Mask = "9";
            this.medtOrgCode.Name = "medtOrgCode";
            this.medtOrgCode.PromptChar = ' ';
            this.medtOrgCode.Size = new System.Drawing.Size(278, 23);
            this.medtOrgCode.TabIndex = 2;
            // 
            // labelOrgCode
            // 
            this.labelOrgCode.AutoSize = true;
            this.labelOrgCode.Location = new System.Drawing.Point(7, 67);
            this.labelOrgCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelOrgCode.Name = "labelOrgCode";
            this.labelOrgCode.Size = new System.Drawing.Size(92, 15);
            this.labelOrgCode.TabIndex = 0;
            this.labelOrgCode.Text = "Код організації:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ordCreated);
            this.groupBox2.Controls.Add(this.ordOrganization);
            this.groupBox2.Controls.Add(this.ordUpdated);
            this.groupBox2.Controls.Add(this.ordID);
            this.groupBox2.Controls.Add(this.ordInureDate);
            this.groupBox2.Controls.Add(this.ordDecreeDate);
            this.groupBox2.Controls.Add(this.ordDecreeNumber);
            this.groupBox2.Controls.Add(this.ordOrgCode);
            this.groupBox2.Location = new System.Drawing.Point(12, 307);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox2.Size = new System.Drawing.Size(298, 136);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Сортування";
            // 
            // ordCreated
            // 
            this.ordCreated.AutoSize = true;
            this.ordCreated.Location = new System.Drawing.Point(163, 104);
            this.ordCreated.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordCreated.Name = "ordCreated";
            this.ordCreated.Size = new System.Drawing.Size(125, 24);
            this.ordCreated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordCreated.TabIndex = 13;
            this.ordCreated.TabStop = false;
            this.ordCreated.Text = "Створено";
            this.ordCreated.UseVisualStyleBackColor = true;
            // 
            // ordOrganization
            // 
            this.ordOrganization.Location = new System.Drawing.Point(163, 23);
            this.ordOrganization.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOrganization.Name = "ordOrganization";
            this.ordOrganization.Size = new System.Drawing.Size(125, 20);
            this.ordOrganization.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOrganization.TabIndex = 14;
            this.ordOrganization.TabStop = false;
            this.ordOrganization.Text = "Организація";
            this.ordOrganization.UseVisualStyleBackColor = true;
            // 
            // ordUpdated
            // 
            this.ordUpdated.AutoSize = true;
            this.ordUpdated.Location = new System.Drawing.Point(163, 77);
            this.ordUpdated.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordUpdated.Name = "ordUpdated";
            this.ordUpdated.Size = new System.Drawing.Size(125, 24);
            this.ordUpdated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordUpdated.TabIndex = 7;
            this.ordUpdated.TabStop = false;
            this.ordUpdated.Text = "Оновлено";
            this.ordUpdated.UseVisualStyleBackColor = true;
            // 
            // ordID
            // 
            this.ordID.AutoSize = true;
            this.ordID.Location = new System.Drawing.Point(163, 50);
            this.ordID.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordID.Name = "ordID";
            this.ordID.Size = new System.Drawing.Size(125, 24);
            this.ordID.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordID.TabIndex = 6;
            this.ordID.TabStop = false;
            this.ordID.Text = "ID";
            this.ordID.UseVisualStyleBackColor = true;
            // 
            // ordInureDate
            // 
            this.ordInureDate.Location = new System.Drawing.Point(10, 104);
            this.ordInureDate.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordInureDate.Name = "ordInureDate";
            this.ordInureDate.Size = new System.Drawing.Size(136, 20);
            this.ordInureDate.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordInureDate.TabIndex = 3;
            this.ordInureDate.TabStop = false;
            this.ordInureDate.Text = "Дата виконання";
            this.ordInureDate.UseVisualStyleBackColor = true;
            // 
            // ordDecreeDate
            // 
            this.ordDecreeDate.AutoSize = true;
            this.ordDecreeDate.Location = new System.Drawing.Point(10, 77);
            this.ordDecreeDate.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordDecreeDate.Name = "ordDecreeDate";
            this.ordDecreeDate.Size = new System.Drawing.Size(136, 24);
            this.ordDecreeDate.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordDecreeDate.TabIndex = 2;
            this.ordDecreeDate.TabStop = false;
            this.ordDecreeDate.Text = "Дата випуску";
            this.ordDecreeDate.UseVisualStyleBackColor = true;
            // 
            // ordDecreeNumber
            // 
            this.ordDecreeNumber.Location = new System.Drawing.Point(10, 50);
            this.ordDecreeNumber.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordDecreeNumber.Name = "ordDecreeNumber";
            this.ordDecreeNumber.Size = new System.Drawing.Size(136, 20);
            this.ordDecreeNumber.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordDecreeNumber.TabIndex = 1;
            this.ordDecreeNumber.TabStop = false;
            this.ordDecreeNumber.Text = "Номер наказу";
            this.ordDecreeNumber.UseVisualStyleBackColor = true;
            // 
            // ordOrgCode
            // 
            this.ordOrgCode.Location = new System.Drawing.Point(10, 23);
            this.ordOrgCode.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOrgCode.Name = "ordOrgCode";
            this.ordOrgCode.Size = new System.Drawing.Size(136, 20);
            this.ordOrgCode.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOrgCode.TabIndex = 0;
            this.ordOrgCode.TabStop = false;
            this.ordOrgCode.Text = "Код організації";
            this.ordOrgCode.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            this.buttonReset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonReset.Location = new System.Drawing.Point(11, 455);
            this.buttonReset.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(88, 28);
            this.buttonReset.TabIndex = 8;
            this.buttonReset.Text = "Очистити";
            this.buttonReset.UseVisualStyleBackColor = true;
            // 
            // FindOrgDecree
            // 
            this.AcceptButton = this.buttonFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(322, 497);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FindOrgDecree";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Пошук та сортування наказів";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
