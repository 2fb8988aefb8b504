/*
 * A WinForms user control that shows the certificate status of one PKI end entity or one cert link
 * and, for an end entity, runs request, revoke, block and unblock commands through an IPki
 * backend. Setting Entity loads the stored client state; GetCertStatus then asks the backend for
 * two statuses (digital signature and key agreement), fills one tab per status, derives a new
 * client state from the digital signature status and enables the toolbar buttons. Each command
 * logs a history event on success and ends with a status refresh. Both the displayed status and a
 * background pass keep the stored cert link rows in step with the backend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using AsyncOpLib;
using BaseLib.DbUtils;
using BaseLib.EntityDialogs;
using BaseLib.ListItems;
using BaseLib.PkiLog;
using CRMIFS.PKI;
using CustLib;
using CustLib.PKI;
using DataAccessLayer;
using ErrorLib;
using ErrorLib.ErrorMsg;
using FlexiCRMService;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;

namespace BaseLib.CertInfoControl
{
	public class CertInfoControl : UserControl
	{
		/// <summary>
		/// Backend for every status query and command; it must be set before Entity is used with
		/// GetCertStatus or any button.
		/// </summary>
		private IPki _pkiInterface;
		/// <summary>
		/// Stored client state of the current end entity, loaded by the Entity setter and changed
		/// in place by SetStateOfClient.
		/// </summary>
		private StateOfClient stateOfClient;
		private bool _isReadOnly;
		/// <summary>
		/// Typed view of _entity; at most one of this and _certLink is non-null, and both are null
		/// when Entity is null.
		/// </summary>
		private PkiEndEntity _pkiEndEntity;
		private CertLink _certLink;

		private ModelEntity _entity;

		/// <summary>
		/// Parameterless callback that WrapPKIOperation runs inside its error handling.
		/// </summary>
		private delegate void pkioperation();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ToolStrip toolStripCertControl;
		private System.Windows.Forms.ToolStripButton cmdRequest;
		private System.Windows.Forms.ToolStripButton cmdRevoke;
		private System.Windows.Forms.ToolStripButton cmdBlock;
		private System.Windows.Forms.ToolStripButton cmdUnblock;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button buttonInfo;
		private System.Windows.Forms.Button cmdRefreshStatus;
		private System.Windows.Forms.TabControl tabControlCertificates;
		private System.Windows.Forms.TabPage tabDigitalSignature;
		private System.Windows.Forms.ListView listViewCertParamDigitalSignature;
		private System.Windows.Forms.ColumnHeader columnParam;
		private System.Windows.Forms.ColumnHeader columnValue;
		private System.Windows.Forms.TabPage tabKeyAgreement;
		private System.Windows.Forms.ListView listViewCertParamKeyAgreement;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;

		public CertInfoControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// settngs initial view
			tabControlCertificates.TabPages.Remove(tabDigitalSignature);
			tabControlCertificates.TabPages.Remove(tabKeyAgreement);
		}

		#region Properties
		public IPki PkiInterface
		{
			get
			{
				return _pkiInterface;
			}
			set
			{
				_pkiInterface = value;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return _isReadOnly;
			}
			set
			{
				_isReadOnly = value;
				// Disabling the whole strip blocks the commands even if ProcesButtons would enable
				// a button; ProcesButtons also reads this flag.
				toolStripCertControl.Enabled = !value;
			}
		}

		/// <summary>
		/// When true, ProcesButtons turns off Request, Revoke and Unblock after its normal checks,
		/// so at most Block stays enabled.
		/// </summary>
		public bool BlockOnly
		{
			get;
			set;
		}

		/// <summary>
		/// Set to true by SetStateOfClient when it writes a changed state to the database; nothing
		/// here sets it back to false.
		/// </summary>
		public bool StateOfClientUpdated
		{
			get;
			private set;
		}

		public ModelEntity Entity
		{
			get
			{
				return _entity;
			}
			set
			{
				// An unsupported type throws before any field changes, so the control keeps its
				// previous entity.
				if (value is PkiEndEntity ||
					value is CertLink ||
					value == null)
				{
					_entity = value;
				}
				else
				{
					throw new NotSupportedException("Only PkiEndEntity and CertLink are supported");
				}
				_pkiEndEntity = value as PkiEndEntity;
				_certLink = value as CertLink;
				// Commands apply only to end entities; a cert link is shown read-only without the
				// toolbar.
				toolStripCertControl.Visible = _pkiEndEntity != null;
				if (_pkiEndEntity != null)
				{
					// Blocks the UI thread until the stored state arrives.
					stateOfClient = DataSetPager.Service.GetStateOfClient(_pkiEndEntity.PkiEndEntityId.Value)
						.GetResultSync();
					stateOfClient.IsAutoUpdated = false;
					// Passes the stored id back in, so the database check normally finds no
					// change; the call still publishes StateOfCleint and raises ClientStateChanged
					// when the id is known in the cached state list.
					SetStateOfClient(stateOfClient.ActualStateId);
				}
			}
		}

		/// <summary>
		/// Used only when syncing a cert link that has no end entity: an operator certificate is
		/// tied to this operator's EntityId.
		/// </summary>
		public Operator Operator
		{
			get;
			set;
		}

		#endregion Properties

		/// <summary>
		/// Shows every failure in an error form instead of letting it escape, so callers go on (for
		/// example to refresh status) after a failed command. The only exception that escapes is a
		/// gRPC error with the object-does-not-exist code, which is rethrown to the caller.
		/// </summary>
		private void WrapPKIOperation(pkioperation operation)
		{
			try
			{
				operation();
			}
			catch (Grpc.Core.RpcException ex)
			{
				switch (WSErrorDecoder.ExtractCode(ex))
				{
					case WSErrorCode.CodeObjectDoesNotExist:
						throw;//object not exists or no permission
					case WSErrorCode.CodeActiveCAConfigurationNotFound:
						// A missing active CA configuration gets its own message; every other gRPC
						// code falls to the generic service fault with the exception attached.
						ExceptionForm.Show(
							ErrorLib.FlexiCRMSeverity.SvError,
							ErrorLib.FlexiCRMFacilityCode.FacilityPKIApp,
							ErrorLib.FlexiCRMErrorCode.ErrorCAConfigurationNotFound);
						break;
					default:
						ExceptionForm.Show(
							ErrorLib.FlexiCRMSeverity.SvError,
							ErrorLib.FlexiCRMFacilityCode.FacilityPKIApp,
							ErrorLib.FlexiCRMErrorCode.ErrorServiceFault,
							ex);
						break;
				}
			}
			catch (Exception ex)
			{
				ErrorLib.ErrorMsg.ExceptionForm.Show(
					ErrorLib.FlexiCRMSeverity.SvError,
					ErrorLib.FlexiCRMFacilityCode.FacilityPKIApp,
					ErrorLib.FlexiCRMErrorCode.ErrorServiceFault, ex);
			}
		}

		private void cmdRequest_Click(object sender, EventArgs e)
		{
			// Declared outside the callback so the log row written inside it can be patched after
			// the status refresh.
			CAActionsHistory logEvent = null;
			if (_pkiEndEntity != null)
			{
				WrapPKIOperation(delegate()
				{
					DateTime timeStarted = DateTime.Now;
					PkiRequestConfig cfg;
					// ConfigureRequest fills cfg (reason source and details used in the log); any
					// result other than success skips the request and is reported as is.
					PkiResult result = _pkiInterface.ConfigureRequest(
						_pkiEndEntity, out cfg,
						PkiAvailCmd.pkiCmdRequest, this);
					if (result == PkiResult.pkiSucess)
					{
						PkiRequestResult requestResult = _pkiInterface.Request(
							_pkiEndEntity, cfg,
							CachedStorage.Instance.ConfigurationOptions,
							this);

						result = requestResult.Result;

						if (requestResult.Result == PkiResult.pkiSucess)
						{
							// The cert link id is passed as null here because the link for a new
							// certificate is looked up only after the status refresh below.
							logEvent = PkiLogWriter.WriteLogEvent(
								_pkiEndEntity,
								timeStarted,
								CertActionTypeConst.ctCertApplyLocal,
								cfg.ReasonSource,
								cfg.ReasonDetails,
								null,
								requestResult.RequestStatus,
								requestResult.RequestExecuted
							).GetResultSync();
						}
					}
					ShowRequestResult(result);
				});
				// Refreshes the tabs and stores cert links for the new status, so CertLinkId below
				// can find the newest link.
				GetCertStatus();
				if (logEvent != null)
				{
					SimpleAsync.Execute(async () =>
					{
						// CertLinkId may run a database query; the log row is updated only when
						// the id differs, for example from null to the new link.
						var certLinkId = CertLinkId;
						if (logEvent.CertLinkId != certLinkId)
						{
							logEvent.CertLinkId = certLinkId;
							await new CAActionsHistoryEditCtx(
								logEvent, ContextMode.EditContextModeEdit,
								VolatileStorage.Instance.LoginContext.SignProvider).UpdateDataBase();
						}
					});
				}
			}
		}

		private void cmdRevoke_Click(object sender, EventArgs e)
		{
			if (_pkiEndEntity != null)
			{
				WrapPKIOperation(delegate()
				{
					DateTime timeStarted = DateTime.Now;
					PkiRequestConfig cfg;
					// Same sequence as a request: configure, run the command, log on success, show
					// the result, then refresh.
					PkiResult result = _pkiInterface.ConfigureRequest(
						_pkiEndEntity, out cfg,
						PkiAvailCmd.pkiCmdRevoke, this);
					if (result == PkiResult.pkiSucess)
					{
						PkiRequestResult requestResult = _pkiInterface.Revoke(
							_pkiEndEntity, cfg, this);
						if (requestResult.Result == PkiResult.pkiSucess)
						{
							// CertLinkId is read after the revoke call, from the entity's cert
							// link as stored before the refresh.
							PkiLogWriter.WriteLogEvent(
								_pkiEndEntity,
								timeStarted,
								CertActionTypeConst.ctCertRevokeDeleteLocal,
								cfg.ReasonSource,
								cfg.ReasonDetails,
								CertLinkId,
								requestResult.RequestStatus,
								requestResult.RequestExecuted
							).GetResultSync();
						}
					}
					ShowRequestResult(result);
				});
				GetCertStatus();
			}
		}

		private void cmdBlock_Click(object sender, EventArgs e)
		{
			if (_pkiEndEntity != null)
			{
				WrapPKIOperation(delegate()
				{
					DateTime timeStarted = DateTime.Now;
					PkiRequestConfig cfg;
					// Block follows the same configure, execute, log and refresh sequence as
					// revoke.
					PkiResult result = _pkiInterface.ConfigureRequest(
						_pkiEndEntity, out cfg,
						PkiAvailCmd.pkiCmdBlock, this);
					if (result == PkiResult.pkiSucess)
					{
						PkiRequestResult requestResult = _pkiInterface.Block(
							_pkiEndEntity, cfg, this);

						if (requestResult.Result == PkiResult.pkiSucess)
						{
							PkiLogWriter.WriteLogEvent(
								_pkiEndEntity,
								timeStarted,
								CertActionTypeConst.ctCertBlockLocal,
								cfg.ReasonSource,
								cfg.ReasonDetails,
								CertLinkId,
								requestResult.RequestStatus,
								requestResult.RequestExecuted
							).GetResultSync();
						}
					}
					ShowRequestResult(result);
				});
				GetCertStatus();
			}
		}

		private void cmdUnblock_Click(object sender, EventArgs e)
		{
			if (_pkiEndEntity != null)
			{
				WrapPKIOperation(delegate()
				{
					DateTime timeStarted = DateTime.Now;
					PkiRequestConfig cfg;
					// Unblock follows the same configure, execute, log and refresh sequence as
					// revoke.
					PkiResult result = _pkiInterface.ConfigureRequest(
						_pkiEndEntity, out cfg,
						PkiAvailCmd.pkiCmdUnblock, this);
					if (result == PkiResult.pkiSucess)
					{
						PkiRequestResult requestResult = _pkiInterface.Unblock(
							_pkiEndEntity, cfg, this);

						if (requestResult.Result == PkiResult.pkiSucess)
						{
							PkiLogWriter.WriteLogEvent(
								_pkiEndEntity,
								timeStarted,
								CertActionTypeConst.ctCertUnblockLocal,
								cfg.ReasonSource,
								cfg.ReasonDetails,
								CertLinkId,
								requestResult.RequestStatus,
								requestResult.RequestExecuted
							).GetResultSync();
						}
					}
					ShowRequestResult(result);
				});
				GetCertStatus();
			}
		}

		/// <summary>
		/// Maps a backend result to a message box; results not listed here, such as
		/// pkiProfileNotSupported, show nothing.
		/// </summary>
		private void ShowRequestResult(PkiResult result)
		{
			switch (result)
			{
				case PkiResult.pkiSucess:
					ExceptionForm.Show(
					   ErrorLib.FlexiCRMSeverity.SvInfoLog,
					   ErrorLib.FlexiCRMFacilityCode.FacilityPKIApp,
					   ErrorLib.FlexiCRMErrorCode.InfoPkiRequestSucess);
					break;

				case PkiResult.pkiEmptyCommand:
					ExceptionForm.Show(
					   ErrorLib.FlexiCRMSeverity.SvWaning,
					   ErrorLib.FlexiCRMFacilityCode.FacilityPKIApp,
					   ErrorLib.FlexiCRMErrorCode.WarningPkiEmptyCommand);
					break;

				case PkiResult.pkiNoOpterator:
					ExceptionForm.Show(
					   ErrorLib.FlexiCRMSeverity.SvWaning,
					   ErrorLib.FlexiCRMFacilityCode.FacilityPKIApp,
					   ErrorLib.FlexiCRMErrorCode.WarningPkiNoOpterator);
					break;

				case PkiResult.pkiImpossibleCommand:
					ExceptionForm.Show(
						ErrorLib.FlexiCRMSeverity.SvError,
						ErrorLib.FlexiCRMFacilityCode.FacilityPKIApp,
						ErrorLib.FlexiCRMErrorCode.ErrorPkiImpossibleCommand);
					break;

				case PkiResult.pkiCanceledByUser:
					ExceptionForm.Show(
						ErrorLib.FlexiCRMSeverity.SvInfoLog,
						ErrorLib.FlexiCRMFacilityCode.FacilityPKIApp,
						ErrorLib.FlexiCRMErrorCode.ErrorPkiCanceledByUser);
					break;
			}
		}

		private string FormatState(PkiStatus status)
		{
			// The enum name doubles as the resource key; when no resource exists the raw name is
			// shown.
			string name = Enum.GetName(typeof(PkiObjState), status.State);
			string rcName = PkiObjStatusRes.ResourceManager.GetString(name);

			StringBuilder sb = new StringBuilder(string.IsNullOrEmpty(rcName) ? name : rcName);

			// Pending operations are appended after the state; the built-in fallbacks carry their
			// own leading comma, resource strings are appended as they are.
			if (status.Revoking)
			{
				rcName = PkiObjStatusRes.ResourceManager.GetString("REVOKING");
				sb.Append(string.IsNullOrEmpty(rcName) ? ", REVOKING" : rcName);
			}
			if (status.Blocking)
			{
				rcName = PkiObjStatusRes.ResourceManager.GetString("BLOCKING");
				sb.Append(string.IsNullOrEmpty(rcName) ? ", BLOCKING" : rcName);
			}
			if (status.Resuming)
			{
				rcName = PkiObjStatusRes.ResourceManager.GetString("RESUMING");
				sb.Append(string.IsNullOrEmpty(rcName) ? ", RESUMING" : rcName);
			}
			return sb.ToString();
		}

		private void AddCertParam(string paramName, string value, ListView listViewCertParam)
		{
			var item = new ListViewItem(new string[] { paramName, value });
			listViewCertParam.Items.Add(item);
		}

		private string FormatDateTime(DateTime datetime)
		{
			// ToLocalTime treats a value of unspecified kind as UTC and leaves a local value
			// unchanged.
			var localTime = datetime.ToLocalTime();
			return localTime.ToLongDateString() + " " + localTime.ToLongTimeString();
		}

		/// <summary>
		/// Fills one tab from a status, or hides it when status is null, and works out the client
		/// state id. That id is written only when setStateOfClient is true, which GetCertStatus
		/// passes only for the digital signature tab.
		/// </summary>
		private void ShowCertStatus(
			PkiStatus status,
			ListView listViewCertParam,
			TabPage tabPage,
			bool setStateOfClient)
		{
			listViewCertParam.Items.Clear();
			// Starting value is the stored state, or the error state when none was loaded; both
			// branches below overwrite it.
			var stateOfClientId = PkiEndEntityStateConst.ClientStateError;
			if (stateOfClient != null)
			{
				stateOfClientId = (PkiEndEntityStateConst)stateOfClient.ActualStateId;
			}
			// The tab keeps its status so buttonInfo_Click can open the HTML of the selected tab.
			tabPage.Tag = status;
			if (status != null)
			{
				if (!tabControlCertificates.TabPages.Contains(tabPage))
				{
					tabControlCertificates.TabPages.Add(tabPage);
				}
				AddCertParam(PkiParamRes.State, FormatState(status), listViewCertParam);

				if (!string.IsNullOrEmpty(status.CertSerialNumber))
				{
					AddCertParam(
						PkiParamRes.CertSerialNumber, status.CertSerialNumber, listViewCertParam);
				}

				if (status.KeyValidFrom.HasValue)
				{
					AddCertParam(PkiParamRes.KeyValidFrom,
						FormatDateTime(status.KeyValidFrom.Value), listViewCertParam);
				}

				if (status.KeyValidBefore.HasValue)
				{
					AddCertParam(PkiParamRes.KeyValidBefore,
						FormatDateTime(status.KeyValidBefore.Value), listViewCertParam);
				}

				if (status.CertValidFrom.HasValue)
				{
					AddCertParam(
						PkiParamRes.CertValidFrom,
						FormatDateTime(status.CertValidFrom.Value), listViewCertParam);
				}

				if (status.CertValidBefore.HasValue)
				{
					AddCertParam(PkiParamRes.CertValidBefore,
						FormatDateTime(status.CertValidBefore.Value), listViewCertParam);
				}

				if (status.Issued.HasValue)
				{
					AddCertParam(PkiParamRes.Issued,
						FormatDateTime(status.Issued.Value), listViewCertParam);
				}

				if (status.BlockDate.HasValue)
				{
					AddCertParam(PkiParamRes.BlockDate,
						FormatDateTime(status.BlockDate.Value), listViewCertParam);
				}

				if (status.RevokeDate.HasValue)
				{
					AddCertParam(PkiParamRes.RevokeDate,
						FormatDateTime(status.RevokeDate.Value), listViewCertParam);
				}

				if (status.BlockCount.HasValue)
				{
					AddCertParam(PkiParamRes.BlockCount,
						status.BlockCount.Value.ToString(), listViewCertParam);
				}

				if (!string.IsNullOrEmpty(status.SubjectCommonName))
				{
					AddCertParam(PkiParamRes.SubjectCommonName, status.SubjectCommonName, listViewCertParam);
				}

				if (!string.IsNullOrEmpty(status.PSPNumber))
				{
					AddCertParam(PkiParamRes.PSPNumber, status.PSPNumber, listViewCertParam);
				}

				if (!string.IsNullOrEmpty(status.Title))
				{
					AddCertParam(PkiParamRes.Title, status.Title, listViewCertParam);
				}

				if (!string.IsNullOrEmpty(status.SubjectOrganizationName))
				{
					AddCertParam(PkiParamRes.SubjectOrganizationName,
						status.SubjectOrganizationName, listViewCertParam);
				}

				if (!string.IsNullOrEmpty(status.SubjectOrganizationalUnitName))
				{
					AddCertParam(PkiParamRes.SubjectOrganizationalUnitName,
						status.SubjectOrganizationalUnitName, listViewCertParam);
				}

				AddCertParam(PkiParamRes.StartCert,
					status.IsStartCert ? PkiParamRes.Yes : PkiParamRes.No, listViewCertParam);

				// Resizes to content after all rows are added; optional fields with no value add
				// no row.
				listViewCertParam.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

				// A start certificate maps to the uninitiated state only when it is locked; an
				// unlocked one maps to an error state.
				if (status.IsStartCert)
				{
					if (!status.State.HasFlag(PkiObjState.pkiObjLocked))
					{
						stateOfClientId = PkiEndEntityStateConst.ClientStateUninitCertError;
					}
					else
					{
						stateOfClientId = PkiEndEntityStateConst.ClientStateUninitiatedCert;
					}
				}
				else
				{
					// Pending operations take precedence over the plain state: revoking wins over
					// everything; with both blocking and resuming set, a locked certificate counts
					// as blocked-resumed and an unlocked one as blocked.
					if (status.Revoking)
					{
						stateOfClientId = PkiEndEntityStateConst.ClientStateRevoking;
					}
					else if (status.Blocking && status.Resuming)
					{
						stateOfClientId = status.State.HasFlag(PkiObjState.pkiObjLocked) ?
							PkiEndEntityStateConst.ClientStateBlockedResumed :
							PkiEndEntityStateConst.ClientStateBlocked;
					}
					else if (status.Blocking)
					{
						stateOfClientId = PkiEndEntityStateConst.ClientStateBlocked;
					}
					else if (status.Resuming)
					{
						stateOfClientId = PkiEndEntityStateConst.ClientStateBlockedResumed;
					}
					else if (status.State.HasFlag(PkiObjState.pkiObjLocked))
					{
						stateOfClientId = PkiEndEntityStateConst.ClientStateCertRevoked;
					}
					else
					{
						if (!status.HasCertificate)
						{
							stateOfClientId = PkiEndEntityStateConst.ClientStateError;
						}
						else
						{
							stateOfClientId = PkiEndEntityStateConst.ClientStateCertValid;
						}
					}
				}
			}
			else
			{
				// A missing status always maps to the error state and hides the tab.
				stateOfClientId = PkiEndEntityStateConst.ClientStateError;
				if (tabControlCertificates.TabPages.Contains(tabPage))
				{
					tabControlCertificates.TabPages.Remove(tabPage);
				}
			}
			if (setStateOfClient)
			{
				SetStateOfClient((byte)stateOfClientId);
			}

			// Only when the end entity is not deleted (or when no end entity is set, as for a
			// plain cert link), the stored cert link for this serial number is brought in line
			// with the status just shown. Execute waits for this to end before the panel goes on.
			if (status != null && _pkiEndEntity?.Deleted == null)
			{
				SimpleAsync.Execute(async () =>
				{
					await new CertLinkHelper(status.CertSerialNumber)
                        .EditTransaction(ctx =>
                        {
                            // The link gets the end entity id when there is one; otherwise only an
                            // operator certificate is tied to the operator's entity, and other
                            // links keep their owner.
                            var pkiEndEntityId = _pkiEndEntity?.PkiEndEntityId;
                            if (pkiEndEntityId != null)
                            {
                                ctx.Entity.PkiEntityId = pkiEndEntityId.Value;
                            }
                            else
                            {
                                if (ctx.Entity.IsOperatorCert)
                                {
                                    var entityId = Operator?.EntityId;
                                    if (entityId != null)
                                    {
                                        ctx.Entity.PkiEntityId = entityId.Value;
                                    }
                                }
                            }
                            CertLinkHelper.UpdateFields(ctx.Entity, status);
                            return ValueTask.CompletedTask;
                        }, VolatileStorage.Instance.LoginContext.SignProvider);
                });
			}
		}

		/// <summary>
		/// Returns the shown link's own id, or for an end entity the newest non-operator link
		/// (highest CertLinkId, one row page), or null when there is none.
		/// </summary>
		private long? CertLinkId
		{
			get
			{
				if (_certLink != null)
				{
					return _certLink.CertLinkId;
				}
				if (_pkiEndEntity != null)
				{
					var filter = new Filter
					{
						OrderByClause = " CertLinkId DESC",
						WhereClause = $" PkiEntityId = {_pkiEndEntity.PkiEndEntityId} AND IsOperatorCert <> 1"
					};
					var filterPaged = new FilterPaged(filter, new Paged
					{
						CurentPage = 0,
						PageSize = 1,
						TotalRow = 0
					});
					// Runs synchronously on the caller's thread.
					var certLinks = DataSetPager.Service.GetCertLinkPaged(filterPaged).GetResultSync().Result;
					if (certLinks.Length > 0)
					{
						return certLinks[0].CertLinkId;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Enables the four commands from the backend's list for the current state; a null status
		/// is treated as a not-existing object, so for example only a request may be offered.
		/// </summary>
		private void ProcesButtons(PkiStatus status)
		{
			PkiAvailCmd avail;
			if (IsReadOnly)
			{
				avail = PkiAvailCmd.pkiCmdNone;
			}
			else
			{
				avail =
					_pkiInterface.GetAvailableCommands(status != null ? status.State : PkiObjState.pkiObjNotExist);
			}
			// Any pending revoke, block or resume disables all four commands regardless of what
			// the backend allows.
			if (status != null &&
				(status.Resuming || status.Revoking || status.Blocking))
			{
				cmdRequest.Enabled = cmdRevoke.Enabled = cmdBlock.Enabled = cmdUnblock.Enabled = false;
			}
			else
			{
				cmdRequest.Enabled = avail.HasFlag(PkiAvailCmd.pkiCmdRequest);
				cmdRevoke.Enabled = avail.HasFlag(PkiAvailCmd.pkiCmdRevoke);
				cmdBlock.Enabled = avail.HasFlag(PkiAvailCmd.pkiCmdBlock);
				cmdUnblock.Enabled = avail.HasFlag(PkiAvailCmd.pkiCmdUnblock);
			}
			// Info is available only when the status carries HTML; a null status disables it.
			buttonInfo.Enabled = !string.IsNullOrEmpty(status?.Html);
			if (BlockOnly)
			{
				cmdRequest.Enabled = cmdRevoke.Enabled = cmdUnblock.Enabled = false;
			}
		}

		/// <summary>
		/// Brings one stored cert link in line with the backend: it prefers the digital signature
		/// certificate, then the key agreement one, and marks the link revoked now when neither has
		/// a certificate.
		/// </summary>
		private async Task UpdateCertLink(CertLink certLink)
		{
			// Links already marked deleted are left alone.
			if (certLink?.Deleted != null) return;

			PkiStatus statusDigitalSignature = null;
			PkiStatus statusKeyAgreement = null;
			PkiResult result = _pkiInterface.GetStatusSync(certLink, out statusDigitalSignature, out statusKeyAgreement);
			// Other results (errors, cancel) leave the link unchanged; profile-not-supported still
			// goes on, with both statuses possibly null, which ends in the revoked branch.
			if (result != PkiResult.pkiSucess && result != PkiResult.pkiProfileNotSupported) return;

			await new CertLinkHelper(certLink)
				.EditTransaction(ctx =>
				{
					// Reads _pkiEndEntity when the transaction runs, so the link is tied to
					// whatever end entity the control holds at that time.
					ctx.Entity.PkiEntityId = this._pkiEndEntity.PkiEndEntityId.Value;
					if (statusDigitalSignature?.HasCertificate == true)
					{
						CertLinkHelper.UpdateFields(
							ctx.Entity, statusDigitalSignature);
					}
					else
					{
						if (statusKeyAgreement?.HasCertificate == true)
						{
							CertLinkHelper.UpdateFields(
								ctx.Entity, statusKeyAgreement);
						}
						else
						{
							ctx.Entity.Revoked = DateTime.Now;
						}
					}
					return ValueTask.CompletedTask;
				}, VolatileStorage.Instance.LoginContext.SignProvider, true).ConfigureAwait(false);
		}

		/// <summary>
		/// Re-checks every open non-operator cert link of the end entity against the backend, each
		/// on its own thread-pool task.
		/// </summary>
		private void UpdatePkiEndEntityCertLinks()
		{
			if (_pkiEndEntity?.Deleted != null) return;

			WrapPKIOperation(() =>
			{
				SimpleAsync.Execute(async () =>
				{
					// Only links not yet revoked are read, at most 4096 in one page.
					var filter = new Filter
					{
						WhereClause =
							$" PkiEntityId = {_pkiEndEntity.PkiEndEntityId} AND Revoked IS NULL AND IsOperatorCert <> 1",
					};
					var filterPaged = new FilterPaged(filter, new Paged
					{
						CurentPage = 0,
						PageSize = 4096,
						TotalRow = 0
					});
					var certLinks = (CertLink[])await DataSetPager.Service.GetCertLinkPaged(filterPaged)
						.ConfigureAwait(false);
					// Task.Run moves each UpdateCertLink, with its synchronous GetStatusSync call,
					// off the calling thread, so the links are checked in parallel.
					await Task.WhenAll(
						certLinks.Select(
							certLink => Task.Run(() => UpdateCertLink(certLink)))
					).ConfigureAwait(false);
				});
			});
		}

		/// <summary>
		/// Called after every command, by the refresh button and from outside. With neither an end
		/// entity nor a cert link set, the result stays profile-not-supported and both tabs are
		/// hidden.
		/// </summary>
		public void GetCertStatus()
		{
			WrapPKIOperation(delegate()
			{
				PkiStatus statusDigitalSignature = null;
				PkiStatus statusKeyAgreement = null;
				PkiResult result = PkiResult.pkiProfileNotSupported;

				if (_pkiEndEntity != null)
				{
					result = _pkiInterface.GetStatus(_pkiEndEntity, out statusDigitalSignature, out statusKeyAgreement, this);
				}
				else if (_certLink != null)
				{
					result = _pkiInterface.GetStatus(_certLink, out statusDigitalSignature, out statusKeyAgreement, this);
				}
				// A not-existing object is treated as no status, so its tab is hidden rather than
				// shown empty.
				if (statusDigitalSignature != null && statusDigitalSignature.State == PkiObjState.pkiObjNotExist)
				{
					statusDigitalSignature = null;
				}

				if (statusKeyAgreement != null && statusKeyAgreement.State == PkiObjState.pkiObjNotExist)
				{
					statusKeyAgreement = null;
				}
				switch (result)
				{
					case PkiResult.pkiSucess:
						ShowCertStatus(statusDigitalSignature, listViewCertParamDigitalSignature, tabDigitalSignature, true);
						ShowCertStatus(statusKeyAgreement, listViewCertParamKeyAgreement, tabKeyAgreement, false);
						// The buttons follow the digital signature status, or the key agreement
						// one when there is no signature status.
						ProcesButtons(statusDigitalSignature ?? statusKeyAgreement);
						break;
					case PkiResult.pkiProfileNotSupported:
						ShowCertStatus(null, listViewCertParamDigitalSignature, tabDigitalSignature, true);
						ShowCertStatus(null, listViewCertParamKeyAgreement, tabKeyAgreement, false);
						ProcesButtons(null);
						break;
					// On any other result the client state is not written and the commands are
					// switched off until a later refresh succeeds.
					default:
						ShowCertStatus(null, listViewCertParamDigitalSignature, tabDigitalSignature, false);
						ShowCertStatus(null, listViewCertParamKeyAgreement, tabKeyAgreement, false);
						DisablePkiInterface();
						ShowRequestResult(result);
						break;
				}
			});
			//Proceed syncronization of cert links
			if (_pkiEndEntity != null)
			{
				// Runs outside the wrapper above, so the cert link pass happens even after a
				// failed status query.
				UpdatePkiEndEntityCertLinks();
			}
		}

		private void DisablePkiInterface()
		{
			cmdRequest.Enabled = cmdRevoke.Enabled = cmdBlock.Enabled = cmdUnblock.Enabled = false;
		}

		private void buttonInfo_Click(object sender, EventArgs e)
		{
			// The tag set by ShowCertStatus; a hidden or untagged tab does nothing.
			PkiStatus status = tabControlCertificates.SelectedTab?.Tag as PkiStatus;
			if (status != null)
			{
				FormShowCert form = new FormShowCert(status.Html);
				form.ShowDialog(this);
			}
		}

		private void cmdRefreshStatus_Click(object sender, EventArgs e)
		{
			GetCertStatus();
		}

		/// <summary>
		/// Raised by SetStateOfClient after StateOfCleint changes, on the thread that called it.
		/// </summary>
		public event EventHandler ClientStateChanged;
		/// <summary>
		/// Display text of the current client state, taken from the cached state list.
		/// </summary>
		public string StateOfCleint
		{
			get;
			private set;
		}

		/// <summary>
		/// Sets the in-memory state, writes it to the database only when the stored value differs,
		/// then publishes the display text. Returns false at once for no end entity or a deleted
		/// one; otherwise returns whether a database write was made.
		/// </summary>
		private bool SetStateOfClient(byte state)
		{
			if (_pkiEndEntity == null || _pkiEndEntity.Deleted != null)
			{
				return false;
			}

			bool newState = false;
			// Set before the database check so the comparison and any write use the new id.
			stateOfClient.ActualStateId = state;

			// Execute waits for the database check and write to end. newState is set inside that
			// work, so the value returned here is the check's result.
			SimpleAsync.Execute(async () =>
			{
				// Check if ID is the same as in DB and update if not.
				if ((await DataSetPager.Service.GetStateOfClient(stateOfClient.PkiEndEntityId).ConfigureAwait(false))
						.ActualStateId != stateOfClient.ActualStateId)
				{
					newState = true;
					await EditContextBase.CreateEditContextInstance<StateOfClientEditCtx>(
							stateOfClient, ContextMode.EditContextModeEdit,
							VolatileStorage.Instance.LoginContext.SignProvider)
						.UpdateDataBase();
					StateOfClientUpdated = true;
				}
			});

			// An id missing from the cached list leaves StateOfCleint unchanged and raises no
			// event.
			IEnumerable<PkiEndEntityState> data = CachedStorage.Instance.PkiEndEntityState.Where(stateItem =>
				 stateItem.PkiEndEntityStateId == stateOfClient.ActualStateId);
			if (data.Count() > 0)
			{
				StateOfCleint = (new PkiEndEntityStateListItem(data.First())).ToString();
				if (ClientStateChanged != null)
				{
					ClientStateChanged(this, EventArgs.Empty);
				}
			}
			return newState;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertInfoControl));
            this.toolStripCertControl = new System.Windows.Forms.ToolStrip();
            this.cmdRequest = new System.Windows.Forms.ToolStripButton();
            this.cmdRevoke = new System.Windows.Forms.ToolStripButton();
            this.cmdBlock = new System.Windows.Forms.ToolStripButton();
            this.cmdUnblock = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonInfo = new System.Windows.Forms.Button();
            this.cmdRefreshStatus = new System.Windows.Forms.Button();
            this.tabControlCertificates = new System.Windows.Forms.TabControl();
            this.tabDigitalSignature = new System.Windows.Forms.TabPage();
            this.listViewCertParamDigitalSignature = new System.Windows.Forms.ListView();
            this.columnParam = new System.Windows.Forms.ColumnHeader();
            this.columnValue = new System.Windows.Forms.ColumnHeader();
            this.tabKeyAgreement = new System.Windows.Forms.TabPage();
            this.listViewCertParamKeyAgreement = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.toolStripCertControl.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tabControlCertificates.SuspendLayout();
            this.tabDigitalSignature.SuspendLayout();
            this.tabKeyAgreement.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripCertControl
            // 
            resources.ApplyResources(this.toolStripCertControl, "toolStripCertControl");
            this.toolStripCertControl.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripCertControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdRequest,
            this.cmdRevoke,
            this.cmdBlock,
            this.cmdUnblock});
            this.toolStripCertControl.Name = "toolStripCertControl";
            // 
            // cmdRequest
            // 
            resources.ApplyResources(this.cmdRequest, "cmdRequest");
            this.cmdRequest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdRequest.Name = "cmdRequest";
            this.cmdRequest.Click += new System.EventHandler(this.cmdRequest_Click);
            // 
            // cmdRevoke
            // 
            resources.ApplyResources(this.cmdRevoke, "cmdRevoke");
            this.cmdRevoke.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdRevoke.Name = "cmdRevoke";
            this.cmdRevoke.Click += new System.EventHandler(this.cmdRevoke_Click);
            // 
            // cmdBlock
            // 
            resources.ApplyResources(this.cmdBlock, "cmdBlock");
            this.cmdBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdBlock.Name = "cmdBlock";
            this.cmdBlock.Click += new System.EventHandler(this.cmdBlock_Click);
            // 
            // cmdUnblock
            // 
            resources.ApplyResources(this.cmdUnblock, "cmdUnblock");
            this.cmdUnblock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdUnblock.Name = "cmdUnblock";
            this.cmdUnblock.Click += new System.EventHandler(this.cmdUnblock_Click);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.tabControlCertificates, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.buttonInfo);
            this.flowLayoutPanel1.Controls.Add(this.cmdRefreshStatus);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // buttonInfo
            // 
            resources.ApplyResources(this.buttonInfo, "buttonInfo");
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.UseVisualStyleBackColor = true;
            this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // cmdRefreshStatus
            // 
            resources.ApplyResources(this.cmdRefreshStatus, "cmdRefreshStatus");
            this.cmdRefreshStatus.Name = "cmdRefreshStatus";
            this.cmdRefreshStatus.UseVisualStyleBackColor = true;
            this.cmdRefreshStatus.Click += new System.EventHandler(this.cmdRefreshStatus_Click);
            // 
            // tabControlCertificates
            // 
            this.tabControlCertificates.Controls.Add(this.tabDigitalSignature);
            this.tabControlCertificates.Controls.Add(this.tabKeyAgreement);
            resources.ApplyResources(this.tabControlCertificates, "tabControlCertificates");
            this.tabControlCertificates.Name = "tabControlCertificates";
            this.tabControlCertificates.SelectedIndex = 0;
            // 
            // tabDigitalSignature
            // 
            this.tabDigitalSignature.Controls.Add(this.listViewCertParamDigitalSignature);
            resources.ApplyResources(this.tabDigitalSignature, "tabDigitalSignature");
            this.tabDigitalSignature.Name = "tabDigitalSignature";
            this.tabDigitalSignature.UseVisualStyleBackColor = true;
            // 
            // listViewCertParamDigitalSignature
            // 
            this.listViewCertParamDigitalSignature.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewCertParamDigitalSignature.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnParam,
            this.columnValue});
            resources.ApplyResources(this.listViewCertParamDigitalSignature, "listViewCertParamDigitalSignature");
            this.listViewCertParamDigitalSignature.Name = "listViewCertParamDigitalSignature";
            this.listViewCertParamDigitalSignature.UseCompatibleStateImageBehavior = false;
            this.listViewCertParamDigitalSignature.View = System.Windows.Forms.View.Details;
            // 
            // columnParam
            // 
            resources.ApplyResources(this.columnParam, "columnParam");
            // 
            // columnValue
            // 
            resources.ApplyResources(this.columnValue, "columnValue");
            // 
            // tabKeyAgreement
            // 
            this.tabKeyAgreement.Controls.Add(this.listViewCertParamKeyAgreement);
            resources.ApplyResources(this.tabKeyAgreement, "tabKeyAgreement");
            this.tabKeyAgreement.Name = "tabKeyAgreement";
            this.tabKeyAgreement.UseVisualStyleBackColor = true;
            // 
            // listViewCertParamKeyAgreement
            // 
            this.listViewCertParamKeyAgreement.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewCertParamKeyAgreement.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            resources.ApplyResources(this.listViewCertParamKeyAgreement, "listViewCertParamKeyAgreement");
            this.listViewCertParamKeyAgreement.Name = "listViewCertParamKeyAgreement";
            this.listViewCertParamKeyAgreement.UseCompatibleStateImageBehavior = false;
            this.listViewCertParamKeyAgreement.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // CertInfoControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.toolStripCertControl);
            this.Name = "CertInfoControl";
            resources.ApplyResources(this, "$this");
            this.toolStripCertControl.ResumeLayout(false);
            this.toolStripCertControl.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tabControlCertificates.ResumeLayout(false);
            this.tabDigitalSignature.ResumeLayout(false);
            this.tabKeyAgreement.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
	}
}
