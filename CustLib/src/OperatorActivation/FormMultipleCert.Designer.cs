namespace CustLib.OperatorActivation
{
    partial class FormMultipleCert
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            listViewCertList = new System.Windows.Forms.ListView();
            columnHeaderSerialNumber = new System.Windows.Forms.ColumnHeader();
            columnStatus = new System.Windows.Forms.ColumnHeader();
            columnValidUntil = new System.Windows.Forms.ColumnHeader();
            buttonCancel = new System.Windows.Forms.Button();
            buttonOk = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // listViewCertList
            // 
            listViewCertList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeaderSerialNumber, columnStatus, columnValidUntil });
            listViewCertList.FullRowSelect = true;
            listViewCertList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listViewCertList.HideSelection = false;
            listViewCertList.Location = new System.Drawing.Point(12, 12);
            listViewCertList.MultiSelect = false;
            listViewCertList.Name = "listViewCertList";
            listViewCertList.Size = new System.Drawing.Size(676, 267);
            listViewCertList.TabIndex = 0;
            listViewCertList.UseCompatibleStateImageBehavior = false;
            listViewCertList.View = System.Windows.Forms.View.Details;
            listViewCertList.SelectedIndexChanged += listViewCertList_SelectedIndexChanged;
            // 
            // columnHeaderSerialNumber
            // 
            columnHeaderSerialNumber.Text = "Серійний номер";
            columnHeaderSerialNumber.Width = 135;
            // 
            // columnStatus
            // 
            columnStatus.Text = "Статус";
            columnStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnStatus.Width = 133;
            // 
            // columnValidUntil
            // 
            columnValidUntil.Text = "Дійсний до";
            columnValidUntil.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            columnValidUntil.Width = 260;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            buttonCancel.Location = new System.Drawing.Point(613, 285);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 7;
            buttonCancel.Text = "Скасувати";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonOk
            // 
            buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            buttonOk.Location = new System.Drawing.Point(532, 285);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 23);
            buttonOk.TabIndex = 6;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;
            // 
            // FormMultipleCert
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(700, 320);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Controls.Add(listViewCertList);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormMultipleCert";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Вибір сертифікату";
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView listViewCertList;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ColumnHeader columnHeaderSerialNumber;
        private System.Windows.Forms.ColumnHeader columnStatus;
        private System.Windows.Forms.ColumnHeader columnValidUntil;
    }
}
