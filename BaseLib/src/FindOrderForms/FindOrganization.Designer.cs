using System.ComponentModel;
using System.Windows.Forms;

namespace BaseLib.FindOrderForms
{
    partial class FindOrganization
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.edtId = new TextBox();
            this.labelID = new Label();
            this.edtHeadName = new BaseLib.PickEntityControls.PickOfficialPersonControl();
            this.labelHeadName = new System.Windows.Forms.Label();
            this.labelOrgCode = new System.Windows.Forms.Label();
            this.medtOrgCode = new System.Windows.Forms.MaskedTextBox();
            this.edtShortName = new System.Windows.Forms.TextBox();
            this.labelShortName = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ordCreated = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordUpdated = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordID = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordOrgUnitChildCount = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordOfficialPersonChildCount = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordHeadName = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordOrgNum = new BaseLib.FindOrderForms.SortOrderControl();
            this.ordShortName = new BaseLib.FindOrderForms.SortOrderControl();
            this.buttonReset = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFind
            // 
            this.buttonFind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonFind.Location = new System.Drawing.Point(151, 369);
            this.buttonFind.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(90, 28);
            this.buttonFind.TabIndex = 6;
            this.buttonFind.Text = "Знайти";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(254, 369);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 28);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Скасувати";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.edtId);
            this.groupBox1.Controls.Add(this.labelID);
            this.groupBox1.Controls.Add(this.edtHeadName);
            this.groupBox1.Controls.Add(this.labelHeadName);
            this.groupBox1.Controls.Add(this.labelOrgCode);
            this.groupBox1.Controls.Add(this.medtOrgCode);
            this.groupBox1.Controls.Add(this.edtShortName);
            this.groupBox1.Controls.Add(this.labelShortName);
            this.groupBox1.Location = new System.Drawing.Point(14, 11);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox1.Size = new System.Drawing.Size(331, 205);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Пошук";
            // 
            // edtId
            // 
            this.edtId.Location = new System.Drawing.Point(9, 37);
            this.edtId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtId.MaxLength = 19;
            this.edtId.Name = "edtId";
            this.edtId.Size = new System.Drawing.Size(311, 23);
            this.edtId.TabIndex = 1;
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new System.Drawing.Point(6, 19);
            this.labelID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(21, 15);
            this.labelID.TabIndex = 16;
            this.labelID.Text = @"ID:";
            // 
            // edtHeadName
            // 
            this.edtHeadName.AllowManualEdit = true;
            this.edtHeadName.DisplayText = "";
            this.edtHeadName.FilterByOrganizationId = null;
            this.edtHeadName.IsAllowClear = true;
            this.edtHeadName.IsRequired = false;
            this.edtHeadName.IsShowOnlyWithoutPkiEndEntity = false;
            this.edtHeadName.Location = new System.Drawing.Point(9, 172);
            this.edtHeadName.Margin = new System.Windows.Forms.Padding(5);
            this.edtHeadName.Name = "edtHeadName";
            this.edtHeadName.Size = new System.Drawing.Size(315, 23);
            this.edtHeadName.TabIndex = 4;
            // 
            // labelHeadName
            // 
            this.labelHeadName.AutoSize = true;
            this.labelHeadName.Location = new System.Drawing.Point(6, 154);
            this.labelHeadName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHeadName.Name = "labelHeadName";
            this.labelHeadName.Size = new System.Drawing.Size(59, 15);
            this.labelHeadName.TabIndex = 6;
            this.labelHeadName.Text = "Керівник:";
            // 
            // labelOrgCode
            // 
            this.labelOrgCode.AutoSize = true;
            this.labelOrgCode.Location = new System.Drawing.Point(6, 109);
            this.labelOrgCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelOrgCode.Name = "labelOrgCode";
            this.labelOrgCode.Size = new System.Drawing.Size(92, 15);
            this.labelOrgCode.TabIndex = 5;
            this.labelOrgCode.Text = "Код організації:";
            // 
            // medtOrgCode
            // 
            this.medtOrgCode.HidePromptOnLeave = true;
            this.medtOrgCode.Location = new System.Drawing.Point(9, 127);
            this.medtOrgCode.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.medtOrgCode.Mask = "9";
            this.medtOrgCode.Name = "medtOrgCode";
            this.medtOrgCode.PromptChar = ' ';
            this.medtOrgCode.Size = new System.Drawing.Size(311, 23);
            this.medtOrgCode.TabIndex = 3;
            // 
            // edtShortName
            // 
            this.edtShortName.Location = new System.Drawing.Point(9, 82);
            this.edtShortName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtShortName.Name = "edtShortName";
            this.edtShortName.Size = new System.Drawing.Size(312, 23);
            this.edtShortName.TabIndex = 2;
            // 
            // labelShortName
            // 
            this.labelShortName.AutoSize = true;
            this.labelShortName.Location = new System.Drawing.Point(6, 64);
            this.labelShortName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelShortName.Name = "labelShortName";
            this.labelShortName.Size = new System.Drawing.Size(88, 15);
            this.labelShortName.TabIndex = 0;
            this.labelShortName.Text = "Коротка назва:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ordCreated);
            this.groupBox2.Controls.Add(this.ordUpdated);
            this.groupBox2.Controls.Add(this.ordID);
            this.groupBox2.Controls.Add(this.ordOrgUnitChildCount);
            this.groupBox2.Controls.Add(this.ordOfficialPersonChildCount);
            this.groupBox2.Controls.Add(this.ordHeadName);
            this.groupBox2.Controls.Add(this.ordOrgNum);
            this.groupBox2.Controls.Add(this.ordShortName);
            this.groupBox2.Location = new System.Drawing.Point(14, 225);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBox2.Size = new System.Drawing.Size(330, 133);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Сортування";
            // 
            // ordCreated
            // 
            this.ordCreated.AutoSize = true;
            this.ordCreated.Location = new System.Drawing.Point(196, 102);
            this.ordCreated.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordCreated.Name = "ordCreated";
            this.ordCreated.Size = new System.Drawing.Size(122, 28);
            this.ordCreated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordCreated.TabIndex = 14;
            this.ordCreated.TabStop = false;
            this.ordCreated.Text = "Створено";
            this.ordCreated.UseVisualStyleBackColor = true;
            // 
            // ordUpdated
            // 
            this.ordUpdated.AutoSize = true;
            this.ordUpdated.Location = new System.Drawing.Point(196, 75);
            this.ordUpdated.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordUpdated.Name = "ordUpdated";
            this.ordUpdated.Size = new System.Drawing.Size(126, 28);
            this.ordUpdated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordUpdated.TabIndex = 7;
            this.ordUpdated.TabStop = false;
            this.ordUpdated.Text = "Оновлено";
            this.ordUpdated.UseVisualStyleBackColor = true;
            // 
            // ordID
            // 
            this.ordID.AutoSize = true;
            this.ordID.Location = new System.Drawing.Point(196, 48);
            this.ordID.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordID.Name = "ordID";
            this.ordID.Size = new System.Drawing.Size(126, 28);
            this.ordID.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordID.TabIndex = 6;
            this.ordID.TabStop = false;
            this.ordID.Text = "ID";
            this.ordID.UseVisualStyleBackColor = true;
            // 
            // ordOrgUnitChildCount
            // 
            this.ordOrgUnitChildCount.AutoSize = true;
            this.ordOrgUnitChildCount.Location = new System.Drawing.Point(196, 22);
            this.ordOrgUnitChildCount.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOrgUnitChildCount.Name = "ordOrgUnitChildCount";
            this.ordOrgUnitChildCount.Size = new System.Drawing.Size(127, 28);
            this.ordOrgUnitChildCount.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOrgUnitChildCount.TabIndex = 16;
            this.ordOrgUnitChildCount.TabStop = false;
            this.ordOrgUnitChildCount.Text = @"# Підрозділів";
            this.ordOrgUnitChildCount.UseVisualStyleBackColor = true;
            // 
            // ordOfficialPersonChildCount
            // 
            this.ordOfficialPersonChildCount.Location = new System.Drawing.Point(9, 102);
            this.ordOfficialPersonChildCount.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOfficialPersonChildCount.Name = "ordOfficialPersonChildCount";
            this.ordOfficialPersonChildCount.Size = new System.Drawing.Size(161, 28);
            this.ordOfficialPersonChildCount.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOfficialPersonChildCount.TabIndex = 15;
            this.ordOfficialPersonChildCount.TabStop = false;
            this.ordOfficialPersonChildCount.Text = @"# Співробітників";
            this.ordOfficialPersonChildCount.UseVisualStyleBackColor = true;
            // 
            // ordHeadName
            // 
            this.ordHeadName.AutoSize = true;
            this.ordHeadName.Location = new System.Drawing.Point(9, 75);
            this.ordHeadName.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordHeadName.Name = "ordHeadName";
            this.ordHeadName.Size = new System.Drawing.Size(149, 28);
            this.ordHeadName.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordHeadName.TabIndex = 3;
            this.ordHeadName.TabStop = false;
            this.ordHeadName.Text = "Керівник";
            this.ordHeadName.UseVisualStyleBackColor = true;
            // 
            // ordOrgNum
            // 
            this.ordOrgNum.AutoSize = true;
            this.ordOrgNum.Location = new System.Drawing.Point(9, 48);
            this.ordOrgNum.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOrgNum.Name = "ordOrgNum";
            this.ordOrgNum.Size = new System.Drawing.Size(149, 28);
            this.ordOrgNum.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOrgNum.TabIndex = 2;
            this.ordOrgNum.TabStop = false;
            this.ordOrgNum.Text = "Код організації";
            this.ordOrgNum.UseVisualStyleBackColor = true;
            // 
            // ordShortName
            // 
            this.ordShortName.AutoSize = true;
            this.ordShortName.Location = new System.Drawing.Point(9, 22);
            this.ordShortName.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordShortName.Name = "ordShortName";
            this.ordShortName.Size = new System.Drawing.Size(161, 28);
            this.ordShortName.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordShortName.TabIndex = 0;
            this.ordShortName.TabStop = false;
            this.ordShortName.Text = "Коротка назва";
            this.ordShortName.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            this.buttonReset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonReset.Location = new System.Drawing.Point(14, 369);
            this.buttonReset.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(90, 28);
            this.buttonReset.TabIndex = 5;
            this.buttonReset.Text = "Очистити";
            this.buttonReset.UseVisualStyleBackColor = true;
            // 
            // FindOrganization
            // 
            this.AcceptButton = this.buttonFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(358, 409);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FindOrganization";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Пошук організацій";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private SortOrderControl ordShortName;
        private SortOrderControl ordHeadName;
        private SortOrderControl ordOrgNum;
        private BaseLib.PickEntityControls.PickOfficialPersonControl edtHeadName;
        private System.Windows.Forms.Label labelHeadName;
        private System.Windows.Forms.Label labelOrgCode;
        private System.Windows.Forms.MaskedTextBox medtOrgCode;
        private System.Windows.Forms.TextBox edtShortName;
        private System.Windows.Forms.Label labelShortName;
        private Button buttonReset;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordID;
        private TextBox edtId;
        private Label labelID;
        private SortOrderControl ordCreated;
        private SortOrderControl ordOrgUnitChildCount;
        private SortOrderControl ordOfficialPersonChildCount;
    }
}
