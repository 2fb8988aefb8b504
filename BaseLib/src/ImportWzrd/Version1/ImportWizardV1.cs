/*
 * Reads one person record from a UTF-8 XML file and copies its fields onto model objects for
 * import. The constructor deserializes the record once into a field. It then resolves the
 * organization, the org unit hint and the inure date, assigning the async results through
 * GetResultSync. ImportOrgDecree, ImportPhysicalPerson and both existence checks later read that
 * stored record. SuggestOrgUnit reads UserSpecifiedOrganization, so the constructor sets the
 * organization before calling it. Address localities are resolved through ProcessLocalityCode and
 * AutoFill, and the residence address either mirrors the registration address or is filled from
 * its own fields.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;

namespace BaseLib.ImportWzrd.Version1
{
    internal class ImportWizardV1 : ImportWizardBase
    {
        /// <summary>
        /// Set only in the constructor and read by every other member. The as cast leaves it null
        /// when the file's root is not a PhyPersonRecordV1, and the next line would then throw.
        /// </summary>
        private PhyPersonRecordV1 _record;

        public ImportWizardV1(string fileName)
        {
            var serializer = new XmlSerializer(typeof(PhyPersonRecordV1));
            // The using block disposes the reader as soon as deserialization finishes, so the file
            // is not held open for the rest of the wizard's life.
            using (var reader = new StreamReader(fileName, System.Text.Encoding.UTF8))
                _record = serializer.Deserialize(reader) as PhyPersonRecordV1;
            // The org unit is looked up only inside this branch because SuggestOrgUnit walks
            // UserSpecifiedOrganization's structure, which must already be assigned.
            if (_record.OfficialPerson.OrganizationId.HasValue)
            {
                UserSpecifiedOrganization = SuggestOrganization(_record.OfficialPerson.OrganizationId.Value).GetResultSync();
                if (!string.IsNullOrWhiteSpace(_record.OfficialPerson.OrgUnitId))
                {
                    // The raw org unit ID is kept as a tip even when the lookup on the next line
                    // returns null.
                    UserSpecifiedOrgUnitTip = _record.OfficialPerson.OrgUnitId;
                    UserSpecifiedOrgUnit = SuggestOrgUnit(_record.OfficialPerson.OrgUnitId).GetResultSync();
                }
            }
            // A missing position becomes an empty string rather than null.
            UserSpecifiedPositionTip = _record.OfficialPerson.OrgPosition ?? string.Empty;
            // Only a supplied date goes through CheckDateTimeBounds; a missing one falls back to
            // the current local time.
            if (_record.OfficialPerson.OrderValidityDate.HasValue)
                UserSpecifiedInureDate = CheckDateTimeBounds(_record.OfficialPerson.OrderValidityDate.Value);
            else
                UserSpecifiedInureDate = DateTime.Now;
        }

        private async ValueTask<OrgUnit> SuggestOrgUnit(string orgUnitId)
        {
            try
            {
                // The dotted ID is split and its first segment dropped, so "X.3.17" yields the
                // codes 3 and 17. A non-numeric segment makes int.Parse throw, which the catch
                // below turns into a null result.
                var orgUnitCodes = orgUnitId.Split('.').Skip(1).ToArray();
                var orgUnitCodesInt = new int[orgUnitCodes.Length];
                for (var i = 0; i < orgUnitCodesInt.Length; i++)
                    orgUnitCodesInt[i] = int.Parse(orgUnitCodes[i]);
                var structure = await UserSpecifiedOrganization.GetOrganizationStructure().ConfigureAwait(false);
                // Root units are those without a parent. First throws when there is none, and that
                // exception is also caught. When there are several roots, the first one in the
                // structure's order is used.
                var rootOrgUnit = structure.Where(item => !item.ParentOUId.HasValue);
                return SuggestOrgUnitByCode(structure, orgUnitCodesInt, rootOrgUnit.First().OrgUnitId.Value);
            }
            catch (Exception) { }
            // Reached after any exception in the try block, including parse failures, a missing
            // root or a null UserSpecifiedOrganization, so callers get null instead of an error.
            return null;
        }

        public override void ImportOrgDecree(OrgDecree orgDecree)
        {
            // The scanned order becomes the decree body, and its extension is always set to
            // ".pdf".
            orgDecree.DecreeBody = _record.OfficialPerson.ScanOrder;
            orgDecree.FileNameExtention = ".pdf";
            // Follows the same rule as the inure date: a bounds-checked date when present,
            // otherwise the current local time.
            if (_record.OfficialPerson.OrderIssueDate.HasValue)
                orgDecree.DecreeDate = CheckDateTimeBounds(_record.OfficialPerson.OrderIssueDate.Value);
            else
                orgDecree.DecreeDate = DateTime.Now;
            orgDecree.DecreeNumber = _record.OfficialPerson.OrderNumber;
            orgDecree.Description = string.Empty;
            if (_record.OfficialPerson.OrderValidityDate.HasValue)
                orgDecree.InureDate = CheckDateTimeBounds(_record.OfficialPerson.OrderValidityDate.Value);
            else
                orgDecree.InureDate = DateTime.Now;
            // When no organization was resolved, OrganizationId keeps whatever value the decree
            // already had.
            if (UserSpecifiedOrganization != null)
                orgDecree.OrganizationId = UserSpecifiedOrganization.OrganizationId.Value;
        }

        public override async ValueTask ImportPhysicalPerson(PhysicalPerson newPhysicalPerson)
        {
            newPhysicalPerson.FirstName = _record.PhysicalPerson.FirstName;
            newPhysicalPerson.LastName = _record.PhysicalPerson.LastName;
            newPhysicalPerson.MiddleName = _record.PhysicalPerson.MiddleName;
            // Any nonzero gender code maps to true and zero to false. An absent code leaves the
            // person's existing value.
            if (_record.PhysicalPerson.Gender.HasValue)
                newPhysicalPerson.Gender = _record.PhysicalPerson.Gender.Value != 0;
            // Only the date part of the birth date is kept before the bounds check.
            if (_record.PhysicalPerson.DateOfBirth.HasValue)
                newPhysicalPerson.DateOfBirth = CheckDateTimeBounds(_record.PhysicalPerson.DateOfBirth.Value.Date);
            if (_record.PhysicalPerson.BloodGroupId.HasValue)
                newPhysicalPerson.BloodGroupId = (byte)_record.PhysicalPerson.BloodGroupId.Value;
            newPhysicalPerson.PassportSeriesNumber = _record.PhysicalPerson.PassportSeriesNumber;
            if (_record.PhysicalPerson.PassportIssueDate.HasValue)
                newPhysicalPerson.PassportIssueDate = CheckDateTimeBounds(_record.PhysicalPerson.PassportIssueDate.Value);
            newPhysicalPerson.PassportAuthority = _record.PhysicalPerson.PassportAuthority;
            newPhysicalPerson.DRFO = _record.PhysicalPerson.SSN;
            if (_record.PhysicalPerson.PassportStreetTypeId.HasValue)
                newPhysicalPerson.PassportStreetTypeId = (byte)_record.PhysicalPerson.PassportStreetTypeId.Value;
            newPhysicalPerson.PassportStreet = _record.PhysicalPerson.PassportStreet;
            newPhysicalPerson.PassportHouse = _record.PhysicalPerson.PassportHouse;
            newPhysicalPerson.PassportBldg = _record.PhysicalPerson.PassportBldg;
            newPhysicalPerson.PassportApartment = _record.PhysicalPerson.PassportApartment;
            // With a locality code, only a non-empty lookup fills the locality fields and clears
            // the fake flag. A null or empty lookup sets neither. A blank code marks the
            // registration address as fake.
            if (!string.IsNullOrWhiteSpace(_record.PhysicalPerson.PassportLocality))
            {
                var localities = await ProcessLocalityCode(_record.PhysicalPerson.PassportLocality);
                if (localities != null && localities.Length > 0)
                {
                    // The first locality's Id becomes the location, while AutoFill derives the
                    // names, type and district flag from the whole array.
                    newPhysicalPerson.PassportLocationId = localities[0].Id;
                    string locality, district, province;
                    byte localityTypeId;
                    bool isDistrictOfCity;
                    AutoFill(localities, out locality, out localityTypeId, out province, out district, out isDistrictOfCity);
                    newPhysicalPerson.PassportLocality = locality;
                    newPhysicalPerson.PassportLocalityTypeId = localityTypeId;
                    newPhysicalPerson.PassportProvince = province;
                    newPhysicalPerson.PassportDistrict = district;
                    newPhysicalPerson.IsPassportDistrictOfCity = isDistrictOfCity;
                    newPhysicalPerson.PassportIsPostAddressFake = false;
                }
            }
            else
                newPhysicalPerson.PassportIsPostAddressFake = true;
            // Copies the passport values already written to newPhysicalPerson above, so this block
            // must stay after the passport block. PassportCountryId is not set in this method, so
            // it carries over whatever the object held. The zip code is blanked.
            if (_record.PhysicalPerson.ResidenceSameAsRegistration)
            {
                newPhysicalPerson.RealIsPostAddressFake = newPhysicalPerson.PassportIsPostAddressFake;
                newPhysicalPerson.RealCountryId = newPhysicalPerson.PassportCountryId;
                newPhysicalPerson.RealLocationId = newPhysicalPerson.PassportLocationId;
                newPhysicalPerson.RealZipCode = string.Empty;
                newPhysicalPerson.RealProvince = newPhysicalPerson.PassportProvince;
                newPhysicalPerson.RealLocalityTypeId = newPhysicalPerson.PassportLocalityTypeId;
                newPhysicalPerson.RealLocality = newPhysicalPerson.PassportLocality;
                newPhysicalPerson.RealDistrict = newPhysicalPerson.PassportDistrict;
                newPhysicalPerson.IsRealDistrictOfCity = newPhysicalPerson.IsPassportDistrictOfCity;
                newPhysicalPerson.RealStreetTypeId = newPhysicalPerson.PassportStreetTypeId;
                newPhysicalPerson.RealStreet = newPhysicalPerson.PassportStreet;
                newPhysicalPerson.RealHouse = newPhysicalPerson.PassportHouse;
                newPhysicalPerson.RealBldg = newPhysicalPerson.PassportBldg;
                newPhysicalPerson.RealApartment = newPhysicalPerson.PassportApartment;
            }
            else
            {
                // Uses the same locality rules as the registration address, applied to the
                // residence fields.
                if (!string.IsNullOrWhiteSpace(_record.PhysicalPerson.RealLocality))
                {
                    var localities = await ProcessLocalityCode(_record.PhysicalPerson.RealLocality);
                    if (localities != null && localities.Length > 0)
                    {
                        newPhysicalPerson.RealLocationId = localities[0].Id;
                        string locality, district, province;
                        byte localityTypeId;
                        bool isDistrictOfCity;
                        AutoFill(localities, out locality, out localityTypeId, out province, out district, out isDistrictOfCity);
                        newPhysicalPerson.RealLocality = locality;
                        newPhysicalPerson.RealLocalityTypeId = localityTypeId;
                        newPhysicalPerson.RealProvince = province;
                        newPhysicalPerson.RealDistrict = district;
                        newPhysicalPerson.IsRealDistrictOfCity = isDistrictOfCity;
                        newPhysicalPerson.RealIsPostAddressFake = false;
                    }
                }
                else
                    newPhysicalPerson.RealIsPostAddressFake = true;
                // Street, house and zip are copied whether or not the locality lookup succeeded.
                newPhysicalPerson.RealZipCode = _record.PhysicalPerson.RealZipCode;
                if (_record.PhysicalPerson.RealStreetTypeId.HasValue)
                    newPhysicalPerson.RealStreetTypeId = (byte)_record.PhysicalPerson.RealStreetTypeId.Value;
                newPhysicalPerson.RealStreet = _record.PhysicalPerson.RealStreet;
                newPhysicalPerson.RealHouse = _record.PhysicalPerson.RealHouse;
                newPhysicalPerson.RealBldg = _record.PhysicalPerson.RealBldg;
                newPhysicalPerson.RealApartment = _record.PhysicalPerson.RealApartment;
            }
            newPhysicalPerson.PhoneHome = _record.PhysicalPerson.PhoneHome;
            newPhysicalPerson.PhoneMobile = _record.PhysicalPerson.PhoneMobile;
            newPhysicalPerson.Email = _record.PhysicalPerson.Email;
            newPhysicalPerson.AltEmail = _record.PhysicalPerson.EmailAlternative;
            newPhysicalPerson.Web = _record.PhysicalPerson.WebAddress;
            newPhysicalPerson.ScanPhoto = _record.PhysicalPerson.ScanPhoto;
            newPhysicalPerson.ScanSign = _record.PhysicalPerson.ScanSign;
            newPhysicalPerson.ScanPassport = _record.PhysicalPerson.ScanPassport;
            newPhysicalPerson.ScanDRFO = _record.PhysicalPerson.ScanSSN;
            // The comment and both pass phrases always start as empty strings.
            newPhysicalPerson.Comment = string.Empty;
            newPhysicalPerson.PassPhraseSuspend = string.Empty;
            newPhysicalPerson.PassPhraseResume = string.Empty;
            // Citizenship is matched by the passport country's Alpha2 code in the cached country
            // list. With no match FirstOrDefault yields null, and CitizenshipId is left unchanged.
            var citizenshipId = DbUtils.CachedStorage.Instance.Countries.Where(country => country.Alpha2 == _record.PhysicalPerson.PassportCountryCode)
                .Select(country => country.CountryID).FirstOrDefault();
            if (citizenshipId.HasValue)
                newPhysicalPerson.CitizenshipId = citizenshipId.Value;
        }

        public override ValueTask<PhysicalPerson> IsPhysicalPersonExist()
        {
            // An existing person is looked up by passport series number alone.
            return IsPhysicalPersonExistInternal(_record.PhysicalPerson.PassportSeriesNumber);
        }

        public override ValueTask<OrgDecree> IsOrgDecreeExist()
        {
            // Looks up an existing decree by order number and issue date. The date is passed raw,
            // without the bounds check, and may be null.
            return IsOrgDecreeExistInternal(_record.OfficialPerson.OrderNumber, _record.OfficialPerson.OrderIssueDate);
        }
    }
}
