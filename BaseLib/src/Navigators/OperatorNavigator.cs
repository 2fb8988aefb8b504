/*
 * Navigator for operators: it pages, deletes, creates and edits operator records. The edit dialog
 * gets the login context's PKI interface, and its activation event goes through Activate. Activate
 * listens on the activation provider only for the length of one call, and a name-mismatch prompt
 * runs on the UI thread. After an operator is added, an optional initial password is set as a
 * separate step. SetPassword resets the selected operator's password and reopens its dialog when
 * the old password is rejected.
 */
using AsyncOpLib;
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.Navigate;
using CRMIFS.OperatorActivation;
using ErrorLib;
using ModelSignProvider;
using ProxyService;
using ProxyService.EditContext;
using System;
using System.Threading.Tasks;
using Grpc.Core;
using FlexiCRMService;
using System.Windows.Forms;

namespace BaseLib.Navigators;

public class OperatorNavigator : NavigatorEx<OperatorView, Operator, OperatorEditCtx, FilterOperator>
{
	public override bool SupportsHistory => true;

	public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
	{
		return currentCredentials.HasFlag(AppCredentials.AppCredentials.OperatorView);
	}

	public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
	{
		return currentCredentials.HasFlag(AppCredentials.AppCredentials.OperatorEditAndView);
	}

	public OperatorNavigator(INavigatorExView viewInterface)
		: base(viewInterface, (FlexiCRMService.FilterPaged x) => DataSetPager.Service.GetOperatorViewPaged(x), (FlexiCRMService.EntityId x) => DataSetPager.Service.DeleteOperator(x), FlexiCRMFacilityCode.Operator)
	{
	}

	/// <summary>
	/// A new operator cannot log on, is not a supervisor, and belongs to the same office as the
	/// current operator.
	/// </summary>
	protected override Operator InitializeNewRecord()
	{
		return new Operator
		{
			IsLogonEnabled = false,
			Supervisor = false,
			RAOfficeId = VolatileStorage.Instance.LoginContext.CurrentOperator.RAOfficeId
		};
	}
	protected override async ValueTask OpenRecord(OperatorEditCtx editCtx)
	{
		var formEntity = new AddEditOperatorForm(editCtx);
		formEntity.PkiInterface = VolatileStorage.Instance.LoginContext.PkiInterface;
		formEntity.OnActivate += formEntity_OnActivate;
		// continue shows the same form again after an error, and break ends editing; every path
		// that is not continued reaches a break.
		while (true)
		{
			if (formEntity.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
			{
				if (editCtx.EditMode != ContextMode.View)
				{
					try
					{
						var ctx = formEntity.EditCtx;
						SimpleAsync.Execute(() => { return ctx.UpdateDataBase(); });
						if (editCtx.EditMode == ContextMode.Add)
							SetRecentlyCreated(ctx.Entity.OperatorId);

						try
						{
							if (editCtx.EditMode == ContextMode.Add)
							{
								// The initial password is set only for a new operator that
								// received an id and only if the form holds a non-empty user
								// password.
								if (ctx.Entity.OperatorId.HasValue && !string.IsNullOrEmpty(formEntity.UserPassword))
								{
									await ChangeOperatorPwdForm.ResetOperatorPassword(ctx.Entity.OperatorId.Value, formEntity.AdminPassword, formEntity.UserPassword).ConfigureAwait(false);
								}
							}
							// The record is already saved at this point, so any password outcome
							// ends the edit rather than reopening the form.
							break;
						}
                        catch (Exception ex)
                        {
							// Every exception from the password step lands here; the code decides
							// whether one of the two known messages is shown, and anything else
							// goes to the generic exception form.
							var asd = WSErrorDecoder.ExtractCode(ex as RpcException);
							if (asd == WSErrorCode.PasswordVerificationFails)
                            {
								ErrorMsg.ExceptionForm.Show(
									FlexiCRMSeverity.Fatal,
									FlexiCRMFacilityCode.Operator,
									FlexiCRMErrorCode.E_OperPasswordChanged);
								break;
							}
							else if (asd == WSErrorCode.OperatorCertExpired)
							{
								ErrorMsg.ExceptionForm.Show(
									FlexiCRMSeverity.Fatal,
									FlexiCRMFacilityCode.Operator,
									FlexiCRMErrorCode.E_Operator_Cert_Expired);
								break;
							}
							ErrorMsg.ExceptionForm.Show(ex);
							break;
						}

					}
					catch (SignException ex)
					{
						ErrorLib.ErrorMsg.ExceptionForm.Show(ex);
						// A SignException from the save reopens the form so the user can try
						// again.
						continue;
					}
					catch (RpcException ex)
					{
						// Because the password step catches its own exceptions, this handler sees
						// errors from the save. Duplicate login name, inactive RA subdivision and
						// missing email each show a message and reopen the form, and other codes
						// are rethrown.
						var code = WSErrorDecoder.ExtractCode(ex);
						switch (code)
						{
							case WSErrorCode.DuplicatedUserName:
								{
									ErrorLib.ErrorMsg.ExceptionForm.Show(
										ErrorLib.FlexiCRMSeverity.Fatal,
										ErrorLib.FlexiCRMFacilityCode.Operator,
										ErrorLib.FlexiCRMErrorCode.E_DuplicateOperatorLoginName);
									continue;
								}
							case WSErrorCode.OperatorRASubNotActive:
								{
									ErrorLib.ErrorMsg.ExceptionForm.Show(
										ErrorLib.FlexiCRMSeverity.Fatal,
										ErrorLib.FlexiCRMFacilityCode.Operator,
										ErrorLib.FlexiCRMErrorCode.E_OperatorRASubNotActive);
									continue;
								}
							case WSErrorCode.OperatorEmailNotDefined:
								{
									ErrorLib.ErrorMsg.ExceptionForm.Show(
										ErrorLib.FlexiCRMSeverity.Fatal,
										ErrorLib.FlexiCRMFacilityCode.Operator,
										ErrorLib.FlexiCRMErrorCode.E_OperatorEmailNotDefined);
									continue;
								}
							default:
								throw;
						}
					}
				}
			}

			break;
		}
	}
	private void formEntity_OnActivate(object sender, AddEditOperatorForm.ActivateOperatorEventArgs e)
	{
		var thisForm = sender as AddEditOperatorForm;
		// Passes the form's edit context and future-certificate choice to Activate and writes its
		// success and cancel flags back into the event args for the form.
		e.ActivationSuccessful = Activate(thisForm.EditCtx, e.SearchFutureCertificate, out bool canceled);
		e.CanceledByUser = canceled;
	}

	public override void FindRecord()
	{
		FindOperator find_form = new FindOperator(CurrentFilter);
		if (find_form.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
			CurrentFilter = find_form.CurrentFilter;
	}

	public void SetPassword()
	{
		using (var form = new ChangeOperatorPwdForm(true))
		{
			bool mode_form = true;
			// mode_form becomes false after one pass that ends with OK or cancel. Only a rejected
			// old password skips that, so the dialog is shown again.
			while (mode_form)
			{
				try
				{
					if (form.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
					{
						SimpleAsync.Execute(() => { return ChangeOperatorPwdForm.ResetOperatorPassword(SelectedItem.Id, form.PasswordOld, form.PasswordNew); });
						ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Info, FlexiCRMFacilityCode.Operator, FlexiCRMErrorCode.I_Info_Operator_Password_Changed);
						// Clears the password fields after a successful change before the loop
						// exits.
						form.CleanPasswords(false);

					}
					mode_form = false;
				}
				catch (Grpc.Core.RpcException ex)
				{
					if (WSErrorDecoder.ExtractCode(ex) == WSErrorCode.PasswordVerificationFails)
					{
						// Only the old password is cleared before the error message is shown; the new
						// ones are kept.
						form.CleanPasswords(true);
						ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Fatal, FlexiCRMFacilityCode.Operator, FlexiCRMErrorCode.E_OperPasswordChanged);
					}
					else
						throw;
				}
			}
		}
	}

	public bool Activate(OperatorEditCtx operatorViewCtx, bool bFutureCert, out bool canceled)
	{
		IOperatorActivation actProvider = VolatileStorage.Instance.LoginContext.OperatorActivationProvider;
		// The callback is attached only for this call and removed in finally, so an exception
		// cannot leave it attached to the shared provider.
		EventHandler<ActivationEventArgs> callback = new EventHandler<ActivationEventArgs>(actProvider_ActivateRequestCallback);
		actProvider.ActivateRequestCallback += callback;
		bool bSuccess = false;
		bool canc = false;
		try
		{
			SimpleAsync.Execute(async () =>
			{
				// C# does not allow an out parameter to be captured in a lambda, so the lambda
				// writes the locals bSuccess and canc, which are copied out after the call.
				bSuccess = await actProvider.Activate(operatorViewCtx, bFutureCert, _viewInterface as Control, out canc).ConfigureAwait(false);
			});
		}
		finally
		{
			actProvider.ActivateRequestCallback -= callback;
		}
		canceled = canc;
		return bSuccess;
	}

	private void actProvider_ActivateRequestCallback(object sender, ActivationEventArgs e)
	{
		// Only name-mismatch requests are answered here; other kinds of ActivationEventArgs are
		// left unchanged.
		if (e is ActivationNameMismatchEventArgs)
		{
			ActivationNameMismatchEventArgs ea = e as ActivationNameMismatchEventArgs;
			// The message format gets the database name, the certificate name and the passport
			// number, in that order.
			String msg = string.Format(NavMsg.OperatorNameMismatchFormat, ea.DataBaseName, ea.CertificateName, ea.PassportNumber);
			((System.Windows.Forms.Control)_viewInterface).Invoke(delegate
			{
				// Control.Invoke runs the prompt synchronously on the view's UI thread, so
				// ea.Result is set before the handler returns to the provider; Yes accepts the
				// mismatch and any other answer rejects it.
				if (MessageBox.Show(msg, NavMsg.OperCertWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					ea.Result = true;
				else
					ea.Result = false;
			});
		}
	}
}
