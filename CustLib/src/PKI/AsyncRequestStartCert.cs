/*
 * Issues a start certificate request from a modal wait dialog. CreateRequest shows FormAsyncOp
 * over the background worker, whose DoWork handler runs RequestStartCertInternal synchronously and
 * stores its PkiRequestResult as the worker result. The internal method checks the operator's
 * issuing rights, loads the context template and builds the request parameters. On the UI thread
 * it lets the user review the printable data and pick a target key context. It then generates keys
 * there, shows the request for confirmation, and SignRequest confirms it with the configured
 * operator container against the PKI database; the shared _form field owns the nested dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AsyncOpLib;
using AsyncOpLib.WaitForm;
using CipherLtd.PKI;
using CipherX509.PickDevice.DeviceListController;
using CRMIFS.PKI;
using ErrorLib;
using ErrorLib.ErrorMsg;
using ModelLayer;
using ModelLayer.ExtJS;
using PdfUtilLib;
using ProxyService;

namespace CustLib.PKI
{
    internal class AsyncRequestStartCert
    {
        private AbortableBackgroundWorker _worker;
        private readonly PkiCipherCfg _config;
        private readonly ConfigOptions _configOptions;

        public AsyncRequestStartCert(PkiCipherCfg config, ConfigOptions configOptions)
        {
            _config = config;
            _configOptions = configOptions;
            _worker = new AbortableBackgroundWorker();
            _worker.DoWork += _worker_DoWork;
            _worker.WorkerReportsProgress = true;
        }

        /// <summary>
        /// Assigned in CreateRequest before the dialog is shown, then read on the worker thread
        /// both as the owner window and to marshal UI work through Invoke.
        /// </summary>
        private AsyncOpLib.WaitForm.FormAsyncOp _form;

        /// <summary>
        /// Синхронный!!!-метод запуска запроса на создание естартового сертификата.
        /// </summary>
        /// <param name="entity">Контейнер информации о запрошивающем/заявителе.</param>
        /// <param name="ownerWindow">Окно от которого вызывается операция.</param>
        /// <returns>Результат запроса.</returns>
        public PkiRequestResult CreateRequest(PkiEndEntity entity, IWin32Window ownerWindow)
        {
            _form = new AsyncOpLib.WaitForm.FormAsyncOp(_worker, entity, WaitingText.InPrc);
            _form.ShowDialog(ownerWindow);

            // Abort is checked before exceptions, so an aborted run reports Cancelled even if it
            // also threw; only when neither happened is Result cast back to PkiRequestResult.
            if (_worker.IsAborted)
                return new PkiRequestResult(PkiResult.Cancelled);
            else if (_worker.IsExceptionThrown)
                throw _worker.ThreadException;
            return (PkiRequestResult)_form.Result;
        }

        private void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            var entity = e.Argument as PkiEndEntity;
            // Runs on the worker thread and blocks on the ValueTask through GetResultSync;
            // e.Argument must be the PkiEndEntity, and _form is passed on as the owner window.
            e.Result = RequestStartCertInternal(entity, _form).GetResultSync();
        }

        private bool SelectUserContext(out string path, out string password, out string deviceSerialNumber, IWin32Window ownerWindow)
        {
            // DeviceFilter decides which devices the selection window lists; the out values are
            // copied even when the user cancels, so callers must check the returned flag first.
            var win = new SelectContext(true, DeviceFilter);
            var result = (win.ShowDialog(ownerWindow) == DialogResult.OK);
            path = win.FilePath;
            password = win.FilePassword;
            deviceSerialNumber = win.DeviceSerialNumber;
            return result;
        }

        private bool DeviceFilter(Device device)
        {
            // Lists only devices whose AgentTokenPath differs from the configured one, so the
            // operator's own token is not offered for selection.
            return device.AgentTokenPath != _config.AgentTokenPath;
        }

        private bool ShowHtmlAndConfirm(string html, IWin32Window ownerWindow)
        {
            return new FormShowObject(html).ShowDialog(ownerWindow) == DialogResult.OK;
        }
        
        private async ValueTask<PkiRequestResult> RequestStartCertInternal(PkiEndEntity entity, IWin32Window ownerWindow)
        {
            CiXResult cix;
            string keyID = null;
            string template = _config.ContextTemplate;
            // Without issuing rights nothing else runs; on success keyID is later turned into the
            // operator's short name.
            if (!PkiHelper.CheckIssueStartCertRights(_config.ContainerPath, _config.ContainerPassword, out keyID))
                return new PkiRequestResult(PkiResult.NoPrivleges);

            CiXP12Template ciXTpl = null;
            cix = CiXP12Template.CreateFromFile(template, ref ciXTpl);
            if (!cix.IsSuccessful)
                throw new PkiOperationException(new CiXException(cix, "PCHK_CreateFromFile"));
            // The template and the key context are disposed at the end of this block, after
            // SignRequest has returned, because the context is passed into it.
            using (ciXTpl)
            using (var ciXCtx = new CiXCtx())
            {
                var (parameters, pdfParameters) = await ParamGenerator.GetParameters(entity, _configOptions);
                // КлючВнутр
                parameters.Add(ReqParam.RqKeyID, "true");

                bool isPathSet = false, silentCancel = false;
                string userNctxPath = null, userNctxPassword = null, devSerial = null;
                // A keyID of "Surname Given Middle" gives the words Surname, Given, Middle and the
                // short name "Surname G. M."; a single word gives "Surname " with a trailing
                // space, since the join over no initials is empty.
                var fio = keyID.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                var adminShortName = fio[0] + " " + String.Join(' ', fio.Skip(1).Select(n => n[0] + "."));
                
                // Invoke runs the lambda synchronously on the UI thread, so silentCancel,
                // isPathSet, the path, password, serial and the updated pdfParameters are set once
                // it returns.
                _form.Invoke(() =>
                {
                    var form = new FormPrintCertRequest(pdfParameters, adminShortName);
                    var result = form.ShowDialog(_form);
                    if (result != DialogResult.OK)
                    {
                        // Only Cancel is silent; any other non-OK result leaves isPathSet false,
                        // and the method ends with a plain Cancelled.
                        silentCancel = (result == DialogResult.Cancel);
                        return;
                    }

                    pdfParameters = form.ResultParams; // PDF-параметры могли измениться, см. комментарий внутри формы
                    
                    // An empty position from the form removes the Position entry from the request
                    // parameters.
                    if (String.IsNullOrEmpty(pdfParameters.Position))
                        parameters.Remove(ReqParam.Position);

                    // Повторный выбор устройства, если PIN-код для устройства ARM_ не удалось установить
                    // При отмене в SelectUserContext - выход без вопросов
                    bool repeat = true;
                    while (repeat)
                    {
                        repeat = false;

                        isPathSet = SelectUserContext(out userNctxPath, out userNctxPassword, out devSerial, ownerWindow);

                        // Only a serial starting with "#:ARM_" gets the PIN step; a failed
                        // SetPinIfEmpty shows a retry error and reopens selection, while
                        // cancelling selection sets isPathSet false and ends the loop.
                        if (isPathSet && devSerial?.StartsWith("#:ARM_") == true)
                        {
                            if (!ArmorinoPkcsPinPatch.SetPinIfEmpty(devSerial, userNctxPassword))
                            {
                                ExceptionForm.Show(FlexiCRMSeverity.Retry, FlexiCRMFacilityCode.Ext, FlexiCRMErrorCode.UndefinedError);
                                repeat = true;
                            }
                        }
                    }

                });

                if (silentCancel) return new PkiRequestResult(PkiResult.SilentCancel);

                // Key generation needs a confirmed selection with both a path and a password;
                // otherwise the request ends as Cancelled.
                if (isPathSet && userNctxPath != null && userNctxPassword != null) // выбран сертификат, пароль которого успешно введен
                {
                    CixFlags flags;
                    ConfirmMode confirmMode;
                    // A path starting with "@:" uses the embedded-context flag set with CmfmCiXp;
                    // any other path uses the file-bound flags with CmfmApi, and confirmMode is
                    // carried into SignRequest.
                    if (userNctxPath.StartsWith(@"@:"))
                    {
                        flags = CixFlags.CIX_EMBED_CTX |
                                CixFlags.CIX_PRNTBLE |
                                CixFlags.CIX_SKIP_WR_MOVE |
                                CixFlags.CIX_G_REQUEST_STR;
                        confirmMode = ConfirmMode.CmfmCiXp;
                    }
                    else
                    {
                        flags = CixFlags.CIX_DB_NOWR |
                                CixFlags.CIX_FILE_BOUNDCTX |
                                CixFlags.CIX_PRNTBLE |
                                CixFlags.CIX_SKIP_WR_MOVE |
                                CixFlags.CIX_G_REQUEST_STR;
                        confirmMode = ConfirmMode.CmfmApi;
                    }

                    cix = ciXCtx.GenerateKeys(ciXTpl, CixProfile.ClientKeyExchangeGost2012, parameters, userNctxPath, userNctxPassword, flags);
                    if (cix.IsSuccessful)
                    {
                        string html = null;
                        // The PKCS#10 view is required and its failure throws, whereas the
                        // extension view below is optional and is appended to the HTML only on
                        // success.
                        cix = ciXCtx.GetX509ObjectView(CiXObjType.X09x509ObjPkcs10, ref html, true);
                        if (cix.IsSuccessful)
                        {
                            string additionalInfo = null;
                            cix = ciXCtx.GetX509ObjectView(CiXObjType.X09x509ObjExt, ref additionalInfo, true);
                            if (cix.IsSuccessful)
                                html += additionalInfo;

                            bool isConfirmByUser = false;
                            _form.Invoke(() => { isConfirmByUser = ShowHtmlAndConfirm(html, ownerWindow); });
                            if (isConfirmByUser)
                            {
                                // The RqKey parameter, or an empty string when absent, becomes the
                                // lockPassword for ConfirmUserRequest.
                                string yubiPin = parameters.GetValueOrDefault(ReqParam.RqKey, "");

                                return SignRequest(ciXCtx, yubiPin, entity, confirmMode);
                            }

                            return new PkiRequestResult(PkiResult.Cancelled);
                        }
                        else
                            throw new PkiOperationException(new CiXException(cix, "GetX509ObjectView"));
                    }
                    // Reached only when GenerateKeys failed, since each success path above returns
                    // or throws.
                    throw new PkiOperationException(new CiXException(cix, "GenerateKeys"));
                }
                return new PkiRequestResult(PkiResult.Cancelled);
            }
        }

        private PkiRequestResult SignRequest(CiXCtx userCtx, string lockPassword, PkiEndEntity entity, ConfirmMode confirmMode)
        {
            CiXResult cix;
            using var ciXCtx = new CiXCtx();
            // Works in a separate context loaded from the configured operator container, while
            // userCtx holds the freshly generated request.
            cix = ciXCtx.Load(_config.ContainerPath, _config.ContainerPassword);
            if (!cix.IsSuccessful)
                throw new PkiOperationException(new CiXException(cix, "LoadCtx"));
            // The right is checked again on the loaded context, so the request is not confirmed
            // without it even after the earlier check.
            if (!ciXCtx.IsHasRightToIssueStartCert)
                return new PkiRequestResult(PkiResult.NoPrivleges);
            cix = ciXCtx.OpenDatabase(_config.PKIConfig.CipherPKIPathDB, _config.PKIConfig.CipherPKIServerHost,
                _config.PKIConfig.CipherPKIDataBaseLogin, _config.PKIConfig.CipherPKIDataBasePassword);
            if (!cix.IsSuccessful)
                throw new PkiOperationException(new CiXException(cix, "OpenDataBase"));
            
            // An existing matching object stops the process with AlreadyExists before anything is
            // confirmed.
            if (PkiHelper.IsObjectAlreadyExist(ciXCtx, entity))
                return new PkiRequestResult(PkiResult.AlreadyExists);

            // Both object types are OR-ed into one int mask, so the confirmation covers the
            // request and its extensions together.
            cix = ciXCtx.ConfirmUserRequest(userCtx, confirmMode, (int)(CiXObjType.X09x509ObjPkcs10 | CiXObjType.X09x509ObjExt), lockPassword);
            if (!cix.IsSuccessful)
                throw new PkiOperationException(new CiXException(cix, "ConfirmUserRequest"));

            // Success is reported as the completed-request status with the flag set to true.
            return new PkiRequestResult((int)CiXStatus.stsReqCompleted, true);
        }
    }
}
