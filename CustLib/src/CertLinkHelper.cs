/*
 * Wraps one CertLink record and tracks through IsCertIssued whether that record is not yet stored.
 * The serial-number constructor looks the record up with a one-row paged query. If no record is
 * found, it builds an unsaved record holding only the serial bytes and raises the flag.
 * EditTransaction opens an edit context in New or Edit mode from that flag, runs the caller's
 * edit, saves and then clears the flag. The two static UpdateFields overloads copy certificate
 * lifetimes and kind flags from two PKI status shapes onto a record.
 */
using CipherLtd.PKI;
using CRMIFS.PKI;
using FlexiCRMService;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.EditContext;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static ProxyService.DataSetPager;

namespace CustLib
{
	public class CertLinkHelper
	{
		public CertLink CertLinkRecord { get; private set; }
		public bool IsCertIssued { get; private set; }

		public CertLinkHelper(CertLink certLink)
		{
			IsCertIssued = false;
			CertLinkRecord = certLink;
		}

		/// <summary>
		/// Parses hex two characters per byte, so "0A1F" gives {0x0A, 0x1F}. An odd length throws
		/// FormatException, and an empty string gives an empty array.
		/// </summary>
		private static byte[] FromString(string serialNumber)
		{
			List<byte> result = new List<byte>();

			if (serialNumber.Length % 2 == 0)
			{
				for (int i = 0; i < serialNumber.Length; i += 2)
				{
					byte item = Byte.Parse(serialNumber.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
					result.Add(item);
				}

				return result.ToArray();
			}
			else
			{
				throw new FormatException();
			}
		}

		public CertLinkHelper(string certSerialNumber)
		{
			// Only hex digits pass, because the serial is formatted directly into the where clause
			// below as a 0x binary literal.
			if (certSerialNumber != null &&
				!System.Text.RegularExpressions.Regex.IsMatch(certSerialNumber, "^[0-9A-Fa-f]*$"))
			{
				throw new FormatException();
			}

			var filter = new Filter
			{
				WhereClause = string.Format(" CertSerialNum = CAST( 0x{0} AS BINARY)", certSerialNumber)
			};

			// Page 0 with size 1 is requested because only the first match is used.
			var page = new Paged();
			page.CurentPage = 0;
			page.PageSize = 1;
			page.TotalRow = 0;

			var certLinks = (CertLink[])ValueTaskUtil.GetResultSync(Service.GetCertLinkPaged(
				new FilterPaged(filter, page)));

			// if there is no certLink record in DB, we are issuing certificate
			if (certLinks.Length == 0)
			{
				IsCertIssued = true;
				// The new record carries only the serial bytes and is not stored yet, so
				// EditTransaction must open it in New mode.
				CertLinkRecord = new CertLink()
				{
					CertSerialNum = FromString(certSerialNumber),
				};
			}
			else
			{
				IsCertIssued = false;
				CertLinkRecord = certLinks[0];
			}
		}

		public async ValueTask EditTransaction(
			Func<CertificateLinkEditCtx, ValueTask> editOperation,
			IModelSignProvider signProvider,
			bool dontUpdateIfUnchanged = false
			)
		{
			CertificateLinkEditCtx ctx;

			if (IsCertIssued)
			{
				ctx = new CertificateLinkEditCtx(
					CertLinkRecord,
					ContextMode.New,
					signProvider);
			}
			else
			{
				// Edit mode reloads the stored record by its id, so the edit starts from the
				// database values instead of the copy held here. CertLinkId must have a value for
				// this to work.
				CertLink certLink = await Service.GetCertLinkById(CertLinkRecord.CertLinkId.Value);
				CertLinkRecord = certLink;

				ctx = new CertificateLinkEditCtx(
					CertLinkRecord,
					ContextMode.Edit,
					signProvider);
			}

			// Takes a snapshot before the edit. With dontUpdateIfUnchanged set, the save is
			// skipped when the edited entity still equals this snapshot. Without that flag the
			// save always runs.
			CertLink origEntity = ctx.Entity.Clone();

			await editOperation.Invoke(ctx);

			if (!dontUpdateIfUnchanged ||
				!origEntity.Equals(ctx.Entity))
			{
				await ctx.UpdateDataBase();
			}

			// Keeps the context's entity as the current record. Clearing the flag below sends
			// later calls down the Edit path.
			CertLinkRecord = ctx.Entity;

			// whatever the request returns certificate lifetimes are included
			// so lets clear the isIssued flag
			IsCertIssued = false;
		}

		public static void UpdateFields(CertLink linkEntity, PkiStatus certInfo)
		{
			// A null certInfo leaves the record unchanged.
			if (certInfo != null)
			{
				linkEntity.Issued = certInfo.Issued;
				linkEntity.CertValidFrom = certInfo.CertValidFrom;
				linkEntity.KeyValidFrom = certInfo.KeyValidFrom;
				linkEntity.CertValidBefore = certInfo.CertValidBefore;
				linkEntity.KeyValidBefore = certInfo.KeyValidBefore;
				linkEntity.Revoked = certInfo.RevokeDate;
				linkEntity.Blocked = certInfo.BlockDate;
				// Discard the original value if the field is not set (to ensure that in case on-line
				// switch-back, value is not discarded), preserve the value if it's already set to true.
				if (!linkEntity.WasBlocked)
				{
					// WasBlocked is only ever raised here, never reset. If it is false, a null or
					// zero BlockCount keeps it false, while a count of 2 or the BlockedChangePin
					// state sets it to true.
					linkEntity.WasBlocked = certInfo.BlockCount.GetValueOrDefault() != 0;
					if (certInfo.State.HasFlag(PkiObjState.BlockedChangePin))
					{
						linkEntity.WasBlocked = true;
					}
				}
				linkEntity.IsStartCert = certInfo.IsStartCert;
				linkEntity.IsRobotCert = certInfo.IsRobotCert;
				linkEntity.IsSignCert = certInfo.IsSignCert;
			}
		}

		public static void UpdateFields(CertLink linkEntity, TCiXObjectRec certInfo)
		{
			// Each raw date counts only when it is positive; zero or a negative value clears the
			// field to null. The key validity fields copy the certificate validity fields.
			if (certInfo.RegistrationDate > 0)
				linkEntity.Issued = certInfo.RegistrationDateAsDateTime;
			else
				linkEntity.Issued = null;

			if (certInfo.NotBeforeDate > 0)
				linkEntity.CertValidFrom = certInfo.NotBeforeDateAsDateTime;
			else
				linkEntity.CertValidFrom = null;

			linkEntity.KeyValidFrom = linkEntity.CertValidFrom;

			if (certInfo.NotAfterDate > 0)
				linkEntity.CertValidBefore = certInfo.NotAfterDateAsDateTime;
			else
				linkEntity.CertValidBefore = null;

			linkEntity.KeyValidBefore = linkEntity.CertValidBefore;

			if (certInfo.RevokationDate > 0)
				linkEntity.Revoked = certInfo.RevokationDateAsDateTime;
			else
				linkEntity.Revoked = null;

			// The start-certificate and sign-certificate kinds come from flag bits, and the robot
			// kind comes from the object's profile id.
			linkEntity.IsStartCert = certInfo.Flags.HasFlag(CixFlags.fPreIssued);
			linkEntity.IsRobotCert = certInfo.ObjectPofileID == CixProfile.pAgentCert;
			linkEntity.IsSignCert = certInfo.Flags.HasFlag(CixFlags.fSignedObj);
		}
	}
}
