/*
 * Builds two outputs for a PKI end entity that belongs to an operator: the keyed parameters of a
 * certificate request and the values printed on the request form. The operator is fetched through
 * the end entity and then the person through the operator, so the two awaits must run in that
 * order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BelsaFen.PKI;
using ModelLayer;
using PdfUtilLib;
using ProxyService.CRMWebService;

namespace CustLib.PKI;

public static partial class ParamGenerator
{
	/// <summary>
	/// The request of an operator's certificate: the operator's person, with the operator's own
	/// e-mail and direct phone where set (the person's otherwise). An operator has no organization,
	/// position or role in the request, so the form gets empty strings for them.
	/// </summary>
	private static async ValueTask<(Dictionary<ReqParam, string> parameters, CertificateRequestPdfParams pdfParams)> FillPkiParameterOperator(PkiEndEntity pkiEndEntity)
	{
		Dictionary<ReqParam, string> dictionary = new Dictionary<ReqParam, string>();
		// The cast expects the end entity's base entity to be an operator; any other kind throws
		// InvalidCastException here.
		Operator operatorRecord = (Operator)(await pkiEndEntity.GetBaseEntityIdValue());
		PhysicalPerson physicalPerson = await operatorRecord.GetPhysicalPersonIdValue();
		dictionary.Add(ReqParam.REG_PARAM_CERT_USER_NAME, physicalPerson.GetFormattedName());
		// The country is fixed and is not read from the person.
		dictionary.Add(ReqParam.REG_PARAM_CERT_COUNTRY, "UA");
		dictionary.Add(ReqParam.REG_PARAM_CERT_REGISTRY_NUM, FormatRegistryNum(pkiEndEntity.RegistryNum));
		// The first and middle names are joined with a space, so a missing middle name leaves a
		// trailing space, for example "Ivan ".
		dictionary.Add(ReqParam.REG_PARAM_CERT_GIVEN_NAME, physicalPerson.FirstName + " " + physicalPerson.MiddleName);
		dictionary.Add(ReqParam.REG_PARAM_CERT_SURNAME, physicalPerson.LastName);
		// A non-empty operator e-mail wins. For example, an empty operator e-mail and a person's
		// "a@b" give "a@b"; if both are empty, the key is left out, but the form gets "".
		string email = string.IsNullOrEmpty(operatorRecord.Email) ? physicalPerson.Email : operatorRecord.Email;
		if (!string.IsNullOrEmpty(email))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_EMAIL, email);
		}
		// Unlike the keys below, the passport is added without a check, so its value may be null
		// or empty.
		dictionary.Add(ReqParam.REG_PARAM_CERT_PASSPORT, physicalPerson.PassportSeriesNumber);
		if (!string.IsNullOrEmpty(physicalPerson.DemographicUniqueRecNo))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_PERSON_ID, physicalPerson.DemographicUniqueRecNo);
		}
		if (!string.IsNullOrEmpty(physicalPerson.DRFO))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_DRFO, physicalPerson.DRFO);
		}
		// Falls back to the person's mobile phone, not to any other person phone.
		string phone = string.IsNullOrEmpty(operatorRecord.DirectPhone) ? physicalPerson.PhoneMobile : operatorRecord.DirectPhone;
		if (!string.IsNullOrEmpty(phone))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_PHONE, phone);
		}
		if (!string.IsNullOrEmpty(physicalPerson.PassPhraseSuspend))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_CODE_WORD, physicalPerson.PassPhraseSuspend);
		}
		// Where the dictionary omits a key, the form gets an empty string instead; the date is
		// today's local date.
		CertificateRequestPdfParams pdfParams = new CertificateRequestPdfParams
		{
			Passport = physicalPerson.PassportSeriesNumber,
			INN = (physicalPerson.DRFO ?? ""),
			Phone = (phone ?? ""),
			Email = (email ?? ""),
			PassPhrase = (physicalPerson.PassPhraseSuspend ?? ""),
			FirstName = physicalPerson.FirstName,
			MiddleName = physicalPerson.MiddleName,
			Surname = physicalPerson.LastName,
			OrgName = "",
			Position = "",
			Role = "",
			Date = DateOnly.FromDateTime(DateTime.Today)
		};
		return (parameters: dictionary, pdfParams: pdfParams);
	}
}
