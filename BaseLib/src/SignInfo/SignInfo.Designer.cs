using System.Windows.Forms;

namespace BaseLib.SignInfo
{
    partial class SignInfo
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.edtCertSN = new System.Windows.Forms.TextBox();
            this.labelCertSN = new System.Windows.Forms.Label();
            this.labelResult = new System.Windows.Forms.Label();
            this.edtSignTime = new System.Windows.Forms.TextBox();
            this.labelSignTime = new System.Windows.Forms.Label();
            this.edtDeleted = new System.Windows.Forms.TextBox();
            this.edtUpdated = new System.Windows.Forms.TextBox();
            this.labelTS = new System.Windows.Forms.Label();
            this.edtID = new System.Windows.Forms.TextBox();
            this.labelES = new System.Windows.Forms.Label();
            this.edtTS = new System.Windows.Forms.TextBox();
            this.labelID = new System.Windows.Forms.Label();
            this.edtES = new System.Windows.Forms.TextBox();
            this.labelDeleted = new System.Windows.Forms.Label();
            this.labelUpdated = new System.Windows.Forms.Label();
            this.labelSignerName = new System.Windows.Forms.Label();
            this.edtSignerName = new System.Windows.Forms.TextBox();
            this.edtCreated = new System.Windows.Forms.TextBox();
            this.edtResult = new System.Windows.Forms.TextBox();
            this.labelCreated = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.edtOperatorId = new System.Windows.Forms.TextBox();
            this.labelOperId = new System.Windows.Forms.Label();
            this.edtSignerAccount = new System.Windows.Forms.TextBox();
            this.labelSignerAccount = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // edtCertSN
            // 
            this.tableLayoutPanel.SetColumnSpan(this.edtCertSN, 3);
            this.edtCertSN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtCertSN.Location = new System.Drawing.Point(91, 159);
            this.edtCertSN.Margin = new System.Windows.Forms.Padding(4);
            this.edtCertSN.Name = "edtCertSN";
            this.edtCertSN.ReadOnly = true;
            this.edtCertSN.Size = new System.Drawing.Size(340, 23);
            this.edtCertSN.TabIndex = 9;
            // 
            // labelCertSN
            // 
            this.labelCertSN.AutoSize = true;
            this.labelCertSN.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelCertSN.Location = new System.Drawing.Point(4, 155);
            this.labelCertSN.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCertSN.Name = "labelCertSN";
            this.labelCertSN.Size = new System.Drawing.Size(60, 31);
            this.labelCertSN.TabIndex = 7;
            this.labelCertSN.Text = "S/N серт.:";
            this.labelCertSN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelResult
            // 
            this.labelResult.AutoSize = true;
            this.labelResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResult.Location = new System.Drawing.Point(4, 186);
            this.labelResult.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(79, 31);
            this.labelResult.TabIndex = 8;
            this.labelResult.Text = "Перевірка:";
            this.labelResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtSignTime
            // 
            this.edtSignTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtSignTime.Location = new System.Drawing.Point(91, 221);
            this.edtSignTime.Margin = new System.Windows.Forms.Padding(4);
            this.edtSignTime.Name = "edtSignTime";
            this.edtSignTime.ReadOnly = true;
            this.edtSignTime.Size = new System.Drawing.Size(194, 23);
            this.edtSignTime.TabIndex = 11;
            // 
            // labelSignTime
            // 
            this.labelSignTime.AutoSize = true;
            this.labelSignTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSignTime.Location = new System.Drawing.Point(4, 217);
            this.labelSignTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSignTime.Name = "labelSignTime";
            this.labelSignTime.Size = new System.Drawing.Size(79, 31);
            this.labelSignTime.TabIndex = 9;
            this.labelSignTime.Text = "Час підпису:";
            this.labelSignTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtDeleted
            // 
            this.edtDeleted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtDeleted.Location = new System.Drawing.Point(91, 66);
            this.edtDeleted.Margin = new System.Windows.Forms.Padding(4);
            this.edtDeleted.Name = "edtDeleted";
            this.edtDeleted.ReadOnly = true;
            this.edtDeleted.Size = new System.Drawing.Size(194, 23);
            this.edtDeleted.TabIndex = 2;
            // 
            // edtUpdated
            // 
            this.edtUpdated.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtUpdated.Location = new System.Drawing.Point(91, 35);
            this.edtUpdated.Margin = new System.Windows.Forms.Padding(4);
            this.edtUpdated.Name = "edtUpdated";
            this.edtUpdated.ReadOnly = true;
            this.edtUpdated.Size = new System.Drawing.Size(194, 23);
            this.edtUpdated.TabIndex = 1;
            // 
            // labelTS
            // 
            this.labelTS.AutoSize = true;
            this.labelTS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTS.Location = new System.Drawing.Point(293, 31);
            this.labelTS.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTS.Name = "labelTS";
            this.labelTS.Size = new System.Drawing.Size(22, 31);
            this.labelTS.TabIndex = 4;
            this.labelTS.Text = "TS:";
            this.labelTS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // edtID
            // 
            this.edtID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtID.Location = new System.Drawing.Point(323, 4);
            this.edtID.Margin = new System.Windows.Forms.Padding(4);
            this.edtID.Name = "edtID";
            this.edtID.ReadOnly = true;
            this.edtID.Size = new System.Drawing.Size(108, 23);
            this.edtID.TabIndex = 3;
            // 
            // labelES
            // 
            this.labelES.AutoSize = true;
            this.labelES.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelES.Location = new System.Drawing.Point(293, 62);
            this.labelES.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelES.Name = "labelES";
            this.labelES.Size = new System.Drawing.Size(22, 31);
            this.labelES.TabIndex = 5;
            this.labelES.Text = "ES:";
            this.labelES.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // edtTS
            // 
            this.edtTS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtTS.Location = new System.Drawing.Point(323, 35);
            this.edtTS.Margin = new System.Windows.Forms.Padding(4);
            this.edtTS.Name = "edtTS";
            this.edtTS.ReadOnly = true;
            this.edtTS.Size = new System.Drawing.Size(108, 23);
            this.edtTS.TabIndex = 4;
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelID.Location = new System.Drawing.Point(293, 0);
            this.labelID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(22, 31);
            this.labelID.TabIndex = 3;
            this.labelID.Text = "ID:";
            this.labelID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // edtES
            // 
            this.edtES.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtES.Location = new System.Drawing.Point(323, 66);
            this.edtES.Margin = new System.Windows.Forms.Padding(4);
            this.edtES.Name = "edtES";
            this.edtES.ReadOnly = true;
            this.edtES.Size = new System.Drawing.Size(108, 23);
            this.edtES.TabIndex = 5;
            // 
            // labelDeleted
            // 
            this.labelDeleted.AutoSize = true;
            this.labelDeleted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDeleted.Location = new System.Drawing.Point(4, 66);
            this.labelDeleted.Margin = new System.Windows.Forms.Padding(4);
            this.labelDeleted.Name = "labelDeleted";
            this.labelDeleted.Size = new System.Drawing.Size(79, 23);
            this.labelDeleted.TabIndex = 2;
            this.labelDeleted.Text = "Видалено:";
            this.labelDeleted.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUpdated
            // 
            this.labelUpdated.AutoSize = true;
            this.labelUpdated.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUpdated.Location = new System.Drawing.Point(4, 35);
            this.labelUpdated.Margin = new System.Windows.Forms.Padding(4);
            this.labelUpdated.Name = "labelUpdated";
            this.labelUpdated.Size = new System.Drawing.Size(79, 23);
            this.labelUpdated.TabIndex = 1;
            this.labelUpdated.Text = "Оновлено:";
            this.labelUpdated.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSignerName
            // 
            this.labelSignerName.AutoSize = true;
            this.labelSignerName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSignerName.Location = new System.Drawing.Point(4, 97);
            this.labelSignerName.Margin = new System.Windows.Forms.Padding(4);
            this.labelSignerName.Name = "labelSignerName";
            this.labelSignerName.Size = new System.Drawing.Size(79, 23);
            this.labelSignerName.TabIndex = 6;
            this.labelSignerName.Text = "Підписувач:";
            this.labelSignerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtSignerName
            // 
            this.tableLayoutPanel.SetColumnSpan(this.edtSignerName, 3);
            this.edtSignerName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtSignerName.Location = new System.Drawing.Point(91, 97);
            this.edtSignerName.Margin = new System.Windows.Forms.Padding(4);
            this.edtSignerName.Name = "edtSignerName";
            this.edtSignerName.ReadOnly = true;
            this.edtSignerName.Size = new System.Drawing.Size(340, 23);
            this.edtSignerName.TabIndex = 6;
            // 
            // edtCreated
            // 
            this.edtCreated.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtCreated.Location = new System.Drawing.Point(91, 4);
            this.edtCreated.Margin = new System.Windows.Forms.Padding(4);
            this.edtCreated.Name = "edtCreated";
            this.edtCreated.ReadOnly = true;
            this.edtCreated.Size = new System.Drawing.Size(194, 23);
            this.edtCreated.TabIndex = 0;
            // 
            // edtResult
            // 
            this.tableLayoutPanel.SetColumnSpan(this.edtResult, 3);
            this.edtResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtResult.Location = new System.Drawing.Point(91, 190);
            this.edtResult.Margin = new System.Windows.Forms.Padding(4);
            this.edtResult.Name = "edtResult";
            this.edtResult.ReadOnly = true;
            this.edtResult.Size = new System.Drawing.Size(340, 23);
            this.edtResult.TabIndex = 10;
            // 
            // labelCreated
            // 
            this.labelCreated.AutoSize = true;
            this.labelCreated.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCreated.Location = new System.Drawing.Point(4, 4);
            this.labelCreated.Margin = new System.Windows.Forms.Padding(4);
            this.labelCreated.Name = "labelCreated";
            this.labelCreated.Size = new System.Drawing.Size(79, 23);
            this.labelCreated.TabIndex = 0;
            this.labelCreated.Text = "Створено:";
            this.labelCreated.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.636364F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.363636F));
            this.tableLayoutPanel.Controls.Add(this.edtOperatorId, 3, 4);
            this.tableLayoutPanel.Controls.Add(this.labelOperId, 2, 4);
            this.tableLayoutPanel.Controls.Add(this.edtSignerAccount, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.labelSignerAccount, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.labelCreated, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.edtResult, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.edtCreated, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.edtSignerName, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.labelSignerName, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.labelUpdated, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelDeleted, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.edtES, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.labelID, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.edtTS, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.labelES, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.edtID, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.labelTS, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.edtUpdated, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.edtDeleted, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.labelSignTime, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.edtSignTime, 1, 7);
            this.tableLayoutPanel.Controls.Add(this.labelResult, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.labelCertSN, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.edtCertSN, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.label5, 0, 8);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 4);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 9;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(435, 256);
            this.tableLayoutPanel.TabIndex = 13;
            // 
            // edtOperatorId
            // 
            this.edtOperatorId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtOperatorId.Location = new System.Drawing.Point(323, 128);
            this.edtOperatorId.Margin = new System.Windows.Forms.Padding(4);
            this.edtOperatorId.Name = "edtOperatorId";
            this.edtOperatorId.ReadOnly = true;
            this.edtOperatorId.Size = new System.Drawing.Size(108, 23);
            this.edtOperatorId.TabIndex = 8;
            // 
            // labelOperId
            // 
            this.labelOperId.AutoSize = true;
            this.labelOperId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelOperId.Location = new System.Drawing.Point(293, 124);
            this.labelOperId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelOperId.Name = "labelOperId";
            this.labelOperId.Size = new System.Drawing.Size(22, 31);
            this.labelOperId.TabIndex = 12;
            this.labelOperId.Text = "#";
            this.labelOperId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // edtSignerAccount
            // 
            this.edtSignerAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtSignerAccount.Location = new System.Drawing.Point(91, 128);
            this.edtSignerAccount.Margin = new System.Windows.Forms.Padding(4);
            this.edtSignerAccount.Name = "edtSignerAccount";
            this.edtSignerAccount.ReadOnly = true;
            this.edtSignerAccount.Size = new System.Drawing.Size(194, 23);
            this.edtSignerAccount.TabIndex = 7;
            // 
            // labelSignerAccount
            // 
            this.labelSignerAccount.AutoSize = true;
            this.labelSignerAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSignerAccount.Location = new System.Drawing.Point(4, 128);
            this.labelSignerAccount.Margin = new System.Windows.Forms.Padding(4);
            this.labelSignerAccount.Name = "labelSignerAccount";
            this.labelSignerAccount.Size = new System.Drawing.Size(79, 23);
            this.labelSignerAccount.TabIndex = 11;
            this.labelSignerAccount.Text = "Облік. запис:";
            this.labelSignerAccount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(4, 248);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 8);
            this.label5.TabIndex = 10;
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SignInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SignInfo";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 7, 0);
            this.Size = new System.Drawing.Size(442, 260);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox edtCertSN;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelCreated;
        private System.Windows.Forms.TextBox edtResult;
        private System.Windows.Forms.TextBox edtCreated;
        private System.Windows.Forms.TextBox edtSignerName;
        private System.Windows.Forms.Label labelSignerName;
        private System.Windows.Forms.Label labelUpdated;
        private System.Windows.Forms.Label labelDeleted;
        private System.Windows.Forms.TextBox edtES;
        private System.Windows.Forms.Label labelID;
        private System.Windows.Forms.TextBox edtTS;
        private System.Windows.Forms.Label labelES;
        private System.Windows.Forms.TextBox edtID;
        private System.Windows.Forms.Label labelTS;
        private System.Windows.Forms.TextBox edtUpdated;
        private System.Windows.Forms.TextBox edtDeleted;
        private System.Windows.Forms.Label labelSignTime;
        private System.Windows.Forms.TextBox edtSignTime;
        private System.Windows.Forms.Label labelResult;
        private System.Windows.Forms.Label labelCertSN;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelSignerAccount;
        private System.Windows.Forms.TextBox edtSignerAccount;
        private System.Windows.Forms.TextBox edtOperatorId;
        private System.Windows.Forms.Label labelOperId;
    }
}
