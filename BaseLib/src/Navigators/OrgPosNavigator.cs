/*
 * Defines the navigator for organisation positions: it pages and deletes position views through
 * the shared service, gates reading, writing and special editing on credential flags, and runs the
 * add/edit dialog. OpenRecord keeps showing the dialog until the user cancels, the context is
 * view-only, or a save succeeds. Signing failures and the "organisation has no child positions"
 * server error are reported, and the same dialog is shown again so the user can correct the input.
 * Any other server error propagates to the caller. FindRecord swaps the current filter for the one
 * chosen in the search form.
 */
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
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
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.Navigators
{
    public class OrgPosNavigator : NavigatorEx<OrgPositionView, OrgPosition, OrgPositionEditCtx, FilterOrgPos>
    {
        public OrgPosNavigator(INavigatorExView view)
            : base(view,
                x => DataSetPager.Service.GetOrgPositionViewPaged(x),
                x => DataSetPager.Service.DeleteOrgPosition(x),
                FlexiCRMFacilityCode.OrgPosNav)
        {
        }

        public override bool SupportsHistory => true;

        /// <summary>
        /// Each of the three permission overrides tests a single credential flag: plain view for
        /// reading, edit-and-view for writing, and a separate special flag for editing.
        /// </summary>
        public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrgPosView);
        }

        public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrgPosEditAndView);
        }

        public override bool IsAllowToEdit(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.SpecialOrgPosEdit);
        }

        protected override OrgPosition InitializeNewRecord()
        {
            // Only the stamp flag is preset, to false. Every other property of a new position
            // keeps its type default.
            return new OrgPosition
            {
                OrgStampEmpowered = false,
            };
        }

        protected override async ValueTask OpenRecord(OrgPositionEditCtx editCtx)
        {
            AddEditOrgPositionForm entityForm = new AddEditOrgPositionForm(editCtx);

            // The loop reuses one form instance, so values the user typed survive a retry. It ends
            // at once on any result other than OK, or when the original context is view-only. In
            // either case nothing is saved.
            while ((entityForm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK) && (editCtx.EditMode != ProxyService.EditContext.ContextMode.ViewOnly))
            {
                try
                {
                    // The context is read back from the form, because the dialog may hand back a
                    // different context object from the one it was given.
                    OrgPositionEditCtx context = entityForm.EditCtx;
                    AsyncOpLib.SimpleAsync.Execute(() => context.UpdateDataBase());

                    if (editCtx.EditMode == ProxyService.EditContext.ContextMode.Insert)
                    {
                        // The id is taken from the saved entity, and only when the original
                        // context was an insert, so that the new row can be marked as recently
                        // created.
                        SetRecentlyCreated(context.Entity.OrgPositionId);
                    }
                    return;
                }
                catch (SignException ex)
                {
                    // A signing failure leaves the loop running, so the dialog reopens with the
                    // user's input intact.
                    ExceptionForm.Show(ex);
                }
                catch (RpcException ex)
                {
                    WSErrorCode errCode = WSErrorDecoder.ExtractCode(ex);

                    if (errCode == WSErrorCode.OrgHasNotChildPositions)
                    {
                        ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.OrgPosNav,
                            FlexiCRMErrorCode.OrgHasNotChildPositions);
                        // For this one server code, continue reopens the dialog after the message.
                        // Every other RpcException is rethrown unchanged.
                        continue;
                    }

                    throw;
                }
            }
        }

        public override void FindRecord()
        {
            FindOrgPos findForm = new FindOrgPos(CurrentFilter);
            // The current filter is replaced only when the search form closes with OK. Cancelling
            // keeps the previous filter.
            if (findForm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
            {
                CurrentFilter = findForm.CurrentFilter;
            }
        }
    }
}
