using System;
using System.Xml.Serialization;

namespace BaseLib.ImportWzrd.Version1
{
    /// <summary>
    /// A personal data file of format version 1: the person's data and, for an appointment, the
    /// official person part (organization code, unit code, position and the appointment order).
    /// Element names are the property names; an absent element leaves its value null, and both
    /// parts start empty so a file without one still reads.
    /// </summary>
    [Serializable]
    [XmlRoot("PhyPersonRecord")]
    public class PhyPersonRecordV1
    {
        public int Version { get; set; }

        public PhysPersonDataV1 PhysicalPerson { get; set; }

        public OfficialPersonDataV1 OfficialPerson { get; set; }

        public PhyPersonRecordV1()
        {
            PhysicalPerson = new PhysPersonDataV1();
            OfficialPerson = new OfficialPersonDataV1();
        }
    }

    /// <summary>
    /// The person part of a version 1 file. Localities are given by their catalog code, types and
    /// codes by their numeric ids; scans are base64-encoded images.
    /// </summary>
    [Serializable]
    public class PhysPersonDataV1
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        /// <summary>0 for female, any other value for male.</summary>
        public int? Gender { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public int? BloodGroupId { get; set; }
        /// <summary>Two-letter code of the country that issued the passport (the citizenship).</summary>
        public string PassportCountryCode { get; set; }
        public string PassportSeriesNumber { get; set; }
        public DateTime? PassportIssueDate { get; set; }
        public string PassportAuthority { get; set; }
        /// <summary>The taxpayer's number (DRFO).</summary>
        public string SSN { get; set; }

        /// <summary>Catalog code of the locality of registration.</summary>
        public string PassportLocality { get; set; }
        public int? PassportStreetTypeId { get; set; }
        public string PassportStreet { get; set; }
        public string PassportHouse { get; set; }
        public string PassportBldg { get; set; }
        public string PassportApartment { get; set; }

        /// <summary>The person lives at the address of registration; the Real* elements are then ignored.</summary>
        public bool ResidenceSameAsRegistration { get; set; }
        /// <summary>Catalog code of the locality of residence.</summary>
        public string RealLocality { get; set; }
        public string RealZipCode { get; set; }
        public int? RealStreetTypeId { get; set; }
        public string RealStreet { get; set; }
        public string RealHouse { get; set; }
        public string RealBldg { get; set; }
        public string RealApartment { get; set; }

        public string PhoneHome { get; set; }
        public string PhoneMobile { get; set; }
        public string Email { get; set; }
        public string EmailAlternative { get; set; }
        public string WebAddress { get; set; }

        public byte[] ScanPhoto { get; set; }
        public byte[] ScanSign { get; set; }
        public byte[] ScanPassport { get; set; }
        public byte[] ScanSSN { get; set; }
    }

    /// <summary>
    /// The appointment part of a version 1 file.
    /// </summary>
    [Serializable]
    public class OfficialPersonDataV1
    {
        /// <summary>The organization's number (OrgNum).</summary>
        public int? OrganizationId { get; set; }
        /// <summary>
        /// The unit's code: the organization's code, then the inside numbers of the units from the
        /// top down, separated by dots, e.g. "1.3.12".
        /// </summary>
        public string OrgUnitId { get; set; }
        /// <summary>The position's name, a hint for choosing the position.</summary>
        public string OrgPosition { get; set; }
        public string OrderNumber { get; set; }
        public DateTime? OrderIssueDate { get; set; }
        /// <summary>The date the appointment takes effect.</summary>
        public DateTime? OrderValidityDate { get; set; }
        /// <summary>The scanned order (PDF).</summary>
        public byte[] ScanOrder { get; set; }
    }
}
