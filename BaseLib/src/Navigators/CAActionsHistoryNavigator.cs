/*
 * Read-only browser for CA action history records. The base navigator pages the data through the
 * DataSetPager service, and this class gates access by credential flags. Each record opens in a
 * view-only dialog, and a find dialog can replace the current filter. History tracking is switched
 * off for this list.
 */
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.Navigate;
using ErrorLib;
using ModelLayer;
using ProxyService.EditContext;
using FilterPaged = FlexiCRMService.FilterPaged;

namespace BaseLib.Navigators;

internal class CAActionsHistoryNavigator(INavigatorExView viewInterface)
    : NavigatorEx<CAActionsHistoryView, CAActionsHistory, CAActionsHistoryEditCtx, FilterCAActionsHistory>(
        viewInterface, x => ProxyService.DataSetPager.Service.GetCAActionsHistoryViewPaged(x),
        null,
        FlexiCRMFacilityCode.CAActionsHistory)
{
    public override bool SupportsHistory => false;

    public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
    {
        return currentCredentials.HasFlag(AppCredentials.AppCredentials.CAActionsHistoryView);
    }

    public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
    {
        return currentCredentials.HasFlag(AppCredentials.AppCredentials.CAActionsHistoryEditAndView);
    }

    protected override CAActionsHistory InitializeNewRecord()
    {
        throw new NotImplementedException();
    }

    protected override ValueTask OpenRecord(CAActionsHistoryEditCtx editCtx)
    {
        ViewCAActionHistoryForm frm = new ViewCAActionHistoryForm(editCtx);
        frm.ShowDialog(_viewInterface as IWin32Window);
        return ValueTask.CompletedTask;
    }

    public override void FindRecord()
    {
        // The find dialog starts from the current filter, which is replaced only when the user
        // confirms with OK, so cancelling leaves the list unchanged.
        var frm = new FindOrderForms.FindCAActionHistory(CurrentFilter);
        if (frm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
        {
            CurrentFilter = frm.CurrentFilter;
        }
    }
}
