namespace BaseLib.EntityDialogs {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурса .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EntityDialogsRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EntityDialogsRes() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BaseLib.EntityDialogs.EntityDialogsRes", typeof(EntityDialogsRes).Assembly);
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
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap certificate_delete {
            get {
                object obj = ResourceManager.GetObject("certificate_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap certificate_edit {
            get {
                object obj = ResourceManager.GetObject("certificate_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap certificate_new {
            get {
                object obj = ResourceManager.GetObject("certificate_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap certificate_preferences {
            get {
                object obj = ResourceManager.GetObject("certificate_preferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap certificate_warning {
            get {
                object obj = ResourceManager.GetObject("certificate_warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определен.
        /// </summary>
        public static string CertNotSet {
            get {
                return ResourceManager.GetString("CertNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сертификат.
        /// </summary>
        public static string CertSet {
            get {
                return ResourceManager.GetString("CertSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вид, дата выдачи, место выдачи, номер и срок действия документов, удостоверяющего личность сотрудника также воинские документы и полномочия представителя юридического лица синхронизированы с ЕГР, Вам необходимо проверить правильность указанных реквизитов через клиентскую программу mIdentity. Для этого запустите клиентскую программу mIdentity.
        /// </summary>
        public static string CloudUserDataUpdated {
            get {
                return ResourceManager.GetString("CloudUserDataUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить профиль защищенного носителя?.
        /// </summary>
        public static string ConfirmDeleteVirToken {
            get {
                return ResourceManager.GetString("ConfirmDeleteVirToken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сцер. ключа защищ. устр.теряет свои права доступа к Ключу.&lt;br&gt; Сбросить сцер.ключа защищ. устройства?.
        /// </summary>
        public static string ConfirmResetVirToken {
            get {
                return ResourceManager.GetString("ConfirmResetVirToken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Организация персонала содержит идентификаторы, которые могут использоваться при синхронизации информации о работниках на стороннем ресурсе. &lt;br&gt; Также, сертификат с информацией о сотруднике организации персонала будет содержать OID ссылок эти идентификаторов.&lt;br&gt; &lt;br&gt; Создать сертификат для работника персонала с указанными значениями?.
        /// </summary>
        public static string EntityAskCreatePkiEndEntity {
            get {
                return ResourceManager.GetString("EntityAskCreatePkiEndEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение.
        /// </summary>
        public static string EntityMsgTitle {
            get {
                return ResourceManager.GetString("EntityMsgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку KeysDevContactlessChipSerial.
        /// </summary>
        public static string KeysDevContactlessChipSerial {
            get {
                return ResourceManager.GetString("KeysDevContactlessChipSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сер.номер смартчипа физ. устр. отображается в скобках после номера регистрации в информации о пользователе организации.&lt;br&gt; Смартчип устр. указан в паспорте устр., также гравирован на задней стороне устр..
        /// </summary>
        public static string KeysDeviceAlreadyRegistered {
            get {
                return ResourceManager.GetString("KeysDeviceAlreadyRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Система обнаружила физ. устр. с регистрационным №{0} сер. №{1}, атрибуты устр.:&lt;br&gt;&lt;br&gt;СмартЧип: {2}&lt;br&gt;Бесконтактный чип: {3}&lt;br&gt;Мемори-чип: {4}&lt;br&gt;СисИД: {5}&lt;br&gt;РАС-ИД: {6}&lt;br&gt;&lt;br&gt;Данные устр. в системе: регистрационный №{7} сер. №{8}, атрибуты устр.:&lt;br&gt;&lt;br&gt;СмартЧип: {9}&lt;br&gt;Бесконтактный чип: {10}&lt;br&gt;Мемори-чип: {11}&lt;br&gt;СисИД: {12}&lt;br&gt;РАС-ИД: {13}&lt;br&gt;&lt;br&gt;Ошибка при сохранении: регистрационный №{14} для данной модели и версии уже зарегистрирован.&lt;br&gt;&lt;br&gt;Даные с обоих устр. приведены в информации выше..
        /// </summary>
        public static string KeysDeviceCollisionNoPhysic {
            get {
                return ResourceManager.GetString("KeysDeviceCollisionNoPhysic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Система обнаружила физ. устр. с регистрационным №{0} сер. №{1}, атрибуты устр.:&lt;br&gt;&lt;br&gt;СмартЧип: {2}&lt;br&gt;Бесконтактный чип: {3}&lt;br&gt;Мемори-чип: {4}&lt;br&gt;СисИД: {5}&lt;br&gt;РАС-ИД: {6}&lt;br&gt;&lt;br&gt;Данные устр. в системе: отсутствуют физические данные&lt;br&gt;&lt;br&gt;Ошибка при сохранении: регистрационный №{7} для данной модели и версии уже зарегистрирован.&lt;br&gt;&lt;br&gt;Даные с обоих устр. приведены в информации выше..
        /// </summary>
        public static string KeysDeviceCollisionPhysic {
            get {
                return ResourceManager.GetString("KeysDeviceCollisionPhysic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спец.атрибуты устр. в системе успешно обновлены..
        /// </summary>
        public static string KeysDeviceUpdated {
            get {
                return ResourceManager.GetString("KeysDeviceUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спец.атрибуты устр. в системе успешно обновлены. Также-же, регистрационный №{0} обновлен на {1} для более быстрой идентификация данного устр. в будущем..
        /// </summary>
        public static string KeysDeviceUpdatedNewRegNumber {
            get {
                return ResourceManager.GetString("KeysDeviceUpdatedNewRegNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для считывания данных, требуется обновление номера устр..
        /// </summary>
        public static string KeysDeviceUpdateRequired {
            get {
                return ResourceManager.GetString("KeysDeviceUpdateRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сер. номер мемори-чипа физ. устр. отображается в скобках после номера регистрации в информации о пользователе организации.&lt;br&gt; Мемори-чип указан на задней стороне устр., в паспорте устр. указан как &quot;Чип ПК&quot;.
        /// </summary>
        public static string KeysDevMemoryChipSerial {
            get {
                return ResourceManager.GetString("KeysDevMemoryChipSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Варианту сборки устр. обычно проставлена на задней стороне девайса и указана в паспорте устр..
        /// </summary>
        public static string KeysDevModelVersion {
            get {
                return ResourceManager.GetString("KeysDevModelVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  РАС-ИД физ. устр. отображается в скобках после номера регистрации в информации о пользователе организации. &lt;br&gt; РАС-ИД гравируется в момент активации устр. сервисным центром.
        /// </summary>
        public static string KeysDevPACID {
            get {
                return ResourceManager.GetString("KeysDevPACID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рег.номер физ. устр. обычно проставлен на устр. и указан в его паспорте.&lt;br&gt;&lt;br&gt;Атрибуты устр. для поиска: регистрационный №{0} сер. №{1}, атрибуты устр.:&lt;br&gt;&lt;br&gt;СмартЧип: {2}&lt;br&gt;Бесконтактный чип: {3}&lt;br&gt;Мемори-чип: {4}&lt;br&gt;СисИД: {5}&lt;br&gt;РАС-ИД: {6}&lt;br&gt;&lt;br&gt;Рег.номера и отсутствие внимания со стороны клиента очень часто приводить к путанице с ЗСО устр. у операторов ЦСИ. Иногда, вплоть до ошибочной отправки устр. в ремонт или даже ошибочного уничтожения устр. по причине неисправности..
        /// </summary>
        public static string KeysDevRegNumber {
            get {
                return ResourceManager.GetString("KeysDevRegNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для более быстрой идентификация данного устр. в будущем, система может обновить номер устр. на {0} ?.
        /// </summary>
        public static string KeysDevRegNumberUpdateQuestion {
            get {
                return ResourceManager.GetString("KeysDevRegNumberUpdateQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сер. номер смартчипа физ. устр. отображается в скобках после номера регистрации в информации о пользователе организации.&lt;br&gt; Смартчип устр. указан в паспорте устр., также гравирован на задней стороне устр..
        /// </summary>
        public static string KeysDevSmartChipSerial {
            get {
                return ResourceManager.GetString("KeysDevSmartChipSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сер. номер сист. ID устр. отображается в скобках после номера регистрации в информации о пользователе организации.&lt;br&gt; Сист. ID задается внутренним ПО устр..
        /// </summary>
        public static string KeysDevSysId {
            get {
                return ResourceManager.GetString("KeysDevSysId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Никогда.
        /// </summary>
        public static string Never {
            get {
                return ResourceManager.GetString("Never", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущая организация изменена. Для смены организации на вторую, система предупреждает об обновлении всех обьектов, выданных от второй организации. Согласно политике CA, для второй организации, все обьекты, с устанавливаемыми атрибутами текущей организации (Причина отзыва, Отзывать до включительно, IP КСА, СА ПО), будут отозваны, соотвественно будут перегенерированны..
        /// </summary>
        public static string ObsoleteOrganizationChangedWarning {
            get {
                return ResourceManager.GetString("ObsoleteOrganizationChangedWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Организация выведена из обращения.
        /// </summary>
        public static string ObsoleteOrganizationError {
            get {
                return ResourceManager.GetString("ObsoleteOrganizationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание! Организация выведена из обращения.
        /// </summary>
        public static string ObsoleteOrganizationWarning {
            get {
                return ResourceManager.GetString("ObsoleteOrganizationWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Персональная информация учетной записи успешно удалена!.
        /// </summary>
        public static string OperatorAccountDeleted {
            get {
                return ResourceManager.GetString("OperatorAccountDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определен.
        /// </summary>
        public static string PassNotSet {
            get {
                return ResourceManager.GetString("PassNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доступ заблокирован согласно политике безопасности организации. Обратитесь к Администратору ЦСИ для сброса пароля.
        /// </summary>
        public static string PassReset {
            get {
                return ResourceManager.GetString("PassReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль.
        /// </summary>
        public static string PassSet {
            get {
                return ResourceManager.GetString("PassSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль сброшен: {0:dd.MM.yy hh:mm:ss} системой политики безопасности.
        /// </summary>
        public static string PasswordResetBy {
            get {
                return ResourceManager.GetString("PasswordResetBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль: {0} (не меняется до {1:dd.MM.yy hh:mm:ss}).
        /// </summary>
        public static string PasswordStatus {
            get {
                return ResourceManager.GetString("PasswordStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание!.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация об организации не содержит данных о территориальном подразделении УГНС, рекомендуемы указать его в карточке &quot;Организация&quot; на закладке &quot;Дополнительно&quot;..
        /// </summary>
        public static string WarningMissingReportingTerritory {
            get {
                return ResourceManager.GetString("WarningMissingReportingTerritory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код ЦЕЗРО указанный в карточке организации не совпадает с именем файла прикрипленного к данной карточке. Check fail..
        /// </summary>
        public static string WarningNotMatchingEDRPOU {
            get {
                return ResourceManager.GetString("WarningNotMatchingEDRPOU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИНН указанный в карточке организации не совпадает с именем файла прикрипленного к данной карточке. Check fail..
        /// </summary>
        public static string WarningNotMatchingINN {
            get {
                return ResourceManager.GetString("WarningNotMatchingINN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОКТМО указанный в карточке организации не совпадает с именем файла прикрипленного к данной карточке. Check fail..
        /// </summary>
        public static string WarningNotMatchingUNZR {
            get {
                return ResourceManager.GetString("WarningNotMatchingUNZR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ваш текущий пароль. Меняйте его каждые 35 дней, используя кнопку Сменить пароль.
        /// </summary>
        public static string YourCurrentPassword {
            get {
                return ResourceManager.GetString("YourCurrentPassword", resourceCulture);
            }
        }
    }
}
