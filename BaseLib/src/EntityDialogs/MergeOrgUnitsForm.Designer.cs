using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BaseLib.EntityDialogs;
using BaseLib.PickEntityControls;
using ErrorLib;

namespace BaseLib.EntityDialogs
{
    public partial class MergeOrgUnitsForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private PickOrgUnitControl pickOrgUnitSource;
        private PickOrgUnitControl pickOrgUnitDestination;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.Label labelDestination;
        private Label labelOrganization;
        private PickOrganizationControl pickOrganization;
        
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
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pickOrgUnitSource = new BaseLib.PickEntityControls.PickOrgUnitControl();
            this.pickOrgUnitDestination = new BaseLib.PickEntityControls.PickOrgUnitControl();
            this.labelSource = new System.Windows.Forms.Label();
            this.labelDestination = new System.Windows.Forms.Label();
            this.labelOrganization = new System.Windows.Forms.Label();
            this.pickOrganization = new BaseLib.PickEntityControls.PickOrganizationControl();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOK.Location = new System.Drawing.Point(359, 154);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(88, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Виконати";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(456, 154);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Закрити";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pickOrgUnitSource
            // 
            this.pickOrgUnitSource.DisplayText = "";
            this.pickOrgUnitSource.Location = new System.Drawing.Point(18, 74);
            this.pickOrgUnitSource.Margin = new System.Windows.Forms.Padding(5);
            this.pickOrgUnitSource.MaxOULevel = null;
            this.pickOrgUnitSource.Name = "pickOrgUnitSource";
            this.pickOrgUnitSource.OrganizationFilter = null;
            this.pickOrgUnitSource.Size = new System.Drawing.Size(536, 23);
            this.pickOrgUnitSource.TabIndex = 4;
            this.pickOrgUnitSource.ItemSelectionChanged += new System.EventHandler(this.pickOrgUnitSource_ItemSelectionChanged);
            // 
            // pickOrgUnitDestination
            // 
            this.pickOrgUnitDestination.DisplayText = "";
            this.pickOrgUnitDestination.Location = new System.Drawing.Point(18, 119);
            this.pickOrgUnitDestination.Margin = new System.Windows.Forms.Padding(5);
            this.pickOrgUnitDestination.MaxOULevel = null;
            this.pickOrgUnitDestination.Name = "pickOrgUnitDestination";
            this.pickOrgUnitDestination.OrganizationFilter = null;
            this.pickOrgUnitDestination.Size = new System.Drawing.Size(536, 23);
            this.pickOrgUnitDestination.TabIndex = 5;
            this.pickOrgUnitDestination.ItemSelectionChanged += new System.EventHandler(this.pickOrgUnitDestination_ItemSelectionChanged);
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(14, 55);
            this.labelSource.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(194, 15);
            this.labelSource.TabIndex = 6;
            this.labelSource.Text = "Підрозділ який розформовується:";
            // 
            // labelDestination
            // 
            this.labelDestination.AutoSize = true;
            this.labelDestination.Location = new System.Drawing.Point(14, 100);
            this.labelDestination.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new System.Drawing.Size(259, 15);
            this.labelDestination.TabIndex = 7;
            this.labelDestination.Text = "Підрозділ в який переводяться співробітники:";
            // 
            // labelOrganization
            // 
            this.labelOrganization.AutoSize = true;
            this.labelOrganization.Location = new System.Drawing.Point(14, 10);
            this.labelOrganization.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelOrganization.Name = "labelOrganization";
            this.labelOrganization.Size = new System.Drawing.Size(74, 15);
            this.labelOrganization.TabIndex = 8;
            this.labelOrganization.Text = "Організація:";
            // 
            // pickOrganization
            // 
            this.pickOrganization.DisplayText = "";
            this.pickOrganization.FilterMinOULevel = null;
            this.pickOrganization.Location = new System.Drawing.Point(18, 29);
            this.pickOrganization.Margin = new System.Windows.Forms.Padding(5);
            this.pickOrganization.Name = "pickOrganization";
            this.pickOrganization.SelectedOrganizationId = ((long)(0));
            this.pickOrganization.Size = new System.Drawing.Size(536, 23);
            this.pickOrganization.TabIndex = 9;
            this.pickOrganization.ItemSelectionChanged += new System.EventHandler(this.pickOrganization_ItemSelectionChanged);
            // 
            // MergeOrgUnitsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(559, 193);
            this.Controls.Add(this.pickOrganization);
            this.Controls.Add(this.labelOrganization);
            this.Controls.Add(this.labelDestination);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.pickOrgUnitDestination);
            this.Controls.Add(this.pickOrgUnitSource);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "MergeOrgUnitsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Об'єднання підрозділів";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
