namespace CustLib {
    /// <summary>
    ///   Třída prostředku se silnými typy pro vyhledání lokalizovaných řetězců atd.
    /// </summary>
    // Tato třída byla automaticky vygenerována pomocí služby StronglyTypedResourceBuilder
    // s využitím nástroje, například ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a spusťte ResGen znovu
    // s možností /str nebo znovu vytvořte projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CustLibRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CustLibRes() {
        }
        
        /// <summary>
        ///   Vrací ukládanou instanci ResourceManager použitou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CustLib.CustLibRes", typeof(CustLibRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledání prostředků se silnými typy pomocí této třídy prostředku.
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
        ///   Vyhledá lokalizovaný řetězec podobný CRM – další verze.
        /// </summary>
        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Actual - Expired.
        /// </summary>
        public static string CiX_CST_ACTUAL {
            get {
                return ResourceManager.GetString("CiX_CST_ACTUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Actual - Not Valid.
        /// </summary>
        public static string CiX_CST_ACTUAL_BLOCK {
            get {
                return ResourceManager.GetString("CiX_CST_ACTUAL_BLOCK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Certified.
        /// </summary>
        public static string CiX_CST_CERTIFIED {
            get {
                return ResourceManager.GetString("CiX_CST_CERTIFIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Confirm {
            get {
                object obj = ResourceManager.GetObject("Confirm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Chyba při vytváření podpisu..
        /// </summary>
        public static string ErrorCreatingSignature {
            get {
                return ResourceManager.GetString("ErrorCreatingSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Existeguje starý certifikát pro obyčejného uživatele.  Pro jeho
        ///odstranění kontaktujte podporu..
        /// </summary>
        public static string ErrorExistingNonOperatorCert {
            get {
                return ResourceManager.GetString("ErrorExistingNonOperatorCert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Existeguje starý certifikát pro operátora.  Pro jeho
        ///odstranění kontaktujte podporu..
        /// </summary>
        public static string ErrorExistingOperatorCert {
            get {
                return ResourceManager.GetString("ErrorExistingOperatorCert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Čislo není platného formátu.  Prosím zadejte číslo ve formátu +420123456789..
        /// </summary>
        public static string ErrorIncorrectPhoneNumberFormat {
            get {
                return ResourceManager.GetString("ErrorIncorrectPhoneNumberFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Chyba při otevírání databáze certifikátů..
        /// </summary>
        public static string ErrorOpeningPkiDb {
            get {
                return ResourceManager.GetString("ErrorOpeningPkiDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Chyba.
        /// </summary>
        public static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap GetSettings {
            get {
                object obj = ResourceManager.GetObject("GetSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Certifikát v pořádku importován..
        /// </summary>
        public static string InfoCertImportSuccess {
            get {
                return ResourceManager.GetString("InfoCertImportSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Název souboru žádosti o certifikát byl zkopírován do schránky. Vložte jej do emailové zprávy našemu výrobci.
        ///
        ///Tento soubor obsahuje vyžádané zvláštní údaje, které odesílatel(Vy) podepisujete elektronicky. Těmito údaji jsou váš e-mail, telefon, jméno, kraj, město, společnost..
        /// </summary>
        public static string InfoCertRequestSent {
            get {
                return ResourceManager.GetString("InfoCertRequestSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Informace.
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap keys {
            get {
                object obj = ResourceManager.GetObject("keys", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný  Přihlášení.
        /// </summary>
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Vybrat soubor kryptografického kontejneru.
        /// </summary>
        public static string PickCtxTitleOpen {
            get {
                return ResourceManager.GetString("PickCtxTitleOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Ulož kryptografickýkontejner.
        /// </summary>
        public static string PickCtxTitleSave {
            get {
                return ResourceManager.GetString("PickCtxTitleSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Vámi vybraný certifikát končí platnost, do konce platnosti certifikátu zbývá ještě $(daysRemaining) dní.  Prosím, kontaktujte výrobce.
        ///
        ///Zprávu lze vytvořit spuštěním PkiCheckExpire.exe .
        /// </summary>
        public static string WarnCertAboutToExpire {
            get {
                return ResourceManager.GetString("WarnCertAboutToExpire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Platnost Vašeho certifikátu vypršela. Prosím, kontaktujte výrobce.
        ///
        ///Zprávu lze vytvořit spuštěním PkiCheckExpire.exe .
        /// </summary>
        public static string WarnCertExpired {
            get {
                return ResourceManager.GetString("WarnCertExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný U tohoto šifrovacího zařízení nelze provést změnu hesla.
        /// </summary>
        public static string WarningCantChangeNonfilePassword {
            get {
                return ResourceManager.GetString("WarningCantChangeNonfilePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Je nutné vytovřit nové heslo , aplikace jej zaslala na telefonní číslo uložené v Profilu společnosti, pokud číslo není zadáno kontaktujte společnost, která Vám aplikaci předala.
        /// </summary>
        public static string WarningPasswordResetByOperator {
            get {
                return ResourceManager.GetString("WarningPasswordResetByOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec podobný Upozornění.
        /// </summary>
        public static string WarningTitle {
            get {
                return ResourceManager.GetString("WarningTitle", resourceCulture);
            }
        }
    }
}
