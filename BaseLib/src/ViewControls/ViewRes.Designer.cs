namespace BaseLib.ViewControls {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ViewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ViewRes() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BaseLib.ViewControls.ViewRes", typeof(ViewRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на Исп./владелец ЭЦП.
        /// </summary>
        public static string CertFieldSourceBothPreferOfficialPerson {
            get {
                return ResourceManager.GetString("CertFieldSourceBothPreferOfficialPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Владелец личной ЭЦП/исп.
        /// </summary>
        public static string CertFieldSourceBothPreferPhysicalPerson {
            get {
                return ResourceManager.GetString("CertFieldSourceBothPreferPhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Владелец служебной ЭЦП.
        /// </summary>
        public static string CertFieldSourceOfficialPerson {
            get {
                return ResourceManager.GetString("CertFieldSourceOfficialPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Владелец личной ЭЦП.
        /// </summary>
        public static string CertFieldSourcePhysicalPerson {
            get {
                return ResourceManager.GetString("CertFieldSourcePhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавлен.
        /// </summary>
        public static string ColumnCreated {
            get {
                return ResourceManager.GetString("ColumnCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удален.
        /// </summary>
        public static string ColumnDeleted {
            get {
                return ResourceManager.GetString("ColumnDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновлен.
        /// </summary>
        public static string ColumnUpdated {
            get {
                return ResourceManager.GetString("ColumnUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить пароль.
        /// </summary>
        public static string CustButtonSetPassword {
            get {
                return ResourceManager.GetString("CustButtonSetPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Назначить....
        /// </summary>
        public static string CustomButtonAppoint {
            get {
                return ResourceManager.GetString("CustomButtonAppoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Освободить...
        /// </summary>
        public static string CustomButtonDismiss {
            get {
                return ResourceManager.GetString("CustomButtonDismiss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мастер импорта....
        /// </summary>
        public static string CustomButtonImportWizard {
            get {
                return ResourceManager.GetString("CustomButtonImportWizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объединить подразделения...
        /// </summary>
        public static string CustomButtonMergeOrgUnits {
            get {
                return ResourceManager.GetString("CustomButtonMergeOrgUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить....
        /// </summary>
        public static string CustomButtonStaffJobCancel {
            get {
                return ResourceManager.GetString("CustomButtonStaffJobCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить задачу.
        /// </summary>
        public static string MsgAckCancelJob {
            get {
                return ResourceManager.GetString("MsgAckCancelJob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение.
        /// </summary>
        public static string MsgTitle {
            get {
                return ResourceManager.GetString("MsgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сертификат получен ЦС.
        /// </summary>
        public static string rstCaReceived {
            get {
                return ResourceManager.GetString("rstCaReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заявка подтвержена ЦС.
        /// </summary>
        public static string rstConfirmed {
            get {
                return ResourceManager.GetString("rstConfirmed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сертификат сгенерирован ЦС.
        /// </summary>
        public static string rstGenerated {
            get {
                return ResourceManager.GetString("rstGenerated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сертификат опубликован ЦС.
        /// </summary>
        public static string rstPublished {
            get {
                return ResourceManager.GetString("rstPublished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заявка подтверждена РА.
        /// </summary>
        public static string rstRaConfirmed {
            get {
                return ResourceManager.GetString("rstRaConfirmed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заявка получена РА.
        /// </summary>
        public static string rstRaReceived {
            get {
                return ResourceManager.GetString("rstRaReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сертификат отозван.
        /// </summary>
        public static string rstRevoked {
            get {
                return ResourceManager.GetString("rstRevoked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заявка послана.
        /// </summary>
        public static string rstSended {
            get {
                return ResourceManager.GetString("rstSended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результат.
        /// </summary>
        public static string ViewCAAHistoryActionResult {
            get {
                return ResourceManager.GetString("ViewCAAHistoryActionResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Причина.
        /// </summary>
        public static string ViewCAAHistoryCertActionReasonName {
            get {
                return ResourceManager.GetString("ViewCAAHistoryCertActionReasonName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действие.
        /// </summary>
        public static string ViewCAAHistoryCertActionTypeName {
            get {
                return ResourceManager.GetString("ViewCAAHistoryCertActionTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Серийный номер.
        /// </summary>
        public static string ViewCAAHistoryCertSerialNum {
            get {
                return ResourceManager.GetString("ViewCAAHistoryCertSerialNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнение.
        /// </summary>
        public static string ViewCAAHistoryExecuted {
            get {
                return ResourceManager.GetString("ViewCAAHistoryExecuted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип.
        /// </summary>
        public static string ViewCAAHistoryIsSignCert {
            get {
                return ResourceManager.GetString("ViewCAAHistoryIsSignCert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрос.
        /// </summary>
        public static string ViewCAAHistoryRequested {
            get {
                return ResourceManager.GetString("ViewCAAHistoryRequested", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата приказа.
        /// </summary>
        public static string ViewDefStaffJobDecreeDate {
            get {
                return ResourceManager.GetString("ViewDefStaffJobDecreeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приказ №.
        /// </summary>
        public static string ViewDefStaffJobDecreeNumber {
            get {
                return ResourceManager.GetString("ViewDefStaffJobDecreeNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата выполнения.
        /// </summary>
        public static string ViewDefStaffJobInureDate {
            get {
                return ResourceManager.GetString("ViewDefStaffJobInureDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Краткое имя владельца.
        /// </summary>
        public static string ViewDefStaffJobOrganizationShortName {
            get {
                return ResourceManager.GetString("ViewDefStaffJobOrganizationShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подразделение.
        /// </summary>
        public static string ViewDefStaffJobOrgUnitShortName {
            get {
                return ResourceManager.GetString("ViewDefStaffJobOrgUnitShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Физическое лицо.
        /// </summary>
        public static string ViewDefStaffJobPhysicalPersonName {
            get {
                return ResourceManager.GetString("ViewDefStaffJobPhysicalPersonName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должность.
        /// </summary>
        public static string ViewDefStaffJobPositionName {
            get {
                return ResourceManager.GetString("ViewDefStaffJobPositionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действие.
        /// </summary>
        public static string ViewDefStaffJobStaffActiontName {
            get {
                return ResourceManager.GetString("ViewDefStaffJobStaffActiontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние.
        /// </summary>
        public static string ViewDefStaffJobStatusName {
            get {
                return ResourceManager.GetString("ViewDefStaffJobStatusName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Реорганизуется.
        /// </summary>
        public static string ViewIsReorganizing {
            get {
                return ResourceManager.GetString("ViewIsReorganizing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЕГРПОУ.
        /// </summary>
        public static string ViewJPersonEGRPOU {
            get {
                return ResourceManager.GetString("ViewJPersonEGRPOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Населенный пункт.
        /// </summary>
        public static string ViewJPersonLocality {
            get {
                return ResourceManager.GetString("ViewJPersonLocality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип населенного пункта.
        /// </summary>
        public static string ViewJPersonLocalityTypeShortName {
            get {
                return ResourceManager.GetString("ViewJPersonLocalityTypeShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Короткое имя.
        /// </summary>
        public static string ViewJPersonShortName {
            get {
                return ResourceManager.GetString("ViewJPersonShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип юрлица.
        /// </summary>
        public static string ViewJPersonTypeShortName {
            get {
                return ResourceManager.GetString("ViewJPersonTypeShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на WEB сайт.
        /// </summary>
        public static string ViewJPersonWeb {
            get {
                return ResourceManager.GetString("ViewJPersonWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Почтовый индекс.
        /// </summary>
        public static string ViewJPersonZipCode {
            get {
                return ResourceManager.GetString("ViewJPersonZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Владелец.
        /// </summary>
        public static string ViewKeysDevEndEntityName {
            get {
                return ResourceManager.GetString("ViewKeysDevEndEntityName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выдан.
        /// </summary>
        public static string ViewKeysDevIssueDate {
            get {
                return ResourceManager.GetString("ViewKeysDevIssueDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модель.
        /// </summary>
        public static string ViewKeysDevModelName {
            get {
                return ResourceManager.GetString("ViewKeysDevModelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На собственном ключевом носителе.
        /// </summary>
        public static string ViewKeysDevOwnKeysDevice {
            get {
                return ResourceManager.GetString("ViewKeysDevOwnKeysDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Серия паспорта.
        /// </summary>
        public static string ViewKeysDevPassportSN {
            get {
                return ResourceManager.GetString("ViewKeysDevPassportSN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Центр регистрации.
        /// </summary>
        public static string ViewKeysDevRAOfficeName {
            get {
                return ResourceManager.GetString("ViewKeysDevRAOfficeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрационный номер.
        /// </summary>
        public static string ViewKeysDevRegNumber {
            get {
                return ResourceManager.GetString("ViewKeysDevRegNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние.
        /// </summary>
        public static string ViewKeysDevStateName {
            get {
                return ResourceManager.GetString("ViewKeysDevStateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип.
        /// </summary>
        public static string ViewKeysDevTypeName {
            get {
                return ResourceManager.GetString("ViewKeysDevTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Моб. телефон.
        /// </summary>
        public static string ViewOfficialPersonMobilePhone {
            get {
                return ResourceManager.GetString("ViewOfficialPersonMobilePhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Повышенные права.
        /// </summary>
        public static string ViewOfficialPersonRoleBoosted {
            get {
                return ResourceManager.GetString("ViewOfficialPersonRoleBoosted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рабочий телефон.
        /// </summary>
        public static string ViewOfficialPersonWorkPhone {
            get {
                return ResourceManager.GetString("ViewOfficialPersonWorkPhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЕГРПОУ владельца должности.
        /// </summary>
        public static string ViewOffPersonEGRPOU {
            get {
                return ResourceManager.GetString("ViewOffPersonEGRPOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подразделение.
        /// </summary>
        public static string ViewOffPersonOUShortName {
            get {
                return ResourceManager.GetString("ViewOffPersonOUShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Физ. лицо.
        /// </summary>
        public static string ViewOffPersonPhyName {
            get {
                return ResourceManager.GetString("ViewOffPersonPhyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должность.
        /// </summary>
        public static string ViewOffPersonPositionName {
            get {
                return ResourceManager.GetString("ViewOffPersonPositionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вход разрешен.
        /// </summary>
        public static string ViewOperatorIsLogonEnabled {
            get {
                return ResourceManager.GetString("ViewOperatorIsLogonEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логин.
        /// </summary>
        public static string ViewOperatorLogin {
            get {
                return ResourceManager.GetString("ViewOperatorLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Организация/ЦО.
        /// </summary>
        public static string ViewOperatorOffice {
            get {
                return ResourceManager.GetString("ViewOperatorOffice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Физ. лицо.
        /// </summary>
        public static string ViewOperatorPhy {
            get {
                return ResourceManager.GetString("ViewOperatorPhy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Робот.
        /// </summary>
        public static string ViewOperatorRobot {
            get {
                return ResourceManager.GetString("ViewOperatorRobot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контролер.
        /// </summary>
        public static string ViewOperatorSupervisor {
            get {
                return ResourceManager.GetString("ViewOperatorSupervisor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЕГРПОУ.
        /// </summary>
        public static string ViewOrganizationEGRPOU {
            get {
                return ResourceManager.GetString("ViewOrganizationEGRPOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должность руководителя.
        /// </summary>
        public static string ViewOrganizationHeadName {
            get {
                return ResourceManager.GetString("ViewOrganizationHeadName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выделенная под ЮЛ.
        /// </summary>
        public static string ViewOrganizationJPDedicated {
            get {
                return ResourceManager.GetString("ViewOrganizationJPDedicated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код структуры.
        /// </summary>
        public static string ViewOrganizationOUCodeMask {
            get {
                return ResourceManager.GetString("ViewOrganizationOUCodeMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Короткое имя.
        /// </summary>
        public static string ViewOrganizationShortName {
            get {
                return ResourceManager.GetString("ViewOrganizationShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего должностей.
        /// </summary>
        public static string ViewOrganizationSumOffPerson {
            get {
                return ResourceManager.GetString("ViewOrganizationSumOffPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего подразделений.
        /// </summary>
        public static string ViewOrganizationSumOrgUnit {
            get {
                return ResourceManager.GetString("ViewOrganizationSumOrgUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата приказа.
        /// </summary>
        public static string ViewOrgDecreeDecreeDate {
            get {
                return ResourceManager.GetString("ViewOrgDecreeDecreeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер приказа.
        /// </summary>
        public static string ViewOrgDecreeDecreeNumber {
            get {
                return ResourceManager.GetString("ViewOrgDecreeDecreeNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата вступления.
        /// </summary>
        public static string ViewOrgDecreeInureDate {
            get {
                return ResourceManager.GetString("ViewOrgDecreeInureDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЕГРПОУ.
        /// </summary>
        public static string ViewOrgDecreeJuridicalPersonEGRPOU {
            get {
                return ResourceManager.GetString("ViewOrgDecreeJuridicalPersonEGRPOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Организация.
        /// </summary>
        public static string ViewOrgDecreeOrganizationShortName {
            get {
                return ResourceManager.GetString("ViewOrgDecreeOrganizationShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код в системе.
        /// </summary>
        public static string ViewOrgDecreeSysOrgCode {
            get {
                return ResourceManager.GetString("ViewOrgDecreeSysOrgCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЕГРПОУ юридического лица.
        /// </summary>
        public static string ViewOrgPosJuridicalPersonEGRPOU {
            get {
                return ResourceManager.GetString("ViewOrgPosJuridicalPersonEGRPOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Организация.
        /// </summary>
        public static string ViewOrgPosOrganizationShortName {
            get {
                return ResourceManager.GetString("ViewOrgPosOrganizationShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подразделение.
        /// </summary>
        public static string ViewOrgPosOrganizationUnitShortName {
            get {
                return ResourceManager.GetString("ViewOrgPosOrganizationUnitShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Полномочия.
        /// </summary>
        public static string ViewOrgPosOrgStampEmpowered {
            get {
                return ResourceManager.GetString("ViewOrgPosOrgStampEmpowered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должность.
        /// </summary>
        public static string ViewOrgPosPositionName {
            get {
                return ResourceManager.GetString("ViewOrgPosPositionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Роль должности.
        /// </summary>
        public static string ViewOrgPosRoleName {
            get {
                return ResourceManager.GetString("ViewOrgPosRoleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата приказа.
        /// </summary>
        public static string ViewOrgRoleDecreeDate {
            get {
                return ResourceManager.GetString("ViewOrgRoleDecreeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер приказа.
        /// </summary>
        public static string ViewOrgRoleDecreeNumber {
            get {
                return ResourceManager.GetString("ViewOrgRoleDecreeNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Организация.
        /// </summary>
        public static string ViewOrgRoleOrganizationShortName {
            get {
                return ResourceManager.GetString("ViewOrgRoleOrganizationShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Роль должности.
        /// </summary>
        public static string ViewOrgRoleRoleName {
            get {
                return ResourceManager.GetString("ViewOrgRoleRoleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во вчерних подразделений.
        /// </summary>
        public static string ViewOrgUnitChildCount {
            get {
                return ResourceManager.GetString("ViewOrgUnitChildCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код в ЕРДР.
        /// </summary>
        public static string ViewOrgUnitZenrotraCode {
            get {
                return ResourceManager.GetString("ViewOrgUnitZenrotraCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должность руководителя.
        /// </summary>
        public static string ViewOrgUnitHeadName {
            get {
                return ResourceManager.GetString("ViewOrgUnitHeadName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЕГРПОУ ЮЛ.
        /// </summary>
        public static string ViewOrgUnitJuridicalPersonEGRPOU {
            get {
                return ResourceManager.GetString("ViewOrgUnitJuridicalPersonEGRPOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уровень.
        /// </summary>
        public static string ViewOrgUnitLevel {
            get {
                return ResourceManager.GetString("ViewOrgUnitLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код населенного пункта.
        /// </summary>
        public static string ViewOrgUnitLocalityCode {
            get {
                return ResourceManager.GetString("ViewOrgUnitLocalityCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во должностей.
        /// </summary>
        public static string ViewOrgUnitOffPersonCount {
            get {
                return ResourceManager.GetString("ViewOrgUnitOffPersonCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Организация.
        /// </summary>
        public static string ViewOrgUnitOrganizationShortName {
            get {
                return ResourceManager.GetString("ViewOrgUnitOrganizationShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вышестоящее подразделение.
        /// </summary>
        public static string ViewOrgUnitParentShortName {
            get {
                return ResourceManager.GetString("ViewOrgUnitParentShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Короткое имя.
        /// </summary>
        public static string ViewOrgUnitShortName {
            get {
                return ResourceManager.GetString("ViewOrgUnitShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код структуры.
        /// </summary>
        public static string ViewOrgUnitSysOUCode {
            get {
                return ResourceManager.GetString("ViewOrgUnitSysOUCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Гражданство.
        /// </summary>
        public static string ViewPhysicalPersonCitizenship {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonCitizenship", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата рождения.
        /// </summary>
        public static string ViewPhysicalPersonDateOfBirth {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonDateOfBirth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификационный код (ДРФО/ЕДРПОУ).
        /// </summary>
        public static string ViewPhysicalPersonDRFO {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonDRFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        public static string ViewPhysicalPersonFirstName {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonFirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пол.
        /// </summary>
        public static string ViewPhysicalPersonGender {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonGender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фамилия.
        /// </summary>
        public static string ViewPhysicalPersonLastName {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonLastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчество.
        /// </summary>
        public static string ViewPhysicalPersonMiddleName {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonMiddleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код страны выдачи.
        /// </summary>
        public static string ViewPhysicalPersonPassportCountryCode {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonPassportCountryCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата выдачи.
        /// </summary>
        public static string ViewPhysicalPersonPassportIssueDate {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonPassportIssueDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Серия, номер.
        /// </summary>
        public static string ViewPhysicalPersonPassportSeriesNumber {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonPassportSeriesNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Домашний телефон.
        /// </summary>
        public static string ViewPhysicalPersonPhoneHome {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonPhoneHome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мобильный телефон.
        /// </summary>
        public static string ViewPhysicalPersonPhoneMobile {
            get {
                return ResourceManager.GetString("ViewPhysicalPersonPhoneMobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сертификат публикован.
        /// </summary>
        public static string ViewPkiEndEntCertPublish {
            get {
                return ResourceManager.GetString("ViewPkiEndEntCertPublish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект сертификации.
        /// </summary>
        public static string ViewPkiEndEntName {
            get {
                return ResourceManager.GetString("ViewPkiEndEntName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрационный номер.
        /// </summary>
        public static string ViewPkiEndEntRegistryNum {
            get {
                return ResourceManager.GetString("ViewPkiEndEntRegistryNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние.
        /// </summary>
        public static string ViewPkiEndEntStateName {
            get {
                return ResourceManager.GetString("ViewPkiEndEntStateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип.
        /// </summary>
        public static string ViewPkiEndEntTypeName {
            get {
                return ResourceManager.GetString("ViewPkiEndEntTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЦО/ЦЗ.
        /// </summary>
        public static string ViewRAOfficeLocalityName {
            get {
                return ResourceManager.GetString("ViewRAOfficeLocalityName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название.
        /// </summary>
        public static string ViewRAOfficeName {
            get {
                return ResourceManager.GetString("ViewRAOfficeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Только собственные.
        /// </summary>
        public static string ViewRAOfficeOwnClientsOnly {
            get {
                return ResourceManager.GetString("ViewRAOfficeOwnClientsOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние.
        /// </summary>
        public static string ViewRAOfficeState {
            get {
                return ResourceManager.GetString("ViewRAOfficeState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уникальный номер владельца JPEG.
        /// </summary>
        public static string ViewVTokenOwnerUid {
            get {
                return ResourceManager.GetString("ViewVTokenOwnerUid", resourceCulture);
            }
        }
    }
}
