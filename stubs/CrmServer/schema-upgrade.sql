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

-- System parameters (ParamName, ParamValue); DbVersion is the version the client checks.
CREATE TABLE IF NOT EXISTS SysInfo (ParamName VARCHAR(64) PRIMARY KEY, ParamValue VARCHAR(1024) NULL);
INSERT IGNORE INTO SysInfo (ParamName, ParamValue) VALUES ('DbVersion', '2.5.1');
