using BaseLib.PickEntityControls;
using System;
using System.Windows.Forms;
using BaseLib.ListItems;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using ModelLayer;

namespace BaseLib.EntityDialogs
{
    partial class AppointPositionForm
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
            pickPhysicalPersonCtrl = new PickPhysicalPersonControl();
            labelPhysicalPerson = new Label();
            tabControl = new TabControl();
            tabPageMain = new TabPage();
            valOffRole = new Validator.RequireFieldValidator();
            edtRole = new ComboBox();
            labelRole = new Label();
            edtInureDate = new DateTimePicker();
            labelInureDate = new Label();
            labelOrgDecree = new Label();
            pickOrgDecreeCtrl = new PickOrgDecreeControl();
            pickOrgUnitCtrl = new PickOrgUnitControl();
            labelOrgUnit = new Label();
            labelPosition = new Label();
            pickOrgPositionCtrl = new BaseLib.PickEntityControls.PickOrgPositionControl();
            pickOrganizationCtrl = new BaseLib.PickEntityControls.PickOrganizationControl();
            labelOrg = new Label();
            panelButtons = new Panel();
            buttonOK = new Button();
            buttonCancel = new Button();
            tabControl.SuspendLayout();
            tabPageMain.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // pickPhysicalPersonCtrl
            // 
            pickPhysicalPersonCtrl.DisplayText = "";
            pickPhysicalPersonCtrl.Location = new System.Drawing.Point(10, 26);
            pickPhysicalPersonCtrl.Margin = new Padding(5);
            pickPhysicalPersonCtrl.Name = "pickPhysicalPersonCtrl";
            pickPhysicalPersonCtrl.Size = new System.Drawing.Size(469, 23);
            pickPhysicalPersonCtrl.TabIndex = 0;
            pickPhysicalPersonCtrl.ItemSelectionChanged += new System.EventHandler(pickPhysicalPersonControl1_ItemSelectionChanged);
            // 
            // labelPhysicalPerson
            // 
            labelPhysicalPerson.AutoSize = true;
            labelPhysicalPerson.Location = new System.Drawing.Point(7, 7);
            labelPhysicalPerson.Margin = new Padding(4, 0, 4, 0);
            labelPhysicalPerson.Name = "labelPhysicalPerson";
            labelPhysicalPerson.Size = new System.Drawing.Size(90, 15);
            labelPhysicalPerson.TabIndex = 1;
            labelPhysicalPerson.Text = "Фізична особа:";
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabPageMain);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(4, 4);
            tabControl.Margin = new Padding(4, 3, 4, 3);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(487, 380);
            tabControl.TabIndex = 2;
            // 
            // tabPageMain
            // 
            tabPageMain.Controls.Add(valOffRole);
            tabPageMain.Controls.Add(edtRole);
            tabPageMain.Controls.Add(labelRole);
            tabPageMain.Controls.Add(edtInureDate);
            tabPageMain.Controls.Add(labelInureDate);
            tabPageMain.Controls.Add(labelOrgDecree);
            tabPageMain.Controls.Add(pickOrgDecreeCtrl);
            tabPageMain.Controls.Add(pickOrgUnitCtrl);
            tabPageMain.Controls.Add(labelOrgUnit);
            tabPageMain.Controls.Add(labelPosition);
            tabPageMain.Controls.Add(pickOrgPositionCtrl);
            tabPageMain.Controls.Add(pickOrganizationCtrl);
            tabPageMain.Controls.Add(labelOrg);
            tabPageMain.Controls.Add(pickPhysicalPersonCtrl);
            tabPageMain.Controls.Add(labelPhysicalPerson);
            tabPageMain.Location = new System.Drawing.Point(4, 24);
            tabPageMain.Margin = new Padding(4, 3, 4, 3);
            tabPageMain.Name = "tabPageMain";
            tabPageMain.Padding = new Padding(4, 3, 4, 3);
            tabPageMain.Size = new System.Drawing.Size(479, 352);
            tabPageMain.TabIndex = 0;
            tabPageMain.Text = "Основне";
            tabPageMain.UseVisualStyleBackColor = true;
            // 
            // valOffRole
            // 
            valOffRole.ErrorMessage = null;
            valOffRole.Location = new System.Drawing.Point(455, 226);
            valOffRole.Margin = new Padding(5, 3, 5, 3);
            valOffRole.MessageContainer = null;
            valOffRole.Name = "valOffRole";
            valOffRole.Size = new System.Drawing.Size(21, 18);
            valOffRole.Style = Validator.ValidatorStyle.Border;
            valOffRole.TabIndex = 14;
            valOffRole.TabStop = false;
            valOffRole.ValidateControl = edtRole;
            // 
            // edtRole
            // 
            edtRole.DropDownStyle = ComboBoxStyle.DropDownList;
            edtRole.FormattingEnabled = true;
            edtRole.Location = new System.Drawing.Point(10, 222);
            edtRole.Margin = new Padding(4, 3, 4, 3);
            edtRole.Name = "edtRole";
            edtRole.Size = new System.Drawing.Size(411, 23);
            edtRole.TabIndex = 13;
            edtRole.SelectedIndexChanged += new System.EventHandler(edtRole_SelectedIndexChanged);
            // 
            // labelRole
            // 
            labelRole.AutoSize = true;
            labelRole.Location = new System.Drawing.Point(7, 203);
            labelRole.Margin = new Padding(4, 0, 4, 0);
            labelRole.Name = "labelRole";
            labelRole.Size = new System.Drawing.Size(37, 15);
            labelRole.TabIndex = 12;
            labelRole.Text = "Роль:";
            // 
            // edtInureDate
            // 
            edtInureDate.Location = new System.Drawing.Point(10, 320);
            edtInureDate.Margin = new Padding(4, 3, 4, 3);
            edtInureDate.Name = "edtInureDate";
            edtInureDate.Size = new System.Drawing.Size(218, 23);
            edtInureDate.TabIndex = 11;
            // 
            // labelInureDate
            // 
            labelInureDate.AutoSize = true;
            labelInureDate.Location = new System.Drawing.Point(8, 301);
            labelInureDate.Margin = new Padding(4, 0, 4, 0);
            labelInureDate.Name = "labelInureDate";
            labelInureDate.Size = new System.Drawing.Size(143, 15);
            labelInureDate.TabIndex = 10;
            labelInureDate.Text = "Дата набрання чинності:";
            // 
            // labelOrgDecree
            // 
            labelOrgDecree.AutoSize = true;
            labelOrgDecree.Location = new System.Drawing.Point(7, 252);
            labelOrgDecree.Margin = new Padding(4, 0, 4, 0);
            labelOrgDecree.Name = "labelOrgDecree";
            labelOrgDecree.Size = new System.Drawing.Size(42, 15);
            labelOrgDecree.TabIndex = 9;
            labelOrgDecree.Text = "Наказ:";
            // 
            // pickOrgDecreeCtrl
            // 
            pickOrgDecreeCtrl.DisplayText = "";
            pickOrgDecreeCtrl.Location = new System.Drawing.Point(10, 271);
            pickOrgDecreeCtrl.Margin = new Padding(5);
            pickOrgDecreeCtrl.Name = "pickOrgDecreeCtrl";
            pickOrgDecreeCtrl.Size = new System.Drawing.Size(469, 23);
            pickOrgDecreeCtrl.TabIndex = 8;
            pickOrgDecreeCtrl.ItemSelectionChanged += new System.EventHandler(pickOrgDecreeControl1_ItemSelectionChanged);
            // 
            // pickOrgUnitCtrl
            // 
            pickOrgUnitCtrl.DisplayText = "";
            pickOrgUnitCtrl.HideReorganizing = true;
            pickOrgUnitCtrl.Location = new System.Drawing.Point(10, 124);
            pickOrgUnitCtrl.Margin = new Padding(5);
            pickOrgUnitCtrl.MaxOULevel = null;
            pickOrgUnitCtrl.Name = "pickOrgUnitCtrl";
            pickOrgUnitCtrl.OrganizationFilter = null;
            pickOrgUnitCtrl.Size = new System.Drawing.Size(469, 23);
            pickOrgUnitCtrl.TabIndex = 7;
            pickOrgUnitCtrl.ItemSelectionChanged += new System.EventHandler(pickOrgUnitControl1_ItemSelectionChanged);
            // 
            // labelOrgUnit
            // 
            labelOrgUnit.AutoSize = true;
            labelOrgUnit.Location = new System.Drawing.Point(7, 105);
            labelOrgUnit.Margin = new Padding(4, 0, 4, 0);
            labelOrgUnit.Name = "labelOrgUnit";
            labelOrgUnit.Size = new System.Drawing.Size(63, 15);
            labelOrgUnit.TabIndex = 6;
            labelOrgUnit.Text = "Підрозділ:";
            // 
            // labelPosition
            // 
            labelPosition.AutoSize = true;
            labelPosition.Location = new System.Drawing.Point(7, 154);
            labelPosition.Margin = new Padding(4, 0, 4, 0);
            labelPosition.Name = "labelPosition";
            labelPosition.Size = new System.Drawing.Size(50, 15);
            labelPosition.TabIndex = 5;
            labelPosition.Text = "Посада:";
            // 
            // pickOrgPositionCtrl
            // 
            pickOrgPositionCtrl.DisplayText = "";
            pickOrgPositionCtrl.Location = new System.Drawing.Point(10, 173);
            pickOrgPositionCtrl.Margin = new Padding(5);
            pickOrgPositionCtrl.Name = "pickOrgPositionCtrl";
            pickOrgPositionCtrl.Size = new System.Drawing.Size(469, 23);
            pickOrgPositionCtrl.TabIndex = 4;
            pickOrgPositionCtrl.ItemSelectionChanged += new System.EventHandler(pickOrgPositionControl1_ItemSelectionChanged);
            // 
            // pickOrganizationCtrl
            // 
            pickOrganizationCtrl.DisplayText = "";
            pickOrganizationCtrl.FilterMinOULevel = null;
            pickOrganizationCtrl.Location = new System.Drawing.Point(10, 75);
            pickOrganizationCtrl.Margin = new Padding(5);
            pickOrganizationCtrl.Name = "pickOrganizationCtrl";
            pickOrganizationCtrl.SelectedOrganizationId = 0L;
            pickOrganizationCtrl.Size = new System.Drawing.Size(469, 23);
            pickOrganizationCtrl.TabIndex = 3;
            pickOrganizationCtrl.ItemSelectionChanged += new System.EventHandler(pickOrganizationControl1_ItemSelectionChanged);
            // 
            // labelOrg
            // 
            labelOrg.AutoSize = true;
            labelOrg.Location = new System.Drawing.Point(7, 56);
            labelOrg.Margin = new Padding(4, 0, 4, 0);
            labelOrg.Name = "labelOrg";
            labelOrg.Size = new System.Drawing.Size(74, 15);
            labelOrg.TabIndex = 2;
            labelOrg.Text = "Організація:";
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(buttonOK);
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new System.Drawing.Point(4, 384);
            panelButtons.Margin = new Padding(4, 3, 4, 3);
            panelButtons.Name = "panelButtons";
            panelButtons.Padding = new Padding(10, 8, 10, 10);
            panelButtons.Size = new System.Drawing.Size(487, 50);
            panelButtons.TabIndex = 5;
            // 
            // buttonOK
            // 
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.ImeMode = ImeMode.NoControl;
            buttonOK.Location = new System.Drawing.Point(282, 11);
            buttonOK.Margin = new Padding(20, 8, 5, 10);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(95, 28);
            buttonOK.TabIndex = 0;
            buttonOK.Text = "ОК";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.ImeMode = ImeMode.NoControl;
            buttonCancel.Location = new System.Drawing.Point(388, 11);
            buttonCancel.Margin = new Padding(5, 8, 10, 10);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(95, 28);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Скасувати";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // AppointPositionForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(495, 438);
            Controls.Add(tabControl);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Margin = new Padding(4, 3, 4, 3);
            Name = "AppointPositionForm";
            Padding = new Padding(4);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Призначення на посаду";
            tabControl.ResumeLayout(false);
            tabPageMain.ResumeLayout(false);
            tabPageMain.PerformLayout();
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
        private PickPhysicalPersonControl pickPhysicalPersonCtrl;
        private Label labelPhysicalPerson;
        private TabControl tabControl;
        private TabPage tabPageMain;
        private Label labelOrgDecree;
        private PickOrgDecreeControl pickOrgDecreeCtrl;
        private PickOrgUnitControl pickOrgUnitCtrl;
        private Label labelOrgUnit;
        private Label labelPosition;
        private PickOrgPositionControl pickOrgPositionCtrl;
        private PickOrganizationControl pickOrganizationCtrl;
        private Label labelOrg;
        private DateTimePicker edtInureDate;
        private Label labelInureDate;
        private Panel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;
        private ComboBox edtRole;
        private Label labelRole;
        private Validator.RequireFieldValidator valOffRole;
    }
}
