#nullable disable

namespace ProxyService
{
    /// <summary>
    /// Error codes returned by the service. Values are fixed by the server, so they must not be
    /// renumbered.
    /// </summary>
    public enum WSErrorCode
    {
        UnknownCode = 0,
        /// <summary>
        /// 2601 is the SQL Server error number for a duplicate key in a unique index.
        /// </summary>
        DUPLICATE_KEY = 2601,
        WRONG_LOGIN_OR_PASSWORD = 501001,
        USER_DOES_NOT_EXIST = 501002,
        SESSION_EXPIRED = 501003,
        USER_WITH_LOGIN_EXIST = 501004,
        USER_HAS_BEEN_BLOCKED = 501005,
        USER_NOT_ACTIVATED = 501006,
        PERMISSION_DENIED = 501007,
        WRONG_PASSWORD = 501008,
        CAN_NOT_ADD_PKIENDENTITY_FOR_EXISTING_ENTITY = 501100,
        CAN_NOT_DELETE_RECORD = 501101,
        /// <summary>
        /// Raised when InsideParentNum conflicts within the parent unit.
        /// </summary>
        WRONG_INSIDE_PARENTNUM_IN_ORGUNIT = 501102,
        WRONG_ID_NUMBER = 501103,
        JOB_CAN_NOT_BE_TERMINATED = 501104,
        CHILD_RECORD_CANNOT_BE_AS_PARENT_FOR_EDITING_RECORD = 501105,
        BOTH_PROVINCE_AND_DISTRICT_NUM_CANNOT_BE_NULL = 501106,
        WRONG_ORG_CODE = 501107,
        PASSPORT_ALREADY_REGISTERED = 501109,
        DRFO_ALREADY_REGISTERED = 501110,
        KEYS_DEVICE_MUST_BE_DELETED = 501111,
        OrgUnitOrgRoleDiffOrg = 501113,
        FOR_SAME_SN_MUSTBESAME_PHYPERSON = 501115,
        OPERATOR_FOR_PHYPERSON_EXIST = 501116,
        ORGPOS_WITH_SAME_NAME = 501118,
        /// <summary>
        /// Concurrency conflict: the record changed after it was locked for signing.
        /// </summary>
        RECORD_UPDATED_BY_ANOTHER_OPERATOR = 501128,
        OPERATOR_EMAIL_EXISTS = 501130,
        FOREIGN_CA_PERMISSION_DENIED = 501139,
        KEYS_DEVICE_EXISTS = 501151,
        AUTH_ATTEMPTS_EXCEEDED = 501161,
        TRANSACTION_TIMEOUT = 501163,
        WRONG_COMMAND_DIGEST = 501169,
        DEF_STAFF_JOB_EXISTS = 501182,
        CANT_CHANGE_ORG_DECREE 	= 501184,
        CANT_DISABLE_SIMPLE_PASSWORD = 501185,
        CANT_UPDATE_DELETED_RECORD = 501193,
        SYSMANAGER_CANT_BE_LOCAL = 501194,

        /// <summary>
        /// The 601xxx codes cover signature and certificate checks on signed changes.
        /// </summary>
        CERT_LINK_NOT_MATCH = 601001,
        NO_OPERATOR_CERT = 601002,
        INVALID_SIGNATURE = 601003,
        CERT_SERIAL_NOT_MATCH = 601004,
        SQL_SERVER_TIMEOUT = 601005,

        /// <summary>
        /// The 602xxx codes cover authentication failures.
        /// </summary>
        UNKNOWN_AUTH_EXCEPTION = 602000,
        AUTH_TIME_DISPARITY = 602001,
        AUTH_OPERATOR_CERT_REVOKED = 602002,
        AUTH_OPERATOR_CERT_EXPIRED = 602003,
        AUTH_OPERATOR_CERT_INVALID = 602004,
        AUTH_SIMPLE_PASSWORD_NOT_ALLOWED = 602005,

        /// <summary>
        /// The 603xxx codes cover the virtual token.
        /// </summary>
        VIR_TOKEN_OWNER_EXISTS = 603001,
        VIR_TOKEN_UNSUPPORTED_PKI_END_ENTITY = 603002,
        VIR_TOKEN_OWNER_DOES_NOT_EXIST = 603003,

        /// <summary>
        /// The names the login (CustLib.LoginControllerPKI) decodes. Each is a case of its own
        /// there, so each has a value of its own; the certificate login's failures and the lock
        /// after too many failed logins take the free 602xxx numbers.
        /// </summary>
        OTTLoginFailed = WRONG_LOGIN_OR_PASSWORD,
        OTTUserNotFound = USER_DOES_NOT_EXIST,
        UserBlocked = USER_HAS_BEEN_BLOCKED,
        AccessDenied = PERMISSION_DENIED,
        AccountLocked = AUTH_ATTEMPTS_EXCEEDED,
        OTTChallengeNotFulfilled = TRANSACTION_TIMEOUT,
        OTTNotSupported = AUTH_SIMPLE_PASSWORD_NOT_ALLOWED,
        FailedChallengeResponseAuth = 602006,
        ReachMaxInvalidChallengeResponseAuth = 602007,
        OperatorClosed = 602008,
        PasswordExpired = 602009,
        OTTLoginCooldown = 602010,

        // The names BaseLib decodes: the server codes they mean, and for the ones no code above means
        // (messages of the client that the server stand-in may send) the free 5013xx numbers.
        SessionExpired = SESSION_EXPIRED,
        SessionNotFound = SESSION_EXPIRED,
        UserNotFound = USER_DOES_NOT_EXIST,
        OperatorIDNotAllowed = USER_HAS_BEEN_BLOCKED,
        SuperNotAuthorized = PERMISSION_DENIED,
        OptimisticLockingConflict = RECORD_UPDATED_BY_ANOTHER_OPERATOR,
        DuplicateEntry = DUPLICATE_KEY,
        DuplicatedUserName = USER_WITH_LOGIN_EXIST,
        PasswordVerificationFails = WRONG_PASSWORD,
        SignInFailed = WRONG_PASSWORD, // the old password is wrong
        OperatorCertExpired = AUTH_OPERATOR_CERT_EXPIRED,
        CustomerHasDependencies = CAN_NOT_DELETE_RECORD,
        CircularEntityParentship = CHILD_RECORD_CANNOT_BE_AS_PARENT_FOR_EDITING_RECORD,
        KeysDeviceDuplicatedRegNumberAndModel = KEYS_DEVICE_EXISTS,
        SignInFailedAttemptLeft = 501300,
        UserHasDependencies = 501301,
        GroupContainsUsers = 501302,
        CustomerGroupSumMoreThanHundred = 501303,
        CustomerLastNameCyrillicConstraint = 501304,
        CustomerFirstNameCyrillicConstraint = 501305,
        CustomerLastNameLatinConstraint = 501306,
        CustomerFirstNameLatinConstraint = 501307,
        DomainFormatNotCorrect = 501308,
        CreationDateConstraint = 501309,
        CantRemoveTechnicalRoot = 501310,
        OUHasStaffList = 501311,
        NegativeParamValue = 501312,
        OrgHasNotChildPositions = 501313,
        PhysicalPersonHasDocuments = 501314,
        PhysicalPersonRecNotUnique = 501315,
        DeferredStaffJobAlreadyProcessed = 501316,
        DeferredStaffJobInFavorOfOtherPhyPerson = 501317,
        DeferredStaffJobNotAllInfor = 501318,
        OperatorRASubNotActive = 501319,
        OperatorEmailNotDefined = 501320,
        InvalidRegNumber = 501321,
        KeysDevicInvalidCetSerialNumber = 501322,
        CONTRACT_JOB_IS_PAST = 501323,
        DEF_STAFF_JOB_WITH_OPERATION = 501324,
        STAFF_CONTRACT_NOT_FOUND = 501325,
        PkiEndEntityAddTransactionFailed = 501326,
        PkiCertificateAddTransactionFailed = 501327,
        RAOfficeAddTransactionFailed = 501328,
        PkiEndEntityWithNoIssuer = 501329,
        CodeObjectDoesNotExist = 501330,
        CodeActiveCAConfigurationNotFound = 501331,
    }
}

namespace ProxyService.CRMWebService
{
    /// <summary>
    /// Type of certificate holder. The byte values must match the server's lookup ids.
    /// </summary>
    public enum PkiEndEntityTypeConst : byte
    {
        Operator = 1,
        OfficialPerson = 2,
        PhysicalPerson = 3,
        FOP = 4,

        Official = OfficialPerson,
        Physical = PhysicalPerson,

        // The names BaseLib uses.
        Unknown = 0, // not chosen yet
        AuthorizationCenter = Operator,
    }

    /// <summary>
    /// Lifecycle states of a certificate holder. The numeric order follows the server's ids, not
    /// necessarily the order of transitions.
    /// </summary>
    public enum PkiEndEntityStateConst : byte
    {
        Prepared = 1,
        Registered = 2,
        KeyDevOrdered = 3,
        KeyDevReady = 4,
        NoCert = 5,
        StartCert = 6,
        StartBlocked = 7,
        Active = 8,
        Blocking = 9,
        Blocked = 10,
        Resuming = 11,
        Revoking = 12,

        // The names BaseLib uses (CertInfoControl's reading of the PKI status).
        ClientStateUninitiatedCert = StartBlocked, // a start certificate, locked as it should be
        ClientStateUninitCertError = StartCert, // a start certificate that is not locked
        ClientStateRevoking = Revoking,
        ClientStateBlocked = Blocking,
        ClientStateBlockedResumed = Resuming,
        ClientStateCertRevoked = Blocked, // locked with nothing pending
        ClientStateCertValid = Active,
        ClientStateError = NoCert, // no certificate although nothing is pending
    }

    /// <summary>
    /// Key device states. Unlike most of these lookups, the ids start at 0.
    /// </summary>
    public enum KeysDeviceStateConst : byte
    {
        Stored=0,
        Activated = 1,
        Blocked = 2,
        Lost = 3,
        Destroyed = 4,
        Service = 5,

        // The name BaseLib uses for a device registered with a new end entity.
        NonFunctional = Stored, // registered, not in use yet
    }

    /// <summary>
    /// Ukrainian locality types. Ids 11 to 14 are not defined here, so numeric gaps must not be
    /// filled.
    /// </summary>
    public enum UkrLocalityTypeConst : byte
    {
        SPEC_CITY = 1,
        REPUBLIC = 2,
        REGION = 3,
        DISTRICT = 4,
        REG_CITY = 5,
        DISTRICT_CITY = 6,
        URBAN_VILLAGE = 7,
        SETTLEMENT = 8,
        VILLAGE = 9,
        CITY_DISTRICT = 10,
        CITY = 15,
        TERGROMADA = 16,

        // The names the certificate extension (CustLib CertExt) uses, and the kinds of village it
        // tells apart, which take the gap of the numbering.
        Region = REGION,
        AutonomousRepublicOfCrimea = REPUBLIC,
        District = DISTRICT,
        UrbanAgglomeration = SPEC_CITY,
        City = CITY,
        CityDistrict = CITY_DISTRICT,
        UrbanType = URBAN_VILLAGE,
        Settlement = SETTLEMENT,
        Vilage = VILLAGE,
        Hamlet = 11,
        Vilage2 = 12,
        Vilage3 = 13,
        Vilage4 = 14,

        // The names BaseLib uses: the catalog types of the import wizard and of the address picker; each
        // switch over them needs distinct values. The picker's names are joined by what their handlers
        // fill, as the wizard fills it (UA: a city of special status, RAYON_V_MISTI: a district).
        CityOfRepublicCle = SPEC_CITY,
        Province = REPUBLIC,
        OblastCle = REGION,
        DistrictOrSubDistrict = DISTRICT,
        Locality = REG_CITY,
        SettlementCle = URBAN_VILLAGE,
        KushCle = SETTLEMENT,
        Village = VILLAGE,
        DistrictOfCity = CITY_DISTRICT,
        LocalityCle = Hamlet,
        TerritoryCle = TERGROMADA,
        UA = SPEC_CITY,
        SELO = Vilage2,
        OBLAST = REGION,
        RAYON = REPUBLIC,
        RAYON_V_MISTI = DISTRICT,
        SELISCHE_PORADA = Vilage3,
        MISTO_RAYONNA_POZBAVLENA = CITY_DISTRICT,
        MISTO = CITY,
        MISTO_RAYONNOGO_ZNACHENNYA = DISTRICT_CITY,
        SELISHCHE = SETTLEMENT,
        MISTO_OBLASNOGO_ZNACHENNYA = REG_CITY,
    }

    /// <summary>
    /// A separate, shorter set of locality ids, whose values differ from UkrLocalityTypeConst for
    /// the same names.
    /// </summary>
    public enum LocalityTypeConst
    {
        CITY = 1,
        URBAN_VILLAGE = 2,
        SETTLEMENT = 3,
        VILLAGE = 4,

        // The names BaseLib uses.
        RegionalCenter = CITY,
        SettlementUrban = URBAN_VILLAGE,
    }

    /// <summary>
    /// Status of a staff job; once it leaves Open, the job is finished either way.
    /// </summary>
    public enum StaffJobStatusConst : byte
    {
        Open = 1,
        Completed = 2,
        RejectedByServer = 3,
        CanceledByManager = 4
    }

    public enum StaffActionTypeConst : byte
    {
        AppointPosition = 1,
        DismissPosition = 2
    }

    /// <summary>
    /// Key device models, identified by server id.
    /// </summary>
    public enum KeysDeviceModelIdConst
    {
        PlainFlashStick = 1,
        ArmorinoEnterpriseEdition = 2,
        ArmorinoPersonalEdition = 3,
        Pkcs11TokenActive = 4
    }

    /// <summary>
    /// Certificate actions as sent to the server.
    /// </summary>
    public enum CertActionTypeConst : byte
    {
        IssueStart = 1,
        IssueWork = 2,
        Block = 3,
        Unblock = 4,
        Revoke = 5,

        // The names BaseLib uses (CertInfoControl).
        ctCertApplyLocal = IssueWork,
        ctCertBlockLocal = Block,
        ctCertUnblockLocal = Unblock,
        ctCertRevokeDeleteLocal = Revoke,
    }

    /// <summary>
    /// Reasons recorded with a certificate action.
    /// </summary>
    public enum CertActionReasonConst : byte
    {
        UserPaperRequest = 1,
        UserPhoneRequest = 2,
        UserElectronicRequest = 3,
        UserElectronicSignedRequest = 4,
        ThirdPartyNotification = 5,
        UserBreachOfContract = 6,
        Other = 7,

        OTHER = Other,
    }
}
