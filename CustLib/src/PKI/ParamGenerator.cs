/*
 * Builds the inputs for a certificate request for a PKI end entity: a dictionary of request fields
 * keyed by ReqParam, and a CertificateRequestPdfParams record for the printed form. GetParameters
 * picks a builder from the entity's type id. The official-person builder starts its related-entity
 * lookups early and awaits each one only where its result is first needed. Both builders shown
 * fill the dictionary with Add, which throws on a repeated key, so each key must be added at most
 * once per build. FormatAddress and the email and phone selectors are shared helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BelsaFen.PKI;
using ModelLayer;
using PdfUtilLib;
using ProxyService.CRMWebService;

namespace CustLib.PKI;

public static partial class ParamGenerator
{
	/// <summary>
	/// Writes each byte as two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF". A null array
	/// gives an empty string, and so does an empty array.
	/// </summary>
	private static string ArrayToStr(byte[]? array)
	{
		if (array == null)
		{
			return string.Empty;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < array.Length; i++)
		{
			stringBuilder.AppendFormat("{0:X2}", array[i]);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Both builders use this to fill REG_PARAM_CERT_REGISTRY_NUM from the entity's RegistryNum.
	/// </summary>
	public static string FormatRegistryNum(byte[]? array)
	{
		return ArrayToStr(array);
	}

	/// <summary>
	/// Casts EndEntityTypeId to PkiEndEntityTypeConst. A type id outside the three listed cases
	/// throws NotSupportedException from this call itself, before any lookup starts. Only the
	/// official-person path reads configOptions.
	/// </summary>
	public static ValueTask<(Dictionary<ReqParam, string> parameters, CertificateRequestPdfParams pdfParams)> GetParameters(PkiEndEntity entity, ConfigOptions configOptions)
	{
		return ((PkiEndEntityTypeConst)entity.EndEntityTypeId) switch
		{
			PkiEndEntityTypeConst.Official => FillPkiParameterOfficial(entity, configOptions), 
			PkiEndEntityTypeConst.Physical => FillPkiParameterPhysical(entity), 
			PkiEndEntityTypeConst.Operator => FillPkiParameterOperator(entity), 
			_ => throw new NotSupportedException(), 
		};
	}

	/// <summary>
	/// Adds the locality, zip, province and street keys. Calling it twice on the same dictionary
	/// throws on the repeated keys, which is why the official builder tracks whether an address was
	/// already added.
	/// </summary>
	private static void FormatAddress(Dictionary<ReqParam, string> parameters, ModelPostAddress postAddress)
	{
		parameters.Add(ReqParam.REG_PARAM_CERT_LOCALITY, postAddress.Locality!);
		parameters.Add(ReqParam.REG_PARAM_CERT_ZIP, postAddress.ZipCode!);
		parameters.Add(ReqParam.REG_PARAM_CERT_PROVINCE, postAddress.Province!);
		// Street "Main", House "5", Bldg "A" and Apartment "12" give "Main, 5 A ,12". A blank Bldg
		// or Apartment drops that part and its separator, while null Street and House still leave
		// ", ".
		string val = $"{postAddress.Street ?? string.Empty}, {postAddress.House ?? string.Empty}{((string.IsNullOrWhiteSpace(postAddress.Bldg) ? string.Empty : (" " + postAddress.Bldg)))}{((string.IsNullOrWhiteSpace(postAddress.Apartment) ? string.Empty : (" ," + postAddress.Apartment)))}";
		parameters.Add(ReqParam.REG_PARAM_CERT_STREET_ADDR, val);
	}

	/// <summary>
	/// The two combined modes fall back to the other person's email when the preferred one is null
	/// or empty. For example, PhysicalPersonOrOfficialPerson with a physical email of "" returns
	/// the official email. An undefined enum value throws ArgumentOutOfRangeException.
	/// </summary>
	public static string GetOfficialPersonEmail(OfficialPerson officialPerson, PhysicalPerson physicalPerson, CertFieldSource source)
	{
		return source switch
		{
			CertFieldSource.OfficialPerson => officialPerson.Email, 
			CertFieldSource.PhysicalPerson => physicalPerson.Email, 
			CertFieldSource.PhysicalPersonOrOfficialPerson => string.IsNullOrEmpty(physicalPerson.Email) ? officialPerson.Email : physicalPerson.Email, 
			CertFieldSource.OfficialPersonOrPhysicalPerson => string.IsNullOrEmpty(officialPerson.Email) ? physicalPerson.Email : officialPerson.Email, 
			_ => throw new ArgumentOutOfRangeException("source", source, null), 
		};
	}

	/// <summary>
	/// Uses the same fallback rule as the email selector, choosing between the official WorkPhone
	/// and the physical PhoneMobile.
	/// </summary>
	public static string GetOfficialPersonPhone(OfficialPerson officialPerson, PhysicalPerson physicalPerson, CertFieldSource source)
	{
		return source switch
		{
			CertFieldSource.OfficialPerson => officialPerson.WorkPhone, 
			CertFieldSource.PhysicalPerson => physicalPerson.PhoneMobile, 
			CertFieldSource.PhysicalPersonOrOfficialPerson => string.IsNullOrEmpty(physicalPerson.PhoneMobile) ? officialPerson.WorkPhone : physicalPerson.PhoneMobile, 
			CertFieldSource.OfficialPersonOrPhysicalPerson => string.IsNullOrEmpty(officialPerson.WorkPhone) ? physicalPerson.PhoneMobile : officialPerson.WorkPhone, 
			_ => throw new ArgumentOutOfRangeException("source", source, null), 
		};
	}

	/// <summary>
	/// The base entity is cast to OfficialPerson, so any other type throws InvalidCastException
	/// here.
	/// </summary>
	private static async ValueTask<(Dictionary<ReqParam, string> parameters, CertificateRequestPdfParams pdfParams)> FillPkiParameterOfficial(PkiEndEntity pkiEndEntity, ConfigOptions configOptions)
	{
		Dictionary<ReqParam, string> dictionary = new Dictionary<ReqParam, string>();
		OfficialPerson officialPerson = (OfficialPerson)(await pkiEndEntity.GetBaseEntityIdValue().ConfigureAwait(continueOnCapturedContext: false));
		// The position, unit and physical-person lookups all start before any is awaited so they
		// can overlap. Each ValueTask is awaited exactly once further down.
		ValueTask<OrgPosition> orgPositionTask = officialPerson.GetOrgPositionIdValue();
		ValueTask<OrgUnit> orgUnitTask = officialPerson.GetOrgUnitIdValue();
		ValueTask<PhysicalPerson> physicalPersonTask = officialPerson.GetPhysicalPersonValue();
		OrgPosition orgPosition = await orgPositionTask.ConfigureAwait(continueOnCapturedContext: false);
		// The role list is fetched by the position's organization id but is awaited only at the
		// end, when the role name is needed.
		ValueTask<OfficialRole[]> rolesTask = ProxyService.DataSetPager.Service.GetOfficialRoleByOrganizationId((FlexiCRMService.EntityId)orgPosition.OrganizationId);
		ValueTask<Organization> organizationTask = orgPosition.GetOrganizationIdValue();
		OrgUnit orgUnit = await orgUnitTask.ConfigureAwait(continueOnCapturedContext: false);
		// The EDRPOU unit lookup can only start once orgUnit is known.
		ValueTask<OrgUnit> edrpouOrgUnitTask = orgUnit.GetEffectiveEDRPOUCodeOrgUnit();
		PhysicalPerson physicalPerson = await physicalPersonTask.ConfigureAwait(continueOnCapturedContext: false);
		dictionary.Add(ReqParam.REG_PARAM_CERT_USER_NAME, physicalPerson.GetFormattedName());
		dictionary.Add(ReqParam.REG_PARAM_CERT_SURNAME, physicalPerson.LastName);
		// The given name is first name, a space, then middle name, so an empty middle name leaves
		// a trailing space.
		string val = physicalPerson.FirstName + " " + physicalPerson.MiddleName;
		dictionary.Add(ReqParam.REG_PARAM_CERT_GIVEN_NAME, val);
		dictionary.Add(ReqParam.REG_PARAM_CERT_PASSPORT, physicalPerson.PassportSeriesNumber);
		// Optional values are added only when non-empty, so the request carries no blank entries
		// for them.
		if (!string.IsNullOrEmpty(physicalPerson.DemographicUniqueRecNo))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_PERSON_ID, physicalPerson.DemographicUniqueRecNo);
		}
		if (!string.IsNullOrEmpty(physicalPerson.DRFO))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_DRFO, physicalPerson.DRFO);
		}
		string officialPersonPhone = GetOfficialPersonPhone(officialPerson, physicalPerson, configOptions.CertPhoneSource);
		if (!string.IsNullOrEmpty(officialPersonPhone))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_PHONE, officialPersonPhone);
		}
		if (!string.IsNullOrEmpty(physicalPerson.PassPhraseSuspend))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_CODE_WORD, physicalPerson.PassPhraseSuspend);
		}
		if (!string.IsNullOrEmpty(officialPerson.OfficialIDCardNumber))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_EMPLOYEE_NUM, officialPerson.OfficialIDCardNumber);
		}
		bool orgUnitAddressAdded = false;
		// The name is chosen even when OrgUnitId is null, because the PDF's OrgName uses it in
		// every case.
		string value = (orgUnit.PutShortNameToCert ? orgUnit.ShortName : orgUnit.FullName);
		if (officialPerson.OrgUnitId.HasValue)
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_COMPANY, value);
			// The flag is set only when the unit's real address is written, which stops the
			// organization address below from adding the same keys again.
			if (!orgUnit.IsPostAddressFake)
			{
				orgUnitAddressAdded = true;
				FormatAddress(dictionary, orgUnit);
			}
		}
		dictionary.Add(ReqParam.REG_PARAM_CERT_POSITION, orgPosition.PositionName);
		OrgUnit edrpouOrgUnit = await edrpouOrgUnitTask.ConfigureAwait(continueOnCapturedContext: false);
		// D8 pads the code to eight digits, so 12345 becomes "00012345". A null unit or a null
		// code gives null, and the key is then skipped.
		string text = edrpouOrgUnit?.EDRPOUCode?.ToString("D8");
		if (!string.IsNullOrEmpty(text))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_EDRPOU, text);
		}
		Organization organization = await organizationTask.ConfigureAwait(continueOnCapturedContext: false);
		// The EDRPOU unit's short or full name is preferred, following its own PutShortNameToCert
		// flag. The organization's full name is used only when no such unit was found.
		string value2 = ((edrpouOrgUnit != null) ? (edrpouOrgUnit.PutShortNameToCert ? edrpouOrgUnit.ShortName : edrpouOrgUnit.FullName) : organization.FullName);
		dictionary.Add(ReqParam.REG_PARAM_CERT_COMPANY_ORGANIZATION, value2);
		// The organization address is a fallback, used only when no unit address was added and the
		// organization's address is not marked fake.
		if (!orgUnitAddressAdded && organization != null && !organization.IsPostAddressFake)
		{
			FormatAddress(dictionary, organization);
		}
		string officialPersonEmail = GetOfficialPersonEmail(officialPerson, physicalPerson, configOptions.CertEmailSource);
		if (!string.IsNullOrEmpty(officialPersonEmail))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_EMAIL, officialPersonEmail);
		}
		dictionary.Add(ReqParam.REG_PARAM_CERT_COUNTRY, "UA");
		dictionary.Add(ReqParam.REG_PARAM_CERT_REGISTRY_NUM, FormatRegistryNum(pkiEndEntity.RegistryNum));
		// Builds the extensions value from the official person, the org unit and the organization
		// together.
		string value3 = await CustLib.CertExtZENROTRA.CertExt.CreateExtensionString(officialPerson, orgUnit, organization);
		dictionary.Add(ReqParam.REG_PARAM_CERT_EXTENSIONS, value3);
		// First throws InvalidOperationException if no role in the organization matches the
		// official's OfficialRoleId.
		string roleName = (await rolesTask.ConfigureAwait(continueOnCapturedContext: false)).First((OfficialRole r) => r.OfficialRoleId == officialPerson.OfficialRoleId).RoleName;
		// The optional strings are turned from null into "" for the form. Date is the local
		// current day.
		CertificateRequestPdfParams pdfParams = new CertificateRequestPdfParams
		{
			Passport = physicalPerson.PassportSeriesNumber,
			INN = (physicalPerson.DRFO ?? ""),
			Phone = (officialPersonPhone ?? ""),
			Email = (officialPersonEmail ?? ""),
			PassPhrase = (physicalPerson.PassPhraseSuspend ?? ""),
			FirstName = physicalPerson.FirstName,
			MiddleName = physicalPerson.MiddleName,
			Surname = physicalPerson.LastName,
			OrgName = value,
			Position = orgPosition.PositionName,
			Role = roleName,
			Date = DateOnly.FromDateTime(DateTime.Today)
		};
		return (parameters: dictionary, pdfParams: pdfParams);
	}

	/// <summary>
	/// Physical-person builder: it takes no configuration, so email and phone come straight from
	/// the person with no fallback.
	/// </summary>
	private static async ValueTask<(Dictionary<ReqParam, string> parameters, CertificateRequestPdfParams pdfParams)> FillPkiParameterPhysical(PkiEndEntity pkiEndEntity)
	{
		Dictionary<ReqParam, string> dictionary = new Dictionary<ReqParam, string>();
		PhysicalPerson physicalPerson = (PhysicalPerson)(await pkiEndEntity.GetBaseEntityIdValue());
		dictionary.Add(ReqParam.REG_PARAM_CERT_USER_NAME, physicalPerson.GetFormattedName());
		dictionary.Add(ReqParam.REG_PARAM_CERT_COUNTRY, "UA");
		dictionary.Add(ReqParam.REG_PARAM_CERT_REGISTRY_NUM, FormatRegistryNum(pkiEndEntity.RegistryNum));
		string value = physicalPerson.FirstName + " " + physicalPerson.MiddleName;
		dictionary.Add(ReqParam.REG_PARAM_CERT_GIVEN_NAME, value);
		dictionary.Add(ReqParam.REG_PARAM_CERT_SURNAME, physicalPerson.LastName);
		if (!string.IsNullOrEmpty(physicalPerson.Email))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_EMAIL, physicalPerson.Email);
		}
		dictionary.Add(ReqParam.REG_PARAM_CERT_PASSPORT, physicalPerson.PassportSeriesNumber);
		if (!string.IsNullOrEmpty(physicalPerson.DemographicUniqueRecNo))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_PERSON_ID, physicalPerson.DemographicUniqueRecNo);
		}
		if (!string.IsNullOrEmpty(physicalPerson.DRFO))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_DRFO, physicalPerson.DRFO);
		}
		if (!string.IsNullOrEmpty(physicalPerson.PhoneMobile))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_PHONE, physicalPerson.PhoneMobile);
		}
		if (!string.IsNullOrEmpty(physicalPerson.PassPhraseSuspend))
		{
			dictionary.Add(ReqParam.REG_PARAM_CERT_CODE_WORD, physicalPerson.PassPhraseSuspend);
		}
		// The street line is built from the passport address fields, using the same layout as
		// FormatAddress.
		string streetAddr = $"{physicalPerson.PassportStreet}, {physicalPerson.PassportHouse}{((string.IsNullOrWhiteSpace(physicalPerson.PassportBldg) ? string.Empty : (" " + physicalPerson.PassportBldg)))}{((string.IsNullOrWhiteSpace(physicalPerson.PassportApartment) ? string.Empty : (" ," + physicalPerson.PassportApartment)))}";
		// The locality is prefixed with the ShortName of the locality type whose id matches
		// PassportLocalityTypeId. For example, ShortName "X" and locality "Y" give "X Y". First
		// throws if no type matches.
		string value2 = (await ProxyService.DataSetPager.Service.GetLocalityTypes()).Where((ModelLayer.LocalityType item) => item.LocalityTypeId == physicalPerson.PassportLocalityTypeId).First().ShortName + " " + physicalPerson.PassportLocality;
		dictionary.Add(ReqParam.REG_PARAM_CERT_LOCALITY, value2);
		dictionary.Add(ReqParam.REG_PARAM_CERT_STREET_ADDR, streetAddr);
		// The organization, position and role fields are empty because a physical person has none.
		CertificateRequestPdfParams pdfParams = new CertificateRequestPdfParams
		{
			Passport = physicalPerson.PassportSeriesNumber,
			INN = (physicalPerson.DRFO ?? ""),
			Phone = (physicalPerson.PhoneMobile ?? ""),
			Email = (physicalPerson.Email ?? ""),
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
