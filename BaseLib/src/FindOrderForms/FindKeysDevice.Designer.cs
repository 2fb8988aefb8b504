using BaseLib.DbUtils;
using BaseLib.FindFilters;
using BaseLib.EntityDialogs;
using BaseLib.ListItems;
using BaseLib.PickEntityControls;
using ProxyService.CRMWebService;

namespace BaseLib.FindOrderForms
{
    public class FindKeysDevice : BaseFindOrderForm
    {
        #region Свойства

        /// <summary>
        /// Текущий фильтр
        /// </summary>
        public FilterKeysDevice CurrentFilter { get; private set; }

        #endregion

        #region Методы

        /// <summary>
        /// Конструктор
        /// </summary>
        public FindKeysDevice(FilterKeysDevice filter)
        {
            InitializeComponent();

            CurrentFilter = filter.Clone() as FilterKeysDevice;
            
            KeysDeviceModelListItem.FillComboBox(edtModel, CachedStorage.Instance.KeysDeviceModel, null);
            edtModel.SelectedItem = null;
            edtModel.Items.Insert(0, string.Empty);

            KeysDeviceStateListItem.FillComboBox(edtState, CachedStorage.Instance.KeysDeviceState);
            edtState.Items.Insert(0, string.Empty);

            KeysDeviceTypeListItem.FillComboBox(edtType, CachedStorage.Instance.KeyDeviceType);
            edtType.Items.Insert(0, string.Empty);
            
            BindHelper.AddBinding<FilterKeysDevice>(pickPhysicalPersonControl, CurrentFilter, x => x.SearchByPhysicFullName);
            BindHelper.AddBinding<FilterKeysDevice>(edtType,                   CurrentFilter, x => x.SearchByKeysDeviceTypeName);
            BindHelper.AddBinding<FilterKeysDevice>(edtModel,                  CurrentFilter, x => x.SearchByKeysDeviceModelName);
            BindHelper.AddBinding<FilterKeysDevice>(pickConnectedDeviceControl,    CurrentFilter, x => x.SearchByProductRegNumber);
            BindHelper.AddBinding<FilterKeysDevice>(edtOwnKeyDev,              CurrentFilter, x => x.SearchByOwnKeysDeviceThreeState);
            BindHelper.AddBinding<FilterKeysDevice>(edtState,                  CurrentFilter, x => x.SearchByKeysDeviceStateName);

            BindHelper.AddBinding<FilterKeysDevice>(ordType,       CurrentFilter, x => x.OrderByKeysDeviceTypeName);
            BindHelper.AddBinding<FilterKeysDevice>(ordModel,      CurrentFilter, x => x.OrderByKeysDeviceModelName);
            BindHelper.AddBinding<FilterKeysDevice>(ordSerialNumber,   CurrentFilter, x => x.OrderByProductRegNumber);
            BindHelper.AddBinding<FilterKeysDevice>(ordOwnKeysDev, CurrentFilter, x => x.OrderByOwnKeysDevice);
            BindHelper.AddBinding<FilterKeysDevice>(ordState,      CurrentFilter, x => x.OrderByKeysDeviceStateName);
            BindHelper.AddBinding<FilterKeysDevice>(ordDate,       CurrentFilter, x => x.OrderByIssued);
            BindHelper.AddBinding<FilterKeysDevice>(ordHolderName, CurrentFilter, x => x.OrderByPhysicFullName);
            BindHelper.AddBinding<FilterKeysDevice>(ordPasport,    CurrentFilter, x => x.OrderByPassportSN);
            BindHelper.AddBinding<FilterKeysDevice>(ordRA,         CurrentFilter, x => x.OrderByRAIdNumber);
            BindHelper.AddBinding<FilterKeysDevice>(ordID,         CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding<FilterKeysDevice>(ordUpdated,    CurrentFilter, x => x.OrderByUpdated);
            BindHelper.AddBinding<FilterKeysDevice>(ordCreated,    CurrentFilter, x => x.OrderByCreated);

            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding<FilterKeysDevice>(edtId,   CurrentFilter, x => x.IdSearchString);

            CurrentFilter.DisableUnchangableControls(this);
        }

        #endregion

        #region Обработка событий

        /// <summary>
        /// Обработка нажатия кнопки "ОК"
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (CurrentFilter.SearchByProductRegNumber != null)
            {
                CurrentFilter.SearchByProductRegNumber = CurrentFilter.SearchByProductRegNumber.Replace(" ", "");
            }            
            
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Обработка нажатия кнопки "Отмена"
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }        
        
        /// <summary>
        /// Обработка нажатия кнопки "Сброс"
        /// </summary>
        private void buttonReset_Click(object sender, System.EventArgs e)
        {
            pickPhysicalPersonControl.SelectedItem = null;
            CurrentFilter.IsSearchByPhysicHolderId = false;
            FindOrderHelper.ResetControls(this);
        }        

        private void pickPhysicalPersonControl_ItemSelectionChanged(object sender, System.EventArgs e)
        {

        }

        #endregion

        private void edtModel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (edtModel.SelectedItem is KeysDeviceModelListItem)
            {
                pickConnectedDeviceControl.DeviceModel = (KeysDeviceModelIdConst)((KeysDeviceModelListItem)edtModel.SelectedItem).AssignedItem.KeysDeviceModelId;
            }            
            else
                pickConnectedDeviceControl.DeviceModel = null;

        }

        private void pickConnectedDeviceControl_SelectedItemChanged(object sender, System.EventArgs e)
        {
            foreach (Control control in groupSearch.Controls)
                control.Enabled = pickConnectedDeviceControl.SelectedItem == null;
            pickConnectedDeviceControl.Enabled = true;

            if (pickConnectedDeviceControl.SelectedItem != null)
            {
                CurrentFilter.IsSearchById = pickConnectedDeviceControl.SelectedItem.KeysDeviceId != null;
                
                if (CurrentFilter.IsSearchById)
                    CurrentFilter.SearchById = (long)pickConnectedDeviceControl.SelectedItem.KeysDeviceId;
            }
            else
                CurrentFilter.IsSearchById = false;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindKeysDevice));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupSearch = new System.Windows.Forms.GroupBox();
            this.pickConnectedDeviceControl = new BaseLib.PickEntityControls.PickConnectedDeviceControl();
            this.labelSN = new System.Windows.Forms.Label();
            this.pickPhysicalPersonControl = new BaseLib.PickEntityControls.PickPhysicalPersonControl();
            this.edtState = new System.Windows.Forms.ComboBox();
            this.edtModel = new System.Windows.Forms.ComboBox();
            this.edtType = new System.Windows.Forms.ComboBox();
            this.edtId = new System.Windows.Forms.TextBox();
            this.labelID = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.edtOwnKeyDev = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.edtName = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ordRA = new SortOrderControl();
            this.ordPasport = new SortOrderControl();
            this.ordCreated = new SortOrderControl();
            this.ordUpdated = new SortOrderControl();
            this.ordID = new SortOrderControl();
            this.ordState = new SortOrderControl();
            this.ordOwnKeysDev = new SortOrderControl();
            this.ordHolderName = new SortOrderControl();
            this.ordDate = new SortOrderControl();
            this.ordSerialNumber = new SortOrderControl();
            this.ordModel = new SortOrderControl();
            this.ordType = new SortOrderControl();
            this.buttonReset = new System.Windows.Forms.Button();
            this.groupSearch.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            // groupSearch
            // 
            this.groupSearch.Controls.Add(this.pickConnectedDeviceControl);
            this.groupSearch.Controls.Add(this.labelSN);
            this.groupSearch.Controls.Add(this.pickPhysicalPersonControl);
            this.groupSearch.Controls.Add(this.edtState);
            this.groupSearch.Controls.Add(this.edtModel);
            this.groupSearch.Controls.Add(this.edtType);
            this.groupSearch.Controls.Add(this.edtId);
            this.groupSearch.Controls.Add(this.labelID);
            this.groupSearch.Controls.Add(this.labelName);
            this.groupSearch.Controls.Add(this.label5);
            this.groupSearch.Controls.Add(this.edtOwnKeyDev);
            this.groupSearch.Controls.Add(this.label2);
            this.groupSearch.Controls.Add(this.label1);
            resources.ApplyResources(this.groupSearch, "groupSearch");
            this.groupSearch.Name = "groupSearch";
            this.groupSearch.TabStop = false;
            // 
            // pickConnectedDeviceControl
            // 
            this.pickConnectedDeviceControl.AllowManualEdit = true;
            this.pickConnectedDeviceControl.DeviceModel = null;
            this.pickConnectedDeviceControl.DisplayText = "";
            this.pickConnectedDeviceControl.IsAllowClear = true;
            this.pickConnectedDeviceControl.IsRequired = false;
            resources.ApplyResources(this.pickConnectedDeviceControl, "pickConnectedDeviceControl");
            this.pickConnectedDeviceControl.Name = "pickConnectedDeviceControl";
            // 
            // labelSN
            // 
            resources.ApplyResources(this.labelSN, "labelSN");
            this.labelSN.Name = "labelSN";
            // 
            // pickPhysicalPersonControl
            // 
            this.pickPhysicalPersonControl.AllowManualEdit = true;
            this.pickPhysicalPersonControl.DisplayText = "";
            this.pickPhysicalPersonControl.IsAllowClear = true;
            this.pickPhysicalPersonControl.IsRequired = false;
            resources.ApplyResources(this.pickPhysicalPersonControl, "pickPhysicalPersonControl");
            this.pickPhysicalPersonControl.Name = "pickPhysicalPersonControl";
            this.pickPhysicalPersonControl.ItemSelectionChanged += new System.EventHandler(this.pickPhysicalPersonControl_ItemSelectionChanged);
            // 
            // edtState
            // 
            this.edtState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.edtState.FormattingEnabled = true;
            resources.ApplyResources(this.edtState, "edtState");
            this.edtState.Name = "edtState";
            // 
            // edtModel
            // 
            this.edtModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.edtModel.FormattingEnabled = true;
            resources.ApplyResources(this.edtModel, "edtModel");
            this.edtModel.Name = "edtModel";
            this.edtModel.SelectedIndexChanged += new System.EventHandler(this.edtModel_SelectedIndexChanged);
            // 
            // edtType
            // 
            this.edtType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.edtType.FormattingEnabled = true;
            resources.ApplyResources(this.edtType, "edtType");
            this.edtType.Name = "edtType";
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
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // edtOwnKeyDev
            // 
            resources.ApplyResources(this.edtOwnKeyDev, "edtOwnKeyDev");
            this.edtOwnKeyDev.Name = "edtOwnKeyDev";
            this.edtOwnKeyDev.ThreeState = true;
            this.edtOwnKeyDev.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // edtName
            // 
            resources.ApplyResources(this.edtName, "edtName");
            this.edtName.Name = "edtName";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ordRA);
            this.groupBox2.Controls.Add(this.ordPasport);
            this.groupBox2.Controls.Add(this.ordUpdated);
            this.groupBox2.Controls.Add(this.ordID);
            this.groupBox2.Controls.Add(this.ordState);
            this.groupBox2.Controls.Add(this.ordOwnKeysDev);
            this.groupBox2.Controls.Add(this.ordHolderName);
            this.groupBox2.Controls.Add(this.ordDate);
            this.groupBox2.Controls.Add(this.ordSerialNumber);
            this.groupBox2.Controls.Add(this.ordModel);
            this.groupBox2.Controls.Add(this.ordType);
            this.groupBox2.Controls.Add(this.ordCreated);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ordRA
            // 
            resources.ApplyResources(this.ordRA, "ordRA");
            this.ordRA.Name = "ordRA";
            this.ordRA.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordRA.TabStop = false;
            this.ordRA.UseVisualStyleBackColor = true;
            // 
            // ordPasport
            // 
            resources.ApplyResources(this.ordPasport, "ordPasport");
            this.ordPasport.Name = "ordPasport";
            this.ordPasport.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordPasport.TabStop = false;
            this.ordPasport.UseVisualStyleBackColor = true;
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
            // ordOwnKeysDev
            // 
            resources.ApplyResources(this.ordOwnKeysDev, "ordOwnKeysDev");
            this.ordOwnKeysDev.Name = "ordOwnKeysDev";
            this.ordOwnKeysDev.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordOwnKeysDev.TabStop = false;
            this.ordOwnKeysDev.UseVisualStyleBackColor = true;
            // 
            // ordHolderName
            // 
            resources.ApplyResources(this.ordHolderName, "ordHolderName");
            this.ordHolderName.Name = "ordHolderName";
            this.ordHolderName.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordHolderName.TabStop = false;
            this.ordHolderName.UseVisualStyleBackColor = true;
            // 
            // ordDate
            // 
            resources.ApplyResources(this.ordDate, "ordDate");
            this.ordDate.Name = "ordDate";
            this.ordDate.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordDate.TabStop = false;
            this.ordDate.UseVisualStyleBackColor = true;
            // 
            // ordSerialNumber
            // 
            resources.ApplyResources(this.ordSerialNumber, "ordSerialNumber");
            this.ordSerialNumber.Name = "ordSerialNumber";
            this.ordSerialNumber.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordSerialNumber.TabStop = false;
            this.ordSerialNumber.UseVisualStyleBackColor = true;
            // 
            // ordModel
            // 
            resources.ApplyResources(this.ordModel, "ordModel");
            this.ordModel.Name = "ordModel";
            this.ordModel.SortingOrder = System.Windows.Forms.SortOrder.None;
            this.ordModel.TabStop = false;
            this.ordModel.UseVisualStyleBackColor = true;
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
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // FindKeysDevice
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupSearch);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.edtName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FindKeysDevice";
            this.ShowInTaskbar = false;
            this.groupSearch.ResumeLayout(false);
            this.groupSearch.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupSearch;
        private System.Windows.Forms.Label labelSN;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox edtOwnKeyDev;
        private System.Windows.Forms.GroupBox groupBox2;
        private SortOrderControl ordState;
        private SortOrderControl ordOwnKeysDev;
        private SortOrderControl ordHolderName;
        private SortOrderControl ordDate;
        private SortOrderControl ordSerialNumber;
        private SortOrderControl ordModel;
        private SortOrderControl ordType;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox edtName;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordID;
        private System.Windows.Forms.TextBox edtId;
        private System.Windows.Forms.Label labelID;
        private System.Windows.Forms.ComboBox edtState;
        private System.Windows.Forms.ComboBox edtModel;
        private System.Windows.Forms.ComboBox edtType;
        private SortOrderControl ordCreated;
        private BaseLib.PickEntityControls.PickPhysicalPersonControl pickPhysicalPersonControl;
        private BaseLib.PickEntityControls.PickConnectedDeviceControl pickConnectedDeviceControl;
        private SortOrderControl ordRA;
        private SortOrderControl ordPasport;
    }
}
