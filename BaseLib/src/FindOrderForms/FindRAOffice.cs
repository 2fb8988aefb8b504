/*
 * Provides a search-and-sort dialog for offices that edits a clone of the filter it is given, not
 * the passed object itself. The constructor binds each text box, the three-state checkbox and
 * every sort control to a property of that clone, then lets the filter disable the controls it
 * will not allow to change. Find and Cancel only set DialogResult, so the caller reads
 * CurrentFilter once the dialog closes with OK. The locality picker reads the chosen item's path
 * and fills the province and settlement fields from it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.PickRecordForms;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;

namespace BaseLib.FindOrderForms
{
    public class FindRAOffice : BaseFindOrderForm
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private CheckBox edtViewOther;
        private TextBox edtLocality;
        private Label label3;
        private TextBox edtProvince;
        private Label label2;
        private TextBox edtName;
        private Label label1;
        private GroupBox groupBox2;
        private SortOrderControl ordViewOther;
        private SortOrderControl ordLocality;
        private SortOrderControl ordProvince;
        private SortOrderControl ordName;
        private Button buttonFind;
        private Button buttonCancel;
        private Button buttonReset;
        private SortOrderControl ordUpdated;
        private SortOrderControl ordID;
        private TextBox edtId;
        private Label labelID;
        private SortOrderControl ordCreated;
        private Button btnPickLocality;

        /// <summary>
        /// Holds the edited clone; the caller should read this, not the filter it passed in.
        /// </summary>
        public FilterRAOffice CurrentFilter { get; private set; }

        public FindRAOffice(FilterRAOffice filter)
        {
            InitializeComponent();

            // The result of Clone must be a FilterRAOffice, because the as-cast yields null for
            // any other type.
            CurrentFilter = filter.Clone() as FilterRAOffice;
            
            BindHelper.AddBinding(edtName, CurrentFilter, x => x.SearchByOfficeName);
            BindHelper.AddBinding(ordName, CurrentFilter, x => x.OrderByOfficeName);
            BindHelper.AddBinding(edtProvince, CurrentFilter, x => x.SearchByProvince);
            BindHelper.AddBinding(ordProvince, CurrentFilter, x => x.OrderByProvince);
            BindHelper.AddBinding(edtLocality, CurrentFilter, x => x.SearchByLocalityName);
            BindHelper.AddBinding(ordLocality, CurrentFilter, x => x.OrderByLocalityName);
            BindHelper.AddBinding(edtViewOther, CurrentFilter, x => x.SearchByOwnClientsOnlyGUI);
            BindHelper.AddBinding(ordViewOther, CurrentFilter, x => x.OrderByOwnClientsOnly);
            BindHelper.AddBinding(ordID, CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding(ordUpdated, CurrentFilter, x => x.OrderByUpdated);
            BindHelper.AddBinding(ordCreated, CurrentFilter, x => x.OrderByCreated);

            // The ID is bound as text through IdSearchString, so input is limited to digits here,
            // and the designer caps it at 10 characters.
            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding(edtId, CurrentFilter, x => x.IdSearchString);
            FindOrderHelper.RegisterResetHandler(buttonReset);

            // Runs last, after every control exists and is bound, and receives the form so the
            // filter can reach those controls.
            CurrentFilter.DisableUnchangableControls(this);
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private async void btnPickLocality_Click(object sender, EventArgs e)
        {
            var frm = new PickLocalityCatalog();
            if (frm.ShowDialog(this) != DialogResult.OK)
                return;

            // The path lists the chosen item together with the localities that contain it.
            var all = await frm.SelectedItem.GetPath();
            var reg = all.FirstOrDefault(x => IsRegionTypeId(x.UkrLocalityTypeId));
            // If no region-type entry exists, the province becomes an empty string, which clears
            // any earlier value. The text box and the filter are set directly rather than through
            // the binding.
            edtProvince.Text = CurrentFilter.SearchByProvince = reg?.LocalityName ?? "";

            var nlVal = all.FirstOrDefault(x => IsSettlementTypeId(x.UkrLocalityTypeId));
            // The settlement uses DisplayName while the province uses LocalityName. For example,
            // picking a village inside a region fills both fields.
            edtLocality.Text = CurrentFilter.SearchByLocalityName = nlVal?.DisplayName ?? "";
        }

        /// <summary>
        /// True only for the region and republic type ids.
        /// </summary>
        internal static bool IsRegionTypeId(byte localityTypeId)
        {
            return localityTypeId == (byte)UkrLocalityTypeConst.REGION || localityTypeId == (byte)UkrLocalityTypeConst.REPUBLIC;
        }

        /// <summary>
        /// True for the seven settlement kinds listed, from city types to village.
        /// </summary>
        internal static bool IsSettlementTypeId(byte localityTypeId)
        {
            return localityTypeId == (byte)UkrLocalityTypeConst.REG_CITY || localityTypeId == (byte)UkrLocalityTypeConst.DISTRICT_CITY
                || localityTypeId == (byte)UkrLocalityTypeConst.SPEC_CITY || localityTypeId == (byte)UkrLocalityTypeConst.URBAN_VILLAGE
                || localityTypeId == (byte)UkrLocalityTypeConst.SETTLEMENT || localityTypeId == (byte)UkrLocalityTypeConst.VILLAGE
                || localityTypeId == (byte)UkrLocalityTypeConst.CITY;
        }

        /// <summary>
        /// Disposes designer-owned components only when called from Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            btnPickLocality = new Button();
            edtId = new TextBox();
            labelID = new Label();
            edtViewOther = new CheckBox();
            edtLocality = new TextBox();
            label3 = new Label();
            edtProvince = new TextBox();
            label2 = new Label();
            edtName = new TextBox();
            label1 = new Label();
            groupBox2 = new GroupBox();
            ordCreated = new SortOrderControl();
            ordUpdated = new SortOrderControl();
            ordID = new SortOrderControl();
            ordViewOther = new SortOrderControl();
            ordLocality = new SortOrderControl();
            ordProvince = new SortOrderControl();
            ordName = new SortOrderControl();
            buttonFind = new Button();
            buttonCancel = new Button();
            buttonReset = new Button();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(btnPickLocality);
            groupBox1.Controls.Add(edtId);
            groupBox1.Controls.Add(labelID);
            groupBox1.Controls.Add(edtViewOther);
            groupBox1.Controls.Add(edtLocality);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(edtProvince);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(edtName);
            groupBox1.Controls.Add(label1);
            groupBox1.Location = new Point(14, 11);
            groupBox1.Margin = new Padding(4, 3, 4, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(4, 3, 4, 3);
            groupBox1.Size = new Size(296, 270);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Пошук";
            // 
            // btnPickLocality
            // 
            btnPickLocality.Location = new Point(69, 115);
            btnPickLocality.Margin = new Padding(4, 3, 4, 3);
            btnPickLocality.Name = "btnPickLocality";
            btnPickLocality.Size = new Size(156, 27);
            btnPickLocality.TabIndex = 2;
            btnPickLocality.Text = "Вибрати локацію...";
            btnPickLocality.UseVisualStyleBackColor = true;
            btnPickLocality.Click += new EventHandler(btnPickLocality_Click);
            // 
            // edtId
            // 
            edtId.Location = new Point(13, 37);
            edtId.Margin = new Padding(4, 3, 4, 3);
            edtId.MaxLength = 10;
            edtId.Name = "edtId";
            edtId.Size = new Size(269, 23);
            edtId.TabIndex = 0;
            // 
            // labelID
            // 
            labelID.AutoSize = true;
            labelID.Location = new Point(9, 18);
            labelID.Margin = new Padding(4, 0, 4, 0);
            labelID.Name = "labelID";
            labelID.Size = new Size(21, 15);
            labelID.TabIndex = 16;
            labelID.Text = "ID:";
            // 
            // edtViewOther
            // 
            edtViewOther.AutoSize = true;
            edtViewOther.Location = new Point(13, 241);
            edtViewOther.Margin = new Padding(4, 3, 4, 3);
            edtViewOther.Name = "edtViewOther";
            edtViewOther.Size = new Size(223, 19);
            edtViewOther.TabIndex = 5;
            edtViewOther.Text = "Право бачити клієнтів інших офісів";
            edtViewOther.ThreeState = true;
            edtViewOther.UseVisualStyleBackColor = true;
            // 
            // edtLocality
            // 
            edtLocality.Location = new Point(13, 211);
            edtLocality.Margin = new Padding(4, 3, 4, 3);
            edtLocality.Name = "edtLocality";
            edtLocality.Size = new Size(269, 23);
            edtLocality.TabIndex = 4;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(9, 193);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(149, 15);
            label3.TabIndex = 4;
            label3.Text = "Назва населеного пункту:";
            // 
            // edtProvince
            // 
            edtProvince.Location = new Point(13, 166);
            edtProvince.Margin = new Padding(4, 3, 4, 3);
            edtProvince.Name = "edtProvince";
            edtProvince.Size = new Size(269, 23);
            edtProvince.TabIndex = 3;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(9, 148);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(56, 15);
            label2.TabIndex = 2;
            label2.Text = "Область:";
            // 
            // edtName
            // 
            edtName.Location = new Point(13, 82);
            edtName.Margin = new Padding(4, 3, 4, 3);
            edtName.Name = "edtName";
            edtName.Size = new Size(269, 23);
            edtName.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(9, 63);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(76, 15);
            label1.TabIndex = 0;
            label1.Text = "Назва офіса:";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(ordCreated);
            groupBox2.Controls.Add(ordUpdated);
            groupBox2.Controls.Add(ordID);
            groupBox2.Controls.Add(ordViewOther);
            groupBox2.Controls.Add(ordLocality);
            groupBox2.Controls.Add(ordProvince);
            groupBox2.Controls.Add(ordName);
            groupBox2.Location = new Point(14, 290);
            groupBox2.Margin = new Padding(4, 3, 4, 3);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new Padding(4, 3, 4, 3);
            groupBox2.Size = new Size(297, 210);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Сортування";
            // 
            // ordCreated
            // 
            ordCreated.AutoSize = true;
            ordCreated.Location = new Point(13, 180);
            ordCreated.Margin = new Padding(5, 3, 5, 3);
            ordCreated.Name = "ordCreated";
            ordCreated.Size = new Size(105, 28);
            ordCreated.SortingOrder = SortOrder.None;
            ordCreated.TabIndex = 6;
            ordCreated.TabStop = false;
            ordCreated.Text = "Створено";
            ordCreated.UseVisualStyleBackColor = true;
            // 
            // ordUpdated
            // 
            ordUpdated.AutoSize = true;
            ordUpdated.Location = new Point(13, 155);
            ordUpdated.Margin = new Padding(5, 3, 5, 3);
            ordUpdated.Name = "ordUpdated";
            ordUpdated.Size = new Size(270, 28);
            ordUpdated.SortingOrder = SortOrder.None;
            ordUpdated.TabIndex = 5;
            ordUpdated.TabStop = false;
            ordUpdated.Text = "Оновлено";
            ordUpdated.UseVisualStyleBackColor = true;
            // 
            // ordID
            // 
            ordID.AutoSize = true;
            ordID.Location = new Point(13, 128);
            ordID.Margin = new Padding(5, 3, 5, 3);
            ordID.Name = "ordID";
            ordID.Size = new Size(270, 28);
            ordID.SortingOrder = SortOrder.None;
            ordID.TabIndex = 4;
            ordID.TabStop = false;
            ordID.Text = "ID";
            ordID.UseVisualStyleBackColor = true;
            // 
            // ordViewOther
            // 
            ordViewOther.AutoSize = true;
            ordViewOther.Location = new Point(13, 102);
            ordViewOther.Margin = new Padding(5, 3, 5, 3);
            ordViewOther.Name = "ordViewOther";
            ordViewOther.Size = new Size(243, 24);
            ordViewOther.SortingOrder = SortOrder.None;
            ordViewOther.TabIndex = 3;
            ordViewOther.TabStop = false;
            ordViewOther.Text = "Право бачити клієнтів інших офісів";
            ordViewOther.UseVisualStyleBackColor = true;
            // 
            // ordLocality
            // 
            ordLocality.AutoSize = true;
            ordLocality.Location = new Point(13, 75);
            ordLocality.Margin = new Padding(5, 3, 5, 3);
            ordLocality.Name = "ordLocality";
            ordLocality.Size = new Size(224, 28);
            ordLocality.SortingOrder = SortOrder.None;
            ordLocality.TabIndex = 2;
            ordLocality.TabStop = false;
            ordLocality.Text = "Назва населеного пункту";
            ordLocality.UseVisualStyleBackColor = true;
            // 
            // ordProvince
            // 
            ordProvince.AutoSize = true;
            ordProvince.Location = new Point(13, 48);
            ordProvince.Margin = new Padding(5, 3, 5, 3);
            ordProvince.Name = "ordProvince";
            ordProvince.Size = new Size(243, 28);
            ordProvince.SortingOrder = SortOrder.None;
            ordProvince.TabIndex = 1;
            ordProvince.TabStop = false;
            ordProvince.Text = "Область";
            ordProvince.UseVisualStyleBackColor = true;
            // 
            // ordName
            // 
            ordName.AutoSize = true;
            ordName.Location = new Point(13, 22);
            ordName.Margin = new Padding(5, 3, 5, 3);
            ordName.Name = "ordName";
            ordName.Size = new Size(243, 28);
            ordName.SortingOrder = SortOrder.None;
            ordName.TabIndex = 0;
            ordName.TabStop = false;
            ordName.Text = "Назва офіса";
            ordName.UseVisualStyleBackColor = true;
            // 
            // buttonFind
            // 
            buttonFind.ImeMode = ImeMode.NoControl;
            buttonFind.Location = new Point(125, 512);
            buttonFind.Margin = new Padding(4, 3, 4, 3);
            buttonFind.Name = "buttonFind";
            buttonFind.Size = new Size(88, 28);
            buttonFind.TabIndex = 3;
            buttonFind.Text = "Знайти";
            buttonFind.UseVisualStyleBackColor = true;
            buttonFind.Click += new EventHandler(buttonFind_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.ImeMode = ImeMode.NoControl;
            buttonCancel.Location = new Point(223, 512);
            buttonCancel.Margin = new Padding(4, 3, 4, 3);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(88, 28);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Скасувати";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // buttonReset
            // 
            buttonReset.ImeMode = ImeMode.NoControl;
            buttonReset.Location = new Point(14, 512);
            buttonReset.Margin = new Padding(4, 3, 4, 3);
            buttonReset.Name = "buttonReset";
            buttonReset.Size = new Size(88, 28);
            buttonReset.TabIndex = 2;
            buttonReset.Text = "Очистити";
            buttonReset.UseVisualStyleBackColor = true;
            // 
            // FindRAOffice
            // 
            AcceptButton = buttonFind;
            AutoScaleDimensions = new SizeF(7f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(324, 552);
            Controls.Add(buttonReset);
            Controls.Add(buttonFind);
            Controls.Add(buttonCancel);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "FindRAOffice";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Пошук офіса";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
