namespace BaseLib.EntityDialogs
{
    partial class EditPkiEndEntityForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPkiEndEntityForm));
            this.contextMenuRegNum = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.copyDecimal = new System.Windows.Forms.ToolStripMenuItem();
            this.copyHex = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageCloudVT = new System.Windows.Forms.TabPage();
            this.tblPanelCloudUser = new System.Windows.Forms.TableLayoutPanel();
            this.labelVTokens = new System.Windows.Forms.Label();
            this.edtCloudUserStatus = new System.Windows.Forms.TextBox();
            this.labelCloudUserStatus = new System.Windows.Forms.Label();
            this.edtVirtualTokenPuk = new System.Windows.Forms.TextBox();
            this.labelPuk = new System.Windows.Forms.Label();
            this.edtVirtualTokenPin = new System.Windows.Forms.TextBox();
            this.edtCloudUserPassword = new System.Windows.Forms.TextBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.edtCloudUser = new System.Windows.Forms.TextBox();
            this.labelPin = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.flowLayoutPanelCloudUserBtns = new System.Windows.Forms.FlowLayoutPanel();
            this.btnResetPassword = new System.Windows.Forms.Button();
            this.btnUpdateUserData = new System.Windows.Forms.Button();
            this.btnBlockCloudUser = new System.Windows.Forms.Button();
            this.btnUnblockCloudUser = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.flowLayoutPanelVTokens = new System.Windows.Forms.FlowLayoutPanel();
            this.dataGridTokens = new System.Windows.Forms.DataGridView();
            this.Title = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreatedDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusChangeDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanelVTokensBtns = new System.Windows.Forms.FlowLayoutPanel();
            this.btnResetVirToken = new System.Windows.Forms.Button();
            this.btnDeleteVirToken = new System.Windows.Forms.Button();
            this.btnCreateVirtualToken = new System.Windows.Forms.Button();
            this.tblPanelCloudNewUser = new System.Windows.Forms.TableLayoutPanel();
            this.labelNoCloudUser = new System.Windows.Forms.Label();
            this.btnCreateCloudUser = new System.Windows.Forms.Button();
            this.chkCreateVirtualToken = new System.Windows.Forms.CheckBox();
            this.tabPageCertificates = new System.Windows.Forms.TabPage();
            this.certInfoControl = new BaseLib.CertInfoControl.CertInfoControl();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.pickKeysDevice = new BaseLib.PickEntityControls.PickKeysDeviceControl();
            this.labelKeysDevice = new System.Windows.Forms.Label();
            this.buttonHistory = new System.Windows.Forms.Button();
            this.edtRegNum = new System.Windows.Forms.TextBox();
            this.edtPkiEndEntity = new System.Windows.Forms.TextBox();
            this.edtClientState = new System.Windows.Forms.TextBox();
            this.edtComment = new System.Windows.Forms.RichTextBox();
            this.labelRegNum = new System.Windows.Forms.Label();
            this.labelComment = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelPkiEndEntity = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.contextMenuRegNum.SuspendLayout();
            this.tabPageCloudVT.SuspendLayout();
            this.tblPanelCloudUser.SuspendLayout();
            this.flowLayoutPanelCloudUserBtns.SuspendLayout();
            this.flowLayoutPanelVTokens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTokens)).BeginInit();
            this.flowLayoutPanelVTokensBtns.SuspendLayout();
            this.tblPanelCloudNewUser.SuspendLayout();
            this.tabPageCertificates.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuRegNum
            // 
            resources.ApplyResources(this.contextMenuRegNum, "contextMenuRegNum");
            this.contextMenuRegNum.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuRegNum.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyNormal,
            this.copyDecimal,
            this.copyHex});
            this.contextMenuRegNum.Name = "contextMenuRegNum";
            // 
            // copyNormal
            // 
            resources.ApplyResources(this.copyNormal, "copyNormal");
            this.copyNormal.Name = "copyNormal";
            this.copyNormal.Click += new System.EventHandler(this.copyNormal_Click);
            // 
            // copyDecimal
            // 
            resources.ApplyResources(this.copyDecimal, "copyDecimal");
            this.copyDecimal.Name = "copyDecimal";
            this.copyDecimal.Click += new System.EventHandler(this.copyDecimal_Click);
            // 
            // copyHex
            // 
            resources.ApplyResources(this.copyHex, "copyHex");
            this.copyHex.Name = "copyHex";
            this.copyHex.Click += new System.EventHandler(this.copyHex_Click);
            // 
            // tabPageCloudVT
            // 
            resources.ApplyResources(this.tabPageCloudVT, "tabPageCloudVT");
            this.tabPageCloudVT.Controls.Add(this.tblPanelCloudUser);
            this.tabPageCloudVT.Controls.Add(this.tblPanelCloudNewUser);
            this.tabPageCloudVT.Name = "tabPageCloudVT";
            this.tabPageCloudVT.UseVisualStyleBackColor = true;
            // 
            // tblPanelCloudUser
            // 
            resources.ApplyResources(this.tblPanelCloudUser, "tblPanelCloudUser");
            this.tblPanelCloudUser.Controls.Add(this.labelVTokens, 0, 4);
            this.tblPanelCloudUser.Controls.Add(this.edtCloudUserStatus, 1, 1);
            this.tblPanelCloudUser.Controls.Add(this.labelCloudUserStatus, 0, 1);
            this.tblPanelCloudUser.Controls.Add(this.edtVirtualTokenPuk, 1, 6);
            this.tblPanelCloudUser.Controls.Add(this.labelPuk, 0, 6);
            this.tblPanelCloudUser.Controls.Add(this.edtVirtualTokenPin, 1, 5);
            this.tblPanelCloudUser.Controls.Add(this.edtCloudUserPassword, 1, 2);
            this.tblPanelCloudUser.Controls.Add(this.labelUserName, 0, 0);
            this.tblPanelCloudUser.Controls.Add(this.edtCloudUser, 1, 0);
            this.tblPanelCloudUser.Controls.Add(this.labelPin, 0, 5);
            this.tblPanelCloudUser.Controls.Add(this.labelPassword, 0, 2);
            this.tblPanelCloudUser.Controls.Add(this.flowLayoutPanelCloudUserBtns, 1, 3);
            this.tblPanelCloudUser.Controls.Add(this.btnPrint, 1, 7);
            this.tblPanelCloudUser.Controls.Add(this.flowLayoutPanelVTokens, 1, 4);
            this.tblPanelCloudUser.Name = "tblPanelCloudUser";
            // 
            // labelVTokens
            // 
            resources.ApplyResources(this.labelVTokens, "labelVTokens");
            this.labelVTokens.Name = "labelVTokens";
            // 
            // edtCloudUserStatus
            // 
            resources.ApplyResources(this.edtCloudUserStatus, "edtCloudUserStatus");
            this.edtCloudUserStatus.Name = "edtCloudUserStatus";
            this.edtCloudUserStatus.ReadOnly = true;
            // 
            // labelCloudUserStatus
            // 
            resources.ApplyResources(this.labelCloudUserStatus, "labelCloudUserStatus");
            this.labelCloudUserStatus.Name = "labelCloudUserStatus";
            // 
            // edtVirtualTokenPuk
            // 
            resources.ApplyResources(this.edtVirtualTokenPuk, "edtVirtualTokenPuk");
            this.edtVirtualTokenPuk.Name = "edtVirtualTokenPuk";
            this.edtVirtualTokenPuk.ReadOnly = true;
            // 
            // labelPuk
            // 
            resources.ApplyResources(this.labelPuk, "labelPuk");
            this.labelPuk.Name = "labelPuk";
            // 
            // edtVirtualTokenPin
            // 
            resources.ApplyResources(this.edtVirtualTokenPin, "edtVirtualTokenPin");
            this.edtVirtualTokenPin.Name = "edtVirtualTokenPin";
            this.edtVirtualTokenPin.ReadOnly = true;
            // 
            // edtCloudUserPassword
            // 
            resources.ApplyResources(this.edtCloudUserPassword, "edtCloudUserPassword");
            this.edtCloudUserPassword.Name = "edtCloudUserPassword";
            this.edtCloudUserPassword.ReadOnly = true;
            // 
            // labelUserName
            // 
            resources.ApplyResources(this.labelUserName, "labelUserName");
            this.labelUserName.Name = "labelUserName";
            // 
            // edtCloudUser
            // 
            resources.ApplyResources(this.edtCloudUser, "edtCloudUser");
            this.edtCloudUser.Name = "edtCloudUser";
            this.edtCloudUser.ReadOnly = true;
            // 
            // labelPin
            // 
            resources.ApplyResources(this.labelPin, "labelPin");
            this.labelPin.Name = "labelPin";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // flowLayoutPanelCloudUserBtns
            // 
            resources.ApplyResources(this.flowLayoutPanelCloudUserBtns, "flowLayoutPanelCloudUserBtns");
            this.flowLayoutPanelCloudUserBtns.Controls.Add(this.btnResetPassword);
            this.flowLayoutPanelCloudUserBtns.Controls.Add(this.btnBlockCloudUser);
            this.flowLayoutPanelCloudUserBtns.Controls.Add(this.btnUnblockCloudUser);
            this.flowLayoutPanelCloudUserBtns.Controls.Add(this.btnUpdateUserData);
            this.flowLayoutPanelCloudUserBtns.Name = "flowLayoutPanelCloudUserBtns";
            // 
            // btnResetPassword
            // 
            resources.ApplyResources(this.btnResetPassword, "btnResetPassword");
            this.btnResetPassword.Name = "btnResetPassword";
            this.btnResetPassword.UseVisualStyleBackColor = true;
            this.btnResetPassword.Click += new System.EventHandler(this.btnResetPassword_Click);
            // 
            // btnUpdateUserData
            // 
            resources.ApplyResources(this.btnUpdateUserData, "btnUpdateUserData");
            this.btnUpdateUserData.Name = "btnUpdateUserData";
            this.btnUpdateUserData.UseVisualStyleBackColor = true;
            this.btnUpdateUserData.Click += new System.EventHandler(this.btnUpdateUserData_Click);
            // 
            // btnBlockCloudUser
            // 
            resources.ApplyResources(this.btnBlockCloudUser, "btnBlockCloudUser");
            this.btnBlockCloudUser.Name = "btnBlockCloudUser";
            this.btnBlockCloudUser.UseVisualStyleBackColor = true;
            this.btnBlockCloudUser.Click += new System.EventHandler(this.btnBlockCloudUser_Click);
            // 
            // btnUnblockCloudUser
            // 
            resources.ApplyResources(this.btnUnblockCloudUser, "btnUnblockCloudUser");
            this.btnUnblockCloudUser.Name = "btnUnblockCloudUser";
            this.btnUnblockCloudUser.UseVisualStyleBackColor = true;
            this.btnUnblockCloudUser.Click += new System.EventHandler(this.btnUnblockCloudUser_Click);
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // flowLayoutPanelVTokens
            // 
            resources.ApplyResources(this.flowLayoutPanelVTokens, "flowLayoutPanelVTokens");
            this.flowLayoutPanelVTokens.Controls.Add(this.dataGridTokens);
            this.flowLayoutPanelVTokens.Controls.Add(this.flowLayoutPanelVTokensBtns);
            this.flowLayoutPanelVTokens.Name = "flowLayoutPanelVTokens";
            // 
            // dataGridTokens
            // 
            resources.ApplyResources(this.dataGridTokens, "dataGridTokens");
            this.dataGridTokens.AllowUserToAddRows = false;
            this.dataGridTokens.AllowUserToDeleteRows = false;
            this.dataGridTokens.AllowUserToResizeRows = false;
            this.dataGridTokens.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            Title,
            Status,
            CreatedDateTime,
            StatusChangeDateTime});
            this.dataGridTokens.MultiSelect = false;
            this.dataGridTokens.Name = "dataGridTokens";
            this.dataGridTokens.ReadOnly = true;
            this.dataGridTokens.RowHeadersVisible = false;
            this.dataGridTokens.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridTokens.SelectionChanged += new System.EventHandler(this.dataGridTokens_SelectionChanged);
            // 
            // Title
            // 
            this.Title.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Title.DataPropertyName = "Title";
            resources.ApplyResources(this.Title, "Title");
            this.Title.Name = "Title";
            this.Title.ReadOnly = true;
            // 
            // Status
            // 
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Status.DataPropertyName = "Status";
            resources.ApplyResources(this.Status, "Status");
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            // 
            // CreatedDateTime
            // 
            this.CreatedDateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CreatedDateTime.DataPropertyName = "CreatedDateTime";
            resources.ApplyResources(this.CreatedDateTime, "CreatedDateTime");
            this.CreatedDateTime.Name = "CreatedDateTime";
            this.CreatedDateTime.ReadOnly = true;
            // 
            // StatusChangeDateTime
            // 
            this.StatusChangeDateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.StatusChangeDateTime.DataPropertyName = "StatusChangeDateTime";
            resources.ApplyResources(this.StatusChangeDateTime, "StatusChangeDateTime");
            this.StatusChangeDateTime.Name = "StatusChangeDateTime";
            this.StatusChangeDateTime.ReadOnly = true;
            // 
            // flowLayoutPanelVTokensBtns
            // 
            resources.ApplyResources(this.flowLayoutPanelVTokensBtns, "flowLayoutPanelVTokensBtns");
            this.flowLayoutPanelVTokensBtns.Controls.Add(this.btnResetVirToken);
            this.flowLayoutPanelVTokensBtns.Controls.Add(this.btnDeleteVirToken);
            this.flowLayoutPanelVTokensBtns.Controls.Add(this.btnCreateVirtualToken);
            this.flowLayoutPanelVTokens.SetFlowBreak(this.flowLayoutPanelVTokensBtns, true);
            this.flowLayoutPanelVTokensBtns.Name = "flowLayoutPanelVTokensBtns";
            // 
            // btnResetVirToken
            // 
            resources.ApplyResources(this.btnResetVirToken, "btnResetVirToken");
            this.btnResetVirToken.Name = "btnResetVirToken";
            this.btnResetVirToken.UseVisualStyleBackColor = true;
            this.btnResetVirToken.Click += new System.EventHandler(this.btnResetVirToken_Click);
            // 
            // btnDeleteVirToken
            // 
            resources.ApplyResources(this.btnDeleteVirToken, "btnDeleteVirToken");
            this.btnDeleteVirToken.Name = "btnDeleteVirToken";
            this.btnDeleteVirToken.UseVisualStyleBackColor = true;
            this.btnDeleteVirToken.Click += new System.EventHandler(this.btnDeleteVirToken_Click);
            // 
            // btnCreateVirtualToken
            // 
            resources.ApplyResources(this.btnCreateVirtualToken, "btnCreateVirtualToken");
            this.btnCreateVirtualToken.Name = "btnCreateVirtualToken";
            this.btnCreateVirtualToken.UseVisualStyleBackColor = true;
            this.btnCreateVirtualToken.Click += new System.EventHandler(this.btnCreateVirtualToken_Click);
            // 
            // tblPanelCloudNewUser
            // 
            resources.ApplyResources(this.tblPanelCloudNewUser, "tblPanelCloudNewUser");
            this.tblPanelCloudNewUser.Controls.Add(this.labelNoCloudUser, 0, 0);
            this.tblPanelCloudNewUser.Controls.Add(this.btnCreateCloudUser, 1, 1);
            this.tblPanelCloudNewUser.Controls.Add(this.chkCreateVirtualToken, 0, 1);
            this.tblPanelCloudNewUser.Name = "tblPanelCloudNewUser";
            // 
            // labelNoCloudUser
            // 
            resources.ApplyResources(this.labelNoCloudUser, "labelNoCloudUser");
            this.tblPanelCloudNewUser.SetColumnSpan(this.labelNoCloudUser, 2);
            this.labelNoCloudUser.Name = "labelNoCloudUser";
            // 
            // btnCreateCloudUser
            // 
            resources.ApplyResources(this.btnCreateCloudUser, "btnCreateCloudUser");
            this.btnCreateCloudUser.Name = "btnCreateCloudUser";
            this.btnCreateCloudUser.UseVisualStyleBackColor = true;
            this.btnCreateCloudUser.Click += new System.EventHandler(this.btnCreateCloudUser_Click);
            // 
            // chkCreateVirtualToken
            // 
            resources.ApplyResources(this.chkCreateVirtualToken, "chkCreateVirtualToken");
            this.chkCreateVirtualToken.Checked = true;
            this.chkCreateVirtualToken.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCreateVirtualToken.Name = "chkCreateVirtualToken";
            this.chkCreateVirtualToken.UseVisualStyleBackColor = true;
            // 
            // tabPageCertificates
            // 
            resources.ApplyResources(this.tabPageCertificates, "tabPageCertificates");
            this.tabPageCertificates.Controls.Add(this.certInfoControl);
            this.tabPageCertificates.Name = "tabPageCertificates";
            this.tabPageCertificates.UseVisualStyleBackColor = true;
            // 
            // certInfoControl
            // 
            this.certInfoControl.BlockOnly = false;
            this.certInfoControl.Entity = null;
            this.certInfoControl.IsReadOnly = false;
            resources.ApplyResources(this.certInfoControl, "certInfoControl");
            this.certInfoControl.Name = "certInfoControl";
            this.certInfoControl.Operator = null;
            this.certInfoControl.PkiInterface = null;
            this.certInfoControl.ClientStateChanged += new System.EventHandler(this.certInfoControl_ClientStateChanged);
            // 
            // tabPageMain
            // 
            resources.ApplyResources(this.tabPageMain, "tabPageMain");
            this.tabPageMain.Controls.Add(this.pickKeysDevice);
            this.tabPageMain.Controls.Add(this.labelKeysDevice);
            this.tabPageMain.Controls.Add(this.buttonHistory);
            this.tabPageMain.Controls.Add(this.edtRegNum);
            this.tabPageMain.Controls.Add(this.edtPkiEndEntity);
            this.tabPageMain.Controls.Add(this.edtClientState);
            this.tabPageMain.Controls.Add(this.edtComment);
            this.tabPageMain.Controls.Add(this.labelRegNum);
            this.tabPageMain.Controls.Add(this.labelComment);
            this.tabPageMain.Controls.Add(this.label3);
            this.tabPageMain.Controls.Add(this.labelPkiEndEntity);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.UseVisualStyleBackColor = true;
            // 
            // pickKeysDevice
            // 
            resources.ApplyResources(this.pickKeysDevice, "pickKeysDevice");
            this.pickKeysDevice.DisplayText = "";
            this.pickKeysDevice.FilterPhysicalPerson = null;
            this.pickKeysDevice.IsRequired = false;
            this.pickKeysDevice.Name = "pickKeysDevice";
            this.pickKeysDevice.ItemSelectionChanged += new System.EventHandler(this.pickKeysDevice_ItemSelectionChanged);
            // 
            // labelKeysDevice
            // 
            resources.ApplyResources(this.labelKeysDevice, "labelKeysDevice");
            this.labelKeysDevice.Name = "labelKeysDevice";
            // 
            // buttonHistory
            // 
            resources.ApplyResources(this.buttonHistory, "buttonHistory");
            this.buttonHistory.Name = "buttonHistory";
            this.buttonHistory.UseVisualStyleBackColor = true;
            this.buttonHistory.Click += new System.EventHandler(this.buttonHistory_Click);
            // 
            // edtRegNum
            // 
            resources.ApplyResources(this.edtRegNum, "edtRegNum");
            this.edtRegNum.ContextMenuStrip = this.contextMenuRegNum;
            this.edtRegNum.Name = "edtRegNum";
            this.edtRegNum.ReadOnly = true;
            // 
            // edtPkiEndEntity
            // 
            resources.ApplyResources(this.edtPkiEndEntity, "edtPkiEndEntity");
            this.edtPkiEndEntity.Name = "edtPkiEndEntity";
            this.edtPkiEndEntity.ReadOnly = true;
            // 
            // edtClientState
            // 
            resources.ApplyResources(this.edtClientState, "edtClientState");
            this.edtClientState.Name = "edtClientState";
            this.edtClientState.ReadOnly = true;
            // 
            // edtComment
            // 
            resources.ApplyResources(this.edtComment, "edtComment");
            this.edtComment.Name = "edtComment";
            // 
            // labelRegNum
            // 
            resources.ApplyResources(this.labelRegNum, "labelRegNum");
            this.labelRegNum.Name = "labelRegNum";
            // 
            // labelComment
            // 
            resources.ApplyResources(this.labelComment, "labelComment");
            this.labelComment.Name = "labelComment";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // labelPkiEndEntity
            // 
            resources.ApplyResources(this.labelPkiEndEntity, "labelPkiEndEntity");
            this.labelPkiEndEntity.Name = "labelPkiEndEntity";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageMain);
            this.tabControl.Controls.Add(this.tabPageCertificates);
            this.tabControl.Controls.Add(this.tabPageCloudVT);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // EditPkiEndEntityForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditPkiEndEntityForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.contextMenuRegNum.ResumeLayout(false);
            this.tabPageCloudVT.ResumeLayout(false);
            this.tblPanelCloudUser.ResumeLayout(false);
            this.tblPanelCloudUser.PerformLayout();
            this.flowLayoutPanelCloudUserBtns.ResumeLayout(false);
            this.flowLayoutPanelVTokens.ResumeLayout(false);
            this.flowLayoutPanelVTokens.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTokens)).EndInit();
            this.flowLayoutPanelVTokensBtns.ResumeLayout(false);
            this.tblPanelCloudNewUser.ResumeLayout(false);
            this.tblPanelCloudNewUser.PerformLayout();
            this.tabPageCertificates.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuRegNum;
        private System.Windows.Forms.ToolStripMenuItem copyNormal;
        private System.Windows.Forms.ToolStripMenuItem copyDecimal;
        private System.Windows.Forms.ToolStripMenuItem copyHex;
        private System.Windows.Forms.TabPage tabPageCloudVT;
        private System.Windows.Forms.TableLayoutPanel tblPanelCloudUser;
        private System.Windows.Forms.Label labelVTokens;
        private System.Windows.Forms.TextBox edtCloudUserStatus;
        private System.Windows.Forms.Label labelCloudUserStatus;
        private System.Windows.Forms.TextBox edtVirtualTokenPuk;
        private System.Windows.Forms.Label labelPuk;
        private System.Windows.Forms.TextBox edtVirtualTokenPin;
        private System.Windows.Forms.TextBox edtCloudUserPassword;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.TextBox edtCloudUser;
        private System.Windows.Forms.Label labelPin;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelCloudUserBtns;
        private System.Windows.Forms.Button btnResetPassword;
        private System.Windows.Forms.Button btnUnblockCloudUser;
        private System.Windows.Forms.Button btnBlockCloudUser;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelVTokens;
        private System.Windows.Forms.DataGridView dataGridTokens;
        private System.Windows.Forms.DataGridViewTextBoxColumn Title;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreatedDateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn StatusChangeDateTime;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelVTokensBtns;
        private System.Windows.Forms.Button btnResetVirToken;
        private System.Windows.Forms.Button btnDeleteVirToken;
        private System.Windows.Forms.Button btnCreateVirtualToken;
        private System.Windows.Forms.TableLayoutPanel tblPanelCloudNewUser;
        private System.Windows.Forms.Label labelNoCloudUser;
        private System.Windows.Forms.Button btnCreateCloudUser;
        private System.Windows.Forms.CheckBox chkCreateVirtualToken;
        private System.Windows.Forms.TabPage tabPageCertificates;
        public CertInfoControl.CertInfoControl certInfoControl;
        private System.Windows.Forms.TabPage tabPageMain;
        private PickEntityControls.PickKeysDeviceControl pickKeysDevice;
        private System.Windows.Forms.Label labelKeysDevice;
        private System.Windows.Forms.Button buttonHistory;
        private System.Windows.Forms.TextBox edtRegNum;
        private System.Windows.Forms.TextBox edtPkiEndEntity;
        private System.Windows.Forms.TextBox edtClientState;
        private System.Windows.Forms.RichTextBox edtComment;
        private System.Windows.Forms.Label labelRegNum;
        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelPkiEndEntity;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.Button btnUpdateUserData;
    }
}
