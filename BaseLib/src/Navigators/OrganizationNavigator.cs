/*
 * Navigator for organizations: it pages, deletes, creates and edits organization records through
 * the service. A new organization starts in the current operator's RA office with fixed default
 * values. A SignException during the save shows its message and reopens the same dialog, and newly
 * added organizations are marked as recently created.
 */
using AsyncOpLib;
using BaseLib.AppCredentials;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.Navigate;
using BaseLib.EntityDialogs;
using ErrorLib;
using ModelSignProvider;
using ProxyService;
using ProxyService.EditContext;
using System.Threading.Tasks;

namespace BaseLib.Navigators
{
	public class OrganizationNavigator
		: NavigatorEx<OrganizationView,
		Organization,
		OrganizationEditCtx,
		FilterOrganization>
	{
		public override bool SupportsHistory { get { return true; } }

		public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
		{
			return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrganizationView);
		}

		public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
		{
			return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrganizationEditAndView);
		}

		public OrganizationNavigator(INavigatorExView view)
			: base(view,
			(x) => { return DataSetPager.Service.GetOrganizationViewPaged(x); }
				, (x) => { return DataSetPager.Service.DeleteOrganization(x); }
				, FlexiCRMFacilityCode.Organization)
		{
		}

		protected override ValueTask OpenRecord(OrganizationEditCtx editCtx)
		{
			var formEntiry = new AddEditOrganizationForm(editCtx);
			bool rtr;
			do
			{
				// rtr becomes true only in the SignException handler, so other exceptions leave
				// the loop.
				rtr = false;
				try
				{
					if (formEntiry.ShowDialog(_viewInterface as System.Windows.Forms.IWin32Window) == System.Windows.Forms.DialogResult.OK)
					{
						if (editCtx.EditMode != ContextMode.View)
						{
							// The save uses the editCtx passed in, not the form's EditCtx
							// property, unlike the other navigators.
							SimpleAsync.Execute(() => { return editCtx.UpdateDataBase(); });

							// The new organization's id is read from the entity after the save.
							if (editCtx.EditMode == ContextMode.Add)
								SetRecentlyCreated(editCtx.Entity.OrganizationId);
						}
					}
				}
				catch (SignException ex)
				{
					ErrorLib.ErrorMsg.ExceptionForm.Show(ex);
					rtr = true;
				}
			} while (rtr);
			return ValueTask.CompletedTask;
		}

		protected override Organization InitializeNewRecord()
		{
			// The office comes from the logged-in operator, so organizations are created in that
			// operator's office.
			Organization newItem = new Organization { RAOfficeId = VolatileStorage.Instance.LoginContext.CurrentOperator.RAOfficeId };
			newItem.CountryId = 804;
			newItem.IsDistrictOfCity = false;
			return newItem;
		}

		public override void FindRecord()
		{
			FindOrganization find_form = new FindOrganization(CurrentFilter);
			// A cancelled search keeps the current filter.
			if (find_form.ShowDialog(_viewInterface as System.Windows.Forms.IWin32Window) == System.Windows.Forms.DialogResult.OK)
				CurrentFilter = find_form.CurrentFilter;
		}

	}
}
