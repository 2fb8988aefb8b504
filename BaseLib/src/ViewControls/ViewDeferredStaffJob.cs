/*
 * Shows deferred staff jobs in a navigable grid and lets the operator act on the selected row.
 * InitializeGrid binds the columns. Three of them are link columns: clicking one hands the row's
 * bound item to ViewLinkHelper, which opens the person, organization or unit. InitializeNavigator
 * replaces the standard add, edit and delete buttons with Appoint, Dismiss and Cancel, and
 * supplies a DefStaffJobNavigator. Each button runs a navigator action and then Refresh, and sends
 * any exception to ProcessNavigatorException with its own error code. Write rights, the selected
 * row's status and audit mode decide whether the buttons can be used.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ModelLayer;
using AsyncOpLib;
using BaseLib.Navigate;
using ProxyService.EditContext;
using BaseLib.EntityDialogs;
using ErrorLib;
using BaseLib.Navigators;

namespace BaseLib.ViewControls
{
	public class ViewDeferredStaffJob : ViewNavTable
	{ 
		private DataGridViewColumn[] _columns;

		private ToolStripButton _buttonAppoint;
		private ToolStripButton _buttonDismiss;
		private ToolStripButton _buttonCancel;

		public void PhysicalPersonOpen(object dataBoundItem)
		{
			// The as cast yields null for an item of another type, and the helper then opens
			// nothing.
			ViewLinkHelper.ShowPhysicalPerson(dataBoundItem as DeferredStaffJobView, this);
		}	

		public void OrganizationOpen(object dataBoundItem)
		{	
			ViewLinkHelper.ShowOrganization(dataBoundItem as DeferredStaffJobView, this);
		}

		public void OrgUnitOpen(object dataBoundItem)
		{			
			ViewLinkHelper.ShowOrgUnit(dataBoundItem as DeferredStaffJobView, this);
		}

		public override void InitializeGrid(DataGridView GridView)
		{		
			// The three link columns pass the clicked row's bound item to the Open methods above;
			// columns are added to the grid in the order of this array.
			_columns = new DataGridViewColumn[] { 
				CreateBindedColumn<DeferredStaffJobView, string>(x => x.StaffActiontName, ViewRes.ViewDefStaffJobStaffActiontName),
				CreateBindedColumn<DeferredStaffJobView, string>(x => x.StatusName, ViewRes.ViewDefStaffJobStatusName),
				CreateBindedLinkColumn<DeferredStaffJobView, string>(x => x.PhysicalPersonName, ViewRes.ViewDefStaffJobPhysicalPersonName, PhysicalPersonOpen),
				CreateBindedLinkColumn<DeferredStaffJobView, string>(x => x.OrganizationShortName, ViewRes.ViewDefStaffJobOrganizationShortName, OrganizationOpen),
				CreateBindedLinkColumn<DeferredStaffJobView, string>(x => x.OrgUnitShortName, ViewRes.ViewDefStaffJobOrgUnitShortName, OrgUnitOpen),
				CreateBindedColumn<DeferredStaffJobView, string>(x => x.PositionName, ViewRes.ViewDefStaffJobPositionName),
				CreateBindedColumn<DeferredStaffJobView, DateTime?>(x => x.InureDate, ViewRes.ViewDefStaffJobInureDate),
				CreateBindedColumn<DeferredStaffJobView, string>(x => x.DecreeNumber, ViewRes.ViewDefStaffJobDecreeNumber),
				CreateBindedColumn<DeferredStaffJobView, DateTime?>(x => x.DecreeDate, ViewRes.ViewDefStaffJobDecreeDate),			
				CreateBindedColumn<OfficialPersonView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
				CreateBindedColumn<OfficialPersonView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated) };

				GridView.Columns.AddRange(_columns);

		}

		public override INavigator InitializeNavigator(INavigatorExView view)
		{
			
			// The standard add, delete and edit buttons are hidden; rows are acted on through the
			// three custom buttons created below.
			ButtonAddItem.Visible = false;
			ButtonDeleteItem.Visible = false;
			ButtonEditItem.Visible = false;
		
			_buttonAppoint = new ToolStripButton(ViewRes.CustomButtonAppoint);
			_buttonAppoint.Click += buttonAppoint_Click;
			AddCustomToolStripItem(_buttonAppoint);

			_buttonDismiss = new ToolStripButton(ViewRes.CustomButtonDismiss);
			_buttonDismiss.Click += buttonDismiss_Click;
			AddCustomToolStripItem(_buttonDismiss);

			_buttonCancel = new ToolStripButton(ViewRes.CustomButtonStaffJobCancel);
			_buttonCancel.Click += buttonCancel_Click;
			AddCustomToolStripItem(_buttonCancel);			

			return new DefStaffJobNavigator(view);
		}       

        /// <summary>
        /// Null if the base Navigator is not a DefStaffJobNavigator; the handlers would then throw
        /// inside their try blocks and report through ProcessNavigatorException.
        /// </summary>
        private DefStaffJobNavigator CurrentNavigator
	    {
	        get { return Navigator as DefStaffJobNavigator; }
	    }

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			try
			{
				// Only Cancel asks for confirmation; Refresh runs only after CancelJob returns, so
				// a failed cancel leaves the grid as it was.
				if (MessageBox.Show(ViewRes.MsgAckCancelJob, ViewRes.MsgTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					CurrentNavigator.CancelJob();
					CurrentNavigator.Refresh();
				}
			}
			catch (Exception ex)
			{
				ProcessNavigatorException(ex, FlexiCRMErrorCode.DeferredStaffJobNavigator_OnCancelJobError);
			}
		}

		private void buttonDismiss_Click(object sender, EventArgs e)
		{
			try
			{
				// No confirmation here; if DismissPosition throws, Refresh is skipped and the
				// error is reported with the dismiss error code.
				CurrentNavigator.DismissPosition();
				CurrentNavigator.Refresh();
			}
			catch (Exception ex)
			{
				ProcessNavigatorException(ex, FlexiCRMErrorCode.DeferredStaffJobNavigator_OnDismissError);
			}
		}

		private void buttonAppoint_Click(object sender, EventArgs e)
		{
			try
			{
				CurrentNavigator.AppointPosition();
				CurrentNavigator.Refresh();
			}
			catch (Exception ex)
			{
				ProcessNavigatorException(ex, FlexiCRMErrorCode.DeferredStaffJobNavigator_OnAppointError);
			}
		}
		protected override void ProcessCustomButtonOnSelectChange()
		{
			var dsj = CurrentNavigator.SelectedItem;
			// Cancel is enabled only when a row is selected, its status is Open and the
			// operator has write rights. Every other case disables it.
			_buttonCancel.Enabled = dsj != null &&
			                        dsj.StaffJobStatusId ==
			                        (byte)CRMWebService.StaffJobStatusConst.Open && CanWrite;

			base.ProcessCustomButtonOnSelectChange();
		}

		private bool CanWrite
		{
			get
			{
				// Rights come from the current operator's role and Supervisor value and are
				// recomputed on every read, so each selection change sees the login context as it
				// is at that moment.
				var cred = AppCredentials.AppCredentialsMapping.GetRolesCredential(
							   VolatileStorage.Instance.LoginContext.CurrentOperatorRole,
							   VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);

				return Navigator.IsAllowToWrite(cred);
			}
		}

		public ViewDeferredStaffJob() : base(false)
		{
            var cred = AppCredentials.AppCredentialsMapping.GetRolesCredential(VolatileStorage.Instance.LoginContext.CurrentOperatorRole,
               VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);
            
            // Buttons and Navigator are used here, so they must already exist once base(false) has
            // returned; without write rights, all three custom buttons start disabled.
            if (!Navigator.IsAllowToWrite(cred))
			{
				_buttonAppoint.Enabled = false;
				_buttonDismiss.Enabled = false;
			    _buttonCancel.Enabled = false;
			}

		}

		protected override void OnAuditModeChanged(bool isAuditMode, DataGridViewColumn columnDeleted)
		{
			base.OnAuditModeChanged(isAuditMode, columnDeleted);
			// Audit mode hides the custom buttons; leaving it shows them again without touching
			// their Enabled state.
			_buttonAppoint.Visible = !isAuditMode;
			_buttonDismiss.Visible = !isAuditMode;
			_buttonCancel.Visible = !isAuditMode;
		}
	}
}
