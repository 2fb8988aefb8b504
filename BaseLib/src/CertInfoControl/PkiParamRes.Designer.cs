namespace BaseLib.CertInfoControl {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Written in the shape StronglyTypedResourceBuilder generates; the strings and images live
    // in PkiParamRes.resx beside this file.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PkiParamRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PkiParamRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BaseLib.CertInfoControl.PkiParamRes", typeof(PkiParamRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        ///   Looks up a localized string similar to Кількість блокувань.
        /// </summary>
        internal static string BlockCount {
            get {
                return ResourceManager.GetString("BlockCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата блокування.
        /// </summary>
        internal static string BlockDate {
            get {
                return ResourceManager.GetString("BlockDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Серійний номер сертифіката.
        /// </summary>
        internal static string CertSerialNumber {
            get {
                return ResourceManager.GetString("CertSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сертифікат дійсний до.
        /// </summary>
        internal static string CertValidBefore {
            get {
                return ResourceManager.GetString("CertValidBefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сертифікат дійсний з.
        /// </summary>
        internal static string CertValidFrom {
            get {
                return ResourceManager.GetString("CertValidFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Виданий.
        /// </summary>
        internal static string Issued {
            get {
                return ResourceManager.GetString("Issued", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ключ дійсний до.
        /// </summary>
        internal static string KeyValidBefore {
            get {
                return ResourceManager.GetString("KeyValidBefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ключ дійсний з.
        /// </summary>
        internal static string KeyValidFrom {
            get {
                return ResourceManager.GetString("KeyValidFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ні.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Номер паспорта.
        /// </summary>
        internal static string PSPNumber {
            get {
                return ResourceManager.GetString("PSPNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата скасування.
        /// </summary>
        internal static string RevokeDate {
            get {
                return ResourceManager.GetString("RevokeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Стартовий сертифікат.
        /// </summary>
        internal static string StartCert {
            get {
                return ResourceManager.GetString("StartCert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Стан.
        /// </summary>
        internal static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Власник.
        /// </summary>
        internal static string SubjectCommonName {
            get {
                return ResourceManager.GetString("SubjectCommonName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Організація.
        /// </summary>
        internal static string SubjectOrganizationName {
            get {
                return ResourceManager.GetString("SubjectOrganizationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Підрозділ.
        /// </summary>
        internal static string SubjectOrganizationalUnitName {
            get {
                return ResourceManager.GetString("SubjectOrganizationalUnitName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Посада.
        /// </summary>
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Так.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
