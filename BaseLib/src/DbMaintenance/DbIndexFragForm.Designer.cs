namespace BaseLib.DbMaintenance
{
    partial class DbIndexFragForm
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
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dgvIndexes = new System.Windows.Forms.DataGridView();
            this.NavigatorIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActualOn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DatabaseName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SchemaName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ObjectName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IndexName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ObjectType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IndexType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PartitionNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PageCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AvgFragmPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexes)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.btnClose);
            this.flowLayoutPanel2.Controls.Add(this.btnRefresh);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(6, 415);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(788, 29);
            this.flowLayoutPanel2.TabIndex = 7;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(710, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Закрити";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(629, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "Оновити";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.dgvIndexes, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 450);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // dgvIndexes
            // 
            this.dgvIndexes.AllowUserToAddRows = false;
            this.dgvIndexes.AllowUserToDeleteRows = false;
            this.dgvIndexes.AllowUserToOrderColumns = true;
            this.dgvIndexes.AllowUserToResizeRows = false;
            this.dgvIndexes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvIndexes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NavigatorIndex,
            this.ID,
            this.ActualOn,
            this.DatabaseName,
            this.SchemaName,
            this.ObjectName,
            this.IndexName,
            this.ObjectType,
            this.IndexType,
            this.PartitionNumber,
            this.PageCount,
            this.AvgFragmPercent});
            this.dgvIndexes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvIndexes.Location = new System.Drawing.Point(6, 6);
            this.dgvIndexes.Name = "dgvIndexes";
            this.dgvIndexes.ReadOnly = true;
            this.dgvIndexes.RowHeadersVisible = false;
            this.dgvIndexes.RowHeadersWidth = 51;
            this.dgvIndexes.Size = new System.Drawing.Size(788, 403);
            this.dgvIndexes.TabIndex = 8;
            // 
            // NavigatorIndex
            // 
            this.NavigatorIndex.DataPropertyName = "NavigatorIndex";
            this.NavigatorIndex.HeaderText = "№";
            this.NavigatorIndex.MinimumWidth = 6;
            this.NavigatorIndex.Name = "NavigatorIndex";
            this.NavigatorIndex.ReadOnly = true;
            this.NavigatorIndex.Width = 125;
            // 
            // ID
            // 
            this.ID.DataPropertyName = "Id";
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            // 
            // ActualOn
            // 
            this.ActualOn.DataPropertyName = "ActualOn";
            this.ActualOn.HeaderText = "Актуальність";
            this.ActualOn.Name = "ActualOn";
            this.ActualOn.ReadOnly = true;
            // 
            // DatabaseName
            // 
            this.DatabaseName.DataPropertyName = "DatabaseName";
            this.DatabaseName.HeaderText = "БД";
            this.DatabaseName.Name = "DatabaseName";
            this.DatabaseName.ReadOnly = true;
            // 
            // SchemaName
            // 
            this.SchemaName.DataPropertyName = "SchemaName";
            this.SchemaName.HeaderText = "Схема";
            this.SchemaName.Name = "SchemaName";
            this.SchemaName.ReadOnly = true;
            // 
            // ObjectName
            // 
            this.ObjectName.DataPropertyName = "ObjectName";
            this.ObjectName.HeaderText = "Об'єкт";
            this.ObjectName.Name = "ObjectName";
            this.ObjectName.ReadOnly = true;
            // 
            // IndexName
            // 
            this.IndexName.DataPropertyName = "IndexName";
            this.IndexName.HeaderText = "Індекс";
            this.IndexName.Name = "IndexName";
            this.IndexName.ReadOnly = true;
            // 
            // ObjectType
            // 
            this.ObjectType.DataPropertyName = "ObjectType";
            this.ObjectType.HeaderText = "Тип об'єкта";
            this.ObjectType.Name = "ObjectType";
            this.ObjectType.ReadOnly = true;
            // 
            // IndexType
            // 
            this.IndexType.DataPropertyName = "IndexType";
            this.IndexType.HeaderText = "Тип індексу";
            this.IndexType.Name = "IndexType";
            this.IndexType.ReadOnly = true;
            // 
            // PartitionNumber
            // 
            this.PartitionNumber.DataPropertyName = "PartitionNumber";
            this.PartitionNumber.HeaderText = "Номер розділу";
            this.PartitionNumber.Name = "PartitionNumber";
            this.PartitionNumber.ReadOnly = true;
            // 
            // PageCount
            // 
            this.PageCount.DataPropertyName = "PageCount";
            this.PageCount.HeaderText = "Кількість сторінок";
            this.PageCount.Name = "PageCount";
            this.PageCount.ReadOnly = true;
            // 
            // AvgFragmPercent
            // 
            this.AvgFragmPercent.DataPropertyName = "AvgFragmPercent";
            this.AvgFragmPercent.HeaderText = "Фрагментація";
            this.AvgFragmPercent.Name = "AvgFragmPercent";
            this.AvgFragmPercent.ReadOnly = true;
            // 
            // DbIndexFragForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DbIndexFragForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Фрагментація індексів БД ПУПК";
            this.Load += new System.EventHandler(this.DbIndexFragForm_Load);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexes)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView dgvIndexes;
        private System.Windows.Forms.DataGridViewTextBoxColumn NavigatorIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActualOn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DatabaseName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SchemaName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ObjectName;
        private System.Windows.Forms.DataGridViewTextBoxColumn IndexName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ObjectType;
        private System.Windows.Forms.DataGridViewTextBoxColumn IndexType;
        private System.Windows.Forms.DataGridViewTextBoxColumn PartitionNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn PageCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn AvgFragmPercent;
    }
}
