/*
 * Navigator for official persons: it pages rows from the service and opens an add/edit dialog. It
 * passes no delete delegate, and InitializeNewRecord throws, so it offers no create. The dialog's
 * special-edit mode depends on the current operator's role credentials. A SignException during the
 * save reopens the same dialog.
 */
using AsyncOpLib;
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.Navigate;
using ErrorLib;
using ModelSignProvider;
using ProxyService;
using ProxyService.EditContext;
using System.Threading.Tasks;

namespace BaseLib.Navigators;

public class OfficialPersonNavigator : NavigatorEx<OfficialPersonView, OfficialPerson, OfficialPersonEditCtx, FilterOfficialPerson>
{
	public override bool SupportsHistory => true;

	public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
	{
		return currentCredentials.HasFlag(AppCredentials.AppCredentials.OfficialPersonView);
	}

	public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
	{
		return currentCredentials.HasFlag(AppCredentials.AppCredentials.OfficialPersonEditAndView);
	}

	public OfficialPersonNavigator(INavigatorExView view)
		: base(view, (FlexiCRMService.FilterPaged x) => DataSetPager.Service.GetOfficialPersonViewPaged(x), null, FlexiCRMFacilityCode.OfficialPerson)
	{
	}

	/// <summary>
	/// Creating an official person from this navigator is refused with NotSupportedException.
	/// </summary>
	protected override OfficialPerson InitializeNewRecord()
	{
		throw new System.NotSupportedException();
	}

	protected override ValueTask OpenRecord(OfficialPersonEditCtx editCtx)
	{
		// Credentials come from the current operator's role together with the operator's
		// supervisor flag, not from the credentials passed to IsAllowToRead or IsAllowToWrite.
		AppCredentials.AppCredentials rolesCredential = AppCredentialsMapping.GetRolesCredential(VolatileStorage.Instance.LoginContext.CurrentOperatorRole, VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor);

		bool specialEditRight = rolesCredential.HasFlag(AppCredentials.AppCredentials.SpecialOfficialPersonEdit);
		AddEditOfficialPersonForm addEditOfficialPersonForm = new AddEditOfficialPersonForm(editCtx, specialEditRight);
		bool rtr;
		do
		{
			rtr = false;
			try
			{
				// The save runs only on OK and outside view mode; the && means view mode is
				// checked after the dialog closes.
				if (addEditOfficialPersonForm.ShowDialog(_viewInterface as System.Windows.Forms.IWin32Window) == System.Windows.Forms.DialogResult.OK && editCtx.EditMode != ContextMode.View)
				{
					SimpleAsync.Execute(() => { return addEditOfficialPersonForm.EditCtx.UpdateDataBase(); });
				}
			}
			catch (SignException ex)
			{
				ErrorLib.ErrorMsg.ExceptionForm.Show(ex);
				// Setting rtr shows the same form again, with the user's entries kept in that
				// instance.
				rtr = true;
			}
		} while (rtr);
		return ValueTask.CompletedTask;
	}

	public override void FindRecord()
	{
		FindOfficialPerson find_form = new FindOfficialPerson(CurrentFilter);
		if (find_form.ShowDialog(_viewInterface as System.Windows.Forms.IWin32Window) == System.Windows.Forms.DialogResult.OK)
			CurrentFilter = find_form.CurrentFilter;
	}
}
