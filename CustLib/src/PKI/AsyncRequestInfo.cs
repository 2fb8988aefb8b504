/*
 * Looks up the digital-signature and key-agreement certificate states of one entity in a PKI
 * database while a modal wait dialog is shown. GetStatus hands the worker and entity to
 * FormAsyncOp, and the worker's DoWork runs GetStatusInternal. GetStatusInternal writes both
 * statuses into the two result fields, which GetStatus copies to its out parameters once the
 * dialog closes. GetStatusInternal loads the container, opens the database, enumerates the
 * entity's certificates and picks a record set. FindCertificateStatus then turns one certificate
 * per key usage into a PkiStatus, adding pending-request flags, block data and an HTML view. A
 * failure at any stage becomes a PkiOperationException that is rethrown on the caller's thread.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using AsyncOpLib;
using CipherLtd.PKI;
using ModelLayer;
using CRMIFS.PKI;
using System.Windows.Forms;
using AsyncOpLib.WaitForm;

namespace CustLib.PKI
{
	public class AsyncRequestInfo : IDisposable
	{
		private AbortableBackgroundWorker _worker;

		private PkiCipherCfg _config;

		/// <summary>
		/// Both result fields are written on the worker thread by DoWork and read by GetStatus
		/// after ShowDialog returns, so overlapping GetStatus calls on one instance would share
		/// them.
		/// </summary>
		private PkiStatus _resultStatusDigitalSignature;

		private PkiStatus _resultstatusKeyAgreement;

		public AsyncRequestInfo(PkiCipherCfg config)
		{
			_config = config;
			_worker = new AbortableBackgroundWorker();
			_worker.DoWork += _worker_DoWork;
			_worker.WorkerSupportsCancellation = true;
			_worker.WorkerReportsProgress = true;
			_worker.WorkerSupportsCancellation = true;
		}

		/// <summary>
		/// Blocks in ShowDialog until the worker finishes or is aborted. Abort is checked before
		/// worker exceptions, so an aborted run returns Aborted even if an exception was recorded;
		/// otherwise the dialog's Result is cast to PkiResult.
		/// </summary>
		public PkiResult GetStatus(ModelEntity entity, out PkiStatus statusDigitalSignature, out PkiStatus statusKeyAgreement, IWin32Window ownerWindow)
		{
			FormAsyncOp obj = new FormAsyncOp(_worker, entity, abortClickNeeded: true, WaitingText.Waiting);
			obj.ShowDialog(ownerWindow);
			// The out values are copied before the abort check, so callers get them even on abort;
			// they may still be Unknown if the lookup stopped early.
			statusDigitalSignature = _resultStatusDigitalSignature;
			statusKeyAgreement = _resultstatusKeyAgreement;
			if (_worker.IsAborted)
			{
				return PkiResult.Aborted;
			}
			if (_worker.IsExceptionThrown)
			{
				// Rethrows the exception captured on the worker thread, so a PkiOperationException
				// reaches the caller.
				throw _worker.ThreadException;
			}
			return (PkiResult)obj.Result;
		}

		private void _worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The entity arrives as the worker argument; an argument that is not a ModelEntity
			// becomes null here.
			ModelEntity entity = e.Argument as ModelEntity;
			// Passing the fields as out arguments lets GetStatusInternal write them directly from
			// the worker thread.
			e.Result = GetStatusInternal(entity, out _resultStatusDigitalSignature, out _resultstatusKeyAgreement);
		}

		/// <summary>
		/// Runs synchronously on the worker thread and reports progress at 15, 25, 50, 60, 80 and
		/// 100. A failed load, open or enumerate step throws PkiOperationException naming that
		/// step.
		/// </summary>
		internal PkiResult GetStatusInternal(ModelEntity entity, out PkiStatus statusDigitalSignature, out PkiStatus statusKeyAgreement)
		{
			TCiXObjectRec filterObj = PkiHelper.CreateFilterFromExternalId(entity);
			// Both outs start as Unknown, so they hold a defined value if a later step throws.
			statusDigitalSignature = new PkiStatus(PkiObjState.Unknown);
			statusKeyAgreement = new PkiStatus(PkiObjState.Unknown);
			using (CiXCtx cixCtx = new CiXCtx())
			{
				_worker.ReportProgress(15);
				CiXResult cixResult = cixCtx.Load(_config.ContainerPath, _config.ContainerPassword);
				if (cixResult.IsSuccessful)
				{
					_worker.ReportProgress(25);
					cixResult = cixCtx.OpenDatabase(_config.PKIConfig.CipherPKIPathDB, _config.PKIConfig.CipherPKIServerHost, _config.PKIConfig.CipherPKIDataBaseLogin, _config.PKIConfig.CipherPKIDataBasePassword);
					_worker.ReportProgress(50);
					if (cixResult.IsSuccessful)
					{
						TCiXObjectRec[] recs;
						cixResult = cixCtx.EnumDBX509Objects(filterObj, out recs, ObjArchType.Main);
						_worker.ReportProgress(60);
						if (cixResult.IsSuccessful)
						{
							// Active means issued or revoke-accepted; FindCertificateStatus maps
							// revoke-accepted to BlockedCert.
							TCiXObjectRec[] activeRecords = (from item in recs
								where item.Status == CiXStatus.stsIssued || item.Status == CiXStatus.stsRevAccepted
								select item).ToArray();
							// With no active certificate, a PSP-number filter falls back to every
							// matching record whatever its status. Otherwise the same filter is
							// run again for start certificates, and those results are used
							// whatever their status.
							if (activeRecords.Length == 0)
							{
								if (filterObj.UsedFields.HasFlag(UsedField.PSPNumber))
								{
									activeRecords = recs;
								}
								else
								{
									filterObj.ObjectClass = CiXObjClass.ocStartCertificate;
									cixResult = cixCtx.EnumDBX509Objects(filterObj, out recs, ObjArchType.Main);
									if (!cixResult.IsSuccessful)
									{
										throw new PkiOperationException(new CiXException(cixResult, "EnumDBX509Objects"));
									}
									activeRecords = recs;
								}
							}
							// Each usage picks its own certificate from the same record set, so
							// one record flagged for both signing and encryption can back both
							// statuses.
							statusDigitalSignature = FindCertificateStatus(activeRecords, CixFlags.Sign, cixCtx);
							_worker.ReportProgress(80);
							statusKeyAgreement = FindCertificateStatus(activeRecords, CixFlags.EnCrypt, cixCtx);
							_worker.ReportProgress(100);
							return (statusKeyAgreement.State == PkiObjState.NotExist && statusDigitalSignature.State == PkiObjState.NotExist) ? PkiResult.Successful : PkiResult.Fail;
						}
						throw new PkiOperationException(new CiXException(cixResult, "EnumDBX509Objects"));
					}
					throw new PkiOperationException(new CiXException(cixResult, "OpenDataBase"));
				}
				throw new PkiOperationException(new CiXException(cixResult, "LoadCtx"));
			}
		}

		/// <summary>
		/// Chooses one certificate carrying desiredFlags: non-start certificates sort before start
		/// ones (false orders before true), then the newest registration comes first. Example: a
		/// later start certificate and an earlier non-start one, both flagged Sign, yield the
		/// non-start one. Temporary CRL objects queried with the chosen serial number supply the
		/// pending-request flags and block counts.
		/// </summary>
		private static PkiStatus FindCertificateStatus(TCiXObjectRec[] records, CixFlags desiredFlags, CiXCtx adminCtx)
		{
			TCiXObjectRec certRecord = records
				.Where((TCiXObjectRec r) => r.Flags.HasFlag(desiredFlags))
				.OrderBy((TCiXObjectRec r) => r.Flags.HasFlag(CixFlags.Start))
				.ThenByDescending((TCiXObjectRec r) => r.RegistrationDate)
				.FirstOrDefault();
			// FirstOrDefault yields the default record when nothing matches, so equality with
			// default means this usage has no certificate.
			if (certRecord.Equals(default(TCiXObjectRec)))
			{
				return new PkiStatus(PkiObjState.NotExist);
			}
			TCiXObjectRec filterObj = TCiXObjectRec.New(UsedField.PSPNumber);
			filterObj.ObjectClass = CiXObjClass.ocTemporaryCRL;
			filterObj.SerialNumber = certRecord.SerialNumber;
			adminCtx.EnumDBX509Objects(filterObj, out var recs);
			PkiObjState state;
			// Maps the library status to a PkiObjState: expired and none both read as out of date,
			// and request-stage statuses read as revoke-in-registry.
			if (certRecord.Status == CiXStatus.stsIssued)
			{
				state = PkiObjState.ActiveCert;
			}
			else if (certRecord.Status == CiXStatus.stsRevAccepted)
			{
				state = PkiObjState.BlockedCert;
			}
			else if (certRecord.Status == CiXStatus.stsProduced)
			{
				state = PkiObjState.WaitForConfirm;
			}
			else if (certRecord.Status == CiXStatus.stsRevPended)
			{
				state = PkiObjState.AlreadyRevoking;
			}
			else if (certRecord.Status == CiXStatus.stsWaitForActivate)
			{
				state = PkiObjState.InActiveRegistry;
			}
			else if (certRecord.Status == CiXStatus.stsCertRevoked)
			{
				state = PkiObjState.RevokedCert;
			}
			else if (certRecord.Status == CiXStatus.stsExpired || certRecord.Status == CiXStatus.stsNone)
			{
				state = PkiObjState.OutOfOrderDate;
			}
			else if (certRecord.Status == CiXStatus.stsReqNew || certRecord.Status == CiXStatus.stsRevoked || certRecord.Status == CiXStatus.stsReqPending || certRecord.Status == CiXStatus.stsWaitForRevActivate || certRecord.Status == CiXStatus.stsReqApproved || certRecord.Status == CiXStatus.stsReqCompleted)
			{
				state = PkiObjState.RevokeInActiveRegistry;
			}
			else
			{
				// Rejected requests and rejected-then-recovered revocations are reported as
				// NotExist, with none of the detail fields filled.
				if (certRecord.Status == CiXStatus.stsReqRejected || certRecord.Status == CiXStatus.stsRevRejRecovered)
				{
					return new PkiStatus(PkiObjState.NotExist);
				}
				state = PkiObjState.Unknown;
			}
			// The key validity dates are copied from the certificate's own validity dates.
			PkiStatus result = new PkiStatus(state)
			{
				CertSerialNumber = certRecord.SerialNumber,
				CertValidBefore = certRecord.NotAfterDateAsDateTime,
				CertValidFrom = certRecord.NotBeforeDateAsDateTime,
				Issued = certRecord.RegistrationDateAsDateTime,
				KeyValidBefore = certRecord.NotAfterDateAsDateTime,
				KeyValidFrom = certRecord.NotBeforeDateAsDateTime,
				SubjectCommonName = certRecord.SubjectCommonName,
				PSPNumber = certRecord.PSPNumber,
				Title = certRecord.Title,
				SubjectOrganizationName = certRecord.SubjectOrganizationName,
				SubjectOrganizationalUnitName = certRecord.SubjectOrganizationalUnitName
			};
			TCiXObjectRec[] csrRecords;
			// A revoked certificate takes its own revocation date, while a pending revocation
			// derives one from the entity's signed CSRs.
			if (certRecord.Status == CiXStatus.stsCertRevoked)
			{
				result.RevokeDate = certRecord.RevokationDateAsDateTime;
			}
			else if (certRecord.Status == CiXStatus.stsRevPended)
			{
				TCiXObjectRec csrFilter = TCiXObjectRec.New(UsedField.ExternalUID);
				csrFilter.ObjectClass = CiXObjClass.ocSignedCSR;
				csrFilter.ExternalUserID = certRecord.ExternalUserID;
				CiXResult cixResult = adminCtx.EnumDBX509Objects(csrFilter, out csrRecords);
				// The revoke date starts at the certificate's NotBefore and is moved to the
				// earliest later NotBefore among non-start signed CSRs.
				if (cixResult.IsSuccessful && csrRecords.Length != 0)
				{
					result.RevokeDate = certRecord.NotBeforeDateAsDateTime;
					DateTime? earliestLater = null;
					for (int i = 0; i < csrRecords.Length; i++)
					{
						TCiXObjectRec value = csrRecords[i];
						if (!value.Flags.HasFlag(CixFlags.Start) && value.NotBeforeDateAsDateTime > certRecord.NotBeforeDateAsDateTime && (!earliestLater.HasValue || value.NotBeforeDateAsDateTime < earliestLater.Value))
						{
							earliestLater = value.NotBeforeDateAsDateTime;
						}
					}
					if (earliestLater.HasValue)
					{
						result.RevokeDate = earliestLater.Value;
					}
				}
				else
				{
					// When the CSR query fails or finds no signed CSR, the current time is used as
					// the revoke date.
					result.RevokeDate = DateTime.Now;
				}
			}
			result.IsSignCert = certRecord.Flags.HasFlag(CixFlags.Sign);
			result.IsStartCert = certRecord.Flags.HasFlag(CixFlags.Start);
			result.IsRobotCert = certRecord.ObjectPofileID == CixProfile.cxpRobot;
			// Each open request (neither completed nor rejected) among the temporary CRL objects
			// sets one flag: hold sets Blocking, remove-from-CRL sets Resuming, and any other
			// reason or no reason sets Revoking.
			foreach (TCiXObjectRec request in recs.Where((TCiXObjectRec req) => req.Status != CiXStatus.stsReqCompleted && req.Status != CiXStatus.stsReqRejected))
			{
				if (request.UsedFields.HasFlag(UsedField.RevReason))
				{
					if (request.RevokeReason == (int)CixRevokeReason.CertificateHold)
					{
						result.Blocking = true;
					}
					else if (request.RevokeReason == (int)CixRevokeReason.RemoveFromCRL)
					{
						result.Resuming = true;
					}
					else
					{
						result.Revoking = true;
					}
				}
				else
				{
					result.Revoking = true;
				}
			}
			// Completed hold requests count past blocks; for a blocked certificate, the latest
			// revocation date among them becomes BlockDate.
			TCiXObjectRec[] blockRecords = recs.Where((TCiXObjectRec req) => req.RevokeReason == (int)CixRevokeReason.CertificateHold && req.Status == CiXStatus.stsReqCompleted).ToArray();
			result.BlockCount = (uint)blockRecords.Length;
			if (result.State == PkiObjState.BlockedCert && blockRecords.Length != 0)
			{
				result.BlockDate = blockRecords.First().RevokationDateAsDateTime;
				foreach (TCiXObjectRec blockRecord in blockRecords)
				{
					if (blockRecord.RevokationDateAsDateTime > result.BlockDate.GetValueOrDefault())
					{
						result.BlockDate = blockRecord.RevokationDateAsDateTime;
					}
				}
			}
			// A blocked certificate always reports at least one block even without completed hold
			// records.
			if (result.State == PkiObjState.BlockedCert && result.BlockCount == 0)
			{
				result.BlockCount = 1u;
			}
			// A start certificate with zero blocks reports no count (null) rather than zero.
			if (result.IsStartCert && result.BlockCount == 0)
			{
				result.BlockCount = null;
			}
			string html = null;
			// The HTML view of the chosen certificate is written into html by reference.
			adminCtx.GetX509ObjectBufView(certRecord, ref html, false);
			result.Html = html;
			return result;
		}

		public void Dispose()
		{
			_worker?.Dispose();
		}
	}
}
