/*
 * Lists deferred staff jobs through the paged DataSetPager query and adds three operations on
 * them: appointing a position, dismissing a position and cancelling the selected job on the
 * server. Read and write rights come from separate credential flags, records open in a view-only
 * form, and the find dialog swaps the current filter on OK. The appoint and dismiss flows share
 * one pattern: a dialog is built with the login context's sign provider and saved through
 * SimpleAsync. The same dialog is shown again whenever signing throws a SignException.
 */
using AsyncOpLib;
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.Navigate;
using ErrorLib;
using Grpc.Core;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.EditContext;
using EntityId = FlexiCRMService.EntityId;
using FilterPagedService = FlexiCRMService.FilterPaged;

namespace BaseLib.Navigators;

internal class DefStaffJobNavigator(INavigatorExView view)
    : NavigatorEx<DeferredStaffJobView, DeferredStaffJob, DeferredStaffJobEditCtx, FilterDefStaffJob>(view,
        x => DataSetPager.Service.GetDeferredStaffJobViewPaged(x),
        null,
        FlexiCRMFacilityCode.DefStaffJob)
{
    public override bool SupportsHistory => false;

    public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
    {
        return currentCredentials.HasFlag(AppCredentials.AppCredentials.DefStaffJobView);
    }

    public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
    {
        return currentCredentials.HasFlag(AppCredentials.AppCredentials.DefStaffJobEditAndView);
    }

    protected override ValueTask OpenRecord(DeferredStaffJobEditCtx editCtx)
    {
        ViewDeferredStaffJobForm frm = new ViewDeferredStaffJobForm(editCtx);
        frm.ShowDialog(_viewInterface as IWin32Window);
        return ValueTask.CompletedTask;
    }

    protected override DeferredStaffJob InitializeNewRecord()
    {
        throw new NotImplementedException();
    }

    public override void FindRecord()
    {
        var frm = new FindOrderForms.FindDefStaffJob(CurrentFilter);
        if (frm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
        {
            CurrentFilter = frm.CurrentFilter;
        }
    }

    /// <summary>
    /// Any RpcException that escapes the dialog loop is handled here. A missing signed staff
    /// contract is shown as info and a job in the past as a warning, while every other server code
    /// is rethrown. Such an exception ends the loop, so the dialog is not shown again.
    /// </summary>
    internal void AppointPosition()
    {
        try
        {
            var frmAppointPosition = new AppointPositionForm(VolatileStorage.Instance.LoginContext.SignProvider);
            // Only a SignException sets this flag, which makes the same form instance show again
            // after the error. A Cancel result or a successful save ends the loop.
            bool isAttachOperation;
            do
            {
                isAttachOperation = false;
                try
                {
                    if (frmAppointPosition.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
                    {
                        SimpleAsync.Execute(frmAppointPosition.EditCtx.UpdateDataBase);
                    }
                }
                catch (SignException signException)
                {
                    ErrorMsg.ExceptionForm.Show(signException);
                    isAttachOperation = true;
                }
            } while (isAttachOperation);
        }
        catch (RpcException ex)
        {
            WSErrorCode errorCode = WSErrorDecoder.ExtractCode(ex);
            switch (errorCode)
            {
                case WSErrorCode.STAFF_CONTRACT_NOT_FOUND:
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Info,
                        FlexiCRMFacilityCode.DefStaffJob,
                        DefStaffJobCustomErrors.NoSignedStaffContract);
                    break;
                case WSErrorCode.CONTRACT_JOB_IS_PAST:
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning,
                        FlexiCRMFacilityCode.DefStaffJob,
                        DefStaffJobCustomErrors.ContractJobIsPast);
                    break;
                default:
                    throw;
            }
        }
    }

    /// <summary>
    /// Uses the same sign-and-retry loop as AppointPosition, but an RpcException is not translated
    /// here and propagates to the caller.
    /// </summary>
    internal void DismissPosition()
    {
        var frmDismissPosition = new DismissPositionForm(VolatileStorage.Instance.LoginContext.SignProvider);
        bool isAttachOperation;
        do
        {
            isAttachOperation = false;
            try
            {
                if (frmDismissPosition.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
                {
                    SimpleAsync.Execute(frmDismissPosition.EditCtx.UpdateDataBase);
                }
            }
            catch (SignException signException)
            {
                ErrorMsg.ExceptionForm.Show(signException);
                isAttachOperation = true;
            }
        } while (isAttachOperation);
    }

    internal void CancelJob()
    {
        try
        {
            // With no row selected, the call does nothing and no message is shown.
            if (SelectedItem != null)
            {
                SimpleAsync.Execute(async () =>
                {
                    // The selected row's Id is cast to the service EntityId type that the cancel
                    // call takes.
                    await DataSetPager.Service.CancelDeferredStaffJob((EntityId)SelectedItem.Id);
                });
            }
        }
        catch (RpcException ex)
        {
            // Only a job that already has an operation is turned into an info message, and any
            // other error code is rethrown unchanged.
            WSErrorCode errorCode = WSErrorDecoder.ExtractCode(ex);
            switch (errorCode)
            {
                case WSErrorCode.DEF_STAFF_JOB_WITH_OPERATION:
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Info,
                        FlexiCRMFacilityCode.DefStaffJob,
                        DefStaffJobCustomErrors.InvalidJobOperation);
                    break;
                default:
                    throw;
            }
        }
    }
}
