/*
 * Submits revocation for an entity's active certificates on a worker thread behind a modal wait
 * dialog. RevokeRequest stores the reason and dates in fields and shows FormAsyncOp with the
 * worker and entity. DoWork builds a filter from the entity and runs RevokeCertificate with those
 * fields. RevokeCertificate loads the container, checks lock/unlock rights and opens the database.
 * It then enumerates the matching objects and, for each issued or revoke-accepted record, deletes
 * start certificates and produces a revoke request for the others.
 */
using System;
using System.Linq;
using System.ComponentModel;
using AsyncOpLib;
using CipherLtd.PKI;
using ModelLayer;
using CRMIFS.PKI;
using AsyncOpLib.WaitForm;
using System.Windows.Forms;

namespace CustLib.PKI
{
	internal class AsyncRequestRevoke
	{
		private AbortableBackgroundWorker _worker;

		private PkiCipherCfg _config;

		private CixRevokeReason _revokeReason;

		private DateTime _revokationDate;

		private DateTime _invalidityDate;

		public AsyncRequestRevoke(PkiCipherCfg config)
		{
			_config = config;
			_worker = new AbortableBackgroundWorker();
			_worker.DoWork += _worker_DoWork;
			_worker.WorkerReportsProgress = true;
			_worker.WorkerSupportsCancellation = true;
		}

		/// <summary>
		/// The parameters are stored before ShowDialog because the worker reads them from fields.
		/// Abort takes precedence over a recorded worker exception; that exception is otherwise
		/// rethrown here.
		/// </summary>
		public PkiRequestResult RevokeRequest(PkiEndEntity entity, CixRevokeReason revokeReason, DateTime revokationDate, DateTime invalidityDate, IWin32Window ownerWindow)
		{
			_revokeReason = revokeReason;
			_revokationDate = revokationDate;
			_invalidityDate = invalidityDate;
			FormAsyncOp obj = new FormAsyncOp(_worker, entity, abortClickNeeded: true, WaitingText.Waiting);
			obj.ShowDialog(ownerWindow);
			if (_worker.IsAborted)
			{
				return new PkiRequestResult(PkiResult.Aborted);
			}
			if (_worker.IsExceptionThrown)
			{
				throw _worker.ThreadException;
			}
			return (PkiRequestResult)obj.Result;
		}

		private void _worker_DoWork(object sender, DoWorkEventArgs e)
		{
			TCiXObjectRec filterObj = PkiHelper.CreateFilterFromExternalId(e.Argument as PkiEndEntity);
			e.Result = RevokeCertificate(filterObj, _revokeReason, _revokationDate, _invalidityDate);
		}

		private PkiRequestResult RevokeCertificate(TCiXObjectRec filterObj, CixRevokeReason revokeReason, DateTime revokationDate, DateTime invalidityDate)
		{
			using (CiXCtx cixCtx = new CiXCtx())
			{
				_worker.ReportProgress(15);
				CiXResult cixResult = cixCtx.Load(_config.ContainerPath, _config.ContainerPassword);
				if (cixResult.IsSuccessful)
				{
					_worker.ReportProgress(25);
					// Rights are checked before the database is opened; lacking them returns
					// NonEnoughRights without throwing.
					if (!cixCtx.IsHasRightToLockUnlockCert)
					{
						return new PkiRequestResult(PkiResult.NonEnoughRights);
					}
					cixResult = cixCtx.OpenDatabase(_config.PKIConfig.CipherPKIPathDB, _config.PKIConfig.CipherPKIServerHost, _config.PKIConfig.CipherPKIDataBaseLogin, _config.PKIConfig.CipherPKIDataBasePassword);
					if (cixResult.IsSuccessful)
					{
						_worker.ReportProgress(50);
						TCiXObjectRec[] recs;
						cixResult = cixCtx.EnumDBX509Objects(filterObj, out recs);
						_worker.ReportProgress(90);
						if (cixResult.IsSuccessful)
						{
							TCiXObjectRec[] activeRecords = (from item in recs
								where item.Status == CiXStatus.stsIssued || item.Status == CiXStatus.stsRevAccepted
								select item).ToArray();
							// No active record means there is nothing to revoke, which counts as
							// Successful.
							if (activeRecords.Length != 0)
							{
								// cixStatus ends as stsRevoked if any non-start record received a
								// revoke request, and as stsWaitForRevActivate if only start
								// certificates were deleted. Example: a start record followed by a
								// non-start one gives stsRevoked, and a start record alone gives
								// stsWaitForRevActivate.
								CiXStatus cixStatus = CiXStatus.stsNone;
								for (int i = 0; i < activeRecords.Length; i++)
								{
									TCiXObjectRec record = activeRecords[i];
									if (record.Flags.HasFlag(CixFlags.Start))
									{
										cixResult = cixCtx.DeleteIssuedObject(record);
										if (cixStatus != CiXStatus.stsRevoked)
										{
											cixStatus = CiXStatus.stsWaitForRevActivate;
										}
									}
									else
									{
										cixResult = cixCtx.ProduceRevokeRequest(revokeReason, revokationDate, invalidityDate, record);
										cixStatus = CiXStatus.stsRevoked;
									}
									// Any failed delete or request stops the loop by throwing, and
									// records handled earlier in the loop stay processed.
									if (!cixResult.IsSuccessful)
									{
										throw new PkiOperationException(new CiXException(cixResult, "ProduceRevokeRequest"));
									}
								}
								_worker.ReportProgress(100);
								// The status is passed as an int, and the flag is true only when
								// start certificates alone were deleted.
								return new PkiRequestResult((int)cixStatus, cixStatus == CiXStatus.stsWaitForRevActivate);
							}
							return new PkiRequestResult(PkiResult.Successful);
						}
						throw new PkiOperationException(new CiXException(cixResult, "EnumDBX509Objects"));
					}
					throw new PkiOperationException(new CiXException(cixResult, "OpenDataBase"));
				}
				throw new PkiOperationException(new CiXException(cixResult, "LoadCtx"));
			}
		}
	}
}
