namespace BaseLib.FindOrderForms
{
    partial class FindOrgUnit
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
            this.grboxSearch = new System.Windows.Forms.GroupBox();
            this.chkSearchReorganizing = new System.Windows.Forms.CheckBox();
            this.pickHead = new BaseLib.PickEntityControls.PickOfficialPersonControl();
            this.labelHead = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.edtEdrpou = new System.Windows.Forms.MaskedTextBox();
            this.edtParentOrgUnit = new BaseLib.PickEntityControls.PickOrgUnitControl();
            this.labelParentOrgUnit = new System.Windows.Forms.Label();
            this.edtId = new System.Windows.Forms.TextBox();
            this.labelID = new System.Windows.Forms.Label();
            this.edtZenrotraDistrict = new System.Windows.Forms.TextBox();
            this.edtZenrotraProvince = new System.Windows.Forms.TextBox();
            this.edtZenrotraOrgNum = new System.Windows.Forms.TextBox();
            this.labelZenrotraCode = new System.Windows.Forms.Label();
            this.edtOrg = new BaseLib.PickEntityControls.PickOrganizationControl();
            this.labelOrganization = new System.Windows.Forms.Label();
            this.edtShortName = new System.Windows.Forms.TextBox();
            this.edtFullName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelFullName = new System.Windows.Forms.Label();
            this.validatorEdrpou = new Validator.EdrpouValidator();
            this.grboxSort = new System.Windows.Forms.GroupBox();
            this.ordIsReorganizing = new BaseLib.SortOrderControl();
            this.ordUpdated = new BaseLib.SortOrderControl();
            this.ordCreated = new BaseLib.SortOrderControl();
            this.ordID = new BaseLib.SortOrderControl();
            this.ordOfficialPersonChildCount = new BaseLib.SortOrderControl();
            this.ordOrgUnitChildCount = new BaseLib.SortOrderControl();
            this.ordFullName = new BaseLib.SortOrderControl();
            this.ordOrgCode = new BaseLib.SortOrderControl();
            this.ordOrganization = new BaseLib.SortOrderControl();
            this.ordLevel = new BaseLib.SortOrderControl();
            this.ordEDRPOU = new BaseLib.SortOrderControl();
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.grboxSearch.SuspendLayout();
            this.grboxSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // grboxSearch
            // 
            this.grboxSearch.Controls.Add(this.chkSearchReorganizing);
            this.grboxSearch.Controls.Add(this.pickHead);
            this.grboxSearch.Controls.Add(this.labelHead);
            this.grboxSearch.Controls.Add(this.label5);
            this.grboxSearch.Controls.Add(this.edtEdrpou);
            this.grboxSearch.Controls.Add(this.edtParentOrgUnit);
            this.grboxSearch.Controls.Add(this.labelParentOrgUnit);
            this.grboxSearch.Controls.Add(this.edtId);
            this.grboxSearch.Controls.Add(this.labelID);
            this.grboxSearch.Controls.Add(this.edtZenrotraDistrict);
            this.grboxSearch.Controls.Add(this.edtZenrotraProvince);
            this.grboxSearch.Controls.Add(this.edtZenrotraOrgNum);
            this.grboxSearch.Controls.Add(this.labelZenrotraCode);
            this.grboxSearch.Controls.Add(this.edtOrg);
            this.grboxSearch.Controls.Add(this.labelOrganization);
            this.grboxSearch.Controls.Add(this.edtShortName);
            this.grboxSearch.Controls.Add(this.edtFullName);
            this.grboxSearch.Controls.Add(this.label2);
            this.grboxSearch.Controls.Add(this.labelFullName);
            this.grboxSearch.Controls.Add(this.validatorEdrpou);
            this.grboxSearch.Location = new System.Drawing.Point(14, 8);
            this.grboxSearch.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grboxSearch.Name = "grboxSearch";
            this.grboxSearch.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grboxSearch.Size = new System.Drawing.Size(307, 338);
            this.grboxSearch.TabIndex = 0;
            this.grboxSearch.TabStop = false;
            this.grboxSearch.Text = "Пошук";
            // 
            // chkSearchReorganizing
            // 
            this.chkSearchReorganizing.AutoSize = true;
            this.chkSearchReorganizing.Location = new System.Drawing.Point(10, 310);
            this.chkSearchReorganizing.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.chkSearchReorganizing.Name = "chkSearchReorganizing";
            this.chkSearchReorganizing.Size = new System.Drawing.Size(209, 19);
            this.chkSearchReorganizing.TabIndex = 9;
            this.chkSearchReorganizing.Text = "У процесі реорганізації/ліквідації";
            this.chkSearchReorganizing.ThreeState = true;
            this.chkSearchReorganizing.UseVisualStyleBackColor = true;
            // 
            // pickHead
            // 
            this.pickHead.DisplayText = "";
            this.pickHead.FilterByOrganizationId = null;
            this.pickHead.IsAllowClear = true;
            this.pickHead.IsRequired = false;
            this.pickHead.IsShowOnlyWithoutPkiEndEntity = false;
            this.pickHead.Location = new System.Drawing.Point(10, 227);
            this.pickHead.Margin = new System.Windows.Forms.Padding(5);
            this.pickHead.Name = "pickHead";
            this.pickHead.Size = new System.Drawing.Size(287, 23);
            this.pickHead.TabIndex = 4;
            // 
            // labelHead
            // 
            this.labelHead.AutoSize = true;
            this.labelHead.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHead.Location = new System.Drawing.Point(6, 208);
            this.labelHead.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHead.Name = "labelHead";
            this.labelHead.Size = new System.Drawing.Size(119, 15);
            this.labelHead.TabIndex = 181;
            this.labelHead.Text = "Керівник підрозділу:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(176, 260);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 15);
            this.label5.TabIndex = 180;
            this.label5.Text = "Код ЄДРПОУ:";
            // 
            // edtEdrpou
            // 
            this.edtEdrpou.Location = new System.Drawing.Point(178, 279);
            this.edtEdrpou.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtEdrpou.Mask = "00000000";
            this.edtEdrpou.Name = "edtEdrpou";
            this.edtEdrpou.ResetOnSpace = false;
            this.edtEdrpou.Size = new System.Drawing.Size(119, 23);
            this.edtEdrpou.TabIndex = 8;
            // 
            // edtParentOrgUnit
            // 
            this.edtParentOrgUnit.AllowManualEdit = true;
            this.edtParentOrgUnit.DisplayText = "";
            this.edtParentOrgUnit.HideReorganizing = false;
            this.edtParentOrgUnit.IsAllowClear = true;
            this.edtParentOrgUnit.IsRequired = false;
            this.edtParentOrgUnit.Location = new System.Drawing.Point(10, 180);
            this.edtParentOrgUnit.Margin = new System.Windows.Forms.Padding(5);
            this.edtParentOrgUnit.MaxOULevel = null;
            this.edtParentOrgUnit.Name = "edtParentOrgUnit";
            this.edtParentOrgUnit.OrganizationFilter = null;
            this.edtParentOrgUnit.Size = new System.Drawing.Size(287, 23);
            this.edtParentOrgUnit.TabIndex = 3;
            this.edtParentOrgUnit.UseFullName = true;
            // 
            // labelParentOrgUnit
            // 
            this.labelParentOrgUnit.AutoSize = true;
            this.labelParentOrgUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelParentOrgUnit.Location = new System.Drawing.Point(7, 161);
            this.labelParentOrgUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelParentOrgUnit.Name = "labelParentOrgUnit";
            this.labelParentOrgUnit.Size = new System.Drawing.Size(241, 15);
            this.labelParentOrgUnit.TabIndex = 178;
            this.labelParentOrgUnit.Text = "Підпорядкування (батьківський підрозділ):";
            // 
            // edtId
            // 
            this.edtId.Location = new System.Drawing.Point(10, 39);
            this.edtId.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtId.MaxLength = 19;
            this.edtId.Name = "edtId";
            this.edtId.Size = new System.Drawing.Size(287, 23);
            this.edtId.TabIndex = 0;
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new System.Drawing.Point(7, 20);
            this.labelID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(21, 15);
            this.labelID.TabIndex = 176;
            this.labelID.Text = "ID:";
            // 
            // edtZenrotraDistrict
            // 
            this.edtZenrotraDistrict.Location = new System.Drawing.Point(72, 279);
            this.edtZenrotraDistrict.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtZenrotraDistrict.MaxLength = 3;
            this.edtZenrotraDistrict.Name = "edtZenrotraDistrict";
            this.edtZenrotraDistrict.Size = new System.Drawing.Size(34, 23);
            this.edtZenrotraDistrict.TabIndex = 7;
            this.edtZenrotraDistrict.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // edtZenrotraProvince
            // 
            this.edtZenrotraProvince.Location = new System.Drawing.Point(37, 279);
            this.edtZenrotraProvince.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtZenrotraProvince.MaxLength = 2;
            this.edtZenrotraProvince.Name = "edtZenrotraProvince";
            this.edtZenrotraProvince.Size = new System.Drawing.Size(27, 23);
            this.edtZenrotraProvince.TabIndex = 6;
            this.edtZenrotraProvince.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // edtZenrotraOrgNum
            // 
            this.edtZenrotraOrgNum.Location = new System.Drawing.Point(10, 279);
            this.edtZenrotraOrgNum.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtZenrotraOrgNum.MaxLength = 1;
            this.edtZenrotraOrgNum.Name = "edtZenrotraOrgNum";
            this.edtZenrotraOrgNum.Size = new System.Drawing.Size(19, 23);
            this.edtZenrotraOrgNum.TabIndex = 5;
            this.edtZenrotraOrgNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelZenrotraCode
            // 
            this.labelZenrotraCode.AutoSize = true;
            this.labelZenrotraCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelZenrotraCode.Location = new System.Drawing.Point(6, 260);
            this.labelZenrotraCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelZenrotraCode.Name = "labelZenrotraCode";
            this.labelZenrotraCode.Size = new System.Drawing.Size(71, 15);
            this.labelZenrotraCode.TabIndex = 172;
            this.labelZenrotraCode.Text = "Код в ЄРДР:";
            // 
            // edtOrg
            // 
            this.edtOrg.AllowManualEdit = true;
            this.edtOrg.DisplayText = "";
            this.edtOrg.FilterMinOULevel = null;
            this.edtOrg.IsAllowClear = true;
            this.edtOrg.IsRequired = false;
            this.edtOrg.Location = new System.Drawing.Point(10, 133);
            this.edtOrg.Margin = new System.Windows.Forms.Padding(5);
            this.edtOrg.Name = "edtOrg";
            this.edtOrg.SelectedOrganizationId = 0L;
            this.edtOrg.Size = new System.Drawing.Size(287, 23);
            this.edtOrg.TabIndex = 2;
            // 
            // labelOrganization
            // 
            this.labelOrganization.AutoSize = true;
            this.labelOrganization.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelOrganization.Location = new System.Drawing.Point(7, 114);
            this.labelOrganization.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelOrganization.Name = "labelOrganization";
            this.labelOrganization.Size = new System.Drawing.Size(74, 15);
            this.labelOrganization.TabIndex = 8;
            this.labelOrganization.Text = "Організація:";
            // 
            // edtShortName
            // 
            this.edtShortName.Location = new System.Drawing.Point(0, 0);
            this.edtShortName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtShortName.Name = "edtShortName";
            this.edtShortName.Size = new System.Drawing.Size(0, 23);
            this.edtShortName.TabIndex = 4;
            this.edtShortName.Visible = false;
            // 
            // edtFullName
            // 
            this.edtFullName.Location = new System.Drawing.Point(10, 86);
            this.edtFullName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.edtFullName.Name = "edtFullName";
            this.edtFullName.Size = new System.Drawing.Size(287, 23);
            this.edtFullName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 0);
            this.label2.TabIndex = 1;
            this.label2.Text = "Скорочена назва:";
            this.label2.Visible = false;
            // 
            // labelFullName
            // 
            this.labelFullName.AutoSize = true;
            this.labelFullName.Location = new System.Drawing.Point(7, 67);
            this.labelFullName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFullName.Name = "labelFullName";
            this.labelFullName.Size = new System.Drawing.Size(78, 15);
            this.labelFullName.TabIndex = 0;
            this.labelFullName.Text = "Повна назва:";
            // 
            // validatorEdrpou
            // 
            this.validatorEdrpou.ErrorMessage = null;
            this.validatorEdrpou.Location = new System.Drawing.Point(265, 224);
            this.validatorEdrpou.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.validatorEdrpou.MessageContainer = null;
            this.validatorEdrpou.Name = "validatorEdrpou";
            this.validatorEdrpou.Size = new System.Drawing.Size(14, 14);
            this.validatorEdrpou.Style = Validator.ValidatorStyle.Icon;
            this.validatorEdrpou.TabIndex = 158;
            this.validatorEdrpou.TabStop = false;
            this.validatorEdrpou.ValidateControl = this.edtEdrpou;
            // 
            // grboxSort
            // 
            this.grboxSort.Controls.Add(this.ordIsReorganizing);
            this.grboxSort.Controls.Add(this.ordUpdated);
            this.grboxSort.Controls.Add(this.ordCreated);
            this.grboxSort.Controls.Add(this.ordID);
            this.grboxSort.Controls.Add(this.ordOfficialPersonChildCount);
            this.grboxSort.Controls.Add(this.ordOrgUnitChildCount);
            this.grboxSort.Controls.Add(this.ordFullName);
            this.grboxSort.Controls.Add(this.ordOrgCode);
            this.grboxSort.Controls.Add(this.ordOrganization);
            this.grboxSort.Controls.Add(this.ordLevel);
            this.grboxSort.Controls.Add(this.ordEDRPOU);
            this.grboxSort.Location = new System.Drawing.Point(14, 352);
            this.grboxSort.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grboxSort.Name = "grboxSort";
            this.grboxSort.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.grboxSort.Size = new System.Drawing.Size(307, 178);
            this.grboxSort.TabIndex = 1;
            this.grboxSort.TabStop = false;
            this.grboxSort.Text = "Сортування";
            // 
            // ordIsReorganizing
            // 
            this.ordIsReorganizing.AutoSize = true;
            this.ordIsReorganizing.Location = new System.Drawing.Point(10, 147);
            this.ordIsReorganizing.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordIsReorganizing.Name = "ordIsReorganizing";
            this.ordIsReorganizing.Size = new System.Drawing.Size(238, 24);
            this.ordIsReorganizing.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordIsReorganizing.TabIndex = 19;
            this.ordIsReorganizing.TabStop = false;
            this.ordIsReorganizing.Text = "У процесі реорганізації/ліквідації";
            this.ordIsReorganizing.UseVisualStyleBackColor = true;
            // 
            // ordUpdated
            // 
            this.ordUpdated.AutoSize = true;
            this.ordUpdated.Location = new System.Drawing.Point(178, 122);
            this.ordUpdated.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordUpdated.Name = "ordUpdated";
            this.ordUpdated.Size = new System.Drawing.Size(115, 24);
            this.ordUpdated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordUpdated.TabIndex = 7;
            this.ordUpdated.TabStop = false;
            this.ordUpdated.Text = "Оновлено";
            this.ordUpdated.UseVisualStyleBackColor = true;
            // 
            // ordCreated
            // 
            this.ordCreated.AutoSize = true;
            this.ordCreated.Location = new System.Drawing.Point(178, 97);
            this.ordCreated.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordCreated.Name = "ordCreated";
            this.ordCreated.Size = new System.Drawing.Size(115, 24);
            this.ordCreated.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordCreated.TabIndex = 14;
            this.ordCreated.TabStop = false;
            this.ordCreated.Text = "Створено";
            this.ordCreated.UseVisualStyleBackColor = true;
            // 
            // ordID
            // 
            this.ordID.AutoSize = true;
            this.ordID.Location = new System.Drawing.Point(178, 72);
            this.ordID.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordID.Name = "ordID";
            this.ordID.Size = new System.Drawing.Size(115, 24);
            this.ordID.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordID.TabIndex = 6;
            this.ordID.TabStop = false;
            this.ordID.Text = "ID";
            this.ordID.UseVisualStyleBackColor = true;
            // 
            // ordOfficialPersonChildCount
            // 
            this.ordOfficialPersonChildCount.Location = new System.Drawing.Point(10, 122);
            this.ordOfficialPersonChildCount.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOfficialPersonChildCount.Name = "ordOfficialPersonChildCount";
            this.ordOfficialPersonChildCount.Size = new System.Drawing.Size(143, 21);
            this.ordOfficialPersonChildCount.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOfficialPersonChildCount.TabIndex = 18;
            this.ordOfficialPersonChildCount.TabStop = false;
            this.ordOfficialPersonChildCount.Text = "# Співробітників";
            this.ordOfficialPersonChildCount.UseVisualStyleBackColor = true;
            // 
            // ordOrgUnitChildCount
            // 
            this.ordOrgUnitChildCount.AutoSize = true;
            this.ordOrgUnitChildCount.Location = new System.Drawing.Point(10, 97);
            this.ordOrgUnitChildCount.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOrgUnitChildCount.Name = "ordOrgUnitChildCount";
            this.ordOrgUnitChildCount.Size = new System.Drawing.Size(124, 24);
            this.ordOrgUnitChildCount.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOrgUnitChildCount.TabIndex = 17;
            this.ordOrgUnitChildCount.TabStop = false;
            this.ordOrgUnitChildCount.Text = "# Підрозділів";
            this.ordOrgUnitChildCount.UseVisualStyleBackColor = true;
            // 
            // ordFullName
            // 
            this.ordFullName.AutoSize = true;
            this.ordFullName.Location = new System.Drawing.Point(10, 72);
            this.ordFullName.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordFullName.Name = "ordFullName";
            this.ordFullName.Size = new System.Drawing.Size(126, 24);
            this.ordFullName.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordFullName.TabIndex = 0;
            this.ordFullName.TabStop = false;
            this.ordFullName.Text = "Повна назва";
            this.ordFullName.UseVisualStyleBackColor = true;
            // 
            // ordOrgCode
            // 
            this.ordOrgCode.AutoSize = true;
            this.ordOrgCode.Location = new System.Drawing.Point(10, 47);
            this.ordOrgCode.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOrgCode.Name = "ordOrgCode";
            this.ordOrgCode.Size = new System.Drawing.Size(141, 24);
            this.ordOrgCode.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOrgCode.TabIndex = 2;
            this.ordOrgCode.TabStop = false;
            this.ordOrgCode.Text = "Код підрозділу";
            this.ordOrgCode.UseVisualStyleBackColor = true;
            // 
            // ordOrganization
            // 
            this.ordOrganization.AutoSize = true;
            this.ordOrganization.Location = new System.Drawing.Point(178, 22);
            this.ordOrganization.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordOrganization.Name = "ordOrganization";
            this.ordOrganization.Size = new System.Drawing.Size(115, 24);
            this.ordOrganization.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOrganization.TabIndex = 16;
            this.ordOrganization.TabStop = false;
            this.ordOrganization.Text = "Организація";
            this.ordOrganization.UseVisualStyleBackColor = true;
            // 
            // ordLevel
            // 
            this.ordLevel.AutoSize = true;
            this.ordLevel.Location = new System.Drawing.Point(10, 22);
            this.ordLevel.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordLevel.Name = "ordLevel";
            this.ordLevel.Size = new System.Drawing.Size(126, 24);
            this.ordLevel.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordLevel.TabIndex = 15;
            this.ordLevel.TabStop = false;
            this.ordLevel.Text = "Рівень";
            this.ordLevel.UseVisualStyleBackColor = true;
            // 
            // ordEDRPOU
            // 
            this.ordEDRPOU.AutoSize = true;
            this.ordEDRPOU.Location = new System.Drawing.Point(178, 47);
            this.ordEDRPOU.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ordEDRPOU.Name = "ordEDRPOU";
            this.ordEDRPOU.Size = new System.Drawing.Size(120, 24);
            this.ordEDRPOU.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordEDRPOU.TabIndex = 20;
            this.ordEDRPOU.TabStop = false;
            this.ordEDRPOU.Text = "Код ЄДРПОУ";
            this.ordEDRPOU.UseVisualStyleBackColor = true;
            // 
            // buttonFind
            // 
            this.buttonFind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonFind.Location = new System.Drawing.Point(130, 539);
            this.buttonFind.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(90, 28);
            this.buttonFind.TabIndex = 2;
            this.buttonFind.Text = "Знайти";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(231, 539);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 28);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Скасувати";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonReset.Location = new System.Drawing.Point(14, 539);
            this.buttonReset.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(90, 28);
            this.buttonReset.TabIndex = 1;
            this.buttonReset.Text = "Очистити";
            this.buttonReset.UseVisualStyleBackColor = true;
            // 
            // FindOrgUnit
            // 
            this.AcceptButton = this.buttonFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(334, 579);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.grboxSort);
            this.Controls.Add(this.grboxSearch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FindOrgUnit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Пошук підрозділу";
            this.Load += new System.EventHandler(this.FindOrgUnit_Load);
            this.grboxSearch.ResumeLayout(false);
            this.grboxSearch.PerformLayout();
            this.grboxSort.ResumeLayout(false);
            this.grboxSort.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grboxSearch;
        private System.Windows.Forms.TextBox edtShortName;
        private System.Windows.Forms.TextBox edtFullName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelFullName;
        private System.Windows.Forms.GroupBox grboxSort;
        private BaseLib.SortOrderControl ordOrgCode;
        private BaseLib.SortOrderControl ordFullName;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonReset;
        private BaseLib.SortOrderControl ordUpdated;
        private BaseLib.SortOrderControl ordID;
        private BaseLib.PickEntityControls.PickOrganizationControl edtOrg;
        private System.Windows.Forms.Label labelOrganization;
        private System.Windows.Forms.TextBox edtZenrotraDistrict;
        private System.Windows.Forms.TextBox edtZenrotraProvince;
        private System.Windows.Forms.TextBox edtZenrotraOrgNum;
        private System.Windows.Forms.Label labelZenrotraCode;
        private System.Windows.Forms.TextBox edtId;
        private System.Windows.Forms.Label labelID;
        private BaseLib.SortOrderControl ordCreated;
        private BaseLib.SortOrderControl ordLevel;
        private BaseLib.PickEntityControls.PickOrgUnitControl edtParentOrgUnit;
        private System.Windows.Forms.Label labelParentOrgUnit;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox edtEdrpou;
        private Validator.EdrpouValidator validatorEdrpou;
        private BaseLib.SortOrderControl ordOfficialPersonChildCount;
        private BaseLib.SortOrderControl ordOrgUnitChildCount;
        private BaseLib.SortOrderControl ordOrganization;
        private BaseLib.PickEntityControls.PickOfficialPersonControl pickHead;
        private System.Windows.Forms.Label labelHead;
        private BaseLib.SortOrderControl ordIsReorganizing;
        private System.Windows.Forms.CheckBox chkSearchReorganizing;
        private BaseLib.SortOrderControl ordEDRPOU;
    }
}
