/*
 * Navigator for key devices: it pages device rows from the service, deletes them, and opens an
 * add/edit dialog that saves the record and its device users. Only SignException reopens the same
 * dialog after its message. The service error codes for registration number, serial number and
 * duplicate number-and-model each get their own message and then end the edit; any other service
 * error is rethrown. History is offered when browsing but not while editing.
 */
using AsyncOpLib;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.Navigate;
using ErrorLib;
using ModelSignProvider;
using ProxyService;
using ProxyService.EditContext;
using System;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using FlexiCRMService;
using System.Windows.Forms;
using BaseLib.AppCredentials;

namespace BaseLib.Navigators
{
	public class KeysDeviceNavigator : NavigatorEx<KeysDeviceView,
		KeysDevice,
		KeysDeviceEditCtx,
		FilterKeysDevice>
	{
		public override bool SupportsHistory
		{
			get
			{
				return true;
			}
		}
		public override bool SupportsHistoryInEditMode
		{
			get
			{
				// History is disabled while a record is open for editing, even though browsing
				// supports it.
				return false;
			}
		}

		public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
		{
			return currentCredentials.HasFlag(AppCredentials.AppCredentials.KeysDeviceView);
		}

		public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
		{
			return currentCredentials.HasFlag(AppCredentials.AppCredentials.KeysDeviceEditAndView);
		}

		public KeysDeviceNavigator(INavigatorExView view)
			: base(view,
			(x) => { return DataSetPager.Service.GetKeysDeviceViewPaged(x); }
				, (x) => { return DataSetPager.Service.DeleteKeysDevice(x); }
				, FlexiCRMFacilityCode.KeysDevice)
		{
		}

		/// <summary>
		/// Public and static so other code can create a device with the same defaults as this
		/// navigator; a new device starts in the Active state.
		/// </summary>
		public static KeysDevice InitializeNewRecordInternal()
		{
			return new KeysDevice { KeysDeviceStateId = KeysDeviceState.Active };
		}

		protected override KeysDevice InitializeNewRecord()
		{
			return InitializeNewRecordInternal();
		}

		protected override ValueTask OpenRecord(KeysDeviceEditCtx editCtx)
		{
			var formEntiry = new AddEditKeysDeviceForm(editCtx);
			bool rtr;
			// rtr is set only by the SignException handler, so the loop repeats only after a
			// signing failure, reusing the same form instance.
			do
			{
				rtr = false;
				try
				{
					if (formEntiry.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
					{
						// Pressing OK on a view-only record saves nothing.
						if (editCtx.EditMode != ContextMode.View)
						{
							try
							{
								// Device users are applied only after UpdateDataBase finishes,
								// since both awaits run in order inside one lambda.
								SimpleAsync.Execute(async () =>
								{
									await formEntiry.EditCtx.UpdateDataBase().ConfigureAwait(false);
									await formEntiry.ApplyDeviceUsers().ConfigureAwait(false);
								}); ;

								// The new id is read only after the save call returns, so it
								// reflects whatever the update left on the entity.
								if (editCtx.EditMode == ContextMode.Add)
									SetRecentlyCreated(formEntiry.EditCtx.Entity.KeysDeviceId);
							}
							catch (RpcException ex)
							{
								var code = WSErrorDecoder.ExtractCode(ex);
								switch (code)
								{
									case WSErrorCode.InvalidRegNumber:
										{
											ErrorLib.ErrorMsg.ExceptionForm.Show(
												ErrorLib.FlexiCRMSeverity.Fatal,
												ErrorLib.FlexiCRMFacilityCode.KeysDevice,
												ErrorLib.FlexiCRMErrorCode.E_KeysDeviceInvalidRegNumber);
										}
										// The break only leaves the switch; rtr stays false, so
										// the edit ends after the message without reopening the
										// form.
										break;
									case WSErrorCode.KeysDevicInvalidCetSerialNumber:
										{
											ErrorLib.ErrorMsg.ExceptionForm.Show(
												ErrorLib.FlexiCRMSeverity.Fatal,
												ErrorLib.FlexiCRMFacilityCode.KeysDevice,
												ErrorLib.FlexiCRMErrorCode.E_KeysDevicInvalidCetSerialNumber);
										}
										break;
									case WSErrorCode.KeysDeviceDuplicatedRegNumberAndModel:
										{
											// The message gets the formatted registration number
											// and the model name looked up in the cached model
											// list; FirstOrDefault yields null when no cached
											// model has the entity's model id.
											ErrorLib.ErrorMsg.ExceptionForm.Show(
												ErrorLib.FlexiCRMSeverity.Fatal,
												ErrorLib.FlexiCRMFacilityCode.KeysDevice,
												ErrorLib.FlexiCRMErrorCode.E_KeysDeviceDuplicatedRegNumberAndModel,
												ModelLayer.Format.RegNumber.FormatRegistryNumber(editCtx.Entity.RegNumber),
												DbUtils.CachedStorage.Instance
												.KeysDeviceModel
												.Where(m => m.KeysDeviceModelId == editCtx.Entity.KeysDeviceModelId)
												.Select(m => m.Name)
												.FirstOrDefault()
												);
										}
										break;
									default:
										// An unlisted code leaves the method, because the outer
										// handler catches only SignException.
										throw;
								}
							}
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

		public override void FindRecord()
		{
			FindKeysDevice find_form = new FindKeysDevice(CurrentFilter);
			if (find_form.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
				CurrentFilter = find_form.CurrentFilter;
		}

	}
}
