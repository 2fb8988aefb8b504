/*
 * Shows a record-list view control inside a dialog so the user can pick a record. The constructor
 * creates the view of the generic type, docks it, hides its add, delete, edit and print buttons
 * and passes the optional filter to its navigator. Selecting an item can end the dialog with OK,
 * after which SelectedItem asks the navigator for the chosen model. If the view reports that no
 * records were found before the form loads, the form closes itself on Load. The Allow properties
 * let a caller show the hidden buttons again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ModelLayer;
using BaseLib.FindFilters;

namespace BaseLib.Navigate
{
    /// <summary>
    /// Form that show up a ViewNavTable. It is used to pick up record for doing some operation form the ViewNavTable.
    /// </summary>
    public class PickRecordForm<ViewNavTableType, EntityType> : System.Windows.Forms.Form 
        where EntityType : Model 
        where ViewNavTableType : ViewNavTable
    {
        #region Class Construction & Destruction
        private ViewNavTable _viewControl;

        protected ViewNavTableType ViewControl
        {
            get
            {
                return _viewControl as ViewNavTableType;
            }
        }

        private bool _isNoData = false;

        private System.ComponentModel.IContainer components = null;

        public PickRecordForm(string windowTitle) : this(windowTitle, true, null)
        {
        }

        public PickRecordForm(string windowTitle, FilterBase filter): this(windowTitle, true, filter)
        {
        }


        public PickRecordForm(string windowTitle, bool enablePickAndClose, FilterBase filter)
        {
            InitializeComponent();
            Text = windowTitle;

            // Needs ViewNavTableType to have a public parameterless constructor; Activator throws
            // otherwise.
            _viewControl = (ViewNavTable)Activator.CreateInstance(typeof(ViewNavTableType));
            _viewControl.Parent = this;
            _viewControl.Dock = DockStyle.Fill;
            // When false, selecting an item does not close the dialog, so the form only browses.
            if(enablePickAndClose)
                _viewControl.OnItemSelected += new ViewNavTable.ViewActionDelegate(_viewControl_OnItemSelected);

            _viewControl.ButtonAddItem.Visible = false;
            _viewControl.ButtonDeleteItem.Visible = false;
            _viewControl.ButtonEditItem.Visible = false;
            _viewControl.ButtonPrintReport.Visible = false;
            _viewControl.OnNoRecordFound += new EventHandler(_viewControl_OnNoRecordFound);
            // A null filter is passed through as is.
            _viewControl.Navigator.BaseFilter = filter;
            

            // KeyPreview lets the form see key presses before the focused child control, so hot
            // keys reach the view wherever focus is.
            KeyPreview = true;
            KeyDown += new System.Windows.Forms.KeyEventHandler(PickRecordForm_KeyDown);
            Load += new EventHandler(PickRecordForm_Load);
        }

        private void PickRecordForm_Load(object sender, EventArgs e)
        {
            // The no-record flag can only take effect here if the view raised its event before
            // Load.
            if(_isNoData)
            {
                Close();
            }
        }

        private void _viewControl_OnNoRecordFound(object sender, EventArgs e)
        {
            _isNoData = true;
        }
        private void PickRecordForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            _viewControl.ProcessHotKey(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Setting DialogResult on a modal form closes it with that result, and IsHandled tells the
        /// view the selection was consumed.
        /// </summary>
        private void _viewControl_OnItemSelected(ref bool IsHandled)
        {
            IsHandled = true;
            DialogResult = DialogResult.OK;
        }

        #region Properties
        /// <summary>
        /// Null when nothing is selected as an EntityType, because the as cast yields null for any
        /// other type.
        /// </summary>
        public EntityType SelectedItem => _viewControl.Navigator.QuerySelectedEntityModel() as EntityType;

        public bool AllowAdd
        {
            get
            {
                return _viewControl.ButtonAddItem.Visible;
            }
            set
            {
                _viewControl.ButtonAddItem.Visible = value;
            }
        }

        public bool AllowDelete
        {
            get
            {
                return _viewControl.ButtonDeleteItem.Visible;
            }
            set
            {
                _viewControl.ButtonDeleteItem.Visible = value;
            }
        }

        public bool AllowEdit
        {
            get
            {
                return _viewControl.ButtonEditItem.Visible;
            }
            set
            {
                _viewControl.ButtonEditItem.Visible = value;
            }
        }

        public bool AllowPrintReport
        {
            get
            {
                return _viewControl.ButtonPrintReport.Visible;
            }
            set
            {
                _viewControl.ButtonPrintReport.Visible = value;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 443);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "PickRecordForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PickRecordForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
