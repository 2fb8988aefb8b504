namespace BaseLib.FindOrderForms
{
    partial class FindPkiEndEntity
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindPkiEndEntity));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.edtPhysicalPerson = new BaseLib.PickEntityControls.PickPhysicalPersonControl();
            this.edtVTokenOwnerUid = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edtRegNum = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edtId = new System.Windows.Forms.TextBox();
            this.labelID = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.edtState = new System.Windows.Forms.ComboBox();
            this.edtType = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ordVTokenOwnerUid = new BaseLib.SortOrderControl();
            this.ordRegNum = new BaseLib.SortOrderControl();
            this.ordRole = new BaseLib.SortOrderControl();
            this.ordPosition = new BaseLib.SortOrderControl();
            this.ordOrgUnit = new BaseLib.SortOrderControl();
            this.ordOrganizaion = new BaseLib.SortOrderControl();
            this.ordCreated = new BaseLib.SortOrderControl();
            this.ordUpdated = new BaseLib.SortOrderControl();
            this.ordID = new BaseLib.SortOrderControl();
            this.ordState = new BaseLib.SortOrderControl();
            this.ordName = new BaseLib.SortOrderControl();
            this.ordType = new BaseLib.SortOrderControl();
            this.buttonReset = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.findByOP = new BaseLib.FindOrderForms.PickOfficialPersonAttrs();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.edtPhysicalPerson);
            this.groupBox1.Controls.Add(this.edtVTokenOwnerUid);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.edtRegNum);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.edtId);
            this.groupBox1.Controls.Add(this.labelID);
            this.groupBox1.Controls.Add(this.labelName);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.edtState);
            this.groupBox1.Controls.Add(this.edtType);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // edtPhysicalPerson
            // 
            this.edtPhysicalPerson.AllowManualEdit = true;
            this.edtPhysicalPerson.DisplayText = "";
            this.edtPhysicalPerson.IsAllowClear = true;
            this.edtPhysicalPerson.IsRequired = false;
            resources.ApplyResources(this.edtPhysicalPerson, "edtPhysicalPerson");
            this.edtPhysicalPerson.Name = "edtPhysicalPerson";
            // 
            // edtVTokenOwnerUid
            // 
            resources.ApplyResources(this.edtVTokenOwnerUid, "edtVTokenOwnerUid");
            this.edtVTokenOwnerUid.Name = "edtVTokenOwnerUid";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // edtRegNum
            // 
            resources.ApplyResources(this.edtRegNum, "edtRegNum");
            this.edtRegNum.Name = "edtRegNum";
            this.edtRegNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtRegNum_KeyPress);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // edtId
            // 
            resources.ApplyResources(this.edtId, "edtId");
            this.edtId.Name = "edtId";
            // 
            // labelID
            // 
            resources.ApplyResources(this.labelID, "labelID");
            this.labelID.Name = "labelID";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // edtState
            // 
            this.edtState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.edtState, "edtState");
            this.edtState.Name = "edtState";
            this.edtState.SelectedIndexChanged += new System.EventHandler(this.combo_SelectedIndexChanged);
            // 
            // edtType
            // 
            this.edtType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.edtType, "edtType");
            this.edtType.Name = "edtType";
            this.edtType.SelectedIndexChanged += new System.EventHandler(this.combo_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ordVTokenOwnerUid);
            this.groupBox2.Controls.Add(this.ordRegNum);
            this.groupBox2.Controls.Add(this.ordRole);
            this.groupBox2.Controls.Add(this.ordPosition);
            this.groupBox2.Controls.Add(this.ordOrgUnit);
            this.groupBox2.Controls.Add(this.ordOrganizaion);
            this.groupBox2.Controls.Add(this.ordCreated);
            this.groupBox2.Controls.Add(this.ordUpdated);
            this.groupBox2.Controls.Add(this.ordID);
            this.groupBox2.Controls.Add(this.ordState);
            this.groupBox2.Controls.Add(this.ordName);
            this.groupBox2.Controls.Add(this.ordType);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ordVTokenOwnerUid
            // 
            resources.ApplyResources(this.ordVTokenOwnerUid, "ordVTokenOwnerUid");
            this.ordVTokenOwnerUid.Name = "ordVTokenOwnerUid";
            this.ordVTokenOwnerUid.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordVTokenOwnerUid.TabStop = false;
            this.ordVTokenOwnerUid.UseVisualStyleBackColor = true;
            // 
            // ordRegNum
            // 
            resources.ApplyResources(this.ordRegNum, "ordRegNum");
            this.ordRegNum.Name = "ordRegNum";
            this.ordRegNum.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordRegNum.TabStop = false;
            this.ordRegNum.UseVisualStyleBackColor = true;
            // 
            // ordRole
            // 
            resources.ApplyResources(this.ordRole, "ordRole");
            this.ordRole.Name = "ordRole";
            this.ordRole.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordRole.TabStop = false;
            this.ordRole.UseVisualStyleBackColor = true;
            // 
            // ordPosition
            // 
            resources.ApplyResources(this.ordPosition, "ordPosition");
            this.ordPosition.Name = "ordPosition";
            this.ordPosition.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordPosition.TabStop = false;
            this.ordPosition.UseVisualStyleBackColor = true;
            // 
            // ordOrgUnit
            // 
            resources.ApplyResources(this.ordOrgUnit, "ordOrgUnit");
            this.ordOrgUnit.Name = "ordOrgUnit";
            this.ordOrgUnit.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOrgUnit.TabStop = false;
            this.ordOrgUnit.UseVisualStyleBackColor = true;
            // 
            // ordOrganizaion
            // 
            resources.ApplyResources(this.ordOrganizaion, "ordOrganizaion");
            this.ordOrganizaion.Name = "ordOrganizaion";
            this.ordOrganizaion.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOrganizaion.TabStop = false;
            this.ordOrganizaion.UseVisualStyleBackColor = true;
            // 
            // ordCreated
            // 
            resources.ApplyResources(this.ordCreated, "ordCreated");
            this.ordCreated.Name = "ordCreated";
            this.ordCreated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordCreated.TabStop = false;
            this.ordCreated.UseVisualStyleBackColor = true;
            // 
            // ordUpdated
            // 
            resources.ApplyResources(this.ordUpdated, "ordUpdated");
            this.ordUpdated.Name = "ordUpdated";
            this.ordUpdated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordUpdated.TabStop = false;
            this.ordUpdated.UseVisualStyleBackColor = true;
            // 
            // ordID
            // 
            resources.ApplyResources(this.ordID, "ordID");
            this.ordID.Name = "ordID";
            this.ordID.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordID.TabStop = false;
            this.ordID.UseVisualStyleBackColor = true;
            // 
            // ordState
            // 
            resources.ApplyResources(this.ordState, "ordState");
            this.ordState.Name = "ordState";
            this.ordState.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordState.TabStop = false;
            this.ordState.UseVisualStyleBackColor = true;
            // 
            // ordName
            // 
            resources.ApplyResources(this.ordName, "ordName");
            this.ordName.Name = "ordName";
            this.ordName.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordName.TabStop = false;
            this.ordName.UseVisualStyleBackColor = true;
            // 
            // ordType
            // 
            resources.ApplyResources(this.ordType, "ordType");
            this.ordType.Name = "ordType";
            this.ordType.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordType.TabStop = false;
            this.ordType.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.findByOP);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // findByOP
            // 
            resources.ApplyResources(this.findByOP, "findByOP");
            this.findByOP.Name = "findByOP";
            // 
            // FindPkiEndEntity
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FindPkiEndEntity";
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox edtState;
        private System.Windows.Forms.ComboBox edtType;
        private System.Windows.Forms.GroupBox groupBox2;
        private SortOrderControl ordState;
        private SortOrderControl ordName;
        private SortOrderControl ordType;
        private System.Windows.Forms.Button buttonReset;
        private BaseLib.PickEntityControls.PickPhysicalPersonControl edtPhysicalPerson;
        private System.Windows.Forms.Label labelName;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordID;
        private System.Windows.Forms.TextBox edtId;
        private System.Windows.Forms.Label labelID;
        private System.Windows.Forms.GroupBox groupBox3;
        private PickOfficialPersonAttrs findByOP;
        private SortOrderControl ordCreated;
        private System.Windows.Forms.TextBox edtRegNum;
        private System.Windows.Forms.Label label2;
        private SortOrderControl ordRegNum;
        private SortOrderControl ordRole;
        private SortOrderControl ordPosition;
        private SortOrderControl ordOrgUnit;
        private SortOrderControl ordOrganizaion;
        private System.Windows.Forms.TextBox edtVTokenOwnerUid;
        private System.Windows.Forms.Label label3;
        private SortOrderControl ordVTokenOwnerUid;
    }
}
