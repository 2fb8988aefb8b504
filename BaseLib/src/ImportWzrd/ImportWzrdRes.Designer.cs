namespace BaseLib.ImportWzrd {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ImportWzrdRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ImportWzrdRes() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BaseLib.ImportWzrd.ImportWzrdRes", typeof(ImportWzrdRes).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приказ №: {0} от {1:dd.MM.yyyy}.
        /// </summary>
        internal static string DecreeFormat {
            get {
                return ResourceManager.GetString("DecreeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приказ на прием был найден в базе данных. Обратите внимание, что если вы продолжите использовать этот мастер, то все данные сохраняемые в базе данных сформируют новое распоряжение..
        /// </summary>
        internal static string MsgCheckOrgDecree {
            get {
                return ResourceManager.GetString("MsgCheckOrgDecree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующие данные будут сохранены в базе данных. Если вы возвратитесь к предыдущему шагу для исправления, то измененный вариант будет сохранен в файле и его можно будет использовать в дальнейшем при работе с мастером..
        /// </summary>
        internal static string MsgCheckPhy {
            get {
                return ResourceManager.GetString("MsgCheckPhy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл: {0} не найден в каталоге: {1}.
        /// </summary>
        internal static string MsgFileNotFoundFormat {
            get {
                return ResourceManager.GetString("MsgFileNotFoundFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не является допустимым для импорта, нет данных для импорта..
        /// </summary>
        internal static string MsgInvalidDataFile {
            get {
                return ResourceManager.GetString("MsgInvalidDataFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт реквизитов физических лиц.
        /// </summary>
        internal static string MsgTitle {
            get {
                return ResourceManager.GetString("MsgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обнаружена неподдерживаемая версия формата данных: {0}.
        /// </summary>
        internal static string MsgVersionNotSupportedFormat {
            get {
                return ResourceManager.GetString("MsgVersionNotSupportedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подлежит сохранению. Данная запись уже есть в базе данных.
        /// </summary>
        internal static string TextAlreadyInBase {
            get {
                return ResourceManager.GetString("TextAlreadyInBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматически определено, что этих данных нет в базе. Пользователь должен проверить информацию..
        /// </summary>
        internal static string TextCheckRequired {
            get {
                return ResourceManager.GetString("TextCheckRequired", resourceCulture);
            }
        }
    }
}
