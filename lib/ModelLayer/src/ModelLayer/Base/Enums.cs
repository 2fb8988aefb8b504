namespace ModelLayer;

/// <summary>
/// Type id of an entity (EntityTypeId, tinyint): names the kind of record in the signing,
/// history and dependency calls.
/// </summary>
public enum EnityType : byte
{
    RAOffice = 1,
    Operator = 2,
    PhysicalPerson = 3,
    JuridicalPerson = 4,
    FOP = 5,
    TaxPayer = 6,
    Stamp = 7,
    AgreementTemplate = 8,
    ClientAgreement = 9,
    OrgPosition = 10,
    OrgRoleFilter = 11,
    OrgUnit = 12,
    OfficialPerson = 13,
    OrgDecree = 14,
    DeferredStaffJob = 15,
    KeysDevice = 16,
    CardPrintRequest = 17,
    PkiEndEntity = 18,
    CertLink = 19,
    CAActionsHistory = 20,
    Bank = 21,
    Organization = 22,
    StateOfClient = 23,
    LocalityCatalog = 24,
}

/// <summary>
/// Where a certificate takes an official person's phone or email from (tinyint setting).
/// </summary>
public enum CertFieldSource : byte
{
    PhysicalPerson = 0,
    OfficialPerson = 1,
    /// <summary>The physical person's value, or the official person's when that is empty.</summary>
    BothPreferPhysicalPerson = 2,
    /// <summary>The official person's value, or the physical person's when that is empty.</summary>
    BothPreferOfficialPerson = 3,
    PhysicalPersonOrOfficialPerson = BothPreferPhysicalPerson,
    OfficialPersonOrPhysicalPerson = BothPreferOfficialPerson,
}

/// <summary>
/// A person's gender as a list shows it; the record itself keeps a flag (true: male).
/// </summary>
public enum Gender
{
    Male,
    Female,
}

/// <summary>
/// Operator role. The value is the role's bit number in the operator's GrantedRoles and
/// LocalOnlyRoles masks, and its OperRoleId.
/// </summary>
public enum OpRole : short
{
    Administrator = 0,
    Moderator = 1,
    CAAdministrator = 2,
    CASupervisor = 3,
    RAAdministrator = 4,
    RASupervisor = 5,
    SupportOperator = 6,
    Registrator = 7,
    Approver = 8,
    Reporter = 9,
    FlexiStaffManager = 10,
}
