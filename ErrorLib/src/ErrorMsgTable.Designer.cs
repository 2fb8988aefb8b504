#pragma warning disable 1591

namespace ErrorLib {
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ErrorMsgTable {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ErrorMsgTable() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ErrorLib.ErrorMsgTable", typeof(ErrorMsgTable).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} expired pass period.
        /// </summary>
        public static string CantChangeOrgDecree {
            get {
                return ResourceManager.GetString("CantChangeOrgDecree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Access denied!({0}).
        /// </summary>
        public static string ErrorAccessDenied {
            get {
                return ResourceManager.GetString("ErrorAccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Position appoint failed ({0}).
        /// </summary>
        public static string ErrorAppointPosition {
            get {
                return ResourceManager.GetString("ErrorAppointPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Number of attampts to authenticate has been exceeded.
        /// </summary>
        public static string ErrorAuthAttemptsExceeded {
            get {
                return ResourceManager.GetString("ErrorAuthAttemptsExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Job cancel failed ({0}).
        /// </summary>
        public static string ErrorCancelJob {
            get {
                return ResourceManager.GetString("ErrorCancelJob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t change password for cloud user. Only local user password allowed to change.
        /// </summary>
        public static string ErrorCannotChangeCloudUserPassword {
            get {
                return ResourceManager.GetString("ErrorCannotChangeCloudUserPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t change status for cloud user. Only local user status allowed to change.
        /// </summary>
        public static string ErrorCannotChangeCloudUserStatus {
            get {
                return ResourceManager.GetString("ErrorCannotChangeCloudUserStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t create cloud user.
        /// </summary>
        public static string ErrorCannotCreateCloudUser {
            get {
                return ResourceManager.GetString("ErrorCannotCreateCloudUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Internal error: can&apos;t get [cloud] user status.
        /// </summary>
        public static string ErrorCannotGetCloudUserStatus {
            get {
                return ResourceManager.GetString("ErrorCannotGetCloudUserStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t update cloud user.
        /// </summary>
        public static string ErrorCannotUpdateCloudUser {
            get {
                return ResourceManager.GetString("ErrorCannotUpdateCloudUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t connect to server!.
        /// </summary>
        public static string ErrorCantConnect {
            get {
                return ResourceManager.GetString("ErrorCantConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t get settings ({0}).
        /// </summary>
        public static string ErrorCantGetSettings {
            get {
                return ResourceManager.GetString("ErrorCantGetSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cant update deleted record.
        /// </summary>
        public static string ErrorCantUpdateDeletedRecord {
            get {
                return ResourceManager.GetString("ErrorCantUpdateDeletedRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DNB and Certificate public key does not match.
        /// </summary>
        public static string ErrorCertLinkNotMatch {
            get {
                return ResourceManager.GetString("ErrorCertLinkNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to change password (Error: {0})..
        /// </summary>
        public static string ErrorChangePwd {
            get {
                return ResourceManager.GetString("ErrorChangePwd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t workaround pin policy: pass at least two AIDs.
        /// </summary>
        public static string ErrorCtxMsgCantWorkaroundPin {
            get {
                return ResourceManager.GetString("ErrorCtxMsgCantWorkaroundPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database server time differs from PKI Front time.
        /// </summary>
        public static string ErrorDbServerTimeDiff {
            get {
                return ResourceManager.GetString("ErrorDbServerTimeDiff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Position already occupied.
        /// </summary>
        public static string ErrorDefStaffJobAlreadyExists {
            get {
                return ResourceManager.GetString("ErrorDefStaffJobAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while deleting virtual token ({0}).
        /// </summary>
        public static string ErrorDeletingVirToken {
            get {
                return ResourceManager.GetString("ErrorDeletingVirToken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Position cannot dismiss.
        /// </summary>
        public static string ErrorDismissPosition {
            get {
                return ResourceManager.GetString("ErrorDismissPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Duplicate key detected.
        /// </summary>
        public static string ErrorDuplicateKey {
            get {
                return ResourceManager.GetString("ErrorDuplicateKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Key {0} not found in table {1} within database.
        /// </summary>
        public static string ErrorEntityNotExist {
            get {
                return ResourceManager.GetString("ErrorEntityNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Change operator foreign CA permission denied!.
        /// </summary>
        public static string ErrorForeignCaPermissionDenied {
            get {
                return ResourceManager.GetString("ErrorForeignCaPermissionDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Internal error ({0}): {1}.
        /// </summary>
        public static string ErrorInternal {
            get {
                return ResourceManager.GetString("ErrorInternal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Internal error!.
        /// </summary>
        public static string ErrorInternalCipher {
            get {
                return ResourceManager.GetString("ErrorInternalCipher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Internal server error ({0}).
        /// </summary>
        public static string ErrorInternalServer {
            get {
                return ResourceManager.GetString("ErrorInternalServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid certificate type for login operation.
        /// </summary>
        public static string ErrorInvalidCertTypeForLogin {
            get {
                return ResourceManager.GetString("ErrorInvalidCertTypeForLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong signature!.
        /// </summary>
        public static string ErrorInvalidSignature {
            get {
                return ResourceManager.GetString("ErrorInvalidSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Key device already exists.
        /// </summary>
        public static string ErrorKeysDeviceExists {
            get {
                return ResourceManager.GetString("ErrorKeysDeviceExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Virtual device can not be deleted in the system. You must reset its password..
        /// </summary>
        public static string ErrorKeysDeviceMustBeDeleted {
            get {
                return ResourceManager.GetString("ErrorKeysDeviceMustBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Key device provider error ({0}):{1}.
        /// </summary>
        public static string ErrorKeysDeviceProvider {
            get {
                return ResourceManager.GetString("ErrorKeysDeviceProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Load file failed!.
        /// </summary>
        public static string ErrorLoadFile {
            get {
                return ResourceManager.GetString("ErrorLoadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Record add error ({0}).
        /// </summary>
        public static string ErrorNavAdd {
            get {
                return ResourceManager.GetString("ErrorNavAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Change page error ({0}).
        /// </summary>
        public static string ErrorNavChangePage {
            get {
                return ResourceManager.GetString("ErrorNavChangePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Record delete error ({0}).
        /// </summary>
        public static string ErrorNavDelete {
            get {
                return ResourceManager.GetString("ErrorNavDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Record edit error ({0}).
        /// </summary>
        public static string ErrorNavEdit {
            get {
                return ResourceManager.GetString("ErrorNavEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Find page error ({0}).
        /// </summary>
        public static string ErrorNavFind {
            get {
                return ResourceManager.GetString("ErrorNavFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Refresh error({0}).
        /// </summary>
        public static string ErrorNavRefresh {
            get {
                return ResourceManager.GetString("ErrorNavRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на View error ({0}).
        /// </summary>
        public static string ErrorNavView {
            get {
                return ResourceManager.GetString("ErrorNavView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator doesn&apos;t have certificate!.
        /// </summary>
        public static string ErrorNoOperatorCert {
            get {
                return ResourceManager.GetString("ErrorNoOperatorCert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator certificate expired.
        /// </summary>
        public static string ErrorOperatorCertExpired {
            get {
                return ResourceManager.GetString("ErrorOperatorCertExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Certificate is not valid. Use key device with current certificate..
        /// </summary>
        public static string ErrorOperatorCertInvalid {
            get {
                return ResourceManager.GetString("ErrorOperatorCertInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator certificate is revoked.
        /// </summary>
        public static string ErrorOperatorCertRevoked {
            get {
                return ResourceManager.GetString("ErrorOperatorCertRevoked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You have chosen virtual key device who has robot certificate assigned. RSA key exchange is not supported on this device.
        /// </summary>
        public static string ErrorOperatorIsRobot {
            get {
                return ResourceManager.GetString("ErrorOperatorIsRobot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator not activated.
        /// </summary>
        public static string ErrorOperatorNotActivated {
            get {
                return ResourceManager.GetString("ErrorOperatorNotActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator not found in database.
        /// </summary>
        public static string ErrorOperatorNotFound {
            get {
                return ResourceManager.GetString("ErrorOperatorNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на KeyDevice disconnected!.
        /// </summary>
        public static string ErrorP11TokenDisconnected {
            get {
                return ResourceManager.GetString("ErrorP11TokenDisconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator authentication by password is forbidden.
        /// </summary>
        public static string ErrorPasswordAuthNotAllowed {
            get {
                return ResourceManager.GetString("ErrorPasswordAuthNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PKI module implementation error: {0}.
        /// </summary>
        public static string ErrorPkiImplementation {
            get {
                return ResourceManager.GetString("ErrorPkiImplementation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t find object {0} by criteria {1}..
        /// </summary>
        public static string ErrorPkiObjectNotFound {
            get {
                return ResourceManager.GetString("ErrorPkiObjectNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while resetting virtual token ({0})..
        /// </summary>
        public static string ErrorResettingVirToken {
            get {
                return ResourceManager.GetString("ErrorResettingVirToken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Server overload. Try later, please..
        /// </summary>
        public static string ErrorResourceExhausted {
            get {
                return ResourceManager.GetString("ErrorResourceExhausted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Save file failed!.
        /// </summary>
        public static string ErrorSaveFile {
            get {
                return ResourceManager.GetString("ErrorSaveFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Certificate serial number does not match.
        /// </summary>
        public static string ErrorSerialNotMatch {
            get {
                return ResourceManager.GetString("ErrorSerialNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Communication with server was interrupted by timeout..
        /// </summary>
        public static string ErrorServerTimeout {
            get {
                return ResourceManager.GetString("ErrorServerTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t set/change password for CA operator!.
        /// </summary>
        public static string ErrorSetPasswordException {
            get {
                return ResourceManager.GetString("ErrorSetPasswordException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System operator must be registered within LOCAL CA.
        /// </summary>
        public static string ErrorSysManagerCantBeLocal {
            get {
                return ResourceManager.GetString("ErrorSysManagerCantBeLocal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Local time and PKI-FRONT time difference is more than allowed {0} sec!.
        /// </summary>
        public static string ErrorTimeDisparity {
            get {
                return ResourceManager.GetString("ErrorTimeDisparity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Incompatible versions:
        ///Program version: {0},
        ///Server version: {1}.
        /// </summary>
        public static string ErrorVersionNotMatch {
            get {
                return ResourceManager.GetString("ErrorVersionNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong file name!.
        /// </summary>
        public static string ErrorWrongContextFileName {
            get {
                return ResourceManager.GetString("ErrorWrongContextFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong password!.
        /// </summary>
        public static string ErrorWrongContextPassword {
            get {
                return ResourceManager.GetString("ErrorWrongContextPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Current operator password is invalid.
        /// </summary>
        public static string ErrorWrongCurOperPass {
            get {
                return ResourceManager.GetString("ErrorWrongCurOperPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong pin-code!.
        /// </summary>
        public static string ErrorWrongP11TokenPin {
            get {
                return ResourceManager.GetString("ErrorWrongP11TokenPin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wrong server address!.
        /// </summary>
        public static string ErrorWrongServerAddress {
            get {
                return ResourceManager.GetString("ErrorWrongServerAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы ввели неверный логин или пароль для доступа на специализированный веб-сайт регистрации.
        ///Обратитесь к администратору системы за получением корректных параметров входа..
        /// </summary>
        public static string ErrorWrongWSLoginPassword {
            get {
                return ResourceManager.GetString("ErrorWrongWSLoginPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Старый и новый пароли совпадают! Необходимо выбрать другой пароль..
        /// </summary>
        public static string ErrorWrongWSPassword {
            get {
                return ResourceManager.GetString("ErrorWrongWSPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Canceled by operator.
        /// </summary>
        public static string InfoCanceledByUser {
            get {
                return ResourceManager.GetString("InfoCanceledByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator merged successfully.
        /// </summary>
        public static string InfoMergedSuccess {
            get {
                return ResourceManager.GetString("InfoMergedSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operation is successfully completed.
        /// </summary>
        public static string InfoOperationSuccess {
            get {
                return ResourceManager.GetString("InfoOperationSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password change was successful.
        /// </summary>
        public static string InfoPasswordChangeOk {
            get {
                return ResourceManager.GetString("InfoPasswordChangeOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Request was processed successfully.
        /// </summary>
        public static string InfoPkiRequestOk {
            get {
                return ResourceManager.GetString("InfoPkiRequestOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t delete root CA from system.
        /// </summary>
        public static string WarningCantDeleteCentral {
            get {
                return ResourceManager.GetString("WarningCantDeleteCentral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t delete record because it has children objects.
        /// </summary>
        public static string WarningCantDeleteRecord {
            get {
                return ResourceManager.GetString("WarningCantDeleteRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t disable simple password authentication because some operators use it alone..
        /// </summary>
        public static string WarningCantDisableSimplePasswordAuth {
            get {
                return ResourceManager.GetString("WarningCantDisableSimplePasswordAuth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You should save and confirm CA parameters before generating any keys..
        /// </summary>
        public static string WarningCAParamsNotConfirmed {
            get {
                return ResourceManager.GetString("WarningCAParamsNotConfirmed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Specified password isn&apos;t correct!.
        /// </summary>
        public static string WarningCtxMsgPasswordInvalid {
            get {
                return ResourceManager.GetString("WarningCtxMsgPasswordInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Passwords don&apos;t match!.
        /// </summary>
        public static string WarningCtxMsgPasswordNotMatch {
            get {
                return ResourceManager.GetString("WarningCtxMsgPasswordNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid path to context!.
        /// </summary>
        public static string WarningCtxMsgPathInvalid {
            get {
                return ResourceManager.GetString("WarningCtxMsgPathInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Token already contains keys!
        ///Generating of keys inside this token will overwrite existing keys.
        ///Continue?.
        /// </summary>
        public static string WarningCtxMsgTokenKeysAlreadyGenerated {
            get {
                return ResourceManager.GetString("WarningCtxMsgTokenKeysAlreadyGenerated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DRFO is already registered in FlexiCRM.
        /// </summary>
        public static string WarningDRFOAlreadyReg {
            get {
                return ResourceManager.GetString("WarningDRFOAlreadyReg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DRFO scan image more then expected.
        /// </summary>
        public static string WarningDRFOScanTooBig {
            get {
                return ResourceManager.GetString("WarningDRFOScanTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There already exist subdivision with the same EDRPO code for this legal person.
        /// </summary>
        public static string WarningDuplicateEdrpouCode {
            get {
                return ResourceManager.GetString("WarningDuplicateEdrpouCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid Image Data.
        /// </summary>
        public static string WarningImageFileInvalid {
            get {
                return ResourceManager.GetString("WarningImageFileInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid data!.
        /// </summary>
        public static string WarningInvalidData {
            get {
                return ResourceManager.GetString("WarningInvalidData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid EDRPO Code!.
        /// </summary>
        public static string WarningInvalidZenrotraCode {
            get {
                return ResourceManager.GetString("WarningInvalidZenrotraCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid parent subdivision number!.
        /// </summary>
        public static string WarningInvalidInsideParentNum {
            get {
                return ResourceManager.GetString("WarningInvalidInsideParentNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid root organizational unit level!.
        /// </summary>
        public static string WarningInvalidOULevel {
            get {
                return ResourceManager.GetString("WarningInvalidOULevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid territory!.
        /// </summary>
        public static string WarningInvalidTerritory {
            get {
                return ResourceManager.GetString("WarningInvalidTerritory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Job can&apos;t be canceled.
        /// </summary>
        public static string WarningJobCanNotBeTerminated {
            get {
                return ResourceManager.GetString("WarningJobCanNotBeTerminated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Selected key device is already assigned to another operator.
        /// </summary>
        public static string WarningKeysDeviceAlreadyAssigned {
            get {
                return ResourceManager.GetString("WarningKeysDeviceAlreadyAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You can’t assign more than one key device to a physical person.
        ///First you should delete existing device..
        /// </summary>
        public static string WarningKeysDeviceOnlyOnePhyPerson {
            get {
                return ResourceManager.GetString("WarningKeysDeviceOnlyOnePhyPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loop reference!.
        /// </summary>
        public static string WarningLoopRef {
            get {
                return ResourceManager.GetString("WarningLoopRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Subdivision isn&apos;t parent subdivision!.
        /// </summary>
        public static string WarningNotParentOU {
            get {
                return ResourceManager.GetString("WarningNotParentOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Physical person identity document scan is too big!.
        /// </summary>
        public static string WarningOffIDScanToBig {
            get {
                return ResourceManager.GetString("WarningOffIDScanToBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator already exists!.
        /// </summary>
        public static string WarningOperatorAlreadyExist {
            get {
                return ResourceManager.GetString("WarningOperatorAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator with this e-mail is already registered!.
        /// </summary>
        public static string WarningOperatorEmailExists {
            get {
                return ResourceManager.GetString("WarningOperatorEmailExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operator should have at least one role!  .
        /// </summary>
        public static string WarningOperatorMustHaveRole {
            get {
                return ResourceManager.GetString("WarningOperatorMustHaveRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Entered physical person already registered as operator:
        ///Operators table unique ID = {0}..
        /// </summary>
        public static string WarningOperatorPhyExist {
            get {
                return ResourceManager.GetString("WarningOperatorPhyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid decree number!.
        /// </summary>
        public static string WarningOrgDecreeInvalidNumber {
            get {
                return ResourceManager.GetString("WarningOrgDecreeInvalidNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Subject identity document scan is too big!.
        /// </summary>
        public static string WarningOrgDecreeScanTooBig {
            get {
                return ResourceManager.GetString("WarningOrgDecreeScanTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There is another record with the same name in this organization or organizational unit!.
        /// </summary>
        public static string WarningOrgPosWithSameNameExist {
            get {
                return ResourceManager.GetString("WarningOrgPosWithSameNameExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This organizational unit does not belong to the selected organization!.
        /// </summary>
        public static string WarningOrgUnitDiffOrg {
            get {
                return ResourceManager.GetString("WarningOrgUnitDiffOrg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на UO subordination loop detected!.
        /// </summary>
        public static string WarningOrgUnitLoop {
            get {
                return ResourceManager.GetString("WarningOrgUnitLoop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Organizational unit and staff unit belong to different organizations!.
        /// </summary>
        public static string WarningOrgUnitOrgRoleDiffOrg {
            get {
                return ResourceManager.GetString("WarningOrgUnitOrgRoleDiffOrg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Passport is already registered in FlexiCRM.
        /// </summary>
        public static string WarningPassportAlreadyReg {
            get {
                return ResourceManager.GetString("WarningPassportAlreadyReg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Identity document scan image more then expected.
        /// </summary>
        public static string WarningPassportScanTooBig {
            get {
                return ResourceManager.GetString("WarningPassportScanTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password complexity requirement isn&apos;t satisfied!.
        /// </summary>
        public static string WarningPasswordNotComplex {
            get {
                return ResourceManager.GetString("WarningPasswordNotComplex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Passwords don&apos;t match!.
        /// </summary>
        public static string WarningPasswordNotMatch {
            get {
                return ResourceManager.GetString("WarningPasswordNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password must be set!.
        /// </summary>
        public static string WarningPasswordNotSet {
            get {
                return ResourceManager.GetString("WarningPasswordNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New password equal to old one..
        /// </summary>
        public static string WarningPasswordSameAsOld {
            get {
                return ResourceManager.GetString("WarningPasswordSameAsOld", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password is too short!.
        /// </summary>
        public static string WarningPasswordTooShort {
            get {
                return ResourceManager.GetString("WarningPasswordTooShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Access denied!.
        /// </summary>
        public static string WarningPermissionDenied {
            get {
                return ResourceManager.GetString("WarningPermissionDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Photo file is too big!.
        /// </summary>
        public static string WarningPhotoScanTooBig {
            get {
                return ResourceManager.GetString("WarningPhotoScanTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid photo size!.
        /// </summary>
        public static string WarningPhotoSizeInvalid {
            get {
                return ResourceManager.GetString("WarningPhotoSizeInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Date of birth can&apos;t be in future!.
        /// </summary>
        public static string WarningPhyPersonDateOfBirthFuture {
            get {
                return ResourceManager.GetString("WarningPhyPersonDateOfBirthFuture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid date of birthday!.
        /// </summary>
        public static string WarningPhyPersonInvalidDateOfBirth {
            get {
                return ResourceManager.GetString("WarningPhyPersonInvalidDateOfBirth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid INN!.
        /// </summary>
        public static string WarningPhyPersonInvalidINN {
            get {
                return ResourceManager.GetString("WarningPhyPersonInvalidINN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid issue date of identity document!.
        /// </summary>
        public static string WarningPhyPersonInvalidPassportIssue {
            get {
                return ResourceManager.GetString("WarningPhyPersonInvalidPassportIssue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Identity document issue date couldn&apos;t be less than date of birth..
        /// </summary>
        public static string WarningPhyPersonPassportBeforeBirth {
            get {
                return ResourceManager.GetString("WarningPhyPersonPassportBeforeBirth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Issue date of identity document can&apos;t be in future!.
        /// </summary>
        public static string WarningPhyPersonPassportIssueDateFuture {
            get {
                return ResourceManager.GetString("WarningPhyPersonPassportIssueDateFuture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Identity document scan images number more then expected!.
        /// </summary>
        public static string WarningPhyPersonPassportScanIncomplete {
            get {
                return ResourceManager.GetString("WarningPhyPersonPassportScanIncomplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Certificate already exists!.
        /// </summary>
        public static string WarningPkiEndEntityExist {
            get {
                return ResourceManager.GetString("WarningPkiEndEntityExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Certificate for this person doesn&apos;t exist.
        /// </summary>
        public static string WarningPkiEndEntityNoExistForPerson {
            get {
                return ResourceManager.GetString("WarningPkiEndEntityNoExistForPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на End entity or user status does not allow operation..
        /// </summary>
        public static string WarningPkiInvalidOperation {
            get {
                return ResourceManager.GetString("WarningPkiInvalidOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Your privileges are insufficient to perform the action..
        /// </summary>
        public static string WarningPkiLowPermission {
            get {
                return ResourceManager.GetString("WarningPkiLowPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Requested record not found!.
        /// </summary>
        public static string WarningRecordNotFound {
            get {
                return ResourceManager.GetString("WarningRecordNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Signature image image file is too big!.
        /// </summary>
        public static string WarningSignScanTooBig {
            get {
                return ResourceManager.GetString("WarningSignScanTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid signature image size!.
        /// </summary>
        public static string WarningSignSizeInvalid {
            get {
                return ResourceManager.GetString("WarningSignSizeInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Subdivision with the same EDRPO code already exist in specified organization!.
        /// </summary>
        public static string WarningSubdivisionEdrpouNotAllowed {
            get {
                return ResourceManager.GetString("WarningSubdivisionEdrpouNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid compromise date!.
        /// </summary>
        public static string WarningWrongCompromiseDate {
            get {
                return ResourceManager.GetString("WarningWrongCompromiseDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid Identity Number!.
        /// </summary>
        public static string WarningWrongIDNumber {
            get {
                return ResourceManager.GetString("WarningWrongIDNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid parent subdivision number!.
        /// </summary>
        public static string WarningWrongInsideParentNum {
            get {
                return ResourceManager.GetString("WarningWrongInsideParentNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid company code!.
        /// </summary>
        public static string WarningWrongOrgCode {
            get {
                return ResourceManager.GetString("WarningWrongOrgCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный пароль.
        /// </summary>
        public static string WarningWrongPassword {
            get {
                return ResourceManager.GetString("WarningWrongPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid Province and district number!.
        /// </summary>
        public static string WarningWrongProvinceAndDistrNum {
            get {
                return ResourceManager.GetString("WarningWrongProvinceAndDistrNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid revoke date!.
        /// </summary>
        public static string WarningWrongRevokeDate {
            get {
                return ResourceManager.GetString("WarningWrongRevokeDate", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
