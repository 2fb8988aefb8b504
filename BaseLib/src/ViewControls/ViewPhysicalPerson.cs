using System;
using System.Windows.Forms;
using BaseLib.AppCredentials;
using BaseLib.Navigate;
using BaseLib.Navigators;
using ErrorLib;
using ErrorLib.ErrorMsg;
using ModelLayer;
using Grpc.Core;
using LogonLib;

namespace BaseLib.ViewControls
{
    public class ViewPhysicalPerson : ViewNavTable
    {
        public ViewPhysicalPerson()
            : base(true)
        { }

        public ToolStripButton ButtonImport { get; private set; }

        /// <summary>
        /// Built when the instance is created and added to the grid by InitializeGrid; a
        /// DataGridViewColumn can belong to only one grid, so these objects serve a single grid.
        /// </summary>
        private DataGridViewColumn[] _columns = new DataGridViewColumn[]
        {
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, string>(x => x.LastName, ViewRes.ViewPhysicalPersonLastName),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, string>(x => x.FirstName, ViewRes.ViewPhysicalPersonFirstName),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, string>(x => x.MiddleName, ViewRes.ViewPhysicalPersonMiddleName),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, Gender>(x => x.GenderValue, ViewRes.ViewPhysicalPersonGender),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, DateTime>(x => x.DateOfBirth, ViewRes.ViewPhysicalPersonDateOfBirth),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, string>(x => x.PassportCountryCode, ViewRes.ViewPhysicalPersonCitizenship),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, string>(x => x.PassportSeriesNumber, ViewRes.ViewPhysicalPersonPassportSeriesNumber),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, DateTime>(x => x.PassportIssueDate, ViewRes.ViewPhysicalPersonPassportIssueDate),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, string>(x => x.DRFO, ViewRes.ViewPhysicalPersonDRFO),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, string>(x => x.PhoneMobile, ViewRes.ViewPhysicalPersonPhoneMobile),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, string>(x => x.PhoneHome, ViewRes.ViewPhysicalPersonPhoneHome),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
                ViewNavTable.CreateBindedColumn<PhysicalPersonView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated)
        };

        /// <summary>
        /// The enabled state is recomputed on each selection change from the role and supervisor
        /// credentials. It needs the ImportPersonalData flag and assumes InitializeNavigator has
        /// already created ButtonImport.
        /// </summary>
        protected override void ProcessCustomButtonOnSelectChange()
        {
            AppCredentials.AppCredentials credentials = AppCredentialsMapping.GetRolesCredential(VolatileStorage.Instance.LoginContext.CurrentOperatorRole,
                VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);
            this.ButtonImport.Enabled = credentials.HasFlag(AppCredentials.AppCredentials.ImportPersonalData);
        }

        public override void InitializeGrid(DataGridView gridView)
        {
            gridView.Columns.AddRange(this._columns);
        }

        public override BaseLib.Navigate.INavigator InitializeNavigator(BaseLib.Navigate.INavigatorExView view)
        {
            this.ButtonImport = new ToolStripButton(ViewRes.CustomButtonImportWizard, NavigatorRes.PhyPersonImport);
            ButtonImport.Click += buttonImport_Click;
            // The tooltip spells out the shortcut that the next line registers.
            ButtonImport.ToolTipText = ButtonImport.Text + " (Ctrl+I)";
            view.AddCustomToolStripItem(this.ButtonImport, Keys.Control | Keys.I);
            return new PhysicalPersonNavigator(view);
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {            
            // An RpcException is rethrown to the caller. Any other exception from the wizard is
            // shown in an error dialog as a general database error in the user interface facility.
            try
            {
                (this.Navigator as PhysicalPersonNavigator).ImportWizard();
            }
            catch (RpcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.UserInterface, FlexiCRMErrorCode.GeneralDataBaseError, ex);
            }
        }
    }
}
