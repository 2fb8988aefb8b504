// Stand-in for the crypto vendor's PKI SDK, written from the project's calls (CustLib).
// A context is one key container (Load) and, once opened, the CA database (OpenDatabase).
// Containers are PKCS#12 files (VendorPkiStandIn.KeyContainer); the CA database is a folder
// (VendorPkiStandIn.CaDatabase); key devices are folders of a token store (TokenStore).
using System.Text;
using BelsaFen.PKI;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using VendorPkiStandIn;

namespace CipherLtd.PKI;

public sealed class CiXCtx : IDisposable
{
    private ContainerLocation _location;
    private string _password;
    private KeyContainer _container;
    private CertAttributes _attributes;

    private CaDatabase _db;
    private (string path, string host, string login, string password)? _dbParams;

    /// <summary>The request made by GenerateKeys, until ConfirmUserRequest issues its certificate.</summary>
    private GeneratedRequest _request;

    private sealed class GeneratedRequest
    {
        public Pkcs10CertificationRequest Request;
        public CiXP12Template Template;
        public CixFlags Flags;
        public string CodeWord;
    }

    // ---- container -----------------------------------------------------------------------

    /// <summary>
    /// Opens a key container: a file path, or "#:SERIAL" / "@:SERIAL" for the container of a key
    /// device. CTX_FILE_NOT_FOUND when there is none, CIX_AUTHENTICATION_FAILED for a wrong
    /// password or PIN, CIX_CERTIFICATE_NOT_ACTIVE when its certificate has not been issued yet.
    /// </summary>
    public CiXResult Load(string path, string password)
    {
        _location = null;
        _container = null;
        _attributes = null;
        _password = null;
        _request = null;
        if (string.IsNullOrEmpty(path))
            return CiXResult.Error(CixErrCode.CTX_FILE_NOT_FOUND, "No key container path.");
        var location = ContainerLocation.Resolve(path);
        if (location.IsDevice && location.Device == null)
            return CiXResult.Error(CixErrCode.CTX_FILE_NOT_FOUND, $"Key device '{path}' not found.");
        if (!location.CheckDevicePin(password))
            return CiXResult.Error(CixErrCode.CIX_AUTHENTICATION_FAILED, "Wrong PIN.");
        if (!location.Exists)
            return CiXResult.Error(CixErrCode.CTX_FILE_NOT_FOUND, $"Key container '{path}' not found.");
        KeyContainer container;
        try
        {
            container = KeyContainer.Read(File.ReadAllBytes(location.FilePath), password);
        }
        catch (WrongPasswordException)
        {
            return CiXResult.Error(CixErrCode.CIX_AUTHENTICATION_FAILED, "Wrong password.");
        }
        catch (InvalidDataException ex)
        {
            return CiXResult.Error(CixErrCode.CIX_BAD_CONTAINER, ex.Message);
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }
        if (container.Key == null)
            return CiXResult.Error(CixErrCode.CIX_CERTIFICATE_NOT_ACTIVE, "The container's certificate has not been issued yet.");
        var issuer = container.CaChain.FirstOrDefault();
        if (issuer == null || !Verifies(container.Certificate, issuer))
            return CiXResult.Error(CixErrCode.CIX_BAD_CONTAINER, "The container's certificate is not signed by its CA certificate.");
        _location = location;
        _password = password;
        _container = container;
        _attributes = StandInCrypto.ReadAttributes(StandInCrypto.ExtensionsOf(container.Certificate));
        return CiXResult.Ok();
    }

    private static bool Verifies(X509Certificate cert, X509Certificate issuer)
    {
        try
        {
            cert.Verify(issuer.GetPublicKey());
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private bool IsLoaded => _container?.Key != null;

    private static CiXResult NotLoaded() => CiXResult.Error(CixErrCode.CIX_NOT_LOADED, "No key container is loaded.");

    private static CiXResult NotOpen() => CiXResult.Error(CixErrCode.CIX_DB_NOT_OPEN, "The CA database is not open.");

    /// <summary>Whether the loaded certificate allows issuing start certificates (ConfirmUserRequest).</summary>
    public bool IsHasRightToIssueStartCert =>
        IsLoaded && _attributes.Rights.Contains(CertAttributes.RightIssueStartCert);

    /// <summary>Whether the loaded certificate allows revoking, blocking and unblocking certificates.</summary>
    public bool IsHasRightToLockUnlockCert =>
        IsLoaded && _attributes.Rights.Contains(CertAttributes.RightLockUnlockCert);

    /// <summary>Re-protects a file container with a new password; ERR_NOPWD for a key device's container (it has a PIN).</summary>
    public CiXResult SetNewPassword(string newPassword)
    {
        if (!IsLoaded)
            return NotLoaded();
        if (_location.IsDevice)
            return CiXResult.Error(CixErrCode.ERR_NOPWD, "A key device's container is protected by the device PIN.");
        if (string.IsNullOrEmpty(newPassword))
            return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, "The new password is empty.");
        var result = SaveContainer(_location, _container, newPassword);
        if (result.IsSuccessful)
            _password = newPassword;
        return result;
    }

    private static CiXResult SaveContainer(ContainerLocation location, KeyContainer container, string password)
    {
        try
        {
            location.Save(container, password);
            return CiXResult.Ok();
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }
    }

    /// <summary>Serial numbers of the key devices of the token store.</summary>
    public static CiXResult ListTokens(TokenEnumMode mode, out string[] devices)
    {
        try
        {
            devices = TokenStore.List().Select(d => d.Serial).ToArray();
            return CiXResult.Ok();
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            devices = new string[0];
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }
    }

    // ---- database ------------------------------------------------------------------------

    /// <summary>
    /// Opens the CA database: the folder at <paramref name="path"/> (host is not used: the
    /// database is a local or shared folder). CIX_DB_OPEN_ERROR when it is missing or the login
    /// or password is wrong.
    /// </summary>
    public CiXResult OpenDatabase(string path, string host, string login, string password)
    {
        _db = null;
        try
        {
            _db = CaDatabase.Open(path, login, password);
            _dbParams = (path, host, login, password);
            return CiXResult.Ok();
        }
        catch (CaDatabaseException ex)
        {
            return CiXResult.Error(CixErrCode.CIX_DB_OPEN_ERROR, ex.Message);
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_DB_OPEN_ERROR, ex.Message);
        }
    }

    public CiXResult CloseDatabase()
    {
        _db = null;
        return CiXResult.Ok();
    }

    /// <summary>
    /// Objects of the CA database that pass the filter (see <see cref="TCiXObjectRec"/>), oldest
    /// first. recs is never null.
    /// </summary>
    public CiXResult EnumDBX509Objects(TCiXObjectRec filter, out TCiXObjectRec[] recs, ObjArchType archType = ObjArchType.Main)
    {
        recs = new TCiXObjectRec[0];
        if (_db == null)
            return NotOpen();
        try
        {
            recs = _db.ReadAll()
                .OrderBy(o => o.Created)
                .Select(o => o.ToRec())
                .Where(r => DbObject.Matches(r, filter))
                .ToArray();
            return CiXResult.Ok();
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }
    }

    private DbObject FindRecord(TCiXObjectRec rec)
    {
        var record = _db.Find(rec.ObjectId);
        if (record == null && string.IsNullOrEmpty(rec.ObjectId))
            record = _db.FindCertificate(rec.SerialNumber);
        return record;
    }

    /// <summary>HTML view of a database object (as enumerated).</summary>
    public CiXResult GetX509ObjectBufView(TCiXObjectRec rec, ref string view, bool full)
    {
        if (_db == null)
            return NotOpen();
        var record = FindRecord(rec);
        if (record == null)
            return CiXResult.Error(CixErrCode.CIX_OBJECT_NOT_FOUND, $"Object {rec.SerialNumber} is not in the CA database.");
        view = HtmlView.Record(record, full);
        return CiXResult.Ok();
    }

    /// <summary>Removes an issued object from the database (its record moves to the archive).</summary>
    public CiXResult DeleteIssuedObject(TCiXObjectRec rec)
    {
        if (!IsLoaded)
            return NotLoaded();
        if (!IsHasRightToLockUnlockCert && !IsHasRightToIssueStartCert)
            return CiXResult.Error(CixErrCode.CIX_ACCESS_DENIED, "The operator's certificate has no right to delete certificates.");
        if (_db == null)
            return NotOpen();
        var record = FindRecord(rec);
        if (record == null || !_db.Archive(record))
            return CiXResult.Error(CixErrCode.CIX_OBJECT_NOT_FOUND, $"Object {rec.SerialNumber} is not in the CA database.");
        if (record.Status == CiXStatus.stsRevAccepted || record.Status == CiXStatus.stsCertRevoked)
            _db.RegenerateCrl();
        return CiXResult.Ok();
    }

    /// <summary>
    /// Records and carries out a revocation request of a certificate: reason 6
    /// (CertificateHold) blocks an issued certificate, 8 (RemoveFromCRL) unblocks a blocked one,
    /// any other revokes (at once, or when <paramref name="revokationDate"/> comes). The CRL is
    /// regenerated.
    /// </summary>
    public CiXResult ProduceRevokeRequest(CixRevokeReason reason, DateTime revokationDate, DateTime invalidityDate, TCiXObjectRec rec)
    {
        if (!IsLoaded)
            return NotLoaded();
        if (!IsHasRightToLockUnlockCert)
            return CiXResult.Error(CixErrCode.CIX_ACCESS_DENIED, "The operator's certificate has no right to revoke or block certificates.");
        if (_db == null)
            return NotOpen();
        var cert = FindRecord(rec);
        if (cert == null || cert.CertificatePem == null)
            return CiXResult.Error(CixErrCode.CIX_OBJECT_NOT_FOUND, $"Certificate {rec.SerialNumber} is not in the CA database.");

        var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var revokeAt = revokationDate == default ? now : TCiXObjectRec.FromDateTime(revokationDate);
        var request = new DbObject
        {
            Id = DbObject.NewId("crl"),
            ObjectClass = CiXObjClass.ocTemporaryCRL,
            SerialNumber = cert.SerialNumber,
            Profile = cert.Profile,
            ExternalUserID = cert.ExternalUserID,
            PSPNumber = cert.PSPNumber,
            SubjectCommonName = cert.SubjectCommonName,
            Subject = cert.Subject,
            RevokeReason = (int)reason,
            Revoked = revokeAt,
            InvalidityDate = invalidityDate == default ? 0 : TCiXObjectRec.FromDateTime(invalidityDate),
            Registered = now,
            SignedBy = StandInCrypto.SerialHex(_container.Certificate.SerialNumber),
        };
        request.RequestSignature = Sign($"revoke|{request.SerialNumber}|{request.RevokeReason}|{request.Revoked}|{request.InvalidityDate}");

        var status = cert.ToRec().Status;
        string rejection = null;
        if (reason == CixRevokeReason.CertificateHold)
        {
            if (status == CiXStatus.stsIssued)
            {
                cert.Status = CiXStatus.stsRevAccepted;
                cert.Revoked = revokeAt;
                request.Status = CiXStatus.stsReqCompleted;
            }
            else
                rejection = $"Only an issued certificate can be blocked; {cert.SerialNumber} is {status}.";
        }
        else if (reason == CixRevokeReason.RemoveFromCRL)
        {
            if (status == CiXStatus.stsRevAccepted)
            {
                cert.Status = CiXStatus.stsIssued;
                cert.Revoked = 0;
                request.Status = CiXStatus.stsReqCompleted;
            }
            else
                rejection = $"Only a blocked certificate can be unblocked; {cert.SerialNumber} is {status}.";
        }
        else if (status == CiXStatus.stsIssued || status == CiXStatus.stsRevAccepted || status == CiXStatus.stsWaitForActivate)
        {
            cert.RevokeReason = (int)reason;
            cert.Revoked = revokeAt;
            if (revokeAt > now + 60)
            {
                cert.Status = CiXStatus.stsRevPended;
                request.Status = CiXStatus.stsReqPending;
            }
            else
            {
                cert.Status = CiXStatus.stsCertRevoked;
                cert.Flags |= CixFlags.Revoked;
                request.Status = CiXStatus.stsReqCompleted;
            }
        }
        else
            rejection = $"Certificate {cert.SerialNumber} is {status} and can't be revoked.";

        try
        {
            if (rejection != null)
            {
                request.Status = CiXStatus.stsReqRejected;
                _db.Save(request);
                return CiXResult.Error(CixErrCode.CIX_INVALID_STATE, rejection);
            }
            _db.Save(request);
            _db.Save(cert);
            _db.RegenerateCrl();
            return CiXResult.Ok();
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }
    }

    private string Sign(string text) => Sign(Encoding.UTF8.GetBytes(text));

    private string Sign(byte[] data)
    {
        var signer = SignerUtilities.GetSigner("SHA256WITHRSA");
        signer.Init(true, _container.Key.Private);
        signer.BlockUpdate(data, 0, data.Length);
        return Convert.ToBase64String(signer.GenerateSignature());
    }

    // ---- the context's own certificate ---------------------------------------------------

    /// <summary>
    /// CIX_WARNING when the loaded certificate ends within <paramref name="days"/> days (or has
    /// ended), or the open database has it revoked or blocked; no warning once a key change is
    /// under way (ChangeCtxKeysDB). <paramref name="flags"/>: the key uses (Sign, EnCrypt) concerned.
    /// </summary>
    public CiXResult NeedChangeCtxKeys(int days, out CixFlags flags)
    {
        flags = 0;
        if (!IsLoaded)
            return NotLoaded();
        flags = _attributes.Flags & (CixFlags.Sign | CixFlags.EnCrypt);
        if (_container.PendingKey != null)
            return CiXResult.Ok();
        var notAfter = _container.Certificate.NotAfter.ToUniversalTime();
        if (notAfter <= DateTime.UtcNow.AddDays(days))
            return CiXResult.Warning(CixWarnCode.CIX_WARNING, $"The certificate ends on {notAfter.ToLocalTime():yyyy-MM-dd}.");
        if (_db != null)
        {
            var status = _db.FindCertificate(StandInCrypto.SerialHex(_container.Certificate.SerialNumber))?.ToRec().Status;
            if (status == CiXStatus.stsCertRevoked || status == CiXStatus.stsRevAccepted || status == CiXStatus.stsRevPended)
                return CiXResult.Warning(CixWarnCode.CIX_WARNING, $"The certificate is {status}.");
        }
        return CiXResult.Ok();
    }

    /// <summary>
    /// Starts a key change: makes a new key, records its request signed with the current key,
    /// and has the CA issue its certificate (status CixStatus.Pending); the new key waits in the
    /// container. Opens the database again with the last OpenDatabase values when it is closed.
    /// </summary>
    public CiXResult ChangeCtxKeysDB()
    {
        if (!IsLoaded)
            return NotLoaded();
        if (_container.PendingKey != null)
            return CiXResult.Error(CixErrCode.CIX_INVALID_STATE, "A key change is already under way.");
        var db = _db;
        if (db == null)
        {
            if (_dbParams == null)
                return NotOpen();
            var p = _dbParams.Value;
            try
            {
                db = CaDatabase.Open(p.path, p.login, p.password);
            }
            catch (CaDatabaseException ex)
            {
                return CiXResult.Error(CixErrCode.CIX_DB_OPEN_ERROR, ex.Message);
            }
        }

        var current = _container.Certificate;
        var newKey = StandInCrypto.GenerateRsa(Math.Max(2048, StandInCrypto.KeyBits(current.GetPublicKey())));
        var extensions = StandInCrypto.ExtensionsOf(current);
        var attributes = StandInCrypto.ReadAttributes(extensions);
        attributes.Flags &= ~CixFlags.Start;
        var requested = StandInCrypto.RequestExtensions(StandInCrypto.EmailOf(extensions), attributes,
            StandInCrypto.ExtensionText(extensions, StandInOids.ProjectExtensions));
        var request = StandInCrypto.CreateRequest(newKey, current.SubjectDN, requested);
        var signedBy = StandInCrypto.SerialHex(current.SerialNumber);
        var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        try
        {
            var csr = new DbObject
            {
                Id = DbObject.NewId("csr"),
                ObjectClass = CiXObjClass.ocSignedCSR,
                Status = CiXStatus.stsReqCompleted,
                Flags = attributes.Flags & (CixFlags.Sign | CixFlags.EnCrypt),
                RequestPem = StandInCrypto.ToPem(request),
                RequestSignature = Sign(request.GetEncoded()),
                SignedBy = signedBy,
                KeyId = StandInCrypto.KeyId(newKey.Public),
                Registered = now,
            };
            csr.FillSubject(current.SubjectDN, attributes);
            csr.SubjectEMail ??= StandInCrypto.EmailOf(extensions);

            var lifetime = current.NotAfter - current.NotBefore;
            var (serial, _) = StandInCrypto.NewSerial();
            var notBefore = DateTime.UtcNow.AddMinutes(-1);
            var cert = StandInCrypto.Issue(db.CaKey, db.CaCert, serial, current.SubjectDN, newKey.Public,
                notBefore, notBefore + lifetime, attributes, requested, includeProjectExtensions: true);

            // The new key waits in the container before the records are written, so a failed
            // write leaves at worst a key with no certificate, which a next change replaces.
            _container.PendingKey = newKey;
            _container.PendingPlaceholder = StandInCrypto.CreatePlaceholder(newKey, current.SubjectDN, requested);
            var saved = SaveContainer(_location, _container, _password);
            if (!saved.IsSuccessful)
            {
                _container.PendingKey = null;
                _container.PendingPlaceholder = null;
                return saved;
            }
            db.Save(csr);
            db.RecordCertificate(cert, attributes, CiXObjClass.ocCertificate, CiXStatus.stsWaitForActivate, signedBy);
            return CiXResult.Ok();
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }
    }

    /// <summary>
    /// Registers the certificate issued for the key waiting in the container (see
    /// ChangeCtxKeysDB): it becomes the container's certificate, and CIX_PROCESS_COMPLETED is
    /// returned. Without such a certificate nothing changes.
    /// </summary>
    public CiXResult CheckRegisterNewCert()
    {
        if (!IsLoaded)
            return NotLoaded();
        if (_db == null)
            return NotOpen();
        if (_container.PendingKey == null)
            return CiXResult.Ok();
        var keyId = StandInCrypto.KeyId(_container.PendingKey.Public);
        var record = _db.ReadAll()
            .Where(r => r.CertificatePem != null && r.KeyId == keyId
                        && (r.Status == CiXStatus.stsWaitForActivate || r.Status == CiXStatus.stsIssued))
            .OrderByDescending(r => r.Registered)
            .FirstOrDefault();
        if (record == null)
            return CiXResult.Ok();
        var cert = StandInCrypto.CertificateFromPem(record.CertificatePem);
        if (!Verifies(cert, _db.CaCert))
            return CiXResult.Error(CixErrCode.CIX_BAD_CONTAINER, "The new certificate is not signed by the CA.");
        var updated = new KeyContainer
        {
            Key = _container.PendingKey,
            Certificate = cert,
            CaChain = new List<X509Certificate> { _db.CaCert },
        };
        var saved = SaveContainer(_location, updated, _password);
        if (!saved.IsSuccessful)
            return saved;
        _container = updated;
        _attributes = StandInCrypto.ReadAttributes(StandInCrypto.ExtensionsOf(cert));
        try
        {
            record.Status = CiXStatus.stsIssued;
            _db.Save(record);
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }
        return CiXResult.Info(CixInfoCode.CIX_PROCESS_COMPLETED, $"Certificate {record.SerialNumber} registered.");
    }

    /// <summary>
    /// Descriptor of the context's certificate (CIX_CERTIFICATE_OBJ), with its database status
    /// while the database is open, or of its request (X09x509ObjPkcs10).
    /// </summary>
    public CiXResult GetX509ObjectDescriptor(CiXObjType objType, ref TCiXObjectRec rec)
    {
        if (objType.HasFlag(CiXObjType.CIX_CERTIFICATE_OBJ))
        {
            if (!IsLoaded)
                return NotLoaded();
            rec = CertificateDescriptor();
            return CiXResult.Ok();
        }
        if (objType.HasFlag(CiXObjType.X09x509ObjPkcs10))
        {
            var request = CurrentRequest();
            if (request == null)
                return CiXResult.Error(CixErrCode.CIX_OBJECT_NOT_FOUND, "The context has no certificate request.");
            var info = request.GetCertificationRequestInfo();
            var attributes = StandInCrypto.ReadAttributes(StandInCrypto.RequestedExtensions(request));
            var record = new DbObject { Status = CiXStatus.stsReqNew, ObjectClass = CiXObjClass.ocSignedCSR, Flags = attributes.Flags };
            record.FillSubject(info.Subject, attributes);
            rec = record.ToRec();
            rec.ObjectId = null;
            return CiXResult.Ok();
        }
        return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, $"No descriptor of {objType}.");
    }

    private TCiXObjectRec CertificateDescriptor()
    {
        var cert = _container.Certificate;
        var serial = StandInCrypto.SerialHex(cert.SerialNumber);
        var record = _db?.FindCertificate(serial);
        TCiXObjectRec rec;
        if (record != null)
        {
            rec = record.ToRec();
        }
        else
        {
            var built = new DbObject
            {
                ObjectClass = CiXObjClass.ocCertificate,
                Status = cert.NotAfter.ToUniversalTime() < DateTime.UtcNow ? CiXStatus.stsExpired : CiXStatus.stsIssued,
                Flags = _attributes.Flags & (CixFlags.Sign | CixFlags.EnCrypt | CixFlags.Start),
                SerialNumber = serial,
                NotBefore = new DateTimeOffset(cert.NotBefore.ToUniversalTime()).ToUnixTimeSeconds(),
                NotAfter = new DateTimeOffset(cert.NotAfter.ToUniversalTime()).ToUnixTimeSeconds(),
            };
            built.FillSubject(cert.SubjectDN, _attributes);
            built.SubjectEMail ??= StandInCrypto.EmailOf(StandInCrypto.ExtensionsOf(cert));
            rec = built.ToRec();
        }
        rec.ObjectId = null;
        if (cert.NotBefore.ToUniversalTime() > DateTime.UtcNow)
            rec.Flags |= CixFlags.CTX_USE_QUEUE;
        return rec;
    }

    /// <summary>The request of GenerateKeys, or the one of the key waiting in the container.</summary>
    private Pkcs10CertificationRequest CurrentRequest()
    {
        if (_request != null)
            return _request.Request;
        if (_container?.PendingKey != null)
        {
            var placeholder = _container.PendingPlaceholder;
            return StandInCrypto.CreateRequest(_container.PendingKey, placeholder.SubjectDN, StandInCrypto.ExtensionsOf(placeholder));
        }
        return null;
    }

    /// <summary>
    /// HTML view of the context's certificate, request or requested extensions; "full" adds
    /// technical details (and the request's PEM text when CIX_G_REQUEST_STR was given).
    /// </summary>
    public CiXResult GetX509ObjectView(CiXObjType objType, ref string view, bool full)
    {
        if (objType.HasFlag(CiXObjType.CIX_CERTIFICATE_OBJ))
        {
            if (!IsLoaded)
                return NotLoaded();
            var record = _db?.FindCertificate(StandInCrypto.SerialHex(_container.Certificate.SerialNumber));
            view = HtmlView.Certificate(_container.Certificate, record, full);
            return CiXResult.Ok();
        }
        var request = CurrentRequest();
        if (request == null)
            return CiXResult.Error(CixErrCode.CIX_OBJECT_NOT_FOUND, "The context has no certificate request.");
        if (objType.HasFlag(CiXObjType.X09x509ObjPkcs10))
        {
            view = HtmlView.Request(request, full, _request == null || _request.Flags.HasFlag(CixFlags.CIX_G_REQUEST_STR));
            return CiXResult.Ok();
        }
        if (objType.HasFlag(CiXObjType.X09x509ObjExt))
        {
            view = HtmlView.Extensions(request);
            return CiXResult.Ok();
        }
        return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, $"No view of {objType}.");
    }

    // ---- new users' keys -----------------------------------------------------------------

    /// <summary>
    /// Makes a user's context: a new key of the template's size and a PKCS#10 request from the
    /// parameters, kept at <paramref name="path"/> (a file, or "@:SERIAL" / "#:SERIAL" on a key
    /// device, whose PIN becomes <paramref name="password"/> when it has none). The context then
    /// waits for <see cref="ConfirmUserRequest"/> by an operator's context. Unless
    /// CIX_DB_NOWR is given and a database is open here, the request is also recorded there.
    /// </summary>
    public CiXResult GenerateKeys(CiXP12Template template, CixProfile profile, IDictionary<ReqParam, string> parameters,
        string path, string password, CixFlags flags)
    {
        if (template == null)
            return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, "No template.");
        if (parameters == null)
            return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, "No request parameters.");
        if (string.IsNullOrEmpty(path))
            return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, "No context path.");
        if (string.IsNullOrEmpty(password))
            return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, "A context needs a password.");
        var location = ContainerLocation.Resolve(path);
        if (location.IsDevice && location.Device == null)
            return CiXResult.Error(CixErrCode.CTX_FILE_NOT_FOUND, $"Key device '{path}' not found.");
        if (!location.CheckDevicePin(password))
            return CiXResult.Error(CixErrCode.CIX_AUTHENTICATION_FAILED, "Wrong PIN.");

        Org.BouncyCastle.Asn1.X509.X509Name subject;
        try
        {
            subject = StandInCrypto.BuildSubject(parameters);
        }
        catch (ArgumentException ex)
        {
            return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, ex.Message);
        }
        var keyFlags = profile == CixProfile.cxpRobot ? CixFlags.Sign : CixFlags.Sign | CixFlags.EnCrypt;
        var attributes = StandInCrypto.AttributesFromParameters(parameters, profile, keyFlags);
        parameters.TryGetValue(ReqParam.REG_PARAM_CERT_EMAIL, out var email);
        parameters.TryGetValue(ReqParam.REG_PARAM_CERT_EXTENSIONS, out var projectExtensions);
        parameters.TryGetValue(ReqParam.REG_PARAM_CERT_CODE_WORD, out var codeWord);
        var requested = StandInCrypto.RequestExtensions(email, attributes, projectExtensions);

        var key = StandInCrypto.GenerateRsa(template.KeyBits);
        var request = StandInCrypto.CreateRequest(key, subject, requested);
        var container = new KeyContainer
        {
            PendingKey = key,
            PendingPlaceholder = StandInCrypto.CreatePlaceholder(key, subject, requested),
        };
        try
        {
            if (location.Device != null && !location.Device.HasPin)
                location.Device.SetPin(password);
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }
        var saved = SaveContainer(location, container, password);
        if (!saved.IsSuccessful)
            return saved;

        _location = location;
        _password = password;
        _container = container;
        _attributes = null;
        _request = new GeneratedRequest { Request = request, Template = template, Flags = flags, CodeWord = codeWord };

        if (!flags.HasFlag(CixFlags.CIX_DB_NOWR) && _db != null)
        {
            var csr = NewRequestRecord(request, attributes, CiXStatus.stsReqNew, null, null);
            try
            {
                _db.Save(csr);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
            }
        }
        return CiXResult.Ok();
    }

    private DbObject NewRequestRecord(Pkcs10CertificationRequest request, CertAttributes attributes, CiXStatus status,
        string signature, string signedBy)
    {
        var record = new DbObject
        {
            Id = DbObject.NewId("csr"),
            ObjectClass = CiXObjClass.ocSignedCSR,
            Status = status,
            Flags = attributes.Flags & (CixFlags.Sign | CixFlags.EnCrypt),
            RequestPem = StandInCrypto.ToPem(request),
            RequestSignature = signature,
            SignedBy = signedBy,
            KeyId = StandInCrypto.KeyId(request.GetPublicKey()),
            Registered = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
        };
        record.FillSubject(request.GetCertificationRequestInfo().Subject, attributes);
        record.SubjectEMail ??= StandInCrypto.EmailOf(StandInCrypto.RequestedExtensions(request));
        return record;
    }

    /// <summary>
    /// The operator's context (loaded, database open, with the right to issue start
    /// certificates) confirms the request of <paramref name="userCtx"/>: it signs the request,
    /// has the CA issue a start certificate from it (with the requested extensions when
    /// <paramref name="objTypes"/> holds X09x509ObjExt), records both, and writes the
    /// certificate into the user's context. <paramref name="lockPassword"/>, when given, is kept
    /// as a salted hash on the certificate's record.
    /// </summary>
    public CiXResult ConfirmUserRequest(CiXCtx userCtx, ConfirmMode confirmMode, int objTypes, string lockPassword)
    {
        if (!IsLoaded)
            return NotLoaded();
        if (!IsHasRightToIssueStartCert)
            return CiXResult.Error(CixErrCode.CIX_ACCESS_DENIED, "The operator's certificate has no right to issue start certificates.");
        if (_db == null)
            return NotOpen();
        var generated = userCtx?._request;
        if (generated == null)
            return CiXResult.Error(CixErrCode.CIX_INVALID_STATE, "The user's context has no request to confirm.");
        if ((objTypes & (int)CiXObjType.X09x509ObjPkcs10) == 0)
            return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, "Nothing to confirm: X09x509ObjPkcs10 is not given.");
        var request = generated.Request;
        if (!request.Verify())
            return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, "The request's signature is not valid.");

        // The certificate is made from the request alone: its subject, key and extensions.
        var info = request.GetCertificationRequestInfo();
        var requested = StandInCrypto.RequestedExtensions(request);
        var attributes = StandInCrypto.ReadAttributes(requested);
        attributes.Flags = (attributes.Flags & (CixFlags.Sign | CixFlags.EnCrypt)) | CixFlags.Start;
        attributes.Rights.Clear();
        var (serial, _) = StandInCrypto.NewSerial();
        var notBefore = DateTime.UtcNow.AddMinutes(-1);
        var cert = StandInCrypto.Issue(_db.CaKey, _db.CaCert, serial, info.Subject, request.GetPublicKey(),
            notBefore, notBefore.AddDays(generated.Template.ValidityDays), attributes, requested,
            includeProjectExtensions: (objTypes & (int)CiXObjType.X09x509ObjExt) != 0);

        var signedBy = StandInCrypto.SerialHex(_container.Certificate.SerialNumber);
        var csr = NewRequestRecord(request, attributes, CiXStatus.stsReqCompleted, Sign(request.GetEncoded()), signedBy);
        if (!string.IsNullOrEmpty(generated.CodeWord))
            csr.CodeWordHash = PasswordHash.Create(generated.CodeWord);
        DbObject certRecord;
        try
        {
            _db.Save(csr);
            certRecord = _db.RecordCertificate(cert, attributes, CiXObjClass.ocStartCertificate, CiXStatus.stsIssued, signedBy);
            certRecord.ConfirmMode = confirmMode.ToString();
            if (!string.IsNullOrEmpty(lockPassword))
                certRecord.LockPasswordHash = PasswordHash.Create(lockPassword);
            certRecord.CodeWordHash = csr.CodeWordHash;
            _db.Save(certRecord);
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }

        var userContainer = new KeyContainer
        {
            Key = userCtx._container.PendingKey,
            Certificate = cert,
            CaChain = new List<X509Certificate> { _db.CaCert },
        };
        var saved = SaveContainer(userCtx._location, userContainer, userCtx._password);
        if (!saved.IsSuccessful)
        {
            // The user's context did not get its certificate: the records go to the archive.
            _db.Archive(certRecord);
            return saved;
        }
        userCtx._container = userContainer;
        userCtx._attributes = attributes;
        userCtx._request = null;
        return CiXResult.Ok();
    }

    public void Dispose()
    {
        _db = null;
        _dbParams = null;
        _container = null;
        _password = null;
        _request = null;
    }
}
