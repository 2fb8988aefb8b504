-- Tables added after the first schema (schema.sql). The stand-in runs this file at every start,
-- so a database made by an older schema.sql gets them too: every statement is idempotent.

-- Certificates of operators and end entities (the CertLink entity). Certificate is the
-- stand-in's own column: the operator's certificate (DER) as registered for the certificate
-- login (`CrmServer register-certificate`), which accepts only that very certificate.
CREATE TABLE IF NOT EXISTS CertLink (
  CertLinkId BIGINT PRIMARY KEY,
  CertSerialNum VARBINARY(64) NOT NULL,
  PkiEntityId BIGINT NOT NULL,
  IsOperatorCert BOOL NOT NULL,
  Issued DATETIME(3) NULL,
  CertValidFrom DATETIME(3) NULL,
  CertValidBefore DATETIME(3) NULL,
  KeyValidFrom DATETIME(3) NULL,
  KeyValidBefore DATETIME(3) NULL,
  Revoked DATETIME(3) NULL,
  Blocked DATETIME(3) NULL,
  WasBlocked BOOL NOT NULL DEFAULT 0,
  IsStartCert BOOL NOT NULL DEFAULT 0,
  IsRobotCert BOOL NOT NULL DEFAULT 0,
  IsSignCert BOOL NOT NULL DEFAULT 0,
  Certificate MEDIUMBLOB NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY CertLink_Serial (CertSerialNum)
);
CREATE TABLE IF NOT EXISTS CertLink_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (CertLinkId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM CertLink t LIMIT 0;
-- GetCertLinkPaged pages the entity itself: the client's clauses name CertLink's own columns.
CREATE OR REPLACE VIEW vw_CertLink AS SELECT c.CertLinkId AS Id, c.* FROM CertLink c;

-- The state of an end entity's certificate (the StateOfClient entity), one row per end entity
-- once a state has been saved; until then GetStateOfClient answers the first state (1).
CREATE TABLE IF NOT EXISTS StateOfClient (
  PkiEndEntityId BIGINT NOT NULL PRIMARY KEY,
  ActualStateId TINYINT UNSIGNED NOT NULL,
  OriginStateId TINYINT UNSIGNED NOT NULL,
  IsAutoUpdated BOOL NOT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL
);
CREATE TABLE IF NOT EXISTS StateOfClient_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (PkiEndEntityId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM StateOfClient t LIMIT 0;

-- The cloud signing user (the vendor's auth service) of an end entity, and the PIN and PUK the
-- server gave each of its virtual tokens (the VTMS keeps them only inside the token).
CREATE TABLE IF NOT EXISTS VirTokenOwner (
  PkiEndEntityId BIGINT NOT NULL PRIMARY KEY,
  UserName VARCHAR(64) NOT NULL UNIQUE,
  Created DATETIME(3) NOT NULL
);
CREATE TABLE IF NOT EXISTS VirTokenSecret (
  Uri VARCHAR(255) NOT NULL PRIMARY KEY,
  PkiEndEntityId BIGINT NOT NULL,
  Pin VARCHAR(64) NOT NULL,
  Puk VARCHAR(64) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  KEY (PkiEndEntityId)
);

-- System parameters (ParamName, ParamValue); DbVersion is the version the client checks.
CREATE TABLE IF NOT EXISTS SysInfo (ParamName VARCHAR(64) PRIMARY KEY, ParamValue VARCHAR(1024) NULL);
INSERT IGNORE INTO SysInfo (ParamName, ParamValue) VALUES ('DbVersion', '2.5.1');

-- The tabs' entities (the pattern of schema.sql: a table per entity with its [Bind] columns and
-- EntitySignId, <Entity>_History with Outdated). Made here, not in schema.sql, so a database made
-- by an older schema.sql gets them too; on a fresh database this file runs right after schema.sql.
-- A history table is made from its entity table by CREATE ... SELECT ... LIMIT 0 (same columns,
-- no rows), which IF NOT EXISTS keeps idempotent.
CREATE TABLE IF NOT EXISTS PhysicalPerson (
  PhysicalPersonId BIGINT NOT NULL PRIMARY KEY,
  LastName VARCHAR(256) NULL,
  FirstName VARCHAR(256) NULL,
  MiddleName VARCHAR(256) NULL,
  Gender BOOL NOT NULL,
  DateOfBirth DATETIME(3) NOT NULL,
  DRFO VARCHAR(256) NULL,
  DemographicUniqueRecNo VARCHAR(256) NULL,
  CitizenshipId INT NOT NULL,
  BloodGroupId TINYINT UNSIGNED NULL,
  PassportSeriesNumber VARCHAR(256) NULL,
  PassportIssueDate DATETIME(3) NOT NULL,
  PassportAuthority VARCHAR(256) NULL,
  IsPassportIDCard BOOL NOT NULL,
  IDCardAuthorityCode SMALLINT NOT NULL,
  IDCardExpiration DATETIME(3) NOT NULL,
  PassportLocationId BIGINT NULL,
  PassportCountryId INT NOT NULL,
  PassportProvince VARCHAR(256) NULL,
  PassportDistrict VARCHAR(256) NULL,
  IsPassportDistrictOfCity BOOL NOT NULL,
  PassportLocalityTypeId TINYINT UNSIGNED NOT NULL,
  PassportLocality VARCHAR(256) NULL,
  PassportStreetTypeId TINYINT UNSIGNED NOT NULL,
  PassportStreet VARCHAR(256) NULL,
  PassportHouse VARCHAR(256) NULL,
  PassportBldg VARCHAR(256) NULL,
  PassportApartment VARCHAR(256) NULL,
  PassportIsPostAddressFake BOOL NOT NULL,
  RealLocationId BIGINT NULL,
  RealCountryId INT NOT NULL,
  RealZipCode VARCHAR(256) NULL,
  RealProvince VARCHAR(256) NULL,
  RealDistrict VARCHAR(256) NULL,
  IsRealDistrictOfCity BOOL NOT NULL,
  RealLocalityTypeId TINYINT UNSIGNED NOT NULL,
  RealLocality VARCHAR(256) NULL,
  RealStreetTypeId TINYINT UNSIGNED NULL,
  RealStreet VARCHAR(256) NULL,
  RealHouse VARCHAR(256) NULL,
  RealBldg VARCHAR(256) NULL,
  RealApartment VARCHAR(256) NULL,
  RealIsPostAddressFake BOOL NOT NULL,
  PhoneHome VARCHAR(256) NULL,
  PhoneMobile VARCHAR(256) NULL,
  Email VARCHAR(256) NULL,
  AltEmail VARCHAR(256) NULL,
  Web VARCHAR(256) NULL,
  Comment VARCHAR(1024) NULL,
  PassPhraseSuspend VARCHAR(256) NULL,
  PassPhraseResume VARCHAR(256) NULL,
  ScanPassport MEDIUMBLOB NULL,
  ScanDRFO MEDIUMBLOB NULL,
  ScanPhoto MEDIUMBLOB NULL,
  ScanSign MEDIUMBLOB NULL,
  RAOfficeId INT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL
);
CREATE TABLE IF NOT EXISTS PhysicalPerson_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (PhysicalPersonId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM PhysicalPerson t LIMIT 0;
CREATE TABLE IF NOT EXISTS RAOffice (
  RAOfficeId INT NOT NULL PRIMARY KEY,
  OfficeName VARCHAR(256) NULL,
  IDNumber INT NOT NULL,
  OwnClientsOnly BOOL NOT NULL,
  Phone1 VARCHAR(256) NULL,
  Phone2 VARCHAR(256) NULL,
  Email VARCHAR(256) NULL,
  Comment VARCHAR(1024) NULL,
  LocationId BIGINT NULL,
  CountryId INT NOT NULL,
  ZipCode VARCHAR(256) NULL,
  Province VARCHAR(256) NULL,
  District VARCHAR(256) NULL,
  IsDistrictOfCity BOOL NOT NULL,
  LocalityTypeId TINYINT UNSIGNED NOT NULL,
  Locality VARCHAR(256) NULL,
  StreetTypeId TINYINT UNSIGNED NOT NULL,
  Street VARCHAR(256) NULL,
  House VARCHAR(256) NULL,
  Bldg VARCHAR(256) NULL,
  Apartment VARCHAR(256) NULL,
  IsPostAddressFake BOOL NOT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL
);
CREATE TABLE IF NOT EXISTS RAOffice_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (RAOfficeId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM RAOffice t LIMIT 0;
CREATE TABLE IF NOT EXISTS OrgDecree (
  OrgDecreeId BIGINT NOT NULL PRIMARY KEY,
  OrganizationId BIGINT NULL,
  DecreeNumber VARCHAR(256) NULL,
  DecreeDate DATETIME(3) NOT NULL,
  InureDate DATETIME(3) NOT NULL,
  Description VARCHAR(1024) NULL,
  DecreeBody MEDIUMBLOB NULL,
  FileNameExtention VARCHAR(256) NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY (OrganizationId)
);
CREATE TABLE IF NOT EXISTS OrgDecree_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (OrgDecreeId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM OrgDecree t LIMIT 0;
CREATE TABLE IF NOT EXISTS OrgRoleFilter (
  OrgRoleFilterId BIGINT NOT NULL PRIMARY KEY,
  OrganizationId BIGINT NULL,
  OfficialRoleId INT NOT NULL,
  CreateDecreeId BIGINT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY (OrganizationId)
);
CREATE TABLE IF NOT EXISTS OrgRoleFilter_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (OrgRoleFilterId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM OrgRoleFilter t LIMIT 0;
CREATE TABLE IF NOT EXISTS OrgPosition (
  OrgPositionId BIGINT NOT NULL PRIMARY KEY,
  OrganizationId BIGINT NULL,
  PositionName VARCHAR(256) NULL,
  OrgStampEmpowered BOOL NOT NULL,
  CreateDecreeId BIGINT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY (OrganizationId)
);
CREATE TABLE IF NOT EXISTS OrgPosition_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (OrgPositionId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM OrgPosition t LIMIT 0;
CREATE TABLE IF NOT EXISTS OfficialPerson (
  OfficialPersonId BIGINT NOT NULL PRIMARY KEY,
  PhysicalPersonId BIGINT NOT NULL,
  OrgUnitId BIGINT NULL,
  OrgPositionId BIGINT NOT NULL,
  OfficialRoleId INT NOT NULL,
  WorkPhone VARCHAR(256) NULL,
  Email VARCHAR(256) NULL,
  OfficialIDCardNumber VARCHAR(256) NULL,
  OfficialIDCardScan MEDIUMBLOB NULL,
  IsRoleBoosted BOOL NOT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY (OrgUnitId), KEY (PhysicalPersonId)
);
CREATE TABLE IF NOT EXISTS OfficialPerson_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (OfficialPersonId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM OfficialPerson t LIMIT 0;
CREATE TABLE IF NOT EXISTS KeysDevice (
  KeysDeviceId BIGINT NOT NULL PRIMARY KEY,
  KeysDeviceModelId INT NOT NULL,
  KeysDeviceStateId TINYINT UNSIGNED NOT NULL,
  PhysicHolderId BIGINT NULL,
  RAOfficeId INT NULL,
  ProductRegNumber VARCHAR(256) NULL,
  SystemDevIdStr VARCHAR(256) NULL,
  Issued DATETIME(3) NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY (PhysicHolderId)
);
CREATE TABLE IF NOT EXISTS KeysDevice_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (KeysDeviceId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM KeysDevice t LIMIT 0;
CREATE TABLE IF NOT EXISTS PkiEndEntity (
  PkiEndEntityId BIGINT NOT NULL PRIMARY KEY,
  EndEntityTypeId TINYINT UNSIGNED NOT NULL,
  BaseEntityId BIGINT NOT NULL,
  KeysDeviceId BIGINT NULL,
  RegistryNum VARBINARY(64) NULL,
  AllowCertPublish BOOL NOT NULL,
  Comment VARCHAR(1024) NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY (EndEntityTypeId, BaseEntityId), KEY (KeysDeviceId)
);
CREATE TABLE IF NOT EXISTS PkiEndEntity_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (PkiEndEntityId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM PkiEndEntity t LIMIT 0;
CREATE TABLE IF NOT EXISTS CAActionsHistory (
  CAActionsHistoryId BIGINT NOT NULL PRIMARY KEY,
  CertActionTypeId TINYINT UNSIGNED NOT NULL,
  PkiEndEntityId BIGINT NOT NULL,
  CertLinkId BIGINT NULL,
  KeysDeviceId BIGINT NULL,
  Requested DATETIME(3) NOT NULL,
  Executed DATETIME(3) NULL,
  CertActionReasonId TINYINT UNSIGNED NOT NULL,
  ReasonDetails VARCHAR(1024) NULL,
  UserRequest MEDIUMBLOB NULL,
  ActionResult INT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY (PkiEndEntityId)
);
CREATE TABLE IF NOT EXISTS CAActionsHistory_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (CAActionsHistoryId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM CAActionsHistory t LIMIT 0;
CREATE TABLE IF NOT EXISTS DeferredStaffJob (
  AppointmentJobId BIGINT NOT NULL PRIMARY KEY,
  -- The stand-in's own: the job's StaffJobStatus (1 open), when it ended and why it failed.
  StaffJobStatusId TINYINT UNSIGNED NOT NULL DEFAULT 1, Completed DATETIME(3) NULL, ErrorDescription VARCHAR(1024) NULL,
  StaffActionTypeId TINYINT UNSIGNED NOT NULL,
  PhysicalPersonId BIGINT NULL,
  OfficialPersonId BIGINT NULL,
  OrgUnitId BIGINT NULL,
  OrgPositionId BIGINT NULL,
  OfficialRoleId INT NULL,
  OrgDecreeId BIGINT NULL,
  InureDate DATETIME(3) NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY (PhysicalPersonId)
);
CREATE TABLE IF NOT EXISTS DeferredStaffJob_History (Outdated DATETIME(3) NOT NULL, PRIMARY KEY (AppointmentJobId, Outdated)) SELECT t.*, NOW(3) AS Outdated FROM DeferredStaffJob t LIMIT 0;

-- List views (vw_<Entity>, see schema.sql): one column per property of the view class, Id the
-- entity id, plus the columns the client's own clauses name (vw_PkiEndEntity: EndEntityTypeId,
-- KeysDeviceId; vw_CAActionsHistory: Requested, Executed). A column whose data no table holds yet
-- is NULL. Names of persons: last, first and middle name (NULL without a person).
CREATE OR REPLACE VIEW vw_PhysicalPerson AS
SELECT pp.PhysicalPersonId AS Id, pp.Deleted, pp.LastName, pp.FirstName, pp.MiddleName, pp.Gender, pp.DateOfBirth,
  pp.DRFO, pp.DemographicUniqueRecNo, pp.PassportSeriesNumber, pp.PassportIssueDate, c.Alpha2 AS PassportCountryCode,
  pp.PhoneHome, pp.PhoneMobile, pp.RAOfficeId, pp.Created, pp.Updated
FROM PhysicalPerson pp LEFT JOIN Country c ON c.CountryID = pp.CitizenshipId;

CREATE OR REPLACE VIEW vw_RAOffice AS
SELECT r.RAOfficeId AS Id, r.Deleted, r.OfficeName, r.Province, r.Locality AS LocalityName, r.OwnClientsOnly,
  r.IDNumber, r.Created, r.Updated
FROM RAOffice r;

CREATE OR REPLACE VIEW vw_Operator AS
SELECT op.OperatorId AS Id, op.Deleted, op.Login, NULLIF(CONCAT_WS(' ', pp.LastName, pp.FirstName, pp.MiddleName), '') AS FullName,
  op.DirectPhone, op.PhysicalPersonId, op.RAOfficeId, r.OfficeName, op.IsLogonEnabled, op.Robot, op.Supervisor,
  op.GrantedRoles, op.LocalOnlyRoles, op.Created, op.Updated
FROM Operator op
  LEFT JOIN PhysicalPerson pp ON pp.PhysicalPersonId = op.PhysicalPersonId
  LEFT JOIN RAOffice r ON r.RAOfficeId = op.RAOfficeId;

CREATE OR REPLACE VIEW vw_OrgDecree AS
SELECT d.OrgDecreeId AS Id, d.Deleted, d.OrganizationId, o.ShortName AS OrganizationShortName, o.OrgNum,
  d.DecreeNumber, d.DecreeDate, d.InureDate, d.Created, d.Updated
FROM OrgDecree d LEFT JOIN Organization o ON o.OrganizationId = d.OrganizationId;

CREATE OR REPLACE VIEW vw_OrgRoleFilter AS
SELECT f.OrgRoleFilterId AS Id, f.Deleted, f.OrganizationId, o.ShortName AS OrganizationShortName, f.OfficialRoleId,
  r.RoleName, d.DecreeNumber, d.DecreeDate, f.Created, f.Updated
FROM OrgRoleFilter f
  LEFT JOIN Organization o ON o.OrganizationId = f.OrganizationId
  LEFT JOIN OfficialRole r ON r.OfficialRoleId = f.OfficialRoleId
  LEFT JOIN OrgDecree d ON d.OrgDecreeId = f.CreateDecreeId;

CREATE OR REPLACE VIEW vw_OrgPosition AS
SELECT p.OrgPositionId AS Id, p.Deleted, p.OrganizationId, o.ShortName AS OrganizationShortName, p.PositionName,
  p.OrgStampEmpowered, p.Created, p.Updated
FROM OrgPosition p LEFT JOIN Organization o ON o.OrganizationId = p.OrganizationId;

-- IsBlocked: no table holds it yet (NULL).
CREATE OR REPLACE VIEW vw_OfficialPerson AS
SELECT op.OfficialPersonId AS Id, op.Deleted, op.PhysicalPersonId,
  NULLIF(CONCAT_WS(' ', pp.LastName, pp.FirstName, pp.MiddleName), '') AS PhysicalPersonName, pp.LastName, pp.FirstName, pp.MiddleName,
  pp.PassportSeriesNumber, op.WorkPhone, pp.PhoneMobile AS MobilePhone,
  ou.OrganizationId, o.FullName AS OrganizationName, o.ShortName AS OrganizationShortName,
  op.OrgUnitId, ou.ShortName AS OrgUnitShortName, ou.FullName AS OrganizationUnitName,
  op.OrgPositionId, p.PositionName, op.OfficialRoleId, r.RoleName, op.IsRoleBoosted,
  CAST(NULL AS UNSIGNED) AS IsBlocked, op.Created, op.Updated
FROM OfficialPerson op
  LEFT JOIN PhysicalPerson pp ON pp.PhysicalPersonId = op.PhysicalPersonId
  LEFT JOIN OrgUnit ou ON ou.OrgUnitId = op.OrgUnitId
  LEFT JOIN Organization o ON o.OrganizationId = ou.OrganizationId
  LEFT JOIN OrgPosition p ON p.OrgPositionId = op.OrgPositionId
  LEFT JOIN OfficialRole r ON r.OfficialRoleId = op.OfficialRoleId;

-- Level: the unit's depth under the organization's head unit (0).
CREATE OR REPLACE VIEW vw_OrgUnit AS
WITH RECURSIVE tree (OrgUnitId, Level) AS (
  SELECT OrgUnitId, 0 FROM OrgUnit WHERE ParentOUId IS NULL
  UNION ALL SELECT c.OrgUnitId, t.Level + 1 FROM OrgUnit c JOIN tree t ON c.ParentOUId = t.OrgUnitId WHERE t.Level < 255
)
SELECT ou.OrgUnitId AS Id, ou.Deleted, ou.OrganizationId, o.ShortName AS OrganizationShortName, ou.ParentOUId,
  parent.ShortName AS ParentShortName, ou.ShortName, ou.FullName, ou.OrgNum, ou.ProvinceNum, ou.DistrictNum,
  ou.EDRPOUCode, ou.HeadId, NULLIF(CONCAT_WS(' ', hp.LastName, hp.FirstName, hp.MiddleName), '') AS HeadName, ou.IsReorganizing,
  t.Level,
  (SELECT COUNT(*) FROM OfficialPerson x WHERE x.OrgUnitId = ou.OrgUnitId AND x.Deleted IS NULL) AS OfficialPersonChildCount,
  (SELECT COUNT(*) FROM OrgUnit x WHERE x.ParentOUId = ou.OrgUnitId AND x.Deleted IS NULL) AS OrgUnitChildCount,
  ou.Created, ou.Updated
FROM OrgUnit ou
  LEFT JOIN Organization o ON o.OrganizationId = ou.OrganizationId
  LEFT JOIN OrgUnit parent ON parent.OrgUnitId = ou.ParentOUId
  LEFT JOIN OfficialPerson h ON h.OfficialPersonId = ou.HeadId
  LEFT JOIN PhysicalPerson hp ON hp.PhysicalPersonId = h.PhysicalPersonId
  LEFT JOIN tree t ON t.OrgUnitId = ou.OrgUnitId;

-- The organizations list of schema.sql, now with its head's name and its official persons.
CREATE OR REPLACE VIEW vw_Organization AS
SELECT o.OrganizationId AS Id, o.Deleted, o.ShortName, o.OrgNum, o.HeadId,
  (SELECT NULLIF(CONCAT_WS(' ', hp.LastName, hp.FirstName, hp.MiddleName), '') FROM OfficialPerson h
    JOIN PhysicalPerson hp ON hp.PhysicalPersonId = h.PhysicalPersonId WHERE h.OfficialPersonId = o.HeadId) AS HeadName,
  (SELECT CAST(ou.EDRPOUCode AS CHAR(16)) FROM OrgUnit ou
    WHERE ou.OrganizationId = o.OrganizationId AND ou.ParentOUId IS NULL AND ou.Deleted IS NULL LIMIT 1) AS JuridicalPersonEGRPOU,
  o.MaxOULevel,
  (SELECT COUNT(*) FROM OfficialPerson x JOIN OrgUnit ou ON ou.OrgUnitId = x.OrgUnitId
    WHERE ou.OrganizationId = o.OrganizationId AND x.Deleted IS NULL) AS OfficialPersonChildCount,
  (SELECT COUNT(*) FROM OrgUnit ou WHERE ou.OrganizationId = o.OrganizationId AND ou.Deleted IS NULL) AS OrgUnitChildCount,
  o.Created, o.Updated
FROM Organization o;

-- A model's type (KeysDeviceType): the flash drive is a file device, the others hardware.
ALTER TABLE KeysDeviceModel ADD COLUMN IF NOT EXISTS KeysDeviceTypeId TINYINT UNSIGNED NULL;
UPDATE KeysDeviceModel SET KeysDeviceTypeId = IF(KeysDeviceModelId = 1, 1, 2) WHERE KeysDeviceTypeId IS NULL;

-- OwnKeysDevice depends on the session's operator, which a view cannot see (NULL).
CREATE OR REPLACE VIEW vw_KeysDevice AS
SELECT k.KeysDeviceId AS Id, k.Deleted, k.KeysDeviceModelId, m.Name AS KeysDeviceModelName, k.KeysDeviceStateId,
  s.Name AS KeysDeviceStateName, t.Name AS KeysDeviceTypeName, k.ProductRegNumber, k.SystemDevIdStr,
  k.PhysicHolderId, NULLIF(CONCAT_WS(' ', pp.LastName, pp.FirstName, pp.MiddleName), '') AS PhysicFullName,
  pp.PassportSeriesNumber AS PassportSN, k.RAOfficeId, r.IDNumber AS RAIdNumber, CAST(NULL AS UNSIGNED) AS OwnKeysDevice,
  k.Issued, k.Created, k.Updated
FROM KeysDevice k
  LEFT JOIN KeysDeviceModel m ON m.KeysDeviceModelId = k.KeysDeviceModelId
  LEFT JOIN KeysDeviceType t ON t.KeysDeviceTypeId = m.KeysDeviceTypeId
  LEFT JOIN KeysDeviceState s ON s.KeysDeviceStateId = k.KeysDeviceStateId
  LEFT JOIN PhysicalPerson pp ON pp.PhysicalPersonId = k.PhysicHolderId
  LEFT JOIN RAOffice r ON r.RAOfficeId = k.RAOfficeId;

-- BaseEntityId is the id of the holder of EndEntityTypeId (1 operator, 2 official person,
-- 3 physical person); the person, unit, position and role come from it. EntityStateName is the
-- name of the end entity's StateOfClient (the first state while none is saved), VTokenOwnerUid
-- the user name of its cloud signing user (VirTokenOwner).
CREATE OR REPLACE VIEW vw_PkiEndEntity AS
SELECT e.PkiEndEntityId AS Id, e.Deleted, e.EndEntityTypeId, e.BaseEntityId, e.KeysDeviceId, t.ShortName AS EntityTypeName,
  st.ShortName AS EntityStateName, e.RegistryNum, pp.PhysicalPersonId,
  NULLIF(CONCAT_WS(' ', pp.LastName, pp.FirstName, pp.MiddleName), '') AS PhysicFullName,
  ou.OrganizationId, o.ShortName AS OrganizationName, ou.OrgUnitId, ou.ShortName AS OrgUnitName,
  p.PositionName AS OrgPositionName, r.RoleName AS OfficialRoleName, vto.UserName AS VTokenOwnerUid,
  e.Created, e.Updated
FROM PkiEndEntity e
  LEFT JOIN EndEntityType t ON t.EndEntityTypeId = e.EndEntityTypeId
  LEFT JOIN Operator opr ON e.EndEntityTypeId = 1 AND opr.OperatorId = e.BaseEntityId
  LEFT JOIN OfficialPerson op ON e.EndEntityTypeId = 2 AND op.OfficialPersonId = e.BaseEntityId
  LEFT JOIN PhysicalPerson pp ON pp.PhysicalPersonId = CASE e.EndEntityTypeId
    WHEN 1 THEN opr.PhysicalPersonId WHEN 2 THEN op.PhysicalPersonId WHEN 3 THEN e.BaseEntityId END
  LEFT JOIN OrgUnit ou ON ou.OrgUnitId = op.OrgUnitId
  LEFT JOIN Organization o ON o.OrganizationId = ou.OrganizationId
  LEFT JOIN OrgPosition p ON p.OrgPositionId = op.OrgPositionId
  LEFT JOIN OfficialRole r ON r.OfficialRoleId = op.OfficialRoleId
  LEFT JOIN StateOfClient sc ON sc.PkiEndEntityId = e.PkiEndEntityId
  LEFT JOIN PkiEndEntityState st ON st.PkiEndEntityStateId = COALESCE(sc.ActualStateId, 1)
  LEFT JOIN VirTokenOwner vto ON vto.PkiEndEntityId = e.PkiEndEntityId;

CREATE OR REPLACE VIEW vw_CAActionsHistory AS
SELECT a.CAActionsHistoryId AS Id, a.Deleted, a.PkiEndEntityId, a.CertActionTypeId, a.CertActionReasonId, a.ActionResult,
  cl.CertSerialNum, a.CertLinkId, a.KeysDeviceId, a.Requested, a.Executed, a.Created, a.Updated
FROM CAActionsHistory a LEFT JOIN CertLink cl ON cl.CertLinkId = a.CertLinkId;

-- A dismissal names the official person; its person, unit, position and role come from it when
-- the job does not name them itself.
CREATE OR REPLACE VIEW vw_DeferredStaffJob AS
SELECT j.AppointmentJobId AS Id, j.Deleted, COALESCE(j.PhysicalPersonId, op.PhysicalPersonId) AS PhysicalPersonId,
  NULLIF(CONCAT_WS(' ', pp.LastName, pp.FirstName, pp.MiddleName), '') AS PhysicalPersonName,
  ou.OrganizationId, o.ShortName AS OrganizationShortName, ou.OrgUnitId, ou.ShortName AS OrgUnitShortName,
  p.OrgPositionId, p.PositionName, COALESCE(j.OfficialRoleId, op.OfficialRoleId) AS OfficialRoleId,
  j.StaffActionTypeId, a.StaffActiontName, j.OfficialPersonId, j.StaffJobStatusId, s.StatusName,
  j.OrgDecreeId, d.DecreeNumber, d.DecreeDate, COALESCE(j.InureDate, d.InureDate) AS InureDate, j.Created, j.Updated
FROM DeferredStaffJob j
  LEFT JOIN OfficialPerson op ON op.OfficialPersonId = j.OfficialPersonId
  LEFT JOIN PhysicalPerson pp ON pp.PhysicalPersonId = COALESCE(j.PhysicalPersonId, op.PhysicalPersonId)
  LEFT JOIN OrgUnit ou ON ou.OrgUnitId = COALESCE(j.OrgUnitId, op.OrgUnitId)
  LEFT JOIN Organization o ON o.OrganizationId = ou.OrganizationId
  LEFT JOIN OrgPosition p ON p.OrgPositionId = COALESCE(j.OrgPositionId, op.OrgPositionId)
  LEFT JOIN StaffActionType a ON a.StaffActionTypeId = j.StaffActionTypeId
  LEFT JOIN StaffJobStatus s ON s.StaffJobStatusId = j.StaffJobStatusId
  LEFT JOIN OrgDecree d ON d.OrgDecreeId = j.OrgDecreeId;

-- Signatures (schema.sql) with the serial of the certificate used and the operator's name.
CREATE OR REPLACE VIEW vw_EntitySign AS
SELECT s.Id, s.EntityId, s.EntityTypeId, s.SelectedStateId, s.Signature, s.Asn1Encoding,
  cl.CertSerialNum, s.OperatorId, op.Login AS OperatorLogin,
  NULLIF(CONCAT_WS(' ', pp.LastName, pp.FirstName, pp.MiddleName), '') AS OperatorName, s.Signed AS Updated
FROM EntitySign s
  LEFT JOIN Operator op ON op.OperatorId = s.OperatorId
  LEFT JOIN PhysicalPerson pp ON pp.PhysicalPersonId = op.PhysicalPersonId
  LEFT JOIN CertLink cl ON cl.CertLinkId = s.CertLinkId
WHERE s.Signed IS NOT NULL;

-- Credentials each official role grants (GetOfficialRoleCredentials, Enable/DisableCredential).
CREATE TABLE IF NOT EXISTS OfficialRoleCredential (
  OfficialRoleId INT NOT NULL, CredentialId INT NOT NULL, PRIMARY KEY (OfficialRoleId, CredentialId)
);
-- First data only into an empty table, so a credential disabled later stays so.
INSERT INTO OfficialRoleCredential (OfficialRoleId, CredentialId)
SELECT r, c FROM (SELECT 1 AS r, 1 AS c UNION ALL SELECT 1, 2 UNION ALL SELECT 1, 3 UNION ALL SELECT 2, 1 UNION ALL SELECT 2, 2
  UNION ALL SELECT 3, 1 UNION ALL SELECT 4, 1 UNION ALL SELECT 4, 2) seed
WHERE NOT EXISTS (SELECT * FROM OfficialRoleCredential);

-- The registration offices and the territories (locality catalog entries) of a unit.
CREATE TABLE IF NOT EXISTS OrgUnitRAOffice (OrgUnitId BIGINT NOT NULL, RAOfficeId INT NOT NULL, PRIMARY KEY (OrgUnitId, RAOfficeId));
CREATE TABLE IF NOT EXISTS OrgUnitTerritory (OrgUnitId BIGINT NOT NULL, LocalityCatalogId INT NOT NULL, PRIMARY KEY (OrgUnitId, LocalityCatalogId));

-- Password updates in two steps (GenMyNewPasswordUID / GenOperNewPasswordUID, then
-- ChangeUserPasswordEx / ResetOperatorPasswordEx): the stamp issued, when and to whom, the change
-- counter, and the supervisor who last reset the password (null after the operator's own change).
ALTER TABLE OperatorAuth
  ADD COLUMN IF NOT EXISTS PwdUpdateTS BIGINT NULL,
  ADD COLUMN IF NOT EXISTS PwdUpdatesCtr INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS PwdUpdateIssued DATETIME(3) NULL,
  ADD COLUMN IF NOT EXISTS PwdUpdateBy BIGINT NULL,
  ADD COLUMN IF NOT EXISTS PwdResetBy BIGINT NULL;

-- The maintenance logs (srvGetCommonMaintenanceLog, srvGetMaintenanceJobLog), written by the
-- maintenance commands and jobs the server runs; empty until one runs.
CREATE TABLE IF NOT EXISTS MaintenanceLog (
  EventId INT AUTO_INCREMENT PRIMARY KEY,
  CommandType VARCHAR(64) NOT NULL,
  StartTime DATETIME(3) NOT NULL,
  EndTime DATETIME(3) NULL,
  ErrorNumber INT NULL,
  ErrorMessage VARCHAR(2048) NULL
);
CREATE TABLE IF NOT EXISTS MaintenanceJobLog (
  EventId INT AUTO_INCREMENT PRIMARY KEY,
  JobCode SMALLINT NOT NULL,
  JobName VARCHAR(128) NULL,
  StepName VARCHAR(128) NULL,
  Severity INT NOT NULL DEFAULT 0,
  RunStatus INT NOT NULL,        -- 0 failed, 1 succeeded
  RunDate INT NOT NULL,          -- yyyymmdd
  RunTime INT NOT NULL,          -- hhmmss
  RunDuration INT NOT NULL,      -- seconds
  Server VARCHAR(128) NULL,
  MessageId INT NOT NULL DEFAULT 0,
  Message VARCHAR(2048) NULL,
  KEY MaintenanceJobLog_Job (JobCode)
);

-- The maintenance jobs the server runs (srvGetMaintenanceJobInfo, srvEnableMaintenanceJob,
-- srvStartMaintenanceJob) and their schedules in the SQL Server Agent encoding the client reads
-- (srvGetMaintenanceJobSchedule). Job 1 analyzes the tables of dbo (their index statistics).
CREATE TABLE IF NOT EXISTS MaintenanceJob (
  JobCode SMALLINT NOT NULL PRIMARY KEY,
  JobName VARCHAR(128) NOT NULL,
  Description VARCHAR(1024) NOT NULL,
  Enabled INT NOT NULL,
  LastRunDate INT NOT NULL DEFAULT 0,   -- yyyymmdd, 0 never run
  LastRunTime INT NOT NULL DEFAULT 0,   -- hhmmss
  LastRunOutcome INT NOT NULL DEFAULT 5 -- 0 failed, 1 succeeded, 5 unknown
);
INSERT IGNORE INTO MaintenanceJob (JobCode, JobName, Description, Enabled) VALUES
  (1, 'Index statistics', 'Analyzes every table of the database and refreshes its index statistics', 1);
CREATE TABLE IF NOT EXISTS MaintenanceJobSchedule (
  JobCode SMALLINT NOT NULL,
  ScheduleNum INT NOT NULL,
  FreqType INT NOT NULL,             -- 4 daily
  FreqInterval INT NOT NULL,         -- every n days
  FreqSubdayType INT NOT NULL,       -- 1 once, at ActiveStartTime
  FreqSubdayInterval INT NOT NULL,
  FreqRelativeInterval INT NOT NULL,
  FreqRecurrenceFactor INT NOT NULL,
  ActiveStartDate INT NULL,          -- yyyymmdd
  ActiveEndDate INT NOT NULL,
  ActiveStartTime INT NOT NULL,      -- hhmmss
  ActiveEndTime INT NOT NULL,
  PRIMARY KEY (JobCode, ScheduleNum)
);
INSERT IGNORE INTO MaintenanceJobSchedule VALUES (1, 1, 4, 1, 1, 0, 0, 0, 20260101, 99991231, 20000, 235959);

-- The audit mode's view of a session (SetAuditEntityViewFilter): the moment its lists and records
-- show and whether the lists hold deleted rows too.
ALTER TABLE UserSession
  ADD COLUMN IF NOT EXISTS AuditActualOn DATETIME(3) NULL,
  ADD COLUMN IF NOT EXISTS AuditIncludeDeleted BOOL NOT NULL DEFAULT FALSE;

-- The first operator's RA office: the client reads the operator's office for every new person and
-- org unit.
INSERT IGNORE INTO RAOffice (RAOfficeId, OfficeName, IDNumber, OwnClientsOnly, CountryId, Province, IsDistrictOfCity,
  LocalityTypeId, Locality, StreetTypeId, IsPostAddressFake, Created, Updated)
VALUES (1, 'Центральний офіс', 1, 0, 804, 'м. Київ', 0, 1, 'Київ', 0, 0, NOW(3), NOW(3));
INSERT IGNORE INTO IdSequence VALUES (1, 1);
UPDATE Operator SET RAOfficeId = 1 WHERE OperatorId = 1 AND RAOfficeId IS NULL;

-- Configuration values the configuration form accepts (two-step timeout 3 to 120 s, session up to
-- 14 h) and the language codes the name validators read.
UPDATE ConfigOptions SET TwoStepTransactTimeout = 120 WHERE TwoStepTransactTimeout > 120;
UPDATE ConfigOptions SET SessionTimeout = 8 WHERE SessionTimeout > 14;
UPDATE ConfigOptions SET FilterLanguages = 'UA,RU,EN' WHERE FilterLanguages = 'uk,ru,en';

-- The locality catalog's codes, and a few entries below a region and Kyiv with the types of
-- UkrLocalityTypeConst (4 district, 9 village, 10 district of a city, 15 city), for the address
-- picker and the import by code.
UPDATE LocalityCatalog SET Code = ELT(Id, '0100000000', '0500000000', '0700000000', '1200000000', '1400000000',
  '1800000000', '2100000000', '2300000000', '2600000000', '3200000000', '3500000000', '4400000000', '4600000000',
  '4800000000', '5100000000', '5300000000', '5600000000', '5900000000', '6100000000', '6300000000', '6500000000',
  '6800000000', '7100000000', '7300000000', '7400000000', '8000000000', '8500000000') WHERE Id <= 27 AND Code IS NULL;
INSERT IGNORE INTO LocalityCatalog (Id, ParentId, Code, LocalityName, DisplayName, UkrLocalityTypeId, InsideParentNum) VALUES
  (28, 10, '3210300000', 'Біла Церква', 'м. Біла Церква', 15, 1),
  (29, 10, '3220800000', 'Бориспільський', 'Бориспільський р-н', 4, 2),
  (30, 29, '3220881001', 'Гора', 'с. Гора', 9, 1),
  (31, 29, '3220883201', 'Щасливе', 'с. Щасливе', 9, 2),
  (32, 26, '8036600000', 'Шевченківський', 'Шевченківський р-н', 10, 1);
-- The cities of special status lie under a region-level entry of their own, which names the province
-- (Область) of their addresses, as the picker and the import wizard fill it.
INSERT IGNORE INTO LocalityCatalog (Id, LocalityName, DisplayName, UkrLocalityTypeId, InsideParentNum) VALUES
  (33, 'м. Київ', 'м. Київ', 3, 26), (34, 'м. Севастополь', 'м. Севастополь', 3, 27);
UPDATE LocalityCatalog SET ParentId = ELT(Id - 25, 33, 34), InsideParentNum = 1 WHERE Id IN (26, 27) AND ParentId IS NULL;

-- The stand-in's own: the signature slot of the official person an appointment makes, which is
-- stored when the job is carried out (CrmService.CarryOutDueStaffJobs).
ALTER TABLE DeferredStaffJob ADD COLUMN IF NOT EXISTS OfficialPersonSignId BIGINT NULL;

-- Lookup lists the client loads at start: types of premises and of legal entities.
CREATE TABLE IF NOT EXISTS FlatType (FlatTypeId TINYINT UNSIGNED PRIMARY KEY, ShortName VARCHAR(16) NOT NULL);
INSERT IGNORE INTO FlatType VALUES (1,'кв.'),(2,'оф.'),(3,'кімн.');
CREATE TABLE IF NOT EXISTS JuridicalPersonType (JuridicalPersonTypeId TINYINT UNSIGNED PRIMARY KEY, Name VARCHAR(128) NOT NULL);
INSERT IGNORE INTO JuridicalPersonType VALUES (1,'Державне підприємство'),(2,'Приватне підприємство'),
  (3,'Товариство з обмеженою відповідальністю');
