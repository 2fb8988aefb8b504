/*
 * Lists, edits and imports private-person records for the shared paged navigator, which receives
 * the paged view query and the delete call for persons. Edits go through one form that is reopened
 * after a signing failure or a known duplicate or documents error, with the entered data kept. New
 * records take their defaults from a public static initializer that the protected override also
 * calls, so both start from the same values. Import picks a file, detects its format version,
 * builds a matching wizard, then saves the person and, when asked, a decree and a deferred staff
 * job, marking the new person as recently created.
 */
using AsyncOpLib;
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.ImportWzrd;
using BaseLib.Navigate;
using ErrorLib;
using ErrorLib.ErrorMsg;
using FlexiCRMService;
using Grpc.Core;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.Navigators
{
    /// <summary>
    /// Navigator over private persons, with a custom delete prompt and an import wizard that can
    /// also appoint the person to a job.
    /// </summary>
    public class PhysicalPersonNavigator
        : NavigatorEx<PhysicalPersonView, PhysicalPerson, PhysicalPersonEditCtx, FilterPhysicalPerson>
    {
        public override bool SupportsHistory => true;

        private FilterPhysicalPerson _currentFilter = new FilterPhysicalPerson();

        /// <summary>
        /// The two lambdas are handed to the base navigator, which calls them with its own argument
        /// for paging and for removal; the same facility code is used for this navigator's error
        /// messages below.
        /// </summary>
        public PhysicalPersonNavigator(INavigatorExView view)
            : base(view,
                x => DataSetPager.Service.GetPhysicalPersonViewPaged(x),
                x => DataSetPager.Service.DeletePhysicalPerson(x),
                FlexiCRMFacilityCode.PhysicalPersonNav)
        {
        }

        /// <summary>
        /// The delete prompt names the person by full name and passport series and number; other
        /// prompts use the base text.
        /// </summary>
        public override string FormatMessage(NavOperationType msgType)
        {
            // Only the remove prompt is customised; it reads the selected row, so it relies on a
            // row being selected when that prompt is built.
            if (msgType == NavOperationType.RemoveRecord)
            {
                PhysicalPersonView rec = this.SelectedItem;
                // Placeholders follow argument order: last name, first name, middle name, then
                // passport series and number.
                return string.Format(NavMsg.PhyPersonMsgDeleteConfirmation,
                    rec.LastName, rec.FirstName, rec.MiddleName, rec.PassportSeriesNumber);
            }

            return base.FormatMessage(msgType);
        }

        /// <summary>
        /// Read and write check separate flags; edit rights are not overridden in this class, so
        /// they come from the base navigator.
        /// </summary>
        public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.PhysicalPersonView);
        }

        public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.PhysicalPersonEditAndView);
        }

        /// <summary>
        /// New records get both district-of-city flags cleared before the form opens.
        /// </summary>
        protected override async ValueTask OpenRecord(PhysicalPersonEditCtx editCtx)
        {
            // Computed once before the form is built and passed to it; operators restricted to
            // their own office's clients get false.
            bool isAllowToChangeOffice =
                !VolatileStorage.Instance.LoginContext.CurrentOperatorOffice.OwnClientsOnly;

            // Only inserts clear these flags, so an update keeps whatever the loaded record holds.
            if (editCtx.EditMode == ContextMode.Insert)
            {
                editCtx.Entity.IsPassportDistrictOfCity = false;
                editCtx.Entity.IsRealDistrictOfCity = false;
            }

            if (editCtx.EditMode == ContextMode.Update)
            {
                // When an address is marked fake on update, its country is reset to the default
                // code 804.
                if (editCtx.Entity.RealIsPostAddressFake) editCtx.Entity.RealCountryId = 804;
                if (editCtx.Entity.PassportIsPostAddressFake) editCtx.Entity.PassportCountryId = 804;
            }

            // The same form instance is reused on every retry, so the user's entries survive a
            // failed save.
            AddEditPhysicalPersonForm entityForm
                = new AddEditPhysicalPersonForm(editCtx, isAllowToChangeOffice);

            bool isNeedRetry = true;
            // The flag is cleared at the start of each pass and only set again by a signing
            // failure or one of the two handled server codes.
            while (isNeedRetry)
            {
                isNeedRetry = false;

                // Cancel, or OK on a view-only context, leaves the flag false and ends the loop
                // without saving.
                if ((entityForm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK) &&
                    (editCtx.EditMode != ContextMode.ViewOnly))
                {
                    try
                    {
                        // Saves the context passed in, the one the form was built with;
                        // SetRecentlyCreated below then gets that same entity's person id.
                        AsyncOpLib.SimpleAsync.Execute(editCtx.UpdateDataBase);

                        if (editCtx.EditMode == ContextMode.Insert)
                        {
                            SetRecentlyCreated(editCtx.Entity.PhysicalPersonId);
                        }
                    }
                    catch (SignException ex)
                    {
                        ExceptionForm.Show(ex);
                        isNeedRetry=true;
                    }
                    catch (RpcException ex)
                    {
                        // Any code other than the two below is rethrown and leaves the method with
                        // the form already closed.
                        WSErrorCode errCode = WSErrorDecoder.ExtractCode(ex);

                        switch (errCode)
                        {
                            case WSErrorCode.PhysicalPersonHasDocuments:
                                ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.PhysicalPersonNav,
                                        FlexiCRMErrorCode.PhysicalPersonHasDocuments);
                                isNeedRetry = true;
                                break;
                            case WSErrorCode.PhysicalPersonRecNotUnique:
                                ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.PhysicalPersonNav,
                                        FlexiCRMErrorCode.PhysicalPersonRecNotUnique);
                                isNeedRetry = true;
                                break;
                            default:
                                throw;
                        }
                    }
                }
            }
        }

        public override void FindRecord()
        {
            FormFindPhysicalPerson form = new FormFindPhysicalPerson(this.CurrentFilter);

            if (form.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
            {
                CurrentFilter = form.CurrentFilter;
            }
        }

        /// <summary>
        /// Shared defaults: operator's office, today's date for birth and passport issue, and 804
        /// for passport, residence and citizenship country.
        /// </summary>
        public static void InitializeNewRecord(PhysicalPerson physicalPerson)
        {
            // The office comes from the current operator, not from the operator's office object
            // used for the office-change check.
            physicalPerson.RAOfficeId = VolatileStorage.Instance.LoginContext.CurrentOperator.RAOfficeId;
            // Date only, so both dates start at midnight of the current local day.
            physicalPerson.DateOfBirth = DateTime.Now.Date;
            physicalPerson.PassportIssueDate = DateTime.Now.Date;
            physicalPerson.PassportCountryId = 804;
            physicalPerson.RealCountryId = 804;
            physicalPerson.CitizenshipId = 804;
        }

        /// <summary>
        /// Delegates to the public static overload so any caller of that overload gets the same
        /// defaults as a record created here.
        /// </summary>
        protected override PhysicalPerson InitializeNewRecord()
        {
            PhysicalPerson newPhyPerson = new PhysicalPerson();
            InitializeNewRecord(newPhyPerson);
            return newPhyPerson;
        }

        /// <summary>
        /// Remembers the chosen folder, detects the file's format version and builds a matching
        /// wizard; an unreadable file or an unsupported version ends with a message and no import.
        /// </summary>
        public void ImportWizard()
        {

            // The dialog opens in the last folder used; the new folder is saved as soon as a file
            // is chosen, even if the import later fails or is cancelled.
            FormSelectAdvanced selFileForm = new FormSelectAdvanced(VolatileStorage.Instance.ImportWizardSettings.LastUsedPersonalDataDirectory);
            if (selFileForm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
            {
                VolatileStorage.Instance.ImportWizardSettings.LastUsedPersonalDataDirectory = selFileForm.LastUsedPath;
                VolatileStorage.Instance.ImportWizardSettings.Save();

                ImportWizardBase importWizardBase;
                int version = 0;
                FormImportWizard form;
                try
                {
                    // DetectVersion returning false means no version was recognised; that path and
                    // any unexpected exception both end with the invalid-file message.
                    if (ImportWizardBase.DetectVersion(selFileForm.FileName, out version))
                    {
                        importWizardBase = ImportWizardBase.CreateWizardForVersion(version, selFileForm.FileName);
                        form = new FormImportWizard(importWizardBase);
                    }
                    else
                    {
                        EntityDialogHelper.MsgInvalidData(ImportWzrdRes.MsgInvalidDataFile);
                        return;
                    }
                }
                catch (VersionNotSupportedException)
                {
                    // The message shows version as it stood when the exception was raised: because
                    // it is passed as out, a value set before the throw is kept, so if detection
                    // set 7 and wizard creation then threw, the text shows 7; otherwise it stays
                    // 0.
                    EntityDialogHelper.MsgInvalidData(
                            string.Format(ImportWzrdRes.MsgVersionNotSupportedFormat, version));
                    return;
                }
                catch (RpcException)
                {
                    // This catch must stay ahead of the general one, otherwise server errors would
                    // be logged and reported as a bad data file.
                    throw;
                }
                catch (Exception ex)
                {
                    // Only this general case is written to the error log.
                    EntityDialogHelper.MsgInvalidData(ImportWzrdRes.MsgInvalidDataFile);
                    ErrorLib.ErrorMsg.ErrorCollector.WriteLog(ex);
                    return;
                }

                // The wizard reopens for duplicate or documented-person errors; after success or a
                // job warning the list refreshes and the loop ends.
                while (form.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
                {
                    // A signing failure is not caught in this loop and leaves the method.
                    try
                    {
                        AsyncOpLib.SimpleAsync.Execute(
                            async () =>
                            {
                                // Always true, so imported persons are always inserted.
                                bool isNewPhyPerson = true;

                                PhysicalPersonEditCtx phyPersonEditCtx = new PhysicalPersonEditCtx(form.PhysicalPersonRecord,
                                    isNewPhyPerson ? ContextMode.Insert : ContextMode.Update, VolatileStorage.Instance.LoginContext.SignProvider);

                                await phyPersonEditCtx.UpdateDataBase().ConfigureAwait(false);

                                if (isNewPhyPerson)
                                {
                                    // Marked right after the person insert, so a later decree or
                                    // job error still leaves the new person marked.
                                    SetRecentlyCreated(phyPersonEditCtx.Entity.PhysicalPersonId);
                                }

                                // The person is saved first because the job needs the new person
                                // id; the decree is either an existing one or inserted here for
                                // its id.
                                if (form.IsAppointOfficialPerson)
                                {
                                    long orgDecreeId;
                                    if (form.IsUseExistingOrgDecree)
                                    {
                                        // An existing decree must already carry its id.
                                        orgDecreeId = form.OrgDecreeData.OrgDecreeId!.Value;
                                    }
                                    else
                                    {
                                        OrgDecreeEditCtx newOrgDecree = new OrgDecreeEditCtx(form.OrgDecreeData,
                                            ContextMode.Insert, VolatileStorage.Instance.LoginContext.SignProvider);
                                        await newOrgDecree.UpdateDataBase().ConfigureAwait(false);
                                        orgDecreeId = newOrgDecree.Entity.OrgDecreeId!.Value;
                                    }

                                    DeferredStaffJob job = form.AppointJob;
                                    // The person id is read after the insert above and must have
                                    // been set by it.
                                    job.PhysicalPersonId = phyPersonEditCtx.Entity.PhysicalPersonId!.Value;
                                    job.OrgDecreeId = orgDecreeId;
                                    await job.UpdateRecord(VolatileStorage.Instance.LoginContext.SignProvider).ConfigureAwait(false);
                                }
                            }
                        );
                    }
                    catch (RpcException ex)
                    {
                        // A continue reopens the wizard with its data; a break only leaves the
                        // switch, so control falls through to the refresh and the loop exit.
                        switch (WSErrorDecoder.ExtractCode(ex))
                        {
                            case WSErrorCode.PhysicalPersonHasDocuments:
                                ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.PhysicalPersonNav,
                                    FlexiCRMErrorCode.PhysicalPersonHasDocuments);
                                continue;
                            case WSErrorCode.PhysicalPersonRecNotUnique:
                                ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.PhysicalPersonNav,
                                    FlexiCRMErrorCode.PhysicalPersonRecNotUnique);
                                continue;
                            // Job warnings come after the person was already saved, so the wizard
                            // is not reopened.
                            case WSErrorCode.DeferredStaffJobAlreadyProcessed:
                                ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.PhysicalPersonNav,
                                    FlexiCRMErrorCode.DeferredStaffJobAlreadyProcessed);
                                break;
                            case WSErrorCode.DeferredStaffJobInFavorOfOtherPhyPerson:
                                ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.PhysicalPersonNav,
                                    FlexiCRMErrorCode.DeferredStaffJobInFavorOfOtherPhyPerson);
                                break;
                            case WSErrorCode.DeferredStaffJobNotAllInfor:
                                ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.PhysicalPersonNav,
                                    FlexiCRMErrorCode.DeferredStaffJobNotAllInfor);
                                break;
                            default:
                                throw;
                        }
                    }

                    // Reached only after success or a job warning; the break that follows means
                    // the wizard is not shown again after either.
                    this.Refresh();
                    break;
                }
            }
        }
    }
}
