/*
 * Shows a paged table of records with a toolbar and forwards each user action to an INavigator
 * that InitializeNavigator returns for this control; the navigator reports back through the
 * INavigatorExView members (SetViewRecords, page number, total pages, notices). The constructor
 * builds the grid, applies operator rights, audit mode and saved column layout. Toolbar clicks,
 * hotkeys and grid clicks run navigator calls through WrapOperation, which sends any exception to
 * ProcessNavigatorException to show a message or start a relogin. Column sort state lives in the
 * navigator's filter register: header clicks cycle it and each data binding redraws the sort
 * glyphs from it.
 */
using BaseLib.AppCredentials;
using BaseLib.FindFilters;
using ErrorLib;
using ModelLayer;
using ProxyService;
using ReportGenerator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using BaseLib.ViewControls;
using BaseLib.ReloginInitiator;
using BaseLib.ListItems;
using Grpc.Core;

namespace BaseLib.Navigate
{
    public partial class ViewNavTable : UserControl, INavigatorExView
    {
        /// <summary>
        /// Handlers set IsHandled to true to claim the action; the shared variable is passed by
        /// reference through every subscriber in turn.
        /// </summary>
        public delegate void ViewActionDelegate(ref bool IsHandled);

        /// <summary>
        /// Raised on a double-click over a bound row; if any subscriber leaves IsHandled true, the
        /// navigator's ViewRecord is not called.
        /// </summary>
        public event ViewActionDelegate OnItemSelected;

        /// <summary>
        /// Raised by NotifyNoData whether or not a filter is active.
        /// </summary>
        public event EventHandler OnNoRecordFound;
        /// <summary>
        /// Raised when the server reports a lost session, before the relogin starts, so listeners
        /// can react first.
        /// </summary>
        public event EventHandler OnSessionExpire;

		[Browsable(false)]
		public INavigator Navigator
		{
			get {
				return this._navigator;
			}
		}

        private int _recordPerPage;
        private INavigator _navigator;

        /// <summary>
        /// Captured visibility of the add, delete and edit buttons, restored when audit mode is
        /// left; they are assigned only outside design mode and stay false otherwise.
        /// </summary>
        readonly bool addButtonVisible;
        readonly bool deleteButtonVisible;
        readonly bool editButtonVisible;

        private System.ComponentModel.IContainer components;
        private ToolStrip toolStripMain;
        private ToolStripButton buttonFirstPage;
        private ToolStripButton buttonPrevPage;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripTextBox currPage;
        private ToolStripLabel totalPage;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripButton buttonNextPage;
        private ToolStripButton buttonLastPage;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripButton buttonAddItem;
        private ToolStripButton buttonEditItem;
        private ToolStripButton buttonDeleteItem;
        private ToolStripButton buttonPrintReport;
        private ToolStripButton buttonSearch;
        private ToolStripButton buttonColumns;
        private DataGridView gridView;
        private ToolStripButton buttonRefresh;
        private ToolStripSeparator toolStripSeparator1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelNotify;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripLabel labelAdded;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem autoSizeToolStripMenuItem;

        /// <summary>
        /// Hook for derived grids to add their columns; it runs inside the base constructor, after
        /// the № and ID columns exist and before saved column settings are applied, and so before
        /// the derived constructor's body.
        /// </summary>
        public virtual void InitializeGrid(DataGridView GridView)
        {
        }

        /// <summary>
        /// Builds the grid and, outside the designer, creates the navigator, applies rights and
        /// audit mode, registers hotkeys and restores the saved column layout. The № and ID columns
        /// are then forced back to the front whatever the saved layout says.
        /// </summary>
        public ViewNavTable(bool isDeletionSupported = true)
        {
            InitializeComponent();

            gridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridView.AutoGenerateColumns = false;

            EnableEditToolBar(false);

            this.labelAdded.Visible = false;
            // Mono gives the page box's text box a width of one pixel, which shows no page number.
            this.currPage.TextBox.MinimumSize = new Size(40, 0);
           
            this._recordPerPage = 1;

            // Row-number column bound to NavigatorIndex; it is never sortable, so header clicks on
            // it do not change the order.
            var columnIndex = this.gridView.Columns.Add(new DataGridViewTextBoxColumn
            {
                SortMode = DataGridViewColumnSortMode.NotSortable,
                HeaderText = "№",
                DataPropertyName = nameof(ModelView<int>.NavigatorIndex)
            });

            // ID column; CreateBindedColumn names it after the member, "Id", and that name is what
            // saved settings and sort fields match against.
            int columnId = this.gridView.Columns.Add(CreateBindedColumn<ModelView<int>, int>(x => x.Id, "ID"));

            InitializeGrid(gridView);

            gridView.DefaultCellStyle.SelectionBackColor = Color.FromArgb(51, 153, 255);          
            gridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // In the designer no navigator is created, so _navigator stays null and no rights,
            // hotkeys or settings are applied.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                this._navigator = InitializeNavigator(this);

                // Only supervisors get the deleted-date column and follow audit mode; for other
                // operators the three captured visibility flags are left false and
                // OnAuditModeChanged is never called from here.
                if (VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor)
                {
                    // When deletion is not supported columnDeleted is null and OnAuditModeChanged
                    // only toggles the buttons.
                    var columnDeleted = isDeletionSupported ? CreateBindedColumn<ModelViewBase, DateTime?>(
                        x => x.Deleted, ViewRes.ColumnDeleted) : null;

                    // The toolbar visibility is captured here, before the first audit mode call
                    // hides the buttons; the rights checks below clear it where rights are
                    // missing, so leaving audit mode restores only what the rights allow.
                    this.addButtonVisible = this.ButtonAddItem.Available;
                    this.deleteButtonVisible = this.ButtonDeleteItem.Available;
                    this.editButtonVisible = this.ButtonEditItem.Available;

                    // Applies the audit mode already in effect, so the control starts in the right
                    // state before any change event arrives.
                    OnAuditModeChanged(VolatileStorage.Instance.IsAuditMode, columnDeleted);

                    // Kept as a local function so that the same delegate instance can be added
                    // here and removed later.
                    void handler(bool isAuditMode) => this.OnAuditModeChanged(isAuditMode, columnDeleted);

                    VolatileStorage.Instance.AuditModeChanged += handler;

                    // Detaches from the shared instance's event once the handle is gone, so later
                    // mode changes no longer call into this control.
                    this.HandleDestroyed += (c, __) =>
                        VolatileStorage.Instance.AuditModeChanged -= handler;
                }

                InitHotkey();
                this.gridView.SelectionChanged += new System.EventHandler(this.gridView_SelectionChanged);
                gridView.CellContentClick += gridView_CellContentClick;

                // Rights come from the operator's role together with the supervisor flag.
                AppCredentials.AppCredentials CurrentCredential = AppCredentialsMapping.GetRolesCredential(VolatileStorage.Instance.LoginContext.CurrentOperatorRole,
                    VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);
                // Without write rights both add and delete are hidden, and their captured flags
                // are cleared so audit mode cannot bring them back.
                if (!_navigator.IsAllowToWrite(CurrentCredential))
                {
                    this.buttonAddItem.Visible = false;
                    this.buttonDeleteItem.Visible = false;
                    this.addButtonVisible = false;
                    this.deleteButtonVisible = false;
                }
                // Without edit rights only the edit button is hidden, by the same rule.
                if (!_navigator.IsAllowToEdit(CurrentCredential))
                {
                    this.buttonEditItem.Visible = false;
                    this.editButtonVisible = false;
                }

                // Saved layouts are keyed by the concrete type's full name, so each derived grid
                // keeps its own entry; only the first matching entry is used.
                var colSettings = VolatileStorage.Instance.ColSettings.ColSettings;
                if (colSettings != null)
                {
                    foreach (var colSetting in colSettings)
                    {
                        if (colSetting.GridName == GetType().FullName)
                        {
                            // Visibility is applied to all columns first, so the second pass knows
                            // which columns are visible before it places them.
                            foreach (var colEntry in colSetting.Columns)
                            {
                                if (gridView.Columns.Contains(colEntry.ColumnName))
                                {
                                    gridView.Columns[colEntry.ColumnName].Visible = colEntry.Visible;
                                }
                            }

                            // Widths are applied to every listed column, display positions only to
                            // visible ones. A stored position past the end is clamped: with 5
                            // columns a saved DisplayIndex of 7 becomes 4.
                            foreach (var colEntry in colSetting.Columns)
                            {
                                if (gridView.Columns.Contains(colEntry.ColumnName))
                                {
                                    gridView.Columns[colEntry.ColumnName].Width = colEntry.Width;
                                    if (gridView.Columns[colEntry.ColumnName].Visible)
                                    {
                                        gridView.Columns[colEntry.ColumnName].DisplayIndex =
                                            colEntry.DisplayIndex < gridView.Columns.Count ? colEntry.DisplayIndex : gridView.Columns.Count - 1;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
                // Whatever was saved, № and ID stay visible, first and second, and frozen so they
                // remain on screen during horizontal scrolling.
                gridView.Columns[columnIndex].Visible = true;
                gridView.Columns[columnId].Visible = true;

                gridView.Columns[columnIndex].DisplayIndex = 0;
                gridView.Columns[columnId].DisplayIndex = 1;

                gridView.Columns[columnIndex].Frozen = true;
                gridView.Columns[columnId].Frozen = true;

                gridView.Columns[columnIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                gridView.Columns[columnId].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

                gridView.Columns[columnIndex].DefaultCellStyle.BackColor = Color.LightGray;

                gridView.Columns[columnId].DividerWidth = gridView.Columns[columnId].DividerWidth + 1;
            }
        }

        /// <summary>
        /// Adds the deleted-date column in audit mode and removes it otherwise; the Contains checks
        /// make repeated calls with the same mode harmless. In audit mode the add, delete and edit
        /// buttons are hidden and the method returns before the custom-button hook runs. Outside it
        /// the captured visibility is restored and derived grids get a chance to update their own
        /// buttons.
        /// </summary>
        protected virtual void OnAuditModeChanged(bool isAuditMode, DataGridViewColumn columnDeleted)
        {
            if (columnDeleted is not null)
            {
                if (isAuditMode)
                {
                    if (!gridView.Columns.Contains(columnDeleted))
                    {
                        gridView.Columns.Add(columnDeleted);
                    }
                }
                else
                {
                    if (gridView.Columns.Contains(columnDeleted))
                    {
                        gridView.Columns.Remove(columnDeleted);
                    }
                }
            }

            if (isAuditMode)
            {
                ButtonAddItem.Visible = false;
                ButtonDeleteItem.Visible = false;
                ButtonEditItem.Visible = false;
                return;
            }
            else
            {
                ButtonAddItem.Visible = addButtonVisible;
                ButtonDeleteItem.Visible = deleteButtonVisible;
                ButtonEditItem.Visible = editButtonVisible;
            }

            ProcessCustomButtonOnSelectChange();
        }

        /// <summary>
        /// Passes content clicks on action columns to the column's assigned action with the clicked
        /// cell; the row range check drops clicks with a row index outside the grid, such as -1 for
        /// the header.
        /// </summary>
        void gridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (gridView.Columns[e.ColumnIndex] is IActionColumn)
            {
                IActionColumn col = gridView.Columns[e.ColumnIndex] as IActionColumn;
                if ((e.RowIndex >= 0) && (e.RowIndex < this.gridView.Rows.Count))
                {
                    col.DoAssignedColumnAction(this.gridView.Rows[e.RowIndex].Cells[e.ColumnIndex]);
                }
            }
        }

		/// <summary>
		/// The four toolbar buttons are exposed so derived grids and hosts can change them; the
		/// constructor reads their Available state through these properties.
		/// </summary>
		[Browsable(false)]
		public ToolStripButton ButtonAddItem
		{
			get
			{
				return this.buttonAddItem;
			}
		}

		[Browsable(false)]
		public ToolStripButton ButtonEditItem
		{
			get
			{
				return this.buttonEditItem;
			}
		}

		[Browsable(false)]
		public ToolStripButton ButtonDeleteItem
		{
			get
			{
				return this.buttonDeleteItem;
			}
		}

		[Browsable(false)]
		public ToolStripButton ButtonPrintReport
		{
			get
			{
				return this.buttonPrintReport;
			}
		}

		#region Selected item
		/// <summary>
		/// True only when a row is selected and bound to an item; MultiSelect is off, so at most
		/// one row counts.
		/// </summary>
		private bool IsItemSelected
        {
            get
            {
                return (this.gridView.SelectedRows.Count > 0 && this.gridView.SelectedRows[0].DataBoundItem != null);
            }
        }

        /// <summary>
        /// Changes only Enabled; visibility is governed separately by rights and audit mode, so a
        /// hidden button stays hidden here.
        /// </summary>
        private void EnableEditToolBar(bool isEnabled)
        {
            buttonEditItem.Enabled = isEnabled;
            buttonDeleteItem.Enabled = isEnabled;
        }

        /// <summary>
        /// Called on each selection change and when audit mode is left, so derived grids can enable
        /// their own buttons to match the selection.
        /// </summary>
        protected virtual void ProcessCustomButtonOnSelectChange()
        {
        }

        /// <summary>
        /// Keeps edit and delete usable only while a bound row is selected.
        /// </summary>
        private void gridView_SelectionChanged(object sender, EventArgs e)
        {
            EnableEditToolBar(IsItemSelected);
            ProcessCustomButtonOnSelectChange();
        }
        #endregion // Selected item

        /// <summary>
        /// Chooses the reaction by exception type: application exceptions are shown as they are,
        /// socket errors and web errors other than timeouts start a relogin for a connection error,
        /// and web timeouts show a timeout message. gRPC errors are split by status first, then by
        /// the application code decoded from the error. The errorCode argument is used only for
        /// exception types not named here.
        /// </summary>
        public void ProcessNavigatorException(Exception exc, FlexiCRMErrorCode errorCode)
        {
            if (exc is FlexiCRMException)
            {
                ErrorMsg.ExceptionForm.Show(exc as FlexiCRMException);
            }
            else if (exc is SocketException)
            {
                ReloginInitiator.ReloginInitiator.InitiateRelogin(ReloginReason.ConnectionError);
            }
            else if (exc is WebException)
            {
                if (((WebException)exc).Status == WebExceptionStatus.Timeout)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, 
                        this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.TimeoutError);
                }
                else
                {
                    ReloginInitiator.ReloginInitiator.InitiateRelogin(ReloginReason.ConnectionError);
                }
            }
            else if (exc is RpcException)
            {
                var re = (RpcException)exc;
                // ResourceExhausted and Unavailable are decided from the gRPC status alone; every
                // other status falls through to the decoded application code.
                switch (re.StatusCode)
                {
                    case StatusCode.ResourceExhausted:
                        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                            this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.ResourceExhaustedError, exc);
                        break;
                    case StatusCode.Unavailable:
                        ReloginInitiator.ReloginInitiator.InitiateRelogin(ReloginReason.ConnectionError);
                        break;
                    default:
                        // Each known server code maps to its own message; most are shown as
                        // errors, the dependency and unknown-user cases as warnings.
                        switch (WSErrorDecoder.ExtractCode(re))
                        {
                            case WSErrorCode.SessionNotFound:
                            {
                                // The event is raised before the relogin starts, so listeners see
                                // it first.
                                OnSessionExpire?.Invoke(this, EventArgs.Empty);
                                ReloginInitiator.ReloginInitiator.InitiateRelogin(ReloginReason.SessionExpire);
                                break;
                            }
                            case WSErrorCode.UserNotFound:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warn,
                                     default(FlexiCRMFacilityCode), FlexiCRMErrorCode.LoginError);
                                break;
                            case WSErrorCode.CustomerLastNameCyrillicConstraint:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                      this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.LastNameCymrillicConstraint);
                                break;
                            case WSErrorCode.CustomerFirstNameCyrillicConstraint:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                   this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.FirstNameCymrillicConstraint);
                                break;
                            case WSErrorCode.CustomerLastNameLatinConstraint:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                    this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.LastNameLatinConstraint);
                                break;
                            case WSErrorCode.CustomerFirstNameLatinConstraint:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                     this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.FirstNameLatinConstraint);
                                break;
                            case WSErrorCode.GroupContainsUsers:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                   this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.GroupContainsUsers);
                                break;
                            case WSErrorCode.CustomerHasDependencies:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warn,
                                   this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.CustomerHasDependencies);
                                // Only this case reloads the list after the warning, so the view
                                // shows the current records again.
                                this._navigator.Refresh();
                                break;
                            case WSErrorCode.UserHasDependencies:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warn,
                                   this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.UserHasDependencies);
                                break;
                            case WSErrorCode.CustomerGroupSumMoreThanHundred:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                    this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.CustomerGroupSumMoreThanHundred);
                                break;
                            case WSErrorCode.DomainFormatNotCorrect:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                    this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.ViolatesDomainNameFormat);
                                break;
                            case WSErrorCode.CreationDateConstraint:
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                    this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.DateConstraintViolated);
                                break;
                            case WSErrorCode.DuplicateEntry:
                                // The server's own message text is passed on so the message names
                                // what was duplicated.
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                    this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.DuplicateEntry, WSErrorDecoder.ExtractErrorMessage(re));
                                break;
                            default:
                                // Unknown server codes are shown as a generic server error with
                                // the exception attached.
                                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                    this._navigator.NavigatorFacilityCode, FlexiCRMErrorCode.ServerError, exc);
                                break;
                        }
                        break;
                    }
            }
            else
            {
                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                    this._navigator.NavigatorFacilityCode, errorCode, exc);
            }
        }

        /// <summary>
        /// Runs a navigator call and returns true if it finished, or false after
        /// ProcessNavigatorException has reported the error; callers use the result to decide
        /// whether to refresh.
        /// </summary>
        delegate void NavOperation();
        private bool WrapOperation(NavOperation operation, FlexiCRMErrorCode errorCode)
        {
            try
            {
                operation();
                return true;
            }
            catch (Exception exc)
            {
                this.ProcessNavigatorException(exc, errorCode);
                return false;
            }
        }

        /// <summary>
        /// Navigator method groups that return ValueTask bind to this overload, void ones to the
        /// one above.
        /// </summary>
        delegate ValueTask NavAsyncOperation();

        /// <summary>
        /// Waits for the ValueTask on the calling thread through GetResultSync, so an exception
        /// raised by the operation reaches the same catch and reporting path as the synchronous
        /// form.
        /// </summary>
        private bool WrapOperation(NavAsyncOperation operation, FlexiCRMErrorCode errorCode)
        {
            try
            {
                ValueTaskUtil.GetResultSync(operation());
                return true;
            }
            catch (Exception exc)
            {
                this.ProcessNavigatorException(exc, errorCode);
                return false;
            }
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            this.WrapOperation(this._navigator.Refresh, FlexiCRMErrorCode.RefreshRecordError);
        }

        /// <summary>
        /// The paging buttons share one error code; the navigator decides which page to load and
        /// reports back through CurrentPageEdit and TotalPages.
        /// </summary>
        private void buttonFirstPage_Click(object sender, EventArgs e)
        {
             this.WrapOperation(this._navigator.FirstPage, FlexiCRMErrorCode.StepRecordError);
        }

        private void buttonPrevPage_Click(object sender, EventArgs e)
        {
            this.WrapOperation(this._navigator.PrevPage, FlexiCRMErrorCode.StepRecordError);
        }

        private void buttonNextPage_Click(object sender, EventArgs e)
        {
            this.WrapOperation(this._navigator.NextPage, FlexiCRMErrorCode.StepRecordError);
        }

        private void buttonLastPage_Click(object sender, EventArgs e)
        {
            this.WrapOperation(this._navigator.LastPage, FlexiCRMErrorCode.StepRecordError);
        }

        private void buttonAddItem_Click(object sender, EventArgs e)
        {
            // The list is reloaded only when adding succeeded; this refresh runs outside
            // WrapOperation.
            if (this.WrapOperation(this._navigator.AddRecord, FlexiCRMErrorCode.AddRecordError))
            {
                this._navigator.Refresh();
            }
        }

        private void buttonEditItem_Click(object sender, EventArgs e)
        {
            // Same rule as adding: a failed edit is reported and the list is left as it was.
            if (this.WrapOperation(this._navigator.EditRecord, FlexiCRMErrorCode.EditRecordError))
            {
                this._navigator.Refresh();
            }
        }

        private void buttonDeleteItem_Click(object sender, EventArgs e)
        {
            // The dependency check runs before the confirmation; when it returns false the
            // deletion stops without asking.
            if (!ValueTaskUtil.GetResultSync(DependenciesChecker.CheckDependencies(this._navigator.GetSelectedViewModel()))) return;
            // The confirmation text comes from the navigator for a delete operation; any answer
            // other than Yes leaves the record alone.
            if (MessageBox.Show(this._navigator.FormatMessage(NavOperationType.Delete), 
                NavigatorRes.WarningTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // The refresh follows only a successful removal.
                if (this.WrapOperation(this._navigator.RemoveRecord, FlexiCRMErrorCode.DeleteRecordError))
                {
                    this._navigator.Refresh();
                }
            }
        }

        private void buttonPrintReport_Click(object sender, EventArgs e)
        {
            // The report form gets the grid itself; it is shown only if it was not cancelled while
            // being constructed.
            MainReportForm mainReport = new MainReportForm(gridView);
            if (mainReport.Canceled == false)
            {
                mainReport.ShowDialog(this);
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // Searching is delegated to the navigator, which opens its own find dialog.
            this.WrapOperation(this._navigator.FindRecord, FlexiCRMErrorCode.FindRecordError);
        }

        /// <summary>
        /// Runs after each data binding. Every filter field with the Order flag marks the grid
        /// column whose Name equals its ViewField as programmatically sorted and shows its
        /// direction. All remaining columns, including ones created with automatic sorting, then
        /// become not sortable, so the grid never reorders rows locally.
        /// </summary>
        private void UpdateSortGlyphs()
        {
            foreach (FindOrderField column in this._navigator.BaseFilter.FilterRegister)
            {
                if (column.OperatingMode.HasFlag(FieldOpMode.Order))
                {
                    try
                    {
                        // The name indexer returns null when no column has that name, so fields
                        // without a matching column are skipped.
                        DataGridViewColumn gridColumn = gridView.Columns[column.ViewField];
                        if (gridColumn != null)
                        {
                            gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                            gridColumn.HeaderCell.SortGlyphDirection = column.IsOrderEnable;
                        }
                    }
                    catch
                    {
                        
                    }
                }
            }

            // Clear Sort on others
            foreach (DataGridViewColumn column in gridView.Columns)
            {
                if (column.SortMode != DataGridViewColumnSortMode.Programmatic)
                {
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
        }

        private void SaveColumns()
        {
            // A missing collection is replaced with a new one, and any old entry for this type is
            // removed before the new one is added, so each type keeps one entry.
            var colSettings = VolatileStorage.Instance.ColSettings.ColSettings ?? new ColumnsDefinition();
            foreach (var col in colSettings)
            {
                if (col.GridName == GetType().FullName)
                {
                    colSettings.Remove(col);
                    // The loop stops right after the removal, so the changed collection is not
                    // enumerated further.
                    break;
                }
            }

            // Every column is stored, the № and ID columns included, with its name, visibility,
            // display position and width, in collection order.
            var colsSetting = new GridViewColumnsEntry(GetType().FullName, gridView.Columns.Count);
            int index = 0;
            foreach (DataGridViewColumn col in gridView.Columns)
            {
                colsSetting.Columns[index++] = new ColumnEntry(col.Name,
                     col.Visible, col.DisplayIndex, col.Width);
            }
            colSettings.Add(colsSetting);
            VolatileStorage.Instance.ColSettings.ColSettings = colSettings;
            VolatileStorage.Instance.ColSettings.Save();
        }

		/// <summary>
		/// Event data wrapping one object, set at construction and read-only afterwards.
		/// </summary>
		public class LastCreatedClickEventArgs: EventArgs
		{
			public LastCreatedClickEventArgs(object tag)
			{
				this.Tag = tag;
			}

			public object Tag { get; private set; }
		}

        private void buttonColumns_Click(object sender, EventArgs e)
        {
            VisibleColumnSettings visSettingsColumn = new VisibleColumnSettings(this.gridView);
            visSettingsColumn.ShowDialog(this);
            // The layout is saved after the dialog closes, whatever the dialog returned.
            SaveColumns();
        }

        /// <summary>
        /// Subscribers to OnItemSelected get the first say; ViewRecord runs only if none of them
        /// set IsHandled. Double-clicks with no bound row selected do nothing.
        /// </summary>
        private void gridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (IsItemSelected)
            {
                var IsHandled = false;

                if (this.OnItemSelected != null)
                {
                    this.OnItemSelected(ref IsHandled);
                }

                if (!IsHandled)
                {
                    this.WrapOperation(this._navigator.ViewRecord, FlexiCRMErrorCode.ViewRecordError);
                }
            }
        }

        /// <summary>
        /// The expression body must be a member access such as x =&gt; x.Id; any other shape, for
        /// example a conversion like x =&gt; (object)x.Id, fails the MemberExpression cast. The
        /// member name becomes both DataPropertyName and Name, so x =&gt; x.Id yields a column
        /// named "Id". A null format or provider keeps the default cell style.
        /// </summary>
        public static TColumn CreateBindedColumn<T, TReturn, TColumn>(Expression<Func<T, TReturn>> property, string header, string format, IFormatProvider formatProvider) where TColumn: DataGridViewColumn, new()
        {
            var body = (MemberExpression)property.Body;
            var column = new TColumn();
		    column.DataPropertyName = body.Member.Name;
		    column.HeaderText = header;
            column.Name = body.Member.Name;
            column.SortMode = DataGridViewColumnSortMode.Automatic;

            if (format != null)
            {
                column.DefaultCellStyle.Format = format;
            }
            if (formatProvider != null)
            {
                column.DefaultCellStyle.FormatProvider = formatProvider;
            }

			return column;
        }
        /// <summary>
        /// Text-box column with an optional format and format provider.
        /// </summary>
        public static DataGridViewColumn CreateBindedColumn<T, TReturn>(Expression<Func<T, TReturn>> property, string header, string format, IFormatProvider formatProvider = null)
        {
            return CreateBindedColumn<T, TReturn, DataGridViewTextBoxColumn>(property, header, format, formatProvider);
        }

        /// <summary>
        /// Text-box column with neither a format nor a provider.
        /// </summary>
        public static DataGridViewColumn CreateBindedColumn<T, TReturn>(Expression<Func<T, TReturn>> property, string header)
        {
            return CreateBindedColumn<T, TReturn>(property, header, format: null, formatProvider: null);
        }

        /// <summary>
        /// Check-box column bound to the member, with default formatting.
        /// </summary>
        public static DataGridViewCheckBoxColumn CreateBindedCheckBoxColumn<T, TReturn>(Expression<Func<T, TReturn>> property, string header)
        {
            return CreateBindedColumn<T, TReturn, DataGridViewCheckBoxColumn>(property, header, format: null, formatProvider: null);
        }

        /// <summary>
        /// Link column whose clicks run the given action; the bound value itself is used as link
        /// text, and links are not marked as visited.
        /// </summary>
        public static DataGridViewColumn CreateBindedLinkColumn<T, TReturn>(Expression<Func<T, TReturn>> property, string header, LinkCellAction action)
        {
            var col = CreateBindedColumn<T, TReturn, DataGridViewLinkActionColumn>(property, header, format: null, formatProvider: null);
            // Set on the cell template, which the column's properties stand for: Mono's column
            // setters walk the rows of a grid that a new column does not have yet.
            var cell = (DataGridViewLinkCell)col.CellTemplate;
            cell.LinkBehavior = LinkBehavior.HoverUnderline;
            col.AssignedAction = action;
            cell.UseColumnTextForLinkValue = false;
            cell.TrackVisitedState = false;
            return col;
        }

        private void HideNotifyMessage()
        {
            labelNotify.Visible = false;
        }

        /// <summary>
        /// Errors are drawn in red and other notices in black; the label stays visible until the
        /// next SetViewRecords.
        /// </summary>
        private void ShowNotifyMessage(bool isError, string msg)
        {
            if (isError)
            {
                labelNotify.ForeColor = Color.Red;
            }
            else
            {
                labelNotify.ForeColor = Color.Black;
            }
            labelNotify.Text = msg;
            labelNotify.Visible = true;
        }

        /// <summary>
        /// The warning box appears only when a filter is active, while OnNoRecordFound is raised in
        /// both cases.
        /// </summary>
        public void NotifyNoData(bool isFilterEnabled)
        {
            if (isFilterEnabled)
            {
                MessageBox.Show(NavigatorRes.MsgFilterNoData, 
                    NavigatorRes.WarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (this.OnNoRecordFound != null)
                this.OnNoRecordFound(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears any earlier notice before binding; the binding then raises DataBindingComplete,
        /// which redraws the sort glyphs.
        /// </summary>
        public void SetViewRecords(object source)
        {
            HideNotifyMessage();
            gridView.DataSource = source;
        }

        /// <summary>
        /// The notice shows the exception's type name and message through the resource format.
        /// </summary>
        public void NotifyRetrieveError(Exception exc)
        {
            ShowNotifyMessage(true, string.Format(NavigatorRes.MsgRetrieveError, exc.GetType().Name, exc.Message));
        }

        /// <summary>
        /// Each item goes just before the add button, so items keep their call order: adding X then
        /// Y gives X, Y, Add. A hotkey is registered only when one is given and the item is a
        /// ToolStripButton.
        /// </summary>
        public void AddCustomToolStripItem(ToolStripItem item, 
            Keys hotKeyCode = Keys.None)
        {
            int index = this.toolStripMain.Items.IndexOf(this.buttonAddItem);
            this.toolStripMain.Items.Insert(index, item);

            if (hotKeyCode != Keys.None && item is ToolStripButton)
            {
                AddHotKey(hotKeyCode, item as ToolStripButton);
            }
        }

		/// <summary>
		/// A null id hides the label but leaves its old text; otherwise the label shows the id and
		/// the current local time.
		/// </summary>
		public void SetRecentlyCreatedRecord(long? id)
		{
            if (id != null)
            {
                this.labelAdded.Text = string.Format(NavigatorRes.LastCreatedItemFormat, id.Value, DateTime.Now.ToLongTimeString());
            }

            this.labelAdded.Visible = id != null;
        }

		#region ITableNavigator implementation
		/// <summary>
		/// Null when nothing bound is selected or the bound item is not a Model.
		/// </summary>
		[Browsable(false)]
		public Model SelectedItem
		{
			get
			{
                if (this.IsItemSelected)
                {
                    return this.gridView.SelectedRows[0].DataBoundItem as Model;
                }
                return null;
			}
		}

		/// <summary>
		/// Read from the shared view settings on each call, not from this control.
		/// </summary>
		[Browsable(false)]
		public int RecordPerPage
		{
			get
			{
				return VolatileStorage.Instance.ViewSettings.PageSize;
			}
		}

		/// <summary>
		/// Falls back to 1 when the box does not hold an integer; for example "abc" or an empty box
		/// gives page 1.
		/// </summary>
		[Browsable(false)]
		public int CurrentPageEdit
		{
			get
			{
				int value = 1;
				if (Int32.TryParse(this.currPage.Text, out value))
					return value;
				return 1;
			}
			set
			{
				this.currPage.Text = value.ToString();
			}
		}

		/// <summary>
		/// Write-only; a value of 12 shows as " / 12" next to the page box.
		/// </summary>
		[Browsable(false)]
		public int TotalPages
		{
			set
			{
				this.totalPage.Text = string.Format(" / {0}", value.ToString());
			}
		}

        /// <summary>
        /// Hides the paging buttons, the page box, the total label and two of the separators, for
        /// lists that are not paged.
        /// </summary>
        public void HidePageControl()
        {
            buttonPrevPage.Visible = false;
            buttonFirstPage.Visible = false;
            toolStripSeparator17.Visible = false;
            currPage.Visible = false;
            totalPage.Visible = false;
            buttonNextPage.Visible = false;
            buttonLastPage.Visible = false;
            toolStripSeparator19.Visible = false;
            totalPage.Visible = false;
        }

        /// <summary>
        /// Enter in the page box asks the navigator for the typed page, parsed through
        /// CurrentPageEdit; this call is not wrapped in WrapOperation.
        /// </summary>
        private void currPage_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				this._navigator.SetPage(this.CurrentPageEdit);
			}
		}

		#endregion ITableNavigator implementation

		/// <summary>
		/// The recently-created label is a link; clicking it asks the navigator to show that
		/// record.
		/// </summary>
		private void labelAdded_Click(object sender, EventArgs e)
		{
			this.WrapOperation(this._navigator.ShowRecentlyCreatedRecord, FlexiCRMErrorCode.ViewRecordError);
		}

        /// <summary>
        /// Link cells in selected rows are drawn white so they stay readable on the selection
        /// color; in other rows the color is reset to the column's each time, because the cell
        /// keeps the last color set.
        /// </summary>
        private void gridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewColumn col = gridView.Columns[e.ColumnIndex];
            if (col is DataGridViewLinkColumn)
            {
                if (gridView.Rows[e.RowIndex].Selected)
                {
                    ((DataGridViewLinkCell)gridView.Rows[e.RowIndex].Cells[e.ColumnIndex]).LinkColor = Color.White;
                }
                else
                {
                    ((DataGridViewLinkCell)gridView.Rows[e.RowIndex].Cells[e.ColumnIndex]).LinkColor = 
                        ((DataGridViewLinkColumn)gridView.Columns[e.ColumnIndex]).LinkColor;
                }
                return;
            }
            // Gender values are shown as localized text; values outside the two cases are left for
            // default formatting.
            if (col.ValueType == typeof(Gender))
            {
                var value = e.Value;
                if (value is Gender)
                {
                    switch ((Gender)value)
                    {
                        case Gender.Male:
                            e.Value = ListItemsRes.GenderMale;
                            e.FormattingApplied = true;
                            break;
                        case Gender.Female:
                            e.Value = ListItemsRes.GenderFemale;
                            e.FormattingApplied = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Every width change, by the user or by code, writes the whole layout to storage.
        /// </summary>
        private void gridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            SaveColumns();
        }

        /// <summary>
        /// Cycles each ordering field whose ViewField matches the clicked column's Name: None
        /// becomes Ascending, Ascending becomes Descending, and anything else becomes None. If a
        /// field matched, the first page is reloaded so the new order applies from the start; this
        /// call is not wrapped.
        /// </summary>
        private void gridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            bool isHit = false;
            foreach (FindOrderField column in this._navigator.BaseFilter.FilterRegister)
            {
                if (column.OperatingMode.HasFlag(FieldOpMode.Order) && 
                    column.ViewField == this.gridView.Columns[e.ColumnIndex].Name)
                {
                    switch (column.IsOrderEnable)
                    {
                        case SortOrder.None:
                            column.IsOrderEnable = SortOrder.Ascending;
                            break;
                        case SortOrder.Ascending:
                            column.IsOrderEnable = SortOrder.Descending;
                            break;
                        default:
                            column.IsOrderEnable = SortOrder.None;
                            break;
                    }
                    isHit = true;
                }
            }

            if (isHit)
            {
                this._navigator.FirstPage();
            }
        }

        private void gridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            UpdateSortGlyphs();
        }

        private void autoSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Widths are changed to fit the content, which raises ColumnWidthChanged for the
            // columns that change.
            gridView.AutoResizeColumns();
        }

        /// <summary>
        /// Disposes the components container, which owns the context menu, before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar in its fixed order, a read-only grid with single full-row selection
        /// and no row headers, and a three-row layout: toolbar, notice label, then grid. Text and
        /// layout values are applied from the resources by control name, and all event handlers are
        /// attached here.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewNavTable));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.toolStripMain = new ToolStrip();
            this.buttonRefresh = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.buttonFirstPage = new ToolStripButton();
            this.buttonPrevPage = new ToolStripButton();
            this.toolStripSeparator17 = new ToolStripSeparator();
            this.currPage = new ToolStripTextBox();
            this.totalPage = new ToolStripLabel();
            this.toolStripSeparator18 = new ToolStripSeparator();
            this.buttonNextPage = new ToolStripButton();
            this.buttonLastPage = new ToolStripButton();
            this.toolStripSeparator19 = new ToolStripSeparator();
            this.buttonAddItem = new ToolStripButton();
            this.buttonEditItem = new ToolStripButton();
            this.buttonDeleteItem = new ToolStripButton();
            this.buttonPrintReport = new ToolStripButton();
            this.buttonSearch = new ToolStripButton();
            this.buttonColumns = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.labelAdded = new ToolStripLabel();
            this.gridView = new DataGridView();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.autoSizeToolStripMenuItem = new ToolStripMenuItem();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelNotify = new Label();
            this.toolStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripMain.ImageScalingSize = new Size(24, 24);
            this.toolStripMain.Items.AddRange(new ToolStripItem[] {
            this.buttonRefresh,
            this.toolStripSeparator1,
            this.buttonFirstPage,
            this.buttonPrevPage,
            this.toolStripSeparator17,
            this.currPage,
            this.totalPage,
            this.toolStripSeparator18,
            this.buttonNextPage,
            this.buttonLastPage,
            this.toolStripSeparator19,
            this.buttonAddItem,
            this.buttonEditItem,
            this.buttonDeleteItem,
            this.buttonPrintReport,
            this.buttonSearch,
            this.buttonColumns,
            this.toolStripSeparator2,
            this.labelAdded});
            this.toolStripMain.Name = "toolStripMain";
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.buttonRefresh.Image = NavigatorRes.navigate_refresh;
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Click += new EventHandler(this.buttonRefresh_Click);
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.buttonFirstPage, "buttonFirstPage");
            this.buttonFirstPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.buttonFirstPage.Image = NavigatorRes.navigate_first;
            this.buttonFirstPage.Name = "buttonFirstPage";
            this.buttonFirstPage.Click += new EventHandler(this.buttonFirstPage_Click);
            resources.ApplyResources(this.buttonPrevPage, "buttonPrevPage");
            this.buttonPrevPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.buttonPrevPage.Image = NavigatorRes.navigate_left;
            this.buttonPrevPage.Name = "buttonPrevPage";
            this.buttonPrevPage.Click += new EventHandler(this.buttonPrevPage_Click);
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.currPage, "currPage");
            this.currPage.Name = "currPage";
            this.currPage.KeyUp += new KeyEventHandler(this.currPage_KeyUp);
            resources.ApplyResources(this.totalPage, "totalPage");
            this.totalPage.Name = "totalPage";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.buttonNextPage, "buttonNextPage");
            this.buttonNextPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.buttonNextPage.Image = NavigatorRes.navigate_right;
            this.buttonNextPage.Name = "buttonNextPage";
            this.buttonNextPage.Click += new EventHandler(this.buttonNextPage_Click);
            resources.ApplyResources(this.buttonLastPage, "buttonLastPage");
            this.buttonLastPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.buttonLastPage.Image = NavigatorRes.navigate_last;
            this.buttonLastPage.Name = "buttonLastPage";
            this.buttonLastPage.Click += new EventHandler(this.buttonLastPage_Click);
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            resources.ApplyResources(this.buttonAddItem, "buttonAddItem");
            this.buttonAddItem.Image = NavigatorRes.navigate_add;
            this.buttonAddItem.Name = "buttonAddItem";
            this.buttonAddItem.Click += new EventHandler(this.buttonAddItem_Click);
            resources.ApplyResources(this.buttonEditItem, "buttonEditItem");
            this.buttonEditItem.Image = NavigatorRes.navigate_edit;
            this.buttonEditItem.Name = "buttonEditItem";
            this.buttonEditItem.Click += new EventHandler(this.buttonEditItem_Click);
            resources.ApplyResources(this.buttonDeleteItem, "buttonDeleteItem");
            this.buttonDeleteItem.Image = NavigatorRes.navigate_delete;
            this.buttonDeleteItem.Name = "buttonDeleteItem";
            this.buttonDeleteItem.Click += new EventHandler(this.buttonDeleteItem_Click);
            resources.ApplyResources(this.buttonPrintReport, "buttonPrintReport");
            this.buttonPrintReport.Image = NavigatorRes.navigate_report;
            this.buttonPrintReport.Name = "buttonPrintReport";
            this.buttonPrintReport.Click += new EventHandler(this.buttonPrintReport_Click);
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.Image = NavigatorRes.navigate_view;
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
            resources.ApplyResources(this.buttonColumns, "buttonColumns");
            this.buttonColumns.Image = NavigatorRes.navigate_gear;
            this.buttonColumns.Name = "buttonColumns";
            this.buttonColumns.Click += new EventHandler(this.buttonColumns_Click);
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.labelAdded, "labelAdded");
            this.labelAdded.IsLink = true;
            this.labelAdded.Name = "labelAdded";
            this.labelAdded.Click += new EventHandler(this.labelAdded_Click);
            resources.ApplyResources(this.gridView, "gridView");
            this.gridView.AllowUserToAddRows = false;
            this.gridView.AllowUserToDeleteRows = false;
            this.gridView.AllowUserToOrderColumns = true;
            this.gridView.AllowUserToResizeRows = false;
            this.gridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.gridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridView.ContextMenuStrip = this.contextMenuStrip;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.gridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.gridView.MultiSelect = false;
            this.gridView.Name = "gridView";
            this.gridView.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.gridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridView.RowHeadersVisible = false;
            this.gridView.RowTemplate.Height = 24;
            this.gridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridView.ShowRowErrors = false;
            this.gridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.gridView_CellFormatting);
            this.gridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.gridView_ColumnHeaderMouseClick);
            this.gridView.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.gridView_ColumnWidthChanged);
            this.gridView.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.gridView_DataBindingComplete);
            this.gridView.MouseDoubleClick += new MouseEventHandler(this.gridView_MouseDoubleClick);
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.autoSizeToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.autoSizeToolStripMenuItem, "autoSizeToolStripMenuItem");
            this.autoSizeToolStripMenuItem.Name = "autoSizeToolStripMenuItem";
            this.autoSizeToolStripMenuItem.Click += new EventHandler(this.autoSizeToolStripMenuItem_Click);
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.gridView, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.toolStripMain, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelNotify, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            resources.ApplyResources(this.labelNotify, "labelNotify");
            this.labelNotify.Name = "labelNotify";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ViewNavTable";
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #region Hotkeys codes
        /// <summary>
        /// Pairs a full key combination with the toolbar button it clicks.
        /// </summary>
        struct HotkeyMap
        {
            public Keys code;
            public ToolStripButton keyHandler;
            public HotkeyMap(Keys scancode, ToolStripButton handler)
            {
                this.code = scancode;
                this.keyHandler = handler;
            }
        }

        /// <summary>
        /// Filled by InitHotkey in the constructor outside design mode, or by AddHotKey.
        /// </summary>
        private List<HotkeyMap> hotkey;

        /// <summary>
        /// Builds the default table only once, so later calls keep any keys already added.
        /// </summary>
        private void InitHotkey()
        {
            if (this.hotkey == null)
            {
                this.hotkey = (
                    new HotkeyMap[]
                    {
                        new HotkeyMap(Keys.F5, this.buttonRefresh),
                        new HotkeyMap(Keys.Control | Keys.A, this.buttonAddItem),
                        new HotkeyMap(Keys.Control | Keys.E, this.buttonEditItem),
                        new HotkeyMap(Keys.Control | Keys.P, this.buttonPrintReport),
                        new HotkeyMap(Keys.Control | Keys.F, this.buttonSearch),
                        new HotkeyMap(Keys.PageDown, this.buttonNextPage),
                        new HotkeyMap(Keys.PageUp, this.buttonPrevPage),
                        new HotkeyMap(Keys.Delete, this.buttonDeleteItem),
                        new HotkeyMap(Keys.Home, this.buttonFirstPage),
                        new HotkeyMap(Keys.End, this.buttonLastPage),
                        new HotkeyMap(Keys.Control | Keys.K, this.buttonColumns)
                    }
                ).ToList();
            }

        }

        /// <summary>
        /// Creates the default table first if needed; a code already in the table is added again,
        /// but the earlier entry is the one that fires.
        /// </summary>
        private void AddHotKey(Keys code, ToolStripButton keyHandler)
        {
            InitHotkey();
            this.hotkey.Add(new HotkeyMap(code, keyHandler));
        }

        /// <summary>
        /// Matches the whole KeyData, modifiers included, so Ctrl+Shift+A does not trigger Ctrl+A.
        /// Only the first match is tried; if its button is disabled or hidden, the key is left
        /// unhandled for the caller.
        /// </summary>
        public void ProcessHotKey(KeyEventArgs e)
        {
            IEnumerable<HotkeyMap> selectItem = this.hotkey.Where(item => item.code == e.KeyData);
            if (selectItem.Count() > 0)
            {
                var ctrl = selectItem.First();
                if ((ctrl.keyHandler.Enabled) && (ctrl.keyHandler.Visible))
                {
                    ctrl.keyHandler.PerformClick();
                    e.Handled = true;
                }
            }
        }
        
        #endregion
	}
}
