namespace BaseLib.EntityDialogs
{
    partial class ViewDeferredStaffJobForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            edtRole = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            edtInureDate = new System.Windows.Forms.TextBox();
            labelInureDate = new System.Windows.Forms.Label();
            labelOrgDecree = new System.Windows.Forms.Label();
            edtOrgDecree = new System.Windows.Forms.TextBox();
            edtOrgUnit = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            buttonCancel = new System.Windows.Forms.Button();
            labelPosition = new System.Windows.Forms.Label();
            edtOrgPosition = new System.Windows.Forms.TextBox();
            edtOrganization = new System.Windows.Forms.TextBox();
            labelOrg = new System.Windows.Forms.Label();
            edtPhysicalPerson = new System.Windows.Forms.TextBox();
            tabControl1 = new System.Windows.Forms.TabControl();
            tabPage1 = new System.Windows.Forms.TabPage();
            edtCompleted = new System.Windows.Forms.TextBox();
            label5 = new System.Windows.Forms.Label();
            edtStatus = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            edtStaffActionType = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            labelPhysicalPerson = new System.Windows.Forms.Label();
            tabPage2 = new System.Windows.Forms.TabPage();
            panel1 = new System.Windows.Forms.Panel();
            signInfo = new BaseLib.SignInfo.SignInfo();
            miniSignInfo = new BaseLib.SignInfo.MiniSignInfo();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // edtRole
            // 
            edtRole.Location = new System.Drawing.Point(14, 217);
            edtRole.Name = "edtRole";
            edtRole.ReadOnly = true;
            edtRole.Size = new System.Drawing.Size(417, 20);
            edtRole.TabIndex = 6;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(11, 201);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(35, 13);
            label2.TabIndex = 12;
            label2.Text = "Роль:";
            // 
            // edtInureDate
            // 
            edtInureDate.Location = new System.Drawing.Point(14, 295);
            edtInureDate.Name = "edtInureDate";
            edtInureDate.ReadOnly = true;
            edtInureDate.Size = new System.Drawing.Size(417, 20);
            edtInureDate.TabIndex = 8;
            // 
            // labelInureDate
            // 
            labelInureDate.AutoSize = true;
            labelInureDate.Location = new System.Drawing.Point(11, 279);
            labelInureDate.Name = "labelInureDate";
            labelInureDate.Size = new System.Drawing.Size(132, 13);
            labelInureDate.TabIndex = 10;
            labelInureDate.Text = "Дата набрання чинності:";
            // 
            // labelOrgDecree
            // 
            labelOrgDecree.AutoSize = true;
            labelOrgDecree.Location = new System.Drawing.Point(11, 241);
            labelOrgDecree.Name = "labelOrgDecree";
            labelOrgDecree.Size = new System.Drawing.Size(42, 13);
            labelOrgDecree.TabIndex = 9;
            labelOrgDecree.Text = "Наказ:";
            // 
            // edtOrgDecree
            // 
            edtOrgDecree.Location = new System.Drawing.Point(14, 257);
            edtOrgDecree.Name = "edtOrgDecree";
            edtOrgDecree.ReadOnly = true;
            edtOrgDecree.Size = new System.Drawing.Size(417, 20);
            edtOrgDecree.TabIndex = 7;
            // 
            // edtOrgUnit
            // 
            edtOrgUnit.Location = new System.Drawing.Point(14, 139);
            edtOrgUnit.Name = "edtOrgUnit";
            edtOrgUnit.ReadOnly = true;
            edtOrgUnit.Size = new System.Drawing.Size(417, 20);
            edtOrgUnit.TabIndex = 4;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(11, 123);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(58, 13);
            label1.TabIndex = 6;
            label1.Text = "Підрозділ:";
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            buttonCancel.Location = new System.Drawing.Point(366, 40);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 11;
            buttonCancel.Text = "Закрити";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelPosition
            // 
            labelPosition.AutoSize = true;
            labelPosition.Location = new System.Drawing.Point(11, 162);
            labelPosition.Name = "labelPosition";
            labelPosition.Size = new System.Drawing.Size(48, 13);
            labelPosition.TabIndex = 5;
            labelPosition.Text = "Посада:";
            // 
            // edtOrgPosition
            // 
            edtOrgPosition.Location = new System.Drawing.Point(14, 178);
            edtOrgPosition.Name = "edtOrgPosition";
            edtOrgPosition.ReadOnly = true;
            edtOrgPosition.Size = new System.Drawing.Size(417, 20);
            edtOrgPosition.TabIndex = 5;
            // 
            // edtOrganization
            // 
            edtOrganization.Location = new System.Drawing.Point(14, 100);
            edtOrganization.Name = "edtOrganization";
            edtOrganization.ReadOnly = true;
            edtOrganization.Size = new System.Drawing.Size(417, 20);
            edtOrganization.TabIndex = 3;
            // 
            // labelOrg
            // 
            labelOrg.AutoSize = true;
            labelOrg.Location = new System.Drawing.Point(11, 84);
            labelOrg.Name = "labelOrg";
            labelOrg.Size = new System.Drawing.Size(69, 13);
            labelOrg.TabIndex = 2;
            labelOrg.Text = "Організація:";
            // 
            // edtPhysicalPerson
            // 
            edtPhysicalPerson.Location = new System.Drawing.Point(14, 61);
            edtPhysicalPerson.Name = "edtPhysicalPerson";
            edtPhysicalPerson.ReadOnly = true;
            edtPhysicalPerson.Size = new System.Drawing.Size(417, 20);
            edtPhysicalPerson.TabIndex = 2;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl1.Location = new System.Drawing.Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(447, 436);
            tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(edtCompleted);
            tabPage1.Controls.Add(label5);
            tabPage1.Controls.Add(edtStatus);
            tabPage1.Controls.Add(label4);
            tabPage1.Controls.Add(edtStaffActionType);
            tabPage1.Controls.Add(label3);
            tabPage1.Controls.Add(edtRole);
            tabPage1.Controls.Add(label2);
            tabPage1.Controls.Add(edtInureDate);
            tabPage1.Controls.Add(labelInureDate);
            tabPage1.Controls.Add(labelOrgDecree);
            tabPage1.Controls.Add(edtOrgDecree);
            tabPage1.Controls.Add(edtOrgUnit);
            tabPage1.Controls.Add(label1);
            tabPage1.Controls.Add(labelPosition);
            tabPage1.Controls.Add(edtOrgPosition);
            tabPage1.Controls.Add(edtOrganization);
            tabPage1.Controls.Add(labelOrg);
            tabPage1.Controls.Add(edtPhysicalPerson);
            tabPage1.Controls.Add(labelPhysicalPerson);
            tabPage1.Location = new System.Drawing.Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new System.Drawing.Size(439, 410);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Основне";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // edtCompleted
            // 
            edtCompleted.Location = new System.Drawing.Point(14, 373);
            edtCompleted.Name = "edtCompleted";
            edtCompleted.ReadOnly = true;
            edtCompleted.Size = new System.Drawing.Size(417, 20);
            edtCompleted.TabIndex = 10;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(11, 357);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(138, 13);
            label5.TabIndex = 20;
            label5.Text = "Час виконання завдання:";
            // 
            // edtStatus
            // 
            edtStatus.Location = new System.Drawing.Point(14, 334);
            edtStatus.Name = "edtStatus";
            edtStatus.ReadOnly = true;
            edtStatus.Size = new System.Drawing.Size(417, 20);
            edtStatus.TabIndex = 9;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(11, 318);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(44, 13);
            label4.TabIndex = 18;
            label4.Text = "Статус:";
            // 
            // edtStaffActionType
            // 
            edtStaffActionType.Location = new System.Drawing.Point(14, 22);
            edtStaffActionType.Name = "edtStaffActionType";
            edtStaffActionType.ReadOnly = true;
            edtStaffActionType.Size = new System.Drawing.Size(417, 20);
            edtStaffActionType.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(11, 6);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(136, 13);
            label3.TabIndex = 16;
            label3.Text = "Тип кадрового завдання:";
            // 
            // labelPhysicalPerson
            // 
            labelPhysicalPerson.AutoSize = true;
            labelPhysicalPerson.Location = new System.Drawing.Point(11, 45);
            labelPhysicalPerson.Name = "labelPhysicalPerson";
            labelPhysicalPerson.Size = new System.Drawing.Size(85, 13);
            labelPhysicalPerson.TabIndex = 1;
            labelPhysicalPerson.Text = "Фізична особа:";
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(signInfo);
            tabPage2.Location = new System.Drawing.Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new System.Drawing.Size(439, 410);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Підпис";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.Controls.Add(miniSignInfo);
            panel1.Controls.Add(buttonCancel);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 436);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(447, 75);
            panel1.TabIndex = 7;
            // 
            // signInfo
            // 
            signInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            signInfo.Location = new System.Drawing.Point(3, 3);
            signInfo.Name = "signInfo";
            signInfo.Padding = new System.Windows.Forms.Padding(0, 3, 6, 0);
            signInfo.Size = new System.Drawing.Size(433, 404);
            signInfo.TabIndex = 1;
            // 
            // miniSignInfo
            // 
            miniSignInfo.Location = new System.Drawing.Point(4, 6);
            miniSignInfo.Name = "miniSignInfo";
            miniSignInfo.Size = new System.Drawing.Size(439, 32);
            miniSignInfo.TabIndex = 3;
            miniSignInfo.TabStop = false;
            // 
            // FormViewDeferredStaffJob
            // 
            AcceptButton = buttonCancel;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(447, 511);
            Controls.Add(tabControl1);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "FormViewDeferredStaffJob";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Кадрове завдання";
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPage2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox edtRole;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edtInureDate;
        private System.Windows.Forms.Label labelInureDate;
        private System.Windows.Forms.Label labelOrgDecree;
        private System.Windows.Forms.TextBox edtOrgDecree;
        private System.Windows.Forms.TextBox edtOrgUnit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelPosition;
        private System.Windows.Forms.TextBox edtOrgPosition;
        private System.Windows.Forms.TextBox edtOrganization;
        private System.Windows.Forms.Label labelOrg;
        private System.Windows.Forms.TextBox edtPhysicalPerson;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label labelPhysicalPerson;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox edtStaffActionType;
        private System.Windows.Forms.Label label3;
        private BaseLib.SignInfo.MiniSignInfo miniSignInfo;
        private System.Windows.Forms.TabPage tabPage2;
        private BaseLib.SignInfo.SignInfo signInfo;
        private System.Windows.Forms.TextBox edtCompleted;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox edtStatus;
        private System.Windows.Forms.Label label4;
    }
}
