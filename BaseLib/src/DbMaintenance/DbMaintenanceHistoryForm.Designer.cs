namespace BaseLib.DbMaintenance
{
    partial class DbMaintenanceHistoryForm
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
            TreeNode treeNode1 = new TreeNode("Загальна історія операцій");
            tableLayoutPanel1 = new TableLayoutPanel();
            flowLayoutPanel2 = new FlowLayoutPanel();
            btnClose = new Button();
            btnRefresh = new Button();
            splitContainer1 = new SplitContainer();
            treeOperations = new TreeView();
            dgvJobLog = new DataGridView();
            dgvLog = new DataGridView();
            NavigatorIndex = new DataGridViewTextBoxColumn();
            EventId = new DataGridViewTextBoxColumn();
            CommandType = new DataGridViewTextBoxColumn();
            StartTime = new DataGridViewTextBoxColumn();
            EndTime = new DataGridViewTextBoxColumn();
            ErrorNumber = new DataGridViewTextBoxColumn();
            ErrorMessage = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            JobName = new DataGridViewTextBoxColumn();
            StepName = new DataGridViewTextBoxColumn();
            Severity = new DataGridViewTextBoxColumn();
            RunStatus = new DataGridViewTextBoxColumn();
            RunDateTimeString = new DataGridViewTextBoxColumn();
            RunDurationTimeSpan = new DataGridViewTextBoxColumn();
            Server = new DataGridViewTextBoxColumn();
            MessageId = new DataGridViewTextBoxColumn();
            Message = new DataGridViewTextBoxColumn();
            tableLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvJobLog).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvLog).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(flowLayoutPanel2, 0, 1);
            tableLayoutPanel1.Controls.Add(splitContainer1, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(3);
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new Size(922, 538);
            tableLayoutPanel1.TabIndex = 12;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(flowLayoutPanel2, 2);
            flowLayoutPanel2.Controls.Add(btnClose);
            flowLayoutPanel2.Controls.Add(btnRefresh);
            flowLayoutPanel2.Dock = DockStyle.Fill;
            flowLayoutPanel2.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel2.Location = new Point(6, 503);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(910, 29);
            flowLayoutPanel2.TabIndex = 7;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(832, 3);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 0;
            btnClose.Text = "Закрити";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // btnRefresh
            // 
            btnRefresh.Location = new Point(751, 3);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(75, 23);
            btnRefresh.TabIndex = 1;
            btnRefresh.Text = "Оновити";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += btnRefresh_Click;
            // 
            // splitContainer1
            // 
            tableLayoutPanel1.SetColumnSpan(splitContainer1, 2);
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(6, 6);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(treeOperations);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(dgvJobLog);
            splitContainer1.Panel2.Controls.Add(dgvLog);
            splitContainer1.Size = new Size(910, 491);
            splitContainer1.SplitterDistance = 254;
            splitContainer1.TabIndex = 9;
            // 
            // treeOperations
            // 
            treeOperations.Dock = DockStyle.Fill;
            treeOperations.HideSelection = false;
            treeOperations.Location = new Point(0, 0);
            treeOperations.Name = "treeOperations";
            treeNode1.Name = "nodeRoot";
            treeNode1.Text = "Загальна історія операцій";
            treeOperations.Nodes.AddRange(new TreeNode[] { treeNode1 });
            treeOperations.Size = new Size(254, 491);
            treeOperations.TabIndex = 9;
            treeOperations.AfterSelect += treeOperations_AfterSelect;
            // 
            // dgvJobLog
            // 
            dgvJobLog.AllowUserToAddRows = false;
            dgvJobLog.AllowUserToDeleteRows = false;
            dgvJobLog.AllowUserToOrderColumns = true;
            dgvJobLog.AllowUserToResizeRows = false;
            dgvJobLog.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvJobLog.Columns.AddRange(new DataGridViewColumn[] { dataGridViewTextBoxColumn1, dataGridViewTextBoxColumn2, JobName, StepName, Severity, RunStatus, RunDateTimeString, RunDurationTimeSpan, Server, MessageId, Message });
            dgvJobLog.Dock = DockStyle.Right;
            dgvJobLog.Location = new Point(314, 0);
            dgvJobLog.Name = "dgvJobLog";
            dgvJobLog.ReadOnly = true;
            dgvJobLog.RowHeadersVisible = false;
            dgvJobLog.Size = new Size(338, 491);
            dgvJobLog.TabIndex = 3;
            // 
            // dgvLog
            // 
            dgvLog.AllowUserToAddRows = false;
            dgvLog.AllowUserToDeleteRows = false;
            dgvLog.AllowUserToOrderColumns = true;
            dgvLog.AllowUserToResizeRows = false;
            dgvLog.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvLog.Columns.AddRange(new DataGridViewColumn[] { NavigatorIndex, EventId, CommandType, StartTime, EndTime, ErrorNumber, ErrorMessage });
            dgvLog.Dock = DockStyle.Left;
            dgvLog.Location = new Point(0, 0);
            dgvLog.Name = "dgvLog";
            dgvLog.ReadOnly = true;
            dgvLog.RowHeadersVisible = false;
            dgvLog.RowHeadersWidth = 51;
            dgvLog.Size = new Size(250, 491);
            dgvLog.TabIndex = 2;
            // 
            // NavigatorIndex
            // 
            NavigatorIndex.DataPropertyName = "NavigatorIndex";
            NavigatorIndex.HeaderText = "№";
            NavigatorIndex.MinimumWidth = 6;
            NavigatorIndex.Name = "NavigatorIndex";
            NavigatorIndex.ReadOnly = true;
            NavigatorIndex.Width = 125;
            // 
            // EventId
            // 
            EventId.DataPropertyName = "EventId";
            EventId.HeaderText = "ID події";
            EventId.Name = "EventId";
            EventId.ReadOnly = true;
            // 
            // CommandType
            // 
            CommandType.DataPropertyName = "CommandType";
            CommandType.HeaderText = "Тип команди";
            CommandType.Name = "CommandType";
            CommandType.ReadOnly = true;
            // 
            // StartTime
            // 
            StartTime.DataPropertyName = "StartTime";
            StartTime.HeaderText = "Час початку";
            StartTime.Name = "StartTime";
            StartTime.ReadOnly = true;
            // 
            // EndTime
            // 
            EndTime.DataPropertyName = "EndTime";
            EndTime.HeaderText = "Час закінчення";
            EndTime.Name = "EndTime";
            EndTime.ReadOnly = true;
            // 
            // ErrorNumber
            // 
            ErrorNumber.DataPropertyName = "ErrorNumber";
            ErrorNumber.HeaderText = "Номер помилки";
            ErrorNumber.Name = "ErrorNumber";
            ErrorNumber.ReadOnly = true;
            // 
            // ErrorMessage
            // 
            ErrorMessage.DataPropertyName = "ErrorMessage";
            ErrorMessage.HeaderText = "Повідомлення";
            ErrorMessage.Name = "ErrorMessage";
            ErrorMessage.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.DataPropertyName = "NavigatorIndex";
            dataGridViewTextBoxColumn1.HeaderText = "№";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Width = 43;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.DataPropertyName = "EventId";
            dataGridViewTextBoxColumn2.HeaderText = "ID події";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // JobName
            // 
            JobName.DataPropertyName = "JobName";
            JobName.HeaderText = "Назва завдання";
            JobName.Name = "JobName";
            JobName.ReadOnly = true;
            JobName.Visible = false;
            // 
            // StepName
            // 
            StepName.DataPropertyName = "StepName";
            StepName.HeaderText = "Назва етапу";
            StepName.Name = "StepName";
            StepName.ReadOnly = true;
            StepName.Width = 82;
            // 
            // Severity
            // 
            Severity.DataPropertyName = "Severity";
            Severity.HeaderText = "Серйозність";
            Severity.Name = "Severity";
            Severity.ReadOnly = true;
            Severity.Width = 70;
            // 
            // RunStatus
            // 
            RunStatus.DataPropertyName = "RunStatus";
            RunStatus.HeaderText = "Статус виконання";
            RunStatus.Name = "RunStatus";
            RunStatus.ReadOnly = true;
            RunStatus.Width = 82;
            // 
            // RunDateTimeString
            // 
            RunDateTimeString.DataPropertyName = "RunDateTimeString";
            RunDateTimeString.HeaderText = "Дата запуску";
            RunDateTimeString.Name = "RunDateTimeString";
            RunDateTimeString.ReadOnly = true;
            RunDateTimeString.Width = 125;
            // 
            // RunDurationTimeSpan
            // 
            RunDurationTimeSpan.DataPropertyName = "RunDurationTimeSpan";
            RunDurationTimeSpan.HeaderText = "Тривалість виконання";
            RunDurationTimeSpan.Name = "RunDurationTimeSpan";
            RunDurationTimeSpan.ReadOnly = true;
            RunDurationTimeSpan.Width = 140;
            // 
            // Server
            // 
            Server.DataPropertyName = "Server";
            Server.HeaderText = "Сервер";
            Server.Name = "Server";
            Server.ReadOnly = true;
            Server.Width = 63;
            // 
            // MessageId
            // 
            MessageId.DataPropertyName = "MessageId";
            MessageId.HeaderText = "ID повідомлення";
            MessageId.Name = "MessageId";
            MessageId.ReadOnly = true;
            MessageId.Width = 84;
            // 
            // Message
            // 
            Message.DataPropertyName = "Message";
            Message.HeaderText = "Повідомлення";
            Message.Name = "Message";
            Message.ReadOnly = true;
            Message.Width = 75;
            // 
            // DbMaintenanceHistoryForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(922, 538);
            Controls.Add(tableLayoutPanel1);
            Name = "DbMaintenanceHistoryForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Історія операцій обслуговування БД";
            Load += DbMaintenanceHistoryForm_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvJobLog).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvLog).EndInit();
            ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeOperations;
        private System.Windows.Forms.DataGridView dgvLog;
        private System.Windows.Forms.DataGridView dgvJobLog;
        private System.Windows.Forms.DataGridViewTextBoxColumn NavigatorIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn EventId;
        private System.Windows.Forms.DataGridViewTextBoxColumn CommandType;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn EndTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrorNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrorMessage;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn JobName;
        private System.Windows.Forms.DataGridViewTextBoxColumn StepName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Severity;
        private System.Windows.Forms.DataGridViewTextBoxColumn RunStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn RunDateTimeString;
        private System.Windows.Forms.DataGridViewTextBoxColumn RunDurationTimeSpan;
        private System.Windows.Forms.DataGridViewTextBoxColumn Server;
        private System.Windows.Forms.DataGridViewTextBoxColumn MessageId;
        private System.Windows.Forms.DataGridViewTextBoxColumn Message;
    }
}
