/*
 * Runs the PKI-based interactive logon. It checks the user's key container and certificate
 * locally, then authenticates to the server and builds the login context that later code uses for
 * signing, operator activation and sensitive-data encryption. Login drives the whole flow: it
 * shows the logon dialog, checks the container and the certificate, then runs one of two server
 * protocols inside one SimpleAsync.Execute block. The two protocols are a password-based
 * one-time-token exchange (ExecuteLoginByOTT) and a two-step certificate challenge
 * (ExecuteLogin2). Failures are turned into user-facing error forms and the dialog is shown again,
 * up to a fixed number of attempts. ChangeContainerPassword works later on a finished context and
 * pushes a new container password into the three objects that hold a copy of it.
 */
using AsyncOpLib;
using SimpleAsync = AsyncOpLib.SimpleAsync;

using CipherLtd.PKI;
using CipherRestClient.DataTypes;
using LogonLib;
using CRMIFS.ModelLayer;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using SettingsLib.Settings;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ErrorLib;
using CustLib.OperatorActivation;
using CRMIFS.OperatorActivation;
using MutualAuthLib;
using Grpc.Core;
using CustLib.PKISettings;
using static ProxyService.DataSetPager;
using CustLib.PKI;
using FlexiCRMService.Exceptions;

namespace CustLib
{
    /// <summary>
    /// Login controller that produces a LoginContextPKI. The three settings objects given to the
    /// constructor are the only state the instance keeps between Login calls.
    /// </summary>
    public class LoginControllerPKI : LoginController<LoginContextPKI>
    {
        /// <summary>
        /// Supplies DataBaseServiceUrl, which is used to configure the proxy before each server
        /// login.
        /// </summary>
        private SettingsDataBase _settings;
        /// <summary>
        /// CA and PKI database parameters. CAParamsConfirmed decides whether the container check
        /// may run at all, and the object is also passed to ExecuteLogin2 and PkiCipherCfg.
        /// </summary>
        private CipherPKICfg _cipherPkiSettings;

        /// <summary>
        /// Remembered logon name and container path. They prefill the dialog, and they are
        /// overwritten and saved only after a successful login.
        /// </summary>
        private LoginSettings _loginSettings;

        #region Construtors
        public LoginControllerPKI(SettingsDataBase settings, CipherPKICfg cipherPkiSettings, LoginSettings loginSettings)
        {
            _settings = settings;
            _cipherPkiSettings = cipherPkiSettings;
            _loginSettings = loginSettings;
        }
        #endregion

        /// <summary>
        /// Reads the session's operator id and certificate link id from the server. A full operator
        /// record is fetched only when an id exists and the caller does not ask to skip it.
        /// Otherwise the returned Operator holds just OperatorId and CertLinkId, and OperatorId can
        /// be null if the server returned no id.
        /// </summary>
        private static async ValueTask<(Operator, long?)> GetCurrentOperator(bool dontGetOperatorById)
        {
            var currentOperator = await Service.GetCurrentOperatorId();
            if (currentOperator.Id.HasValue && !dontGetOperatorById)
            {
                var op = await Service.GetOperatorById(currentOperator.Id.Value);
                return (op, currentOperator.CertLinkId);
            }

            return (new Operator { OperatorId = currentOperator.Id, CertLinkId = currentOperator.CertLinkId }, currentOperator.CertLinkId);
        }

        private async ValueTask<long?> ExecuteLoginByOTT(LoginContextPKI loginContext, string login, string password)
        {
            // The proxy must point at the configured service URL before any Service call in this
            // method. A malformed URL raises UriFormatException, which Login reports as
            // WrongServiceUrl.
            ProxyService.DataSetPager.ConfigureProxy(new Uri(_settings.DataBaseServiceUrl));

            // The server returns a user id, a salt and a one-time key for this login name. All
            // three feed the proof computed below.
            var (userid, salt, otkey) = await Service.RequestOTTChallenge(login);

            // A null user id means the server does not know the name, so the attempt stops before
            // any hashing.
            if (userid == null)
                throw new Exception("Provided Login name is unknown!");

            byte[] keypwd;

            using (var sha1 = System.Security.Cryptography.SHA1.Create())
            {
                // The password key is SHA-1 over the password's UTF-16 (Encoding.Unicode) bytes
                // followed by the salt, so the same password with a different salt gives a
                // different key.
                keypwd = sha1.ComputeHash(Encoding.Unicode.GetBytes(password).Concat(salt).ToArray());
            }

            // A fresh 20-byte client random comes from the cryptographic RNG. It is sent in clear
            // next to the HMAC so the server can rebuild the same message.
            byte[] randomPart = new byte[20];

            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomPart);
            }

            var serveropts = new byte[] { 1, 1 };
            // HMAC input layout: the two option bytes {1, 1}, then the server's one-time key, then
            // the 20 random bytes. Changing the order or the option bytes changes the resulting
            // proof.
            var hmacMessage = serveropts.Concat(otkey).Concat(randomPart).ToArray();

            byte[] otkeyresult;
            using (var hmacsha1 = new System.Security.Cryptography.HMACSHA1(keypwd, false))
            {
                // HMAC-SHA1 keyed with the password key gives the proof. The password itself never
                // goes into the request.
                otkeyresult = hmacsha1.ComputeHash(hmacMessage);
            }

            // Sends user id, client random and proof. The reply tells whether the session is
            // limited to a password change and whether the password was reset.
            var (pwdChangeOnly, pwdWasReset) = await Service.LoginByOneTimeToken(new FlexiCRMService.IFlexiCRMService.OTTLoginRequest(userid.Value, randomPart, otkeyresult));

            loginContext.PwdChangeOnly = pwdChangeOnly;
            loginContext.PwdWasReset = pwdWasReset;

            // When the session is password-change-only, the full operator fetch is skipped and a
            // minimal Operator holding only the ids is used.
            var (op, certLinkId) = await GetCurrentOperator(pwdChangeOnly);
            loginContext.CurrentOperator = op;

            return certLinkId;
        }

        /// <summary>
        /// Name-based login entry point. It currently delegates straight to the one-time-token
        /// protocol.
        /// </summary>
        private ValueTask<long?> ExecuteLogin(LoginContextPKI loginContext, string login, string password)
        {
            return ExecuteLoginByOTT(loginContext, login, password);

        }
        
        /// <summary>
        /// Certificate-based two-step login. AuthClient builds each request from the container and
        /// CA parameters, and the server answers each step. The caller's isRobot flag must match
        /// what the server reports after step 1. The method returns the certificate link id and the
        /// server's userCanSwitchCert flag, which Login uses as needCertSwitch.
        /// </summary>
        static public async ValueTask<(long? certificateLinkId, bool needCertSwitch)> ExecuteLogin2(LoginContextPKI loginContext, string userPassword, string nctxPath, string nctxPassword, CipherPKICfg cipherCfg, bool isRobot, TimeSpan timeCorrection, TimeSpan oneStepTimeout)
        {

            InitializationParams parameters = new InitializationParams();
            parameters.PKICtxPassword = nctxPassword;
            parameters.PKICtx = nctxPath;
            parameters.SignSessionMetadata = $"{CustLibRes.AppName}: {CustLibRes.Login}";
            parameters.CAParams.CertDBPath = cipherCfg.CipherPKIPathDB;
            parameters.CAParams.CertDBServer = cipherCfg.CipherPKIServerHost;
            parameters.CAParams.DBLogin = cipherCfg.CipherPKIDataBaseLogin;
            parameters.CAParams.DBPassword = cipherCfg.CipherPKIDataBasePassword;
            parameters.CAParams.CaId = cipherCfg.CipherCaaSCaId;
            parameters.TimeCorrection = timeCorrection;
            parameters.OneStepTimeout = oneStepTimeout;
            parameters.CAParams.CipherCaaSBaseAddress = cipherCfg.CipherCaaSBaseAddress;
            parameters.CAParams.CipherCaaSAccessToken = cipherCfg.CipherCaaSAccessToken;
            var authClient = new AuthClient(parameters, cipherCfg.AuthCertEmail);
            // Step 1 needs no password. Its request is produced from the container and CA
            // parameters alone.
            var step1request = await authClient.Step1();

            var (step1reply, step1isRobot) = await Service.AuthServerStep1(step1request);

            // The robot check sits between the two steps, so a mismatch throws before the user
            // password is used in step 2.
            if (isRobot != step1isRobot)
            {
                throw new OperatorIsRobotMismatchException();
            }

            var step2request = await authClient.Step2(step1reply, userPassword);
            // Step 2 combines the server's step-1 reply with the user password. The server answers
            // with the session flags and whether a switch to the next certificate is allowed.
            var (step2reply, pwdChangeOnly, userCanSwitchCert, pwdWasReset) = await Service.AuthServerStep2(step2request);

            loginContext.PwdChangeOnly = pwdChangeOnly;
            loginContext.PwdWasReset = pwdWasReset;
            // The full operator record is skipped for password-change-only sessions and for
            // robots, so both get the minimal Operator built from the ids.
            var (op, certLinkId) = await GetCurrentOperator(pwdChangeOnly || isRobot);
            loginContext.CurrentOperator = op;

            return (certLinkId, userCanSwitchCert);
        }

        static public ModelSignProvider.IModelSignProvider InitializeSignProvider(PkiCipherCfg pkiRuntimeConfig, long? certificateLinkId)
        {
            // Sign provider bound to the CA id, the agent token path, the container password and
            // the operator's certificate link id. A null link id is passed through unchanged.
            var signProvider = new CipherSignProvider.CipherSignProvider(new CryptoSessionOptions
                {
                    CaId = pkiRuntimeConfig.PKIConfig.CipherCaaSCaId
                },
                pkiRuntimeConfig.AgentTokenPath, pkiRuntimeConfig.ContainerPassword, certificateLinkId, CustLibRes.AppName);

            // Each time signing finishes, the application's first open form is brought back to the
            // front.
            signProvider.SigningFinished += ActivateMainForm;
            return signProvider;
        }

        /// <summary>
        /// Activates the first entry in Application.OpenForms, if there is one. BeginInvoke posts
        /// the Activate call to that form's UI thread instead of running it on the caller's thread.
        /// </summary>
        private static void ActivateMainForm()
        {
            var forms = Application.OpenForms;
            if (forms.Count > 0)
            {
                var mainForm = forms[0];
                mainForm.BeginInvoke(new Action(() =>
                {
                    mainForm.Activate();
                }));
            }
        }

        #region Implementation of ILoginController<LoginContextPKI>

        /// <summary>
        /// Shows the logon dialog until a login succeeds, the user cancels, or the attempt limit
        /// runs out. An attempt that fails or is refused loops back and shows the dialog again. The
        /// method returns the filled context on success and null on cancel or when the attempts are
        /// used up.
        /// </summary>
        public override LoginContextPKI? Login()
        {
            FormLogonWithPKI logonForm = new FormLogonWithPKI();
            logonForm.LogonName = _loginSettings.LastLoginName;
            logonForm.NCTXPath = _loginSettings.LastLoginContainer;

            logonForm.OnSettingsButtonClick += new EventHandler(logonForm_OnSettingsButtonClick);

            ConfigOptions configOptions = new ConfigOptions();
            DateTimeOffset serverTime = DateTimeOffset.MinValue;
            TimeSpan serverTimeDiff = TimeSpan.MinValue;

            // Each pass is one dialog round. After 25 rounds without success or cancel, the loop
            // ends and null is returned.
            for (int try_counter = 0; try_counter < 25; ++try_counter)
            {
                try
                {
                    // Any dialog result other than OK ends Login at once with null.
                    if (logonForm.ShowDialog() == DialogResult.OK)
                    {
                        bool certCheckResult = false;
                        LoginContextPKI loginContext = new LoginContextPKI();
                        var pkiRuntimeConfig = new PkiCipherCfg(_cipherPkiSettings, logonForm.NCTXPath, logonForm.NCTXPassword, logonForm.AgentTokenPath);

                        // Until the CA parameters are confirmed, the container is not even opened.
                        // certCheckResult stays false, so the dialog simply reappears.
                        if (!_cipherPkiSettings.CAParamsConfirmed)
                        {
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.PkiCaConfirmationNeeded);
                        }
                        else 
                        {
                            using (CiXCtx context = new CiXCtx())
                            {
                                // Opens the key container with the entered password. Four known
                                // failure codes get their own messages and leave certCheckResult
                                // false so the user can retry.
                                var cixRes = context.Load(pkiRuntimeConfig.ContainerPath, pkiRuntimeConfig.ContainerPassword);

                                certCheckResult = cixRes.IsSuccessful;
                                
                                if (!certCheckResult)
                                {
                                    switch (cixRes.ErrorCode)
                                    {
                                        case CixErrCode.CTX_FILE_NOT_FOUND:
                                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.PkiFileNotFound);
                                            break;
                                        case CixErrCode.CIX_AUTHENTICATION_FAILED:
                                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.NCTXPasswordIsWrong);
                                            break;
                                        case CixErrCode.CIX_AUTH_TOKEN_EXPIRED:
                                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.PkiSecuritySessionBecomeInvalid);
                                            break;
                                        case CixErrCode.CIX_CERTIFICATE_NOT_ACTIVE:
                                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.PkiCertificateNotActive);
                                            break;
                                        // Any other load error becomes a CiXException, which the
                                        // catch below reports as UnknownPKIError.
                                        default:
                                            throw new CiXException(cixRes, "LoadCtx");
                                    }

                                }
                                else
                                {
                                    TCiXObjectRec activeCert = new TCiXObjectRec();
                                    // The PKI database work runs through SimpleAsync.Execute, and
                                    // cixRes is reassigned inside the lambda. The checks after
                                    // this block read the last result that was stored.
                                    SimpleAsync.Execute(() =>
                                    {
                                        cixRes = context.OpenDatabase(
                                            pkiRuntimeConfig.PKIConfig.CipherPKIPathDB,
                                            pkiRuntimeConfig.PKIConfig.CipherPKIServerHost,
                                            pkiRuntimeConfig.PKIConfig.CipherPKIDataBaseLogin,
                                            pkiRuntimeConfig.PKIConfig.CipherPKIDataBasePassword);

                                        if (cixRes.IsSuccessful)
                                        {
                                            CixFlags cixFlags;
                                            // Asks whether the container keys are due for renewal
                                            // within CertExpirationReminderDays. A warning code
                                            // means renewal is due. Without a warning, any pending
                                            // new certificate is registered, and that can produce
                                            // the "process completed" informational code handled
                                            // below.
                                            cixRes = context.NeedChangeCtxKeys(pkiRuntimeConfig.PKIConfig.CertExpirationReminderDays, out cixFlags);

                                            if (cixRes.WarningCode != CixWarnCode.CIX_WARNING)
                                            {
                                                cixRes = context.CheckRegisterNewCert();
                                            }
                                            else
                                            {
                                                // With a warning, activeCert is read here because
                                                // the expiry checks below use its dates. A profile
                                                // outside the three explicit X.509 client profiles
                                                // is rejected, and the database is closed before the
                                                // throw.
                                                context.GetX509ObjectDescriptor(CiXObjType.CIX_CERTIFICATE_OBJ, ref activeCert);
                                                if (activeCert.ObjectPofileID != CixProfile.CPI_SERVER_CLIENT_X509_EXPLICIT
                                                    && activeCert.ObjectPofileID != CixProfile.CPI_CLIENT_X509_EXPLICIT
                                                    && activeCert.ObjectPofileID != CixProfile.CPI_CLIENT_X509_EXPLICIT_PLUS_SEAL)
                                                {
                                                    context.CloseDatabase();
                                                    throw new InvalidCertTypeException();
                                                }
                                            }
                                            context.CloseDatabase();
                                        }
                                    });

                                    // Only ERROR-severity failures are handled here. A database
                                    // open error shows a message and refuses the certificate, and
                                    // any other error is thrown as CiXException.
                                    if (!cixRes.IsSuccessful
                                        && cixRes.SeverityLevel == CixSeverity.ERROR)
                                    {

                                        if (cixRes.ErrorCode == CixErrCode.CIX_DB_OPEN_ERROR)
                                        {

                                            MessageBox.Show(CustLibRes.ErrorOpeningPkiDb, CustLibRes.ErrorTitle,
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            certCheckResult = false;
                                        }
                                        else
                                            throw new CiXException(cixRes);

                                    }
                                    else if (cixRes.WarningCode == CixWarnCode.CIX_WARNING)
                                    {
                                        int daysLeft;
                                        // When activeCert has no NotAfterDate (0), daysLeft falls
                                        // back to the reminder setting. Example: a NotAfter date
                                        // 10 days and some hours ahead gives Days = 10 and the
                                        // "about to expire in 10 days" prompt. One already passed
                                        // gives a negative value and the expired path.
                                        if (activeCert.NotAfterDate != 0)
                                        {
                                            DateTime dtExpiration = activeCert.NotAfterDateAsDateTime.Value;
                                            daysLeft = dtExpiration.Subtract(DateTime.Now).Days;
                                        }
                                        else
                                            daysLeft = pkiRuntimeConfig.PKIConfig.CertExpirationReminderDays;
                                        // A revoked or expired certificate is refused outright,
                                        // without any offer to renew it.
                                        if (activeCert.Status == CixStatus.CIX_STATUS_REVOKED || daysLeft < 0)
                                        {
                                            MessageBox.Show(CustLibRes.WarnCertExpired, CustLibRes.WarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            certCheckResult = false;
                                        }
                                        else
                                        {
                                            var mbrWarn = MessageBox.Show(string.Format(CustLibRes.WarnCertAboutToExpire, daysLeft),
                                                CustLibRes.WarningTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                                            // Yes requests new keys through ChangeCtxKeysDB and
                                            // continues the login, No continues with the current
                                            // certificate, and Cancel refuses it. A failed key
                                            // change throws.
                                            if (mbrWarn == DialogResult.Yes)
                                            {
                                                SimpleAsync.Execute(() => 
                                                {
                                                    cixRes = context.ChangeCtxKeysDB();
                                                });

                                                if (cixRes.IsSuccessful)
                                                {
                                                    MessageBox.Show(CustLibRes.InfoCertRequestSent,
                                                        CustLibRes.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                }
                                                else
                                                    throw new CiXException(cixRes, "ChangeCtxKeysDB");
                                            }
                                            else if (mbrWarn == DialogResult.Cancel)
                                                certCheckResult = false;
                                        }
                                    }
                                    else if (cixRes.InformationalCode == CixInfoCode.CIX_PROCESS_COMPLETED)
                                    {
                                        // Reached when no error or warning was set and the last
                                        // call reported completion. This only informs the user;
                                        // certCheckResult is left unchanged.
                                        MessageBox.Show(CustLibRes.InfoCertImportSuccess,
                                            CustLibRes.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }


                                    if (certCheckResult)
                                    {
                                        // Final gate: the active certificate is read again. It
                                        // must not carry CTX_USE_QUEUE and must have one of the
                                        // three explicit client profiles, otherwise
                                        // InvalidCertTypeException is thrown.
                                        context.GetX509ObjectDescriptor(CiXObjType.CIX_CERTIFICATE_OBJ, ref activeCert);
                                        if (activeCert.Flags.HasFlag(CixFlags.CTX_USE_QUEUE)
                                            || (activeCert.ObjectPofileID != CixProfile.CPI_SERVER_CLIENT_X509_EXPLICIT
                                                && activeCert.ObjectPofileID != CixProfile.CPI_CLIENT_X509_EXPLICIT
                                                && activeCert.ObjectPofileID != CixProfile.CPI_CLIENT_X509_EXPLICIT_PLUS_SEAL))
                                        {
                                            throw new InvalidCertTypeException();
                                        }
                                    }
                                }
                            }
                        }


                        if (certCheckResult)
                        {
                            long? certificateLinkId = null;
                            // An empty logon name selects the certificate-based protocol, and a
                            // filled one selects the password-based one-time-token protocol.
                            bool isLoginByCert = string.IsNullOrEmpty(logonForm.LogonName);

                            SimpleAsync.Execute(async () =>
                            {
                                // The proxy is configured and the server version checked before
                                // any login request. The version check can throw
                                // VersionNotMatchException, which is reported below.
                                ProxyService.DataSetPager.ConfigureProxy(new Uri(_settings.DataBaseServiceUrl));
                                await loginContext.CheckServerVersion();
                                string strServerTime = await Service.GetDbServerTime();
                                // The server time string is parsed with RoundtripKind so that its
                                // offset is kept.
                                serverTime = DateTimeOffset.Parse(strServerTime, null, DateTimeStyles.RoundtripKind);
                                // serverTimeDiff is server minus local, for the disparity warning.
                                // serverTimeCorrection has the opposite sign (local UTC minus
                                // server UTC) and goes into ExecuteLogin2 as its time correction.
                                serverTimeDiff = (serverTime - DateTime.Now);
                                TimeSpan serverTimeCorrection = DateTime.UtcNow - serverTime.UtcDateTime;

                                // configOptions is kept outside the loop so the timeout here, the
                                // disparity check and the attempt-limit message all read the most
                                // recent values.
                                configOptions = await Service.GetConfigOptions();

                                bool needCertSwitch = false;
                                // The certificate protocol receives the agent token path as its
                                // container path and isRobot false. Its per-step timeout is
                                // TwoStepTransactTimeout seconds.
                                if (isLoginByCert)
                                {
                                    (certificateLinkId, needCertSwitch) = await ExecuteLogin2(loginContext, logonForm.LogonPassword, logonForm.AgentTokenPath, logonForm.NCTXPassword, _cipherPkiSettings, false, serverTimeCorrection, new TimeSpan(0, 0, configOptions.TwoStepTransactTimeout));
                                }
                                else
                                {
                                    certificateLinkId = await ExecuteLogin(loginContext, logonForm.LogonName, logonForm.LogonPassword);
                                }

                                
                                // These providers are built only after a successful server login,
                                // because the sign provider needs the certificate link id returned
                                // by it.
                                loginContext.PkiInterface = new PkiCipher(pkiRuntimeConfig);
                                loginContext.SignProvider = InitializeSignProvider(pkiRuntimeConfig, certificateLinkId);
                                loginContext.OperatorActivationProvider = new OperatorActivation.OperatorActivation(pkiRuntimeConfig, loginContext.SignProvider);

                                // The encryption key is derived from the DB version, the web
                                // version and the operator id. OperatorId.Value requires the
                                // operator id to be set by this point.
                                loginContext.SensitiveDataEncryptor = new SensitiveDataEncryptor(SensitiveDataEncryptor.GenerateKey(
                                    loginContext.DbVersion,
                                    loginContext.WebVersion,
                                    loginContext.CurrentOperator.OperatorId.Value));

                                // When the server allows a certificate switch and the session is
                                // not password-change-only, the operator record is moved to its
                                // next certificate link and the next link is cleared. The change
                                // is written through the sign provider.
                                if (needCertSwitch && !loginContext.PwdChangeOnly)
                                {
                                    var ctx = new ProxyService.EditContext.OperatorEditCtx(loginContext.CurrentOperator,
                                        ProxyService.EditContext.ContextMode.Edit, loginContext.SignProvider);

                                    ctx.Entity.CertLinkId = ctx.Entity.NextCertLinkId;
                                    ctx.Entity.NextCertLinkId = null;
                                    ctx.SwitchToNextCert = true;

                                    await ctx.UpdateDataBase();
                                }
                            });

                            // AcceptableTimeDiff is in minutes, and 0 turns the check off.
                            // Duration() makes the comparison ignore the sign of the difference.
                            if (configOptions.AcceptableTimeDiff != 0)
                            {
                                if (serverTimeDiff.Duration().TotalMinutes > configOptions.AcceptableTimeDiff)
                                {
                                    // The difference is cut to whole seconds for display. Example:
                                    // a difference of -7 min 30.4 s with a limit of 5 is above 5
                                    // minutes, so it is shown as -0:07:30 with the "g" format, and
                                    // this is only a warning that does not stop the login.
                                    serverTimeDiff = new TimeSpan(serverTimeDiff.Days, serverTimeDiff.Hours, serverTimeDiff.Minutes, serverTimeDiff.Seconds);

                                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.TimeDisparity,
                                        serverTimeDiff.ToString("g"),
                                        configOptions.AcceptableTimeDiff);
                                }
                            }

                            _loginSettings.LastLoginName = logonForm.LogonName;
                            // Container paths whose first character is '#' or '@' are not
                            // remembered, so an empty string is saved instead.
                            _loginSettings.LastLoginContainer = (logonForm.NCTXPath[0] != '#' && logonForm.NCTXPath[0] != '@') ? logonForm.NCTXPath : string.Empty;
                            _loginSettings.Save();
                            return loginContext;
                        }
                    }
                    else
                    {
                        // Cancel ends the whole login with no context.
                        return null;
                    }
                }
                catch (CiXException cixEx)
                {
                    // Every catch below only shows a message (some also write a log entry) and
                    // falls through to the next loop pass, so each failure uses up one attempt.
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.UnknownPKIError, cixEx);
                }
                catch (RpcException rpc) when (rpc.StatusCode == StatusCode.Internal ||
                                                rpc.StatusCode == StatusCode.Unavailable)
                {
                    // Internal and Unavailable gRPC statuses are treated as the service not
                    // responding. Other RPC statuses go to the server error code mapping below.
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.ServiceNotResponding);
                    ErrorMsg.ErrorCollector.WriteLog(rpc);
                }
                catch (RpcException rpc)
                {
                    // The server's own error code is extracted from the RpcException and mapped to
                    // a matching message. Unmapped codes show ErrorDuringLogon with the exception
                    // attached.
                    global::ProxyService.WSErrorCode wsErrorCode = WSErrorDecoder.ExtractCode(rpc);
                    switch (wsErrorCode)
                    {
                        case global::ProxyService.WSErrorCode.PasswordExpired:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.PasswordExpired);
                            break;

                        case global::ProxyService.WSErrorCode.AccountLocked:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.AccountLocked);
                            break;

                        case global::ProxyService.WSErrorCode.UserBlocked:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.UserBlocked);
                            break;

                        case global::ProxyService.WSErrorCode.AccessDenied:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.AccessDenied);
                            break;

                        case global::ProxyService.WSErrorCode.OperatorClosed:
                            // Failure counts come from the response trailers, and "?" is shown
                            // when a count is missing. The binary trailer, when present, is
                            // decoded as UTF-8 and added to the message.
                            string auth_fails = rpc.Trailers.GetValue("auth_fails");
                            string max_auth_fails = rpc.Trailers.GetValue("max_auth_fails");
                            var passwordResetByOp = rpc.Trailers.GetValueBytes("pwd_reset_by_name-bin");
                            string authFails = auth_fails ?? "?";
                            string maxAuthFails = max_auth_fails ?? "?";
                            string additionalInfo = "";

                            if (passwordResetByOp != null)
                            {
                                additionalInfo = string.Format(CustLibRes.WarningPasswordResetByOperator,
                                    Encoding.UTF8.GetString(passwordResetByOp));
                            }

                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.ClosedDueToManyWrongAuths,
                                authFails,
                                maxAuthFails,
                                additionalInfo);

                            break;

                        case global::ProxyService.WSErrorCode.ReachMaxInvalidChallengeResponseAuth:
                            // MaxAllowAuthAttempts comes from the last configOptions fetched. If
                            // the fetch never happened in this login, it comes from a freshly
                            // constructed ConfigOptions.
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.ReachMaxInvalidChallengeResponseError,
                                configOptions.MaxAllowAuthAttempts);
                            break;

                        case global::ProxyService.WSErrorCode.FailedChallengeResponseAuth:
                        case global::ProxyService.WSErrorCode.OTTLoginFailed:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.WrongCertOrPassword);
                            break;

                        case global::ProxyService.WSErrorCode.OTTChallengeNotFulfilled:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.OTTChallengeNotFulfilled);
                            break;

                        case global::ProxyService.WSErrorCode.OTTLoginCooldown:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.OTTLoginCooldown);
                            break;

                        case global::ProxyService.WSErrorCode.OTTUserNotFound:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.OTTUserNotFound);
                            break;

                        case global::ProxyService.WSErrorCode.OTTNotSupported:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                                FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.OTTNotSupported);
                            break;

                        default:
                            ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer,
                                FlexiCRMErrorCode.ErrorDuringLogon, rpc);
                            break;
                    }
                }
                catch (UriFormatException)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer,
                        FlexiCRMErrorCode.WrongServiceUrl);
                }
                catch (WebException ex)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.ServiceNotResponding);
                    ErrorMsg.ErrorCollector.WriteLog(ex);
                }
                catch (VersionNotMatchException)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.ApplicationVersionMismatch);
                }
                catch (OperatorIsRobotMismatchException)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.OperatorIsRobotMismatch);
                }
                catch (InvalidCertTypeException)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.InvalidCertificateType);
                }
                catch (TimeDisparityException)
                {
                    // A TimeDisparityException is shown to the user as WrongCertOrPassword.
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.WrongCertOrPassword);
                }
                catch (Exception ex)
                {
                    ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.FlexiServer, FlexiCRMErrorCode.Unspecified, ex);
                }
            }

            // Reached only when every attempt ended without success or cancel.
            return null;
        }

        void logonForm_OnSettingsButtonClick(object sender, EventArgs e)
        {
            // Passes the dialog's settings-button click on to the base controller's application
            // config request, with the same sender and arguments.
            RiseOnApplicationConfigRequest(sender, e);
        }

        public override void Logout(LoginContextPKI loginContext)
        {
            // Blocks until the server closes the user session. The context argument is not read.
            Service.CloseUserSession().GetResultSync();
        }

        #endregion

        #region static methods
        /// <summary>
        /// Changes the key container password after login. This works only when the context holds
        /// the concrete PKI, activation and sign-provider types and the container path does not
        /// start with '#' or '@'. In every other case a warning is shown instead.
        /// </summary>
        public static void ChangeContainerPassword(LoginContext loginContext, IWin32Window ownerWindow)
        {
            // The type patterns also bind the concrete objects whose stored passwords are updated
            // below.
            if (loginContext.PkiInterface is PkiCipher pki
                && loginContext.OperatorActivationProvider is OperatorActivation.OperatorActivation opAct
                && loginContext.SignProvider is CipherSignProvider.CipherSignProvider sp
                && pki.Config.ContainerPath[0] != '#' && pki.Config.ContainerPath[0] != '@')
            {
                var changeContainerPasswordForm = new FormChangeContainerPassword(pki.Config);
                if (changeContainerPasswordForm.ShowDialog(ownerWindow) == DialogResult.OK)
                {
                    // The new password is written into the PKI config, the sign provider and the
                    // activation config, which each keep their own copy. Cancelling the form
                    // leaves all three unchanged.
                    pki.Config.ContainerPassword = changeContainerPasswordForm.NewPassword;
                    sp.KeyStorePassword = changeContainerPasswordForm.NewPassword;
                    opAct._config.ContainerPassword = changeContainerPasswordForm.NewPassword;
                }
            }
            else
                MessageBox.Show(CustLibRes.WarningCantChangeNonfilePassword, CustLibRes.WarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion
    }
}
