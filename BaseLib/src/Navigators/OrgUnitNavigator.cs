/*
 * Defines the navigator for organisation units. Alongside the usual paging, deletion and
 * permission checks, it saves a unit together with its territory and office assignments, blocks
 * deletion of the top-level node, and can transfer staff between two units. OpenRecord builds the
 * dialog from the operator's office settings and then loops, reshowing the dialog after a signing
 * failure or a known server error. The save runs as one async operation. An insert is saved first
 * so the unit has an id, then the changed territory and office links are applied, and the unit is
 * reloaded as an update context and saved again when links changed. MergeOrgUnits calls the
 * staff-transfer service and then refreshes the list.
 */
using AsyncOpLib;
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.ListItems;
using BaseLib.Navigate;
using ErrorLib;
using ErrorLib.ErrorMsg;
using FlexiCRMService;
using static FlexiCRMService.IFlexiCRMService;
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
    public class OrgUnitNavigator
        : NavigatorEx<OrgUnitView, OrgUnit, OrgUnitEditCtx, FilterOrgUnit>
    {
        public OrgUnitNavigator(INavigatorExView view)
            : base(view,
                x => DataSetPager.Service.GetOrgUnitViewPaged(x),
                x => DataSetPager.Service.DeleteOrgUnit(x),
                FlexiCRMFacilityCode.OrgUnitNav)
        {
        }

        public override bool SupportsHistory => true;

        public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrgUnitView);
        }

        public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrgUnitEditAndView);
        }

        protected override async ValueTask OpenRecord(OrgUnitEditCtx editCtx)
        {
            // Operators whose office is limited to its own clients cannot move a unit to a
            // different office. The form receives this as a yes/no switch.
            bool isAllowToChangeOffice = !VolatileStorage.Instance.LoginContext.CurrentOperatorOffice.OwnClientsOnly;
            AddEditOrgUnitForm entityForm;

            // Only inserts pass the operator's current office, giving a new unit a starting
            // office. Edits keep the office already stored on the entity.
            if (editCtx.EditMode == ContextMode.Insert)
            {
                entityForm = new AddEditOrgUnitForm
                (
                    editCtx,
                    isAllowToChangeOffice,
                    VolatileStorage.Instance.LoginContext.CurrentOperatorOffice
                );
            }
            else
            {
                entityForm = new AddEditOrgUnitForm(editCtx, isAllowToChangeOffice);
            }

            // The loop exits through return after a save or a non-OK dialog result. A
            // SignException continues the loop. The four listed server codes break out of the
            // switch, which also lets the loop reopen the dialog. Any other RpcException is
            // rethrown.
            while (true)
            {
                try
                {
                    if (entityForm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
                    {
                        // The subdivision checkbox is enabled only when no row is selected or the
                        // selected row has no child units; this runs after the dialog closes.
                        entityForm.checkIsSubDivision.Enabled = (SelectedItem == null || SelectedItem.OrgUnitChildCount == 0);

                        OrgUnitEditCtx context = entityForm.EditCtx;
                        // The context variable is captured by the lambda and may be replaced
                        // inside it. The later SetRecentlyCreated call therefore reads whichever
                        // context was last assigned.
                        AsyncOpLib.SimpleAsync.Execute(
                            async () =>
                            {
                                //если добавление, то сохраняем перед операциями с территориями и отделениями
                                //иначе просто обновляем
                                if (editCtx.EditMode == ContextMode.Insert)
                                {
                                    // An insert must be saved before the link calls, because those
                                    // calls need the database id the save assigns. An update is
                                    // saved only once, at the end.
                                    await context.UpdateDataBase();
                                }

                                //обновления списков территорий и отделений РА
                                bool isReloadNeeded = await ProcessTerritory(context.Entity, entityForm.TerritoryList);
                                // The |= operator still awaits ProcessRAOffice when territories
                                // already changed, so both lists are always applied. For example,
                                // one territory change and no office changes gives true.
                                isReloadNeeded |= await ProcessRAOffice(context.Entity, entityForm.RAOfficeList);

                                if (isReloadNeeded || (editCtx.EditMode == ContextMode.Update))
                                {
                                    // After an insert whose links changed, the unit is fetched
                                    // again by its new id and wrapped in a fresh update context
                                    // with the same sign provider, so the second save works on the
                                    // server's current state. An insert with no link changes skips
                                    // both the reload and the second save.
                                    if (editCtx.EditMode == ContextMode.Insert)
                                    {
                                        //обновленный объект для последующих операций
                                        var reloadedOrgUnit = await DataSetPager.Service.GetOrgUnitById(context.Entity.OrgUnitId!.Value);
                                        context = EditContextBase.CreateEditContextInstance<OrgUnitEditCtx>
                                        (
                                            (OrgUnit)reloadedOrgUnit,
                                            ContextMode.Update,
                                            context.SignProvider
                                        );
                                    }

                                    await context.UpdateDataBase();
                                }
                            }
                        );

                        // Only an insert records the new id, so that the created row can be marked
                        // as recently created.
                        if (editCtx.EditMode == ContextMode.Insert)
                        {
                            SetRecentlyCreated(context.Entity.OrgUnitId);
                        }
                    }
                    return;
                }
                catch (SignException ex)
                {
                    ExceptionForm.Show(ex);
                    continue;
                }
                catch (RpcException ex)
                {
                    switch (WSErrorDecoder.ExtractCode(ex))
                    {
                        // Each known server code is turned into the matching client message, and
                        // the dialog then opens again. Unlisted codes propagate.
                        case WSErrorCode.CantRemoveTechnicalRoot:
                            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.OrgUnitNav,
                                FlexiCRMErrorCode.CantRemoveTechnicalRoot); break;
                        case WSErrorCode.CircularEntityParentship:
                            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.OrgUnitNav,
                                FlexiCRMErrorCode.CircularEntityParentship); break;
                        case WSErrorCode.OUHasStaffList:
                            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.OrgUnitNav,
                                FlexiCRMErrorCode.OUHasStaffList); break;
                        case WSErrorCode.NegativeParamValue:
                            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.OrgUnitNav,
                                FlexiCRMErrorCode.NegativeParamValue); break;
                        default:
                            throw;
                    }
                }
            }
        }

        /// <summary>
        /// This goes through every entry in the form's territory list and acts only on entries
        /// flagged as changed. Enabled entries add the territory by its assigned id and disabled
        /// ones delete it. The result is true if at least one call was made, and an empty list
        /// gives false. For example, three entries with one changed and enabled make one
        /// AddTerritory call and return true.
        /// </summary>
        private async ValueTask<bool> ProcessTerritory(OrgUnit updatedItem, LocalitySupervisorOUListItem[] catalog)
        {
            bool reloadNeeded = false;
            // The calls are awaited one by one in list order, so a failing call stops the
            // remaining changes.
            foreach (LocalitySupervisorOUListItem item in catalog)
            {
                if (item.IsChanged)
                {
                    if (item.IsEnabled)
                    {
                        await CRMWebService.OrgUnitExtensions.AddTerritory(updatedItem, item.AssignedItem.Id);
                    }
                    else
                    {
                        await CRMWebService.OrgUnitExtensions.DeleteTerritory(updatedItem, item.AssignedItem.Id);
                    }
                    reloadNeeded = true;
                }
            }

            return reloadNeeded;
        }

        /// <summary>
        /// This follows the same pattern as ProcessTerritory, but is keyed by the office id. Every
        /// changed entry must have that id set, because reading .Value on a null nullable throws.
        /// </summary>
        private async ValueTask<bool> ProcessRAOffice(OrgUnit updatedItem, OrgUnitRAOfficeListItem[] officeList)
        {
            bool reloadNeeded = false;
            foreach (var item in officeList)
            {
                if (item.IsChanged)
                {
                    if (item.IsEnabled)
                    {
                        await CRMWebService.OrgUnitExtensions.AddRAOffice(updatedItem, item.AssignedItem.RAOfficeId!.Value);
                    }
                    else
                    {
                        await CRMWebService.OrgUnitExtensions.DeleteRAOffice(updatedItem, item.AssignedItem.RAOfficeId!.Value);
                    }
                    reloadNeeded = true;
                }
            }

            return reloadNeeded;
        }

        protected override OrgUnit InitializeNewRecord()
        {
            // A new unit starts with this country id and the district-of-city flag cleared.
            // Everything else keeps its type default.
            return new OrgUnit
            {
                CountryId = 804,
                IsDistrictOfCity = false,
            };
        }

        public override void FindRecord()
        {
            FindOrgUnit findForm = new FindOrgUnit(CurrentFilter);
            if (findForm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
            {
                CurrentFilter = findForm.CurrentFilter;
            }
        }

        public override async ValueTask RemoveRecord()
        {
            // This reads members of the selected row directly, so it expects a row to be selected.
            OrgUnitView assignedRow = this.SelectedItem;

            // A unit at level 0 cannot be deleted, and the user gets an error message instead. A
            // null level, or any other level, goes through to the base deletion.
            if ((assignedRow.Level != null) && (assignedRow.Level == 0))
            {
                ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.OrgUnitNav,
                    FlexiCRMErrorCode.CantDeleteRootNode);
            }
            else
            {
                await base.RemoveRecord().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The form supplies the source and destination units, both of which must have ids. Staff
        /// are transferred only when it returns OK.
        /// </summary>
        public void MergeOrgUnits()
        {
            var mergeOUForm = new MergeOrgUnitsForm();

            if (mergeOUForm.ShowDialog(this._viewInterface as IWin32Window) == DialogResult.OK)
            {
                long sourceId = mergeOUForm.SourceOrgUnit.OrgUnitId!.Value;
                long destId = mergeOUForm.DestinationOrgUnit.OrgUnitId!.Value;

                AsyncOpLib.SimpleAsync.Execute(() => 
                    DataSetPager.Service.OUStaffTransfer(new OrgUnitTransferRequest(sourceId, destId)));
                // The completion message is shown after the transfer call is issued, and the list
                // is then reloaded.
                ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.Information, FlexiCRMFacilityCode.OrgUnitNav,
                    ErrorLib.CommonErrors.OperationCompleted);

                this.Refresh();
            }
        }
    }
}
