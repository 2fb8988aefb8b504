namespace BaseLib.ViewControls {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Written in the shape StronglyTypedResourceBuilder generates; the strings and images live
    // in ViewTabRes.resx beside this file.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ViewTabRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ViewTabRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BaseLib.ViewControls.ViewTabRes", typeof(ViewTabRes).Assembly);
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
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap CAAHistory {
            get {
                object obj = ResourceManager.GetObject("CAAHistory", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap CertLink {
            get {
                object obj = ResourceManager.GetObject("CertLink", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap DeferredStaffJob {
            get {
                object obj = ResourceManager.GetObject("DeferredStaffJob", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Generic {
            get {
                object obj = ResourceManager.GetObject("Generic", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap KeysDevices {
            get {
                object obj = ResourceManager.GetObject("KeysDevices", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap OfficialPerson {
            get {
                object obj = ResourceManager.GetObject("OfficialPerson", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Operator {
            get {
                object obj = ResourceManager.GetObject("Operator", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Org {
            get {
                object obj = ResourceManager.GetObject("Org", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap OrgDecree {
            get {
                object obj = ResourceManager.GetObject("OrgDecree", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap OrgPos {
            get {
                object obj = ResourceManager.GetObject("OrgPos", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap OrgRole {
            get {
                object obj = ResourceManager.GetObject("OrgRole", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap OrgUnit {
            get {
                object obj = ResourceManager.GetObject("OrgUnit", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap PhysicalPerson {
            get {
                object obj = ResourceManager.GetObject("PhysicalPerson", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap PkiEndEntity {
            get {
                object obj = ResourceManager.GetObject("PkiEndEntity", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap RAOffice {
            get {
                object obj = ResourceManager.GetObject("RAOffice", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to История действий ЦС.
        /// </summary>
        internal static string TabTitleCAActionsHistory {
            get {
                return ResourceManager.GetString("TabTitleCAActionsHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Связь ключей и сертификатов.
        /// </summary>
        internal static string TabTitleCertificateLink {
            get {
                return ResourceManager.GetString("TabTitleCertificateLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отложенные кадровые задания.
        /// </summary>
        internal static string TabTitleDeferredStaffJob {
            get {
                return ResourceManager.GetString("TabTitleDeferredStaffJob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ключевые носители.
        /// </summary>
        internal static string TabTitleKeysDevice {
            get {
                return ResourceManager.GetString("TabTitleKeysDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Служебные персоны.
        /// </summary>
        internal static string TabTitleOfficialPerson {
            get {
                return ResourceManager.GetString("TabTitleOfficialPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Операторы.
        /// </summary>
        internal static string TabTitleOperator {
            get {
                return ResourceManager.GetString("TabTitleOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Приказы организаций.
        /// </summary>
        internal static string TabTitleOrgDecree {
            get {
                return ResourceManager.GetString("TabTitleOrgDecree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Служебные должности.
        /// </summary>
        internal static string TabTitleOrgPos {
            get {
                return ResourceManager.GetString("TabTitleOrgPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Роль у организации.
        /// </summary>
        internal static string TabTitleOrgRole {
            get {
                return ResourceManager.GetString("TabTitleOrgRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Организации.
        /// </summary>
        internal static string TabTitleOrganization {
            get {
                return ResourceManager.GetString("TabTitleOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Структура организации.
        /// </summary>
        internal static string TabTitleOrganizationUnit {
            get {
                return ResourceManager.GetString("TabTitleOrganizationUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Физические персоны.
        /// </summary>
        internal static string TabTitlePhysicalPerson {
            get {
                return ResourceManager.GetString("TabTitlePhysicalPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Субъекты ЭЦП.
        /// </summary>
        internal static string TabTitlePkiEndEntity {
            get {
                return ResourceManager.GetString("TabTitlePkiEndEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Центр обслуживания.
        /// </summary>
        internal static string TabTitleRAOffice {
            get {
                return ResourceManager.GetString("TabTitleRAOffice", resourceCulture);
            }
        }
    }
}
