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

    // The names CustLib uses: the login through the key container, and the PKI operations.
    FlexiServer = CustomCipherLogin,
    Winapi = PKIImplementation,
    Ext = PKIImplementation,

    // The names BaseLib uses: the navigators under shorter names, and the client's dialogs and
    // controls (UserInterface, a new facility; explicit, as implicit numbering would follow the aliases).
    UserInterface = DbMaintenance + 1, // the dialogs and controls of the client
    UICtrl = UserInterface,
    USER_INTERFACE = UserInterface,
    EntityDialogs = UserInterface,
    FlexiCRM = UserInterface,
    PhysicalPersonNav = PhysicalPersonNavigator,
    OrgUnitNav = OrgUnitNavigator,
    OrgPosNav = OrgPosNavigator,
    OrgRoleNav = OrgRoleNavigator,
    Operator = OperatorNavigator,
    KeysDevice = KeysDeviceNavigator,
    DefStaffJob = DefStaffJobNavigator,
    RAOffice = RAOfficeNavigator,
    PKIEndEntity = PkiEndEntityNavigator,
    ProxyService = PkiEndEntityNavigator, // the end entity saves of PkiEndEntityNavigator
    Org = OrganizationNavigator,
    Organization = OrganizationNavigator,
    OrgDecree = OrgDecreeNavigator,
    OfficialPerson = OfficialPersonNavigator,
    BaseLib = OfficialPersonNavigator, // AddEditOfficialPersonForm
    CertificateLink = CertificateLinkNavigator,
    CAActionsHistory = CAActionsHistoryNavigator,
    CrmBase = OrgUnitNavigator, // AddEditOrgUnitForm
    CrmIntegrControl = OrgUnitNavigator, // AddEditOrgUnitForm
    FacilityPKIApp = PKIImplementation,
    LoginDlg = CustomCipherLogin,
    AdminComponents = DbMaintenance,
    Client = PickFileControl, // PickFileControl
}
