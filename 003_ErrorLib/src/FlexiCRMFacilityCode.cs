namespace ErrorLib;

/// <summary>
/// Only Unknown has an explicit value. Each later member is numbered by its position, so inserting
/// or reordering members shifts every value after that point.
/// </summary>
public enum FlexiCRMFacilityCode {
    Unknown = 0,
    CustomCipherLogin,
    RAOfficeNavigator,
    PkiEndEntityNavigator,
    PhysicalPersonNavigator,
    OrgUnitNavigator,
    OrgRoleNavigator,
    OrgPosNavigator,
    OrgDecreeNavigator,
    OrganizationNavigator,
    OperatorNavigator,
    CAActionsHistoryNavigator,
    CertificateLinkNavigator,
    DefStaffJobNavigator,
    JuridicalPersonNavigator,
    OfficialPersonNavigator,
    KeysDeviceNavigator,
    PKIImplementation,
    Updater,
    UnknownAppException,
    UnknownThreadException,
    ImportModule,
    PickFileControl,

    /// <summary>
    /// DbMaintenance follows PickFileControl and takes the next implicit value.
    /// </summary>
    DbMaintenance,
}
