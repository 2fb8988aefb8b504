/*
 * Navigator for organization decrees: it pages decree rows from the service and opens an add/edit
 * dialog. It passes no delete delegate. New decrees get today's date for both the decree date and
 * the inure date. A SignException during the save reopens the same dialog.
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
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.Navigators;

public class OrgDecreeNavigator : NavigatorEx<OrgDecreeView, OrgDecree, OrgDecreeEditCtx, FilterOrgDecree>
{
	public override bool SupportsHistory { get { return true; } }

	public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
	{
		return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrgDecreeView);
	}

	public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
	{
		return currentCredentials.HasFlag(AppCredentials.AppCredentials.OrgDecreeEditAndView);
	}

	public OrgDecreeNavigator(INavigatorExView navigatorView)
		: base(
		navigatorView,
		(x) => { return DataSetPager.Service.GetOrgDecreeViewPaged(x); },
		null,
		FlexiCRMFacilityCode.OrgDecree)
	{ }

	protected override ValueTask OpenRecord(OrgDecreeEditCtx editCtx)
	{
		var addEditForm = new FormAddEditOrgDecree(editCtx);
		bool retry;
		do
		{
			// retry is set only by the SignException handler, so any other exception leaves the
			// loop and the method.
			retry = false;
			try
			{
				if (addEditForm.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
				{
					if (editCtx.EditMode != ContextMode.View)
					{
						var ctx = addEditForm.EditCtx;
						SimpleAsync.Execute(() => { return ctx.UpdateDataBase(); });

						// The id of a newly added decree is taken from the form's context after
						// the save.
						if (editCtx.EditMode == ContextMode.Add)
							SetRecentlyCreated(ctx.Entity.OrgDecreeId);
					}
				}
			}
			catch (SignException ex)
			{
				ErrorLib.ErrorMsg.ExceptionForm.Show(ex);
				retry = true;
			}
		} while (retry);
		return ValueTask.CompletedTask;
	}


	/// <summary>
	/// Public and static so the same date defaults can be applied to an existing instance. Taking
	/// the ticks of Now.Date drops the time and the Local kind: run at 15:30, both dates become
	/// that day at 00:00 with Kind Unspecified.
	/// </summary>
	public static void InitializeNewRecord(OrgDecree newItem)
	{
		newItem.DecreeDate = new DateTime(DateTime.Now.Date.Ticks, DateTimeKind.Unspecified);
		newItem.InureDate = new DateTime(DateTime.Now.Date.Ticks, DateTimeKind.Unspecified);
	}

	protected override OrgDecree InitializeNewRecord()
	{
		OrgDecree newItem = new OrgDecree();
		InitializeNewRecord(newItem);

		return newItem;

	}

	public override void FindRecord()
	{
		FindOrgDecree find_form = new FindOrgDecree(CurrentFilter);
		// This search form returns its result through FilterSettings, not CurrentFilter.
		if (find_form.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
			CurrentFilter = find_form.FilterSettings;
	}

}
