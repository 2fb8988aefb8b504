-- Stand-in for the product's SQL Server database: schema and first data of the MariaDB database
-- `dbo` that stubs/CrmServer creates from this file when the database is empty.
--
-- Pattern (the server code is generic over it, driven by the model classes of lib/ModelLayer):
--   * a table per entity, named after its class, one column per [Bind] property (same name), plus
--     EntitySignId, the signature of the current version;
--   * <Entity>_History: the same columns plus Outdated, one row per replaced version;
--   * vw_<Entity>: the list view, one column per property of the view class (Id = the entity id),
--     so the WHERE / ORDER BY clauses the client builds ("vw.ShortName LIKE ...") run as written;
--   * a table per lookup class, named after it, one column per [Bind] property.
-- Later entities follow the same pattern: the tabs' entities (physical persons, RA offices, decrees,
-- roles, positions, official persons, keys devices, end entities, CA actions, deferred staff jobs),
-- their views and link tables are in schema-upgrade.sql, which the stand-in runs at every start,
-- right after this file on a fresh database.

CREATE DATABASE IF NOT EXISTS dbo CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
USE dbo;

-- System settings: one row, one column per ConfigOptions member.
CREATE TABLE ConfigOptions (
  Id TINYINT PRIMARY KEY DEFAULT 1,
  VerifySignatureOnUpdate BOOL NOT NULL,
  TwoStepTransactTimeout SMALLINT NOT NULL,  -- seconds a lock from ObtainRecordIdsForSign stays valid
  SessionTimeout TINYINT UNSIGNED NOT NULL,  -- hours
  InactivityTimeout TINYINT UNSIGNED NOT NULL, -- minutes
  PasswordTimeout SMALLINT NOT NULL,         -- days; 0: passwords do not expire
  MaxAllowAuthAttempts TINYINT UNSIGNED NOT NULL,
  MinPasswordLength TINYINT UNSIGNED NOT NULL,
  MinPasswordStrength TINYINT UNSIGNED NOT NULL,
  CheckNewPasswordDiff BOOL NOT NULL,
  ResetPasswordAutoGen BOOL NOT NULL,
  AllowSimplePasswordLogin BOOL NOT NULL,
  CertExpirationReminderDays TINYINT UNSIGNED NOT NULL,
  FilterLanguages VARCHAR(64) NULL,
  IsSuperAuthFailsLimited BOOL NOT NULL,
  DefaultEmailAddressDomain VARCHAR(64) NULL,
  AutoGenPwdInTwoCases BOOL NOT NULL,
  AcceptableTimeDiff TINYINT UNSIGNED NOT NULL,
  HidePassportDRFOScansTab BOOL NOT NULL,
  ShowPassportDRFOScansToSuper BOOL NOT NULL,
  HidePhotoSignScansTab BOOL NOT NULL,
  ShowPhotoSignScansToSuper BOOL NOT NULL,
  CertPhoneSource TINYINT UNSIGNED NOT NULL,
  CertEmailSource TINYINT UNSIGNED NOT NULL
);
-- The stand-in cannot check the vendor's signatures, so VerifySignatureOnUpdate is off: it stores
-- them and requires one on every signed update.
INSERT INTO ConfigOptions VALUES (1, 0, 120, 8, 30, 90, 5, 8, 2, 1, 0, 1, 30, 'UA,RU,EN', 0, 'example.org', 0, 5, 0, 1, 0, 1, 3, 3);

-- PKI settings as name/value pairs (GetPKIConfiguration).
CREATE TABLE PkiConfig (Name VARCHAR(64) PRIMARY KEY, Value VARCHAR(1024) NULL);

-- Next record id per entity type (ObtainRecordIdsForSign hands them out before the insert).
CREATE TABLE IdSequence (EntityTypeId TINYINT UNSIGNED PRIMARY KEY, LastId BIGINT NOT NULL);

-- One row per ObtainRecordIdsForSign: the lock (entity, time, operator); the signed update fills in
-- the signature and the time it was stored (Signed, the version's time).
CREATE TABLE EntitySign (
  Id BIGINT AUTO_INCREMENT PRIMARY KEY,
  EntityTypeId TINYINT UNSIGNED NOT NULL,
  EntityId BIGINT NOT NULL,
  OperatorId BIGINT NOT NULL,
  LockTime DATETIME(3) NOT NULL,
  SelectedStateId BIGINT NULL,
  CertLinkId BIGINT NULL,
  Signature MEDIUMBLOB NULL,
  Asn1Encoding BOOL NOT NULL DEFAULT 1,
  Signed DATETIME(3) NULL,
  KEY (EntityTypeId, EntityId)
);

-- Sessions of logged-in operators; the token travels in a cookie. AuditOutdated: the time
-- SetAuditEntityFilter asked to read records at.
CREATE TABLE UserSession (
  SessionToken CHAR(40) PRIMARY KEY,
  OperatorId BIGINT NOT NULL,
  Created DATETIME(3) NOT NULL,
  LastActivity DATETIME(3) NOT NULL,
  Closed DATETIME(3) NULL,
  PwdChangeOnly BOOL NOT NULL,
  AuditOutdated DATETIME(3) NULL
);

-- Operators and their password data. PwdHash = SHA-1(UTF-16LE(password) + PwdSalt).
CREATE TABLE Operator (
  OperatorId BIGINT PRIMARY KEY,
  PhysicalPersonId BIGINT NULL,
  RAOfficeId INT NULL,
  Login VARCHAR(64) NULL,
  Email VARCHAR(128) NULL,
  DirectPhone VARCHAR(32) NULL,
  IsLogonEnabled BOOL NOT NULL,
  Robot BOOL NOT NULL,
  Supervisor BOOL NOT NULL,
  GrantedRoles BIGINT NOT NULL,
  LocalOnlyRoles BIGINT NOT NULL,
  CertLinkId BIGINT NULL,
  NextCertLinkId BIGINT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL
);
CREATE TABLE OperatorAuth (
  OperatorId BIGINT PRIMARY KEY,
  PwdHash BINARY(20) NULL,
  PwdSalt VARBINARY(32) NULL,
  PwdChanged DATETIME(3) NULL,
  PwdWasReset BOOL NOT NULL DEFAULT 0,
  OneTimeKey VARBINARY(32) NULL,
  OneTimeKeyIssued DATETIME(3) NULL,
  AuthFails TINYINT UNSIGNED NOT NULL DEFAULT 0,
  LastLogin DATETIME(3) NULL
);

-- Addresses of organizations and units (ModelPostAddress) come first in both tables.
CREATE TABLE Organization (
  OrganizationId BIGINT PRIMARY KEY,
  LocationId BIGINT NULL, CountryId INT NOT NULL, ZipCode VARCHAR(16) NULL, Province VARCHAR(128) NULL,
  District VARCHAR(128) NULL, IsDistrictOfCity BOOL NOT NULL, LocalityTypeId TINYINT UNSIGNED NOT NULL,
  Locality VARCHAR(128) NULL, StreetTypeId TINYINT UNSIGNED NOT NULL, Street VARCHAR(128) NULL,
  House VARCHAR(16) NULL, Bldg VARCHAR(16) NULL, Apartment VARCHAR(16) NULL, IsPostAddressFake BOOL NOT NULL,
  OrgNum INT NOT NULL,
  ShortName VARCHAR(256) NULL,
  FullName VARCHAR(1024) NULL,
  HeadId BIGINT NULL,
  RAOfficeId INT NULL,
  MaxOULevel TINYINT UNSIGNED NOT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL
);
CREATE TABLE OrgUnit (
  OrgUnitId BIGINT PRIMARY KEY,
  LocationId BIGINT NULL, CountryId INT NOT NULL, ZipCode VARCHAR(16) NULL, Province VARCHAR(128) NULL,
  District VARCHAR(128) NULL, IsDistrictOfCity BOOL NOT NULL, LocalityTypeId TINYINT UNSIGNED NOT NULL,
  Locality VARCHAR(128) NULL, StreetTypeId TINYINT UNSIGNED NOT NULL, Street VARCHAR(128) NULL,
  House VARCHAR(16) NULL, Bldg VARCHAR(16) NULL, Apartment VARCHAR(16) NULL, IsPostAddressFake BOOL NOT NULL,
  OrganizationId BIGINT NOT NULL,
  ParentOUId BIGINT NULL,
  InsideParentNum BIGINT NULL,
  ShortName VARCHAR(256) NULL,
  FullName VARCHAR(1024) NULL,
  OrgNum TINYINT UNSIGNED NULL,
  ProvinceNum TINYINT UNSIGNED NULL,
  DistrictNum SMALLINT NULL,
  OrgSubTypeId INT NOT NULL,
  IsSubDivision BOOL NOT NULL,
  EDRPOUCode BIGINT NULL,
  HeadId BIGINT NULL,
  CreateDecreeId BIGINT NULL,
  IsReorganizing BOOL NOT NULL,
  PutShortNameToCert BOOL NOT NULL,
  ReportingTerritoryId BIGINT NULL,
  Created DATETIME(3) NOT NULL,
  Updated DATETIME(3) NOT NULL,
  Deleted DATETIME(3) NULL,
  EntitySignId BIGINT NULL,
  KEY (OrganizationId)
);

CREATE TABLE Operator_History LIKE Operator;
ALTER TABLE Operator_History DROP PRIMARY KEY, ADD Outdated DATETIME(3) NOT NULL, ADD PRIMARY KEY (OperatorId, Outdated);
CREATE TABLE Organization_History LIKE Organization;
ALTER TABLE Organization_History DROP PRIMARY KEY, ADD Outdated DATETIME(3) NOT NULL, ADD PRIMARY KEY (OrganizationId, Outdated);
CREATE TABLE OrgUnit_History LIKE OrgUnit;
ALTER TABLE OrgUnit_History DROP PRIMARY KEY, ADD Outdated DATETIME(3) NOT NULL, ADD PRIMARY KEY (OrgUnitId, Outdated);

-- HeadName and OfficialPersonChildCount need the official persons; their issue replaces this view.
CREATE VIEW vw_Organization AS
SELECT o.OrganizationId AS Id, o.Deleted, o.ShortName, o.OrgNum, o.HeadId,
  CAST(NULL AS CHAR(256)) AS HeadName,
  (SELECT CAST(ou.EDRPOUCode AS CHAR(16)) FROM OrgUnit ou
    WHERE ou.OrganizationId = o.OrganizationId AND ou.ParentOUId IS NULL AND ou.Deleted IS NULL LIMIT 1) AS JuridicalPersonEGRPOU,
  o.MaxOULevel,
  0 AS OfficialPersonChildCount,
  (SELECT COUNT(*) FROM OrgUnit ou WHERE ou.OrganizationId = o.OrganizationId AND ou.Deleted IS NULL) AS OrgUnitChildCount,
  o.Created, o.Updated
FROM Organization o;

-- Signatures as GetSignatureInfo returns them (EntitySignView). The certificate serial and the
-- operator's name come with the certificate links and physical persons.
CREATE VIEW vw_EntitySign AS
SELECT s.Id, s.EntityId, s.EntityTypeId, s.SelectedStateId, s.Signature, s.Asn1Encoding,
  CAST(NULL AS BINARY(20)) AS CertSerialNum, s.OperatorId, op.Login AS OperatorLogin,
  CAST(NULL AS CHAR(256)) AS OperatorName, s.Signed AS Updated
FROM EntitySign s LEFT JOIN Operator op ON op.OperatorId = s.OperatorId
WHERE s.Signed IS NOT NULL;

-- Lookup lists the client loads at start.
CREATE TABLE BloodGroup (BloodGroupID TINYINT UNSIGNED PRIMARY KEY, Name VARCHAR(32) NOT NULL);
INSERT INTO BloodGroup VALUES (1,'O(I) Rh+'),(2,'O(I) Rh-'),(3,'A(II) Rh+'),(4,'A(II) Rh-'),
  (5,'B(III) Rh+'),(6,'B(III) Rh-'),(7,'AB(IV) Rh+'),(8,'AB(IV) Rh-');

CREATE TABLE Country (CountryID INT PRIMARY KEY, Alpha2 CHAR(2) NOT NULL, Alpha3 CHAR(3) NOT NULL, FullName VARCHAR(128) NOT NULL);
INSERT INTO Country VALUES (804,'UA','UKR','Україна'),(616,'PL','POL','Польща'),(498,'MD','MDA','Молдова'),
  (642,'RO','ROU','Румунія'),(703,'SK','SVK','Словаччина'),(348,'HU','HUN','Угорщина'),
  (276,'DE','DEU','Німеччина'),(840,'US','USA','Сполучені Штати Америки');

CREATE TABLE LocalityType (LocalityTypeId TINYINT UNSIGNED PRIMARY KEY, ShortName VARCHAR(16) NOT NULL);
INSERT INTO LocalityType VALUES (1,'м.'),(2,'смт'),(3,'с-ще'),(4,'с.');

CREATE TABLE StreetType (StreetTypeId TINYINT UNSIGNED PRIMARY KEY, ShortName VARCHAR(16) NOT NULL);
INSERT INTO StreetType VALUES (0,'вул.'),(1,'просп.'),(2,'пров.'),(3,'бульв.'),(4,'пл.'),(5,'наб.'),(6,'шосе');

CREATE TABLE EndEntityType (EndEntityTypeId TINYINT UNSIGNED PRIMARY KEY, ShortName VARCHAR(64) NOT NULL);
INSERT INTO EndEntityType VALUES (1,'Оператор'),(2,'Посадова особа'),(3,'Фізична особа'),(4,'ФОП');

CREATE TABLE PkiEndEntityState (PkiEndEntityStateId TINYINT UNSIGNED PRIMARY KEY, ShortName VARCHAR(64) NOT NULL);
INSERT INTO PkiEndEntityState VALUES (1,'Підготовлено'),(2,'Зареєстровано'),(3,'Носій замовлено'),
  (4,'Носій готовий'),(5,'Без сертифіката'),(6,'Стартовий сертифікат'),(7,'Стартовий заблоковано'),
  (8,'Активний'),(9,'Блокується'),(10,'Заблоковано'),(11,'Поновлюється'),(12,'Скасовується');

CREATE TABLE KeysDeviceState (KeysDeviceStateId TINYINT UNSIGNED PRIMARY KEY, Name VARCHAR(64) NOT NULL);
INSERT INTO KeysDeviceState VALUES (0,'На зберіганні'),(1,'Активовано'),(2,'Заблоковано'),(3,'Втрачено'),
  (4,'Знищено'),(5,'На обслуговуванні');

CREATE TABLE KeysDeviceModel (KeysDeviceModelId INT PRIMARY KEY, Name VARCHAR(64) NOT NULL);
INSERT INTO KeysDeviceModel VALUES (1,'Флеш-накопичувач'),(2,'Захищений носій, корпоративний'),
  (3,'Захищений носій, персональний'),(4,'Токен PKCS#11');

CREATE TABLE KeysDeviceType (KeysDeviceTypeId TINYINT UNSIGNED PRIMARY KEY, Name VARCHAR(64) NOT NULL);
INSERT INTO KeysDeviceType VALUES (1,'Файловий носій'),(2,'Апаратний носій');

CREATE TABLE Credential (CredentialId INT PRIMARY KEY, Code VARCHAR(32) NOT NULL, CredentialName VARCHAR(128) NOT NULL);
INSERT INTO Credential VALUES (1,'SIGN','Підписання документів'),(2,'ENCRYPT','Шифрування'),(3,'STAMP','Печатка організації');

CREATE TABLE OfficialRole (OfficialRoleId INT PRIMARY KEY, Code VARCHAR(32) NOT NULL, RoleName VARCHAR(128) NOT NULL);
INSERT INTO OfficialRole VALUES (1,'HEAD','Керівник'),(2,'EMPLOYEE','Працівник'),(3,'ANALYST','Аналітик'),(4,'PROSECUTOR','Прокурор');

CREATE TABLE StaffActionType (StaffActionTypeId TINYINT UNSIGNED PRIMARY KEY, StaffActiontName VARCHAR(64) NOT NULL);
INSERT INTO StaffActionType VALUES (1,'Призначення на посаду'),(2,'Звільнення з посади');

CREATE TABLE CertActionType (CertActionTypeId TINYINT UNSIGNED PRIMARY KEY, Name VARCHAR(64) NOT NULL);
INSERT INTO CertActionType VALUES (1,'Видача стартового сертифіката'),(2,'Видача робочого сертифіката'),
  (3,'Блокування'),(4,'Розблокування'),(5,'Скасування');

CREATE TABLE OrgSubType (OrgSubTypeId INT PRIMARY KEY, OrgNum TINYINT UNSIGNED NOT NULL, OrgSubTypeName VARCHAR(128) NOT NULL);
INSERT INTO OrgSubType VALUES (1,1,'Центральний апарат'),(2,1,'Територіальний орган'),(3,2,'Центральний апарат'),(4,2,'Територіальний орган');

CREATE TABLE StaffJobStatus (StaffJobStatusId TINYINT UNSIGNED PRIMARY KEY, StatusName VARCHAR(64) NOT NULL);
INSERT INTO StaffJobStatus VALUES (1,'Відкрито'),(2,'Виконано'),(3,'Відхилено сервером'),(4,'Скасовано');

-- Locality catalog: regions at the top (UkrLocalityTypeId 1: city of special status, 2: republic,
-- 3: region); their codes and a few entries below them are in schema-upgrade.sql.
CREATE TABLE LocalityCatalog (
  Id INT PRIMARY KEY, ParentId INT NULL, Code VARCHAR(32) NULL, LocalityName VARCHAR(128) NOT NULL,
  DisplayName VARCHAR(256) NOT NULL, UkrLocalityTypeId TINYINT UNSIGNED NOT NULL, InsideParentNum INT NOT NULL,
  Deleted DATETIME(3) NULL, KEY (ParentId)
);
INSERT INTO LocalityCatalog (Id, LocalityName, DisplayName, UkrLocalityTypeId, InsideParentNum) VALUES
  (1,'Автономна Республіка Крим','Автономна Республіка Крим',2,1),(2,'Вінницька','Вінницька обл.',3,2),
  (3,'Волинська','Волинська обл.',3,3),(4,'Дніпропетровська','Дніпропетровська обл.',3,4),
  (5,'Донецька','Донецька обл.',3,5),(6,'Житомирська','Житомирська обл.',3,6),
  (7,'Закарпатська','Закарпатська обл.',3,7),(8,'Запорізька','Запорізька обл.',3,8),
  (9,'Івано-Франківська','Івано-Франківська обл.',3,9),(10,'Київська','Київська обл.',3,10),
  (11,'Кіровоградська','Кіровоградська обл.',3,11),(12,'Луганська','Луганська обл.',3,12),
  (13,'Львівська','Львівська обл.',3,13),(14,'Миколаївська','Миколаївська обл.',3,14),
  (15,'Одеська','Одеська обл.',3,15),(16,'Полтавська','Полтавська обл.',3,16),
  (17,'Рівненська','Рівненська обл.',3,17),(18,'Сумська','Сумська обл.',3,18),
  (19,'Тернопільська','Тернопільська обл.',3,19),(20,'Харківська','Харківська обл.',3,20),
  (21,'Херсонська','Херсонська обл.',3,21),(22,'Хмельницька','Хмельницька обл.',3,22),
  (23,'Черкаська','Черкаська обл.',3,23),(24,'Чернівецька','Чернівецька обл.',3,24),
  (25,'Чернігівська','Чернігівська обл.',3,25),(26,'Київ','м. Київ',1,26),(27,'Севастополь','м. Севастополь',1,27);

-- The first operator: a supervisor with every role, login admin, password admin-pass.
INSERT INTO Operator (OperatorId, Login, IsLogonEnabled, Robot, Supervisor, GrantedRoles, LocalOnlyRoles, Created, Updated)
VALUES (1, 'admin', 1, 0, 1, 2047, 0, NOW(3), NOW(3));
SET @salt = UNHEX('5F3A91C27D0E4B8896A1F03C2E7D5B14');
INSERT INTO OperatorAuth (OperatorId, PwdHash, PwdSalt, PwdChanged)
VALUES (1, UNHEX(SHA1(CONCAT(CAST(CONVERT('admin-pass' USING utf16le) AS BINARY), @salt))), @salt, NOW(3));
INSERT INTO IdSequence VALUES (2, 1);
