/*
 * Defines the navigator for organisation role filters, with the same paging, deletion and
 * credential-flag checks as the other navigators. OpenRecord shows the add/edit dialog and saves
 * through the edit context when the dialog returns OK and the context is not view-only. The dialog
 * is shown again only after a signing failure. Cancelling, a view-only context or a successful
 * save each end after a single pass. Server errors are not caught here, so they reach the caller.
 */
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.Navigate;
using ErrorLib.ErrorMsg;
using FlexiCRMService;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.Navigators
{
    class OrgRoleNavigator : NavigatorEx<OrgRoleFilterView, OrgRoleFilter, OrgRoleFilterEditCtx, FilterOrgRole>
    {
        public OrgRoleNavigator (INavigatorExView viewInterface)
            :base(viewInterface,
                x => DataSetPager.Service.GetOrgRoleFilterViewPaged(x),
                x => DataSetPager.Service.DeleteOrgRoleFilter(x),
                ErrorLib.FlexiCRMFacilityCode.OrgRoleNav)
        {
        }

        public override bool SupportsHistory => true;

        public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrgRoleView);
        }

        public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrgRoleEditAndView);
        }

        public override bool IsAllowToEdit(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.SpecialOrgRoleFilterEdit);
        }

        protected override OrgRoleFilter InitializeNewRecord()
        {
            // A new role filter starts with every property at its type default.
            return new OrgRoleFilter();
        }

        protected override async ValueTask OpenRecord(OrgRoleFilterEditCtx editCtx)
        {
            AddEditOrgRoleForm entityForm = new AddEditOrgRoleForm(editCtx);
            // This flag is reset at the top of every pass and set only in the signing catch block,
            // so it alone decides whether the do-while repeats.
            bool isSignException;

            do
            {
                isSignException=false;
                try
                {
                    if (entityForm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
                    {
                        // The view-only test reads the form's context, while the insert test below
                        // reads the parameter's mode.
                        if (entityForm.EditCtx.EditMode != ProxyService.EditContext.ContextMode.ViewOnly)
                        {
                            OrgRoleFilterEditCtx context = entityForm.EditCtx;
                            AsyncOpLib.SimpleAsync.Execute(() => context.UpdateDataBase());

                            if (editCtx.EditMode == ProxyService.EditContext.ContextMode.Insert)
                            {
                                // Only inserts record the new id, which is read from the entity
                                // after UpdateDataBase has run.
                                SetRecentlyCreated(context.Entity.OrgRoleFilterId);
                            }
                        }
                    }
                }
                catch (SignException ex)
                {
                    ExceptionForm.Show(ex);
                    // Setting the flag makes the loop reopen the same form, so the user's input is
                    // kept for another attempt.
                    isSignException=true;
                }
            }
            while (isSignException);
        }

        public override void FindRecord()
        {
            FindOrgRole findForm = new FindOrgRole(CurrentFilter);
            // The filter changes only when the search form returns OK.
            if (findForm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
            {
                CurrentFilter = findForm.CurrentFilter;
            }

        }
    }
}
