using AsyncOpLib;
using BaseLib.AppCredentials;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using BaseLib.FindOrderForms;
using BaseLib.Navigate;
using ErrorLib;
using ErrorLib.ErrorMsg;
using Grpc.Core;
using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.Navigators
{
    /// <summary>
    /// Navigator for PKI end entities: paging, deletion, permission checks, and the add/edit
    /// dialogs that also register a new key device.
    /// </summary>
    public class PkiEndEntityNavigator : NavigatorEx<PkiEndEntityView, PkiEndEntity,
                                        PkiEndEntityEditCtx, FilterPKIEndEntity>
    {
        #region Конструктор

        public PkiEndEntityNavigator(INavigatorExView view)
            : base(view,
                    x => DataSetPager.Service.GetPkiEndEntityViewPaged(x),
                    x => DataSetPager.Service.DeletePkiEndEntity(x),
                    FlexiCRMFacilityCode.PKIEndEntity)
        { }

        #endregion Конструктор

        #region Методы

        public override bool SupportsHistory => true;

        public override bool SupportsHistoryInEditMode => false;

        /// <summary>
        /// Read needs the view flag, write needs the edit-and-view flag, and edit is allowed with
        /// either the block-only flag or write rights.
        /// </summary>
        public override bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials)
        {
            return IsAllowToReadInternal(currentCredentials);
        }

        public static bool IsAllowToReadInternal(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.PKIEndEntityView);
        }

        public override bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials)
        {
            return IsAllowToWriteInternal(currentCredentials);
        }

        public static bool IsAllowToWriteInternal(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.PKIEndEntityEditAndView);
        }

        public override bool IsAllowToEdit(AppCredentials.AppCredentials currentCredentials)
        {
            return IsAllowToEditInternal(currentCredentials);
        }

        /// <summary>
        /// A holder of only the block-only flag may open records for editing without write rights,
        /// so IsAllowToEdit can be true while IsAllowToWrite is false.
        /// </summary>
        public static bool IsAllowToEditInternal(AppCredentials.AppCredentials currentCredentials)
        {
            return currentCredentials.HasFlag(AppCredentials.AppCredentials.SpecialPkiEndEntityBlockOnly) ||
                IsAllowToWriteInternal(currentCredentials);
        }

        /// <summary>
        /// Начальная инициализация новой записи. 
        /// </summary>
        /// <returns>Инициализированная запись</returns>
        private static PkiEndEntity InitializeNewRecordInternal()
        {
            // A new record starts with an 8-byte registry number, an unknown holder type and
            // certificate publishing allowed.
            return new PkiEndEntity
            {
                RegistryNum = new byte[8],
                EndEntityTypeId = (byte)PkiEndEntityTypeId.Unknown,
                AllowCertPublish = true
            };
        }
        protected override PkiEndEntity InitializeNewRecord()
        {
            return InitializeNewRecordInternal();
        }

        /// <summary>
        /// Открыть запись с помощью формы.
        /// В результате работы метода эта запись может быть обновлена в БД, с помощью ContextBase.UpdateDataBase(), если она была изменена.
        /// </summary>
        /// <param name="editCtx">Экземпляр контекста работы</param>
        /// <param name="ownerWindow">Экземпляр IWin32Window</param>
        /// <param name="stateOfClientUpdated"></param>        
        /// <returns>Истина - если при открытии записи запись была создана/зарегистрирована</returns>
        public static bool OpenRecordInternal(PkiEndEntityEditCtx editCtx,
                                              IWin32Window ownerWindow,
                                              out bool stateOfClientUpdated)
        {
            // Выполняется только если был задан именно режим AddNew - то есть запись ранее не существует и хочет быть зарегистрированной        
            if (editCtx.EditMode == ContextMode.AddNew)
            {
                var keyDevice = KeysDeviceNavigator.InitializeNewRecordInternal();
                var addForm = new AddPkiEndEntityForm(editCtx, keyDevice);
                stateOfClientUpdated = true;
                return NewRecordInternal(addForm, ownerWindow);
            }

            //  иначе нам пытаются просто отобразить информацию с записью для редактирования, а сама она уже существует
            var editForm = new EditPkiEndEntityForm(editCtx);
            // The edit form needs the login's PKI interface before it is shown.
            editForm.PkiInterface = VolatileStorage.Instance.LoginContext.PkiInterface;

            if (editForm.ShowDialog(ownerWindow) == DialogResult.OK)
            {
                // Если запись была обновлена, то можно пытаться сразу обновить БД
                // иначе пользователь мог просто посмотреть свойства конечного субъекта
                // и нет смысла пытаться обновлять запись в базе
                if (editCtx.EditMode != ContextMode.InfoOnly)
                {
                    //  Обновление никак не отражается на GUI, поэтому асинхронный режим выполнения
                    var localEditContext = editForm.EditCtx;
                    // Execute waits for the save to end, so the database holds the change once
                    // the method returns.
                    SimpleAsync.Execute(() => localEditContext.UpdateDataBase());
                }
            }
            stateOfClientUpdated = editForm.certInfoControl.StateOfClientUpdated;
            return false; // При работе с просмотром/обновлением записи, КЭШ-см обновлять нет смысла, информация не добавлялась!
        }

        /// <summary>
        /// Открыть запись с помощью формы.
        /// В результате работы метода эта запись может быть обновлена в БД, с помощью ContextBase.UpdateDataBase(), если она была изменена.
        /// </summary>
        /// <param name="editCtx">Экземпляр контекста работы</param>
        /// <returns></returns>
        protected override ValueTask OpenRecord(PkiEndEntityEditCtx editCtx)
        {
            // Only a confirmed add marks the record as recently created; a view-only open that
            // changed client state refreshes the list instead.
            if (OpenRecordInternal(editCtx, _viewInterface as IWin32Window, out bool stateOfClientUpdated))
                SetRecentlyCreated(editCtx.Entity.PkiEndEntityId);
            if (stateOfClientUpdated && editCtx.EditMode == ContextMode.InfoOnly)
                Refresh();
            return ValueTask.CompletedTask;
        }

        /// <summary>
        /// Builds a temporary AddNew context, runs the add dialog and returns the form's context
        /// whether or not the user confirmed, so callers must check the outcome themselves.
        /// </summary>
        public static PkiEndEntityEditCtx AddRecordInternal(long? baseEntityId, PkiEndEntityTypeConst type, IWin32Window ownerWindow)
        {
            var pkiEndEntity = InitializeNewRecordInternal();
            if (baseEntityId != null)
            {
                pkiEndEntity.BaseEntityId = baseEntityId.Value;
                pkiEndEntity.EndEntityTypeId = (byte)type;
            }
            var keysDevice = KeysDeviceNavigator.InitializeNewRecordInternal();
            PkiEndEntityEditCtx tempEditCtx = new PkiEndEntityEditCtx(pkiEndEntity, ContextMode.AddNew,
                                    VolatileStorage.Instance.LoginContext.SignProvider,
                                    null, null);
            var addForm = new AddPkiEndEntityForm(tempEditCtx, keysDevice);
            NewRecordInternal(addForm, ownerWindow);
            return addForm.EditCtx;
        }

        /// <summary>
        /// Создание новой записи с выводом диалогового окна.
        /// </summary>
        /// <param name="form">форма, которая должна быть показана.</param>
        /// <param name="ownerWindow">Родительское окно, над которым будет отображено диалоговое окно.</param>
        /// <returns>Результат работы метода</returns>
        private static bool NewRecordInternal(AddPkiEndEntityForm form, IWin32Window ownerWindow)
        {
            bool repeatForm = true;
            while (repeatForm)
            {
                try
                {
                    if (form.ShowDialog(ownerWindow) == DialogResult.OK)
                    {
                        PkiEndEntityEditCtx ctx = form.EditCtx;
                        repeatForm = false;
                        bool pkiEndEntityAdded = false;
                        // Если нужно зарегистрировать новое устройство
                        if (form.IsRegisterKeysDevice && !form.IsExistingKeysDevice)
                        {
                            bool makeRelated = true;
                            var ctxKeysDevice = new KeysDeviceEditCtx(form.RegKeysDevice,
                                                                   ContextMode.AddNew,
                                                                   VolatileStorage.Instance.LoginContext.SignProvider,
                                                                   null, null);
                            ctxKeysDevice.Entity.KeysDeviceStateId = (byte)KeysDeviceStateId.NonFunctional;
                            // The base entity is cast to OfficialPerson, so a key device can be
                            // registered only for an entity whose base is an official person; any
                            // other type throws here.
                            ctxKeysDevice.Entity.PhysicHolderId = ((OfficialPerson)(object)ValueTaskUtil.GetResultSync(ctx.Entity.GetBaseEntityIdValue())).PhysicalPersonId;
                            // The holder is fixed to that person, so the picker is read-only.
                            AddEditKeysDeviceForm editForm = new(ctxKeysDevice) { pickPhysicalPerson = { ReadOnly = true } };
                            // Пользователь нажал отмену
                            if (editForm.ShowDialog(ownerWindow) == DialogResult.Cancel)
                                makeRelated = false;

                            // The device is saved first so its id can be stored on the holder
                            // before the holder is saved.
                            if (makeRelated)
                            {
                                // Была сформирована новая запись, которая должна быть внесена в базу данных
                                // The holder is saved inside the task below, so the separate save
                                // of the holder is skipped.
                                pkiEndEntityAdded = true;
                     #pragma warning disable VSTHRD101, VSTHRD110
                                SimpleAsync.Execute(async () =>
                                {
                                    await ctxKeysDevice.UpdateDataBase().ConfigureAwait(false);
                                    ctx.Entity.KeysDeviceId = ctxKeysDevice.Entity.KeysDeviceId;
                                    await ctx.UpdateDataBase().ConfigureAwait(false);
                                });
                     #pragma warning restore VSTHRD101, VSTHRD110
                            }
                        }

                        if (!pkiEndEntityAdded)
                        {
                            SimpleAsync.Execute(() => ctx.UpdateDataBase());
                        }
                        // True is returned only after the saves have completed; Execute waits for
                        // them.
                        return true;
                    }
                }
                catch (SignException ex)
                {
                    ErrorMsg.ExceptionForm.Show(ex);
                    repeatForm = true;
                    continue;
                }
                catch (RpcException ex)
                {
                    // Only these three codes reopen the form after the error is shown; any other
                    // code is rethrown to the caller.
                    var exCode = WSErrorDecoder.ExtractCode(ex);
                    switch (exCode)
                    {
                        // Критическая ошибка
                        case WSErrorCode.PkiEndEntityWithNoIssuer:
                            ExceptionForm.Show(FlexiCRMSeverity.Critical, FlexiCRMFacilityCode.ProxyService, FlexiCRMErrorCode.BadSignForm);
                            break;

                        // Системная ошибка
                        case WSErrorCode.PkiEndEntityAddTransactionFailed:
                            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.PKIEndEntity, FlexiCRMErrorCode.PkiEndEntityTransactionDdFailed);
                            break;

                        // Ошибка при регистрации заявки на сертификат
                        case WSErrorCode.PkiCertificateAddTransactionFailed:
                            ExceptionForm.Show(FlexiCRMSeverity.Critical, FlexiCRMFacilityCode.ProxyService, FlexiCRMErrorCode.PkiCertificateAddTransactionFailed);
                            break;
                        default:
                            throw;
                    }
                    continue;
                }
                break;
            }
            return false;
        }
        #endregion Методы

        #region Поиск объекта

        public override void FindRecord()
        {
            FindPkiEndEntity findEntities = new FindPkiEndEntity(CurrentFilter);

            if (findEntities.ShowDialog(_viewInterface as IWin32Window) == DialogResult.OK)
                CurrentFilter = findEntities.CurrentFilter;
        }

        #endregion
    }
}
