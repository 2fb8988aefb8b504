/*
 * Builds tabs on a WinForms TabControl, each holding one docked grid view, and fills the ImageList
 * that supplies the tab icons. A static table pairs every enum key with a bitmap from ViewTabRes.
 * InitializeTabImageList loads that table into an ImageList, keyed by the enum member names.
 * AddTabGeneric sets each new tab's ImageKey to the same name. Icons appear only if the caller
 * gives the TabControl an ImageList filled this way. The public Add methods differ only in view
 * type, title and key, and return the created view so the caller can configure it further.
 */
namespace BaseLib.ViewControls {
    /// <summary>Вспомогательный класс для работы со вкладками ядра</summary>
    public static class ViewTabHelper
    {
        /// <summary>
        /// Pairs one tab key with its bitmap; it is used only as an element of the static table
        /// below.
        /// </summary>
        private struct TabImgRecord
        {
            public TabImagesKeys Key;
            public System.Drawing.Image ImageRef;
            public TabImgRecord(TabImagesKeys key, System.Drawing.Image imageRef)
            {
                this.Key = key;
                this.ImageRef = imageRef;
            }
        }

        /// <summary>
        /// Each of the 15 enum members appears here exactly once. This array is the only path from
        /// a key to an image, so a new enum member needs a row here. Without one, a tab using that
        /// key finds no image under its name and shows no icon. The ViewTabRes bitmaps are read
        /// once, when the class is first used.
        /// </summary>
        private static TabImgRecord[] _imgList = new[]{
            new TabImgRecord(TabImagesKeys.Generic, ViewTabRes.Generic),
            new TabImgRecord(TabImagesKeys.PhysicalPerson, ViewTabRes.PhysicalPerson),
            new TabImgRecord(TabImagesKeys.OfficialPerson, ViewTabRes.OfficialPerson),
            new TabImgRecord(TabImagesKeys.OrgPos, ViewTabRes.OrgPos),
            new TabImgRecord(TabImagesKeys.OrgDecree, ViewTabRes.OrgDecree),
            new TabImgRecord(TabImagesKeys.Org, ViewTabRes.Org),
            new TabImgRecord(TabImagesKeys.OrgUnit, ViewTabRes.OrgUnit),
            new TabImgRecord(TabImagesKeys.CAAHistory, ViewTabRes.CAAHistory),
            new TabImgRecord(TabImagesKeys.KeysDevices, ViewTabRes.KeysDevices),
            new TabImgRecord(TabImagesKeys.Operator, ViewTabRes.Operator),
            new TabImgRecord(TabImagesKeys.PkiEndEntity, ViewTabRes.PkiEndEntity),
            new TabImgRecord(TabImagesKeys.CertLink, ViewTabRes.CertLink),
            new TabImgRecord(TabImagesKeys.DeferredStaffJob, ViewTabRes.DeferredStaffJob),
            new TabImgRecord(TabImagesKeys.OrgRole, ViewTabRes.OrgRole),
            new TabImgRecord(TabImagesKeys.RAOffice, ViewTabRes.RAOffice),
        };

        /// <summary>Ключи изображений в списке картинок вкладок</summary>
        public enum TabImagesKeys
        {
            /// <summary>Общий ключ</summary>
            Generic,
            /// <summary>Ключ вкладки "Физическая персона"</summary>
            PhysicalPerson,
            /// <summary>Ключ вкладки "Служебная персона"</summary>
            OfficialPerson,
            /// <summary>Ключ вкладки "Служебная должность"</summary>
            OrgPos,
            /// <summary>Ключ вкладки "Приказ организации"</summary>
            OrgDecree,
            /// <summary>Ключ вкладки "Организация"</summary>
            Org,
            /// <summary>Ключ вкладки "Структура организации"</summary>
            OrgUnit,
            /// <summary>Ключ вкладки "История действий ЦС"</summary>
            CAAHistory,
            /// <summary>Ключ вкладки "Ключевые носители"</summary>
            KeysDevices,
            /// <summary>Ключ вкладки "Оператор"</summary>
            Operator,
            /// <summary>Ключ вкладки "Субъекты ЭЦП"</summary>
            PkiEndEntity,
            /// <summary>Ключ вкладки "Связь ключей и сертификатов"</summary>
            CertLink,
            /// <summary>Ключ вкладки "Отложенные кадровые задания"</summary>
            DeferredStaffJob,
            /// <summary>Ключ вкладки "Роль у организации"</summary>
            OrgRole,
            /// <summary>Ключ вкладки "Центр обслуживания"</summary>
            RAOffice,
        }

        /// <summary>Получить наименование ресурса по его ключу</summary>
        public static string GetResourceName(TabImagesKeys key)
        {
            // Gives the enum member's own name, e.g. TabImagesKeys.OrgPos gives "OrgPos". The
            // image list and the tab pages both use this call, so their key strings always match,
            // and renaming a member changes both sides together. For a number that is not a
            // defined member, GetName returns null.
            return System.Enum.GetName(typeof(TabImagesKeys), key);
        }

        /// <summary>Инициализация списка изображений для вкладок</summary>
        public static void InitializeTabImageList(System.Windows.Forms.ImageList imageList)
        {
            // Pixels of this colour are drawn transparent in the tab icons.
            imageList.TransparentColor = System.Drawing.Color.White;
            // Every image in the list gets the Generic bitmap's size, so bitmaps of another size
            // are scaled to it when added.
            imageList.ImageSize = ViewTabRes.Generic.Size;
            imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            // Adds all 15 table entries in array order, each under its GetResourceName key. A
            // second call on the same list appends them again.
            foreach (var record in _imgList) {
                imageList.Images.Add(GetResourceName(record.Key), record.ImageRef);
            }
        }

        /// <summary>
        /// Shorthand that gives the new tab the Generic icon.
        /// </summary>
        private static TView AddTabGeneric<TView>(System.Windows.Forms.TabControl tabControl, string tabTitle) where TView : Navigate.ViewNavTable
        {
            return AddTabGeneric<TView>(tabControl, tabTitle, TabImagesKeys.Generic);
        }
        /// <summary>
        /// Shared body of every public Add method: creates the view, places it on a new page,
        /// appends the page as the last tab and returns the view.
        /// </summary>
        private static TView AddTabGeneric<TView>(System.Windows.Forms.TabControl tabControl, string tabTitle, TabImagesKeys imgKey) where TView : Navigate.ViewNavTable
        {
            var tabPage = new System.Windows.Forms.TabPage(tabTitle);
            // Activator.CreateInstance<TView> needs a public parameterless constructor on the view
            // type; without one it throws MissingMethodException.
            TView view = System.Activator.CreateInstance<TView>();
            // Fill docking makes the view take the whole client area of the page and resize with
            // it.
            view.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage.Controls.Add(view);
            tabControl.TabPages.Add(tabPage);
            // The key is only a name. It is looked up in whatever ImageList the TabControl holds,
            // so it shows an icon only after InitializeTabImageList has filled that list.
            tabPage.ImageKey = GetResourceName(imgKey);
            return view;
        }

        /// <summary>
        /// Добавить вкладку "Физические персоны"
        /// </summary>
        public static ViewPhysicalPerson AddTabPhysicalPerson(System.Windows.Forms.TabControl tabControl)
        {
            // Like every Add method below, a new tab is appended after any existing ones, so the
            // order of calls sets the order of the tabs.
            return AddTabGeneric<ViewPhysicalPerson>(tabControl, ViewTabRes.TabTitlePhysicalPerson,
                TabImagesKeys.PhysicalPerson);
        }

        /// <summary>
        /// Добавить вкладку "Центр обслуживания"
        /// </summary>
        public static ViewRAOffice AddTabRAOffice(System.Windows.Forms.TabControl tabControl)
        {
            // The caller receives the created view and can set it up before the tab is shown.
            return AddTabGeneric<ViewRAOffice>(tabControl, ViewTabRes.TabTitleRAOffice,
                TabImagesKeys.RAOffice);
        }

        /// <summary>
        /// Добавить вкладку "Операторы"
        /// </summary>
        public static ViewOperator AddTabOperator(System.Windows.Forms.TabControl tabControl)
        {
            // Uses the Operator key, which the static table maps to ViewTabRes.Operator.
            return AddTabGeneric<ViewOperator>(tabControl, ViewTabRes.TabTitleOperator,
                TabImagesKeys.Operator);
        }

        /// <summary>
        /// Добавить вкладку "Приказы организаций"
        /// </summary>
        public static ViewOrgDecree AddTabOrgDecree(System.Windows.Forms.TabControl tabControl)
        {
            // Uses the OrgDecree key, which the static table maps to ViewTabRes.OrgDecree.
            return AddTabGeneric<ViewOrgDecree>(tabControl, ViewTabRes.TabTitleOrgDecree,
                TabImagesKeys.OrgDecree);
        }

        /// <summary>
        /// Добавить вкладку "Роль у организации"
        /// </summary>
        public static ViewOrgRole AddTabOrgRole(System.Windows.Forms.TabControl tabControl)
        {
            // Uses the OrgRole key, which the static table maps to ViewTabRes.OrgRole.
            return AddTabGeneric<ViewOrgRole>(tabControl, ViewTabRes.TabTitleOrgRole,
                TabImagesKeys.OrgRole);
        }

        /// <summary>
        /// Добавить вкладку "Организации"
        /// </summary>
        public static ViewOrganization AddTabOrganization(System.Windows.Forms.TabControl tabControl)
        {
            // The key is Org while the view and title name Organization; the icon comes from the
            // Org entry of the table.
            return AddTabGeneric<ViewOrganization>(tabControl, ViewTabRes.TabTitleOrganization,
                TabImagesKeys.Org);
        }

        /// <summary>
        /// Добавить вкладку "Служебные должности"
        /// </summary>
        public static ViewOrgPosition AddTabOrgPos(System.Windows.Forms.TabControl tabControl)
        {
            // The view type is ViewOrgPosition but the key is OrgPos; only the key decides the
            // icon.
            return AddTabGeneric<ViewOrgPosition>(tabControl, ViewTabRes.TabTitleOrgPos,
                TabImagesKeys.OrgPos);
        }

        /// <summary>
        /// Добавить вкладку "Субъекты ЭЦП"
        /// </summary>
        public static ViewPkiEndEntity AddTabPkiEndEntitty(System.Windows.Forms.TabControl tabControl)
        {
            // Uses the PkiEndEntity key, which the static table maps to ViewTabRes.PkiEndEntity.
            return AddTabGeneric<ViewPkiEndEntity>(tabControl, ViewTabRes.TabTitlePkiEndEntity,
                TabImagesKeys.PkiEndEntity);
        }

        /// <summary>
        /// Добавить вкладку "Ключевые носители"
        /// </summary>
        public static ViewKeysDevice AddTabKeysDev(System.Windows.Forms.TabControl tabControl)
        {
            // The key is KeysDevices, in the plural, while the view is ViewKeysDevice and the
            // title is TabTitleKeysDevice.
            return AddTabGeneric<ViewKeysDevice>(tabControl, ViewTabRes.TabTitleKeysDevice,
                TabImagesKeys.KeysDevices);
        }

        /// <summary>
        /// Добавить вкладку "Служебные персоны"
        /// </summary>
        public static ViewOfficialPerson AddTabOfficialPerson(System.Windows.Forms.TabControl tabControl)
        {
            // Uses the OfficialPerson key, which the static table maps to
            // ViewTabRes.OfficialPerson.
            return AddTabGeneric<ViewOfficialPerson>(tabControl, ViewTabRes.TabTitleOfficialPerson,
                TabImagesKeys.OfficialPerson);
        }

        /// <summary>
        /// Добавить вкладку "Структура организации"
        /// </summary>
        public static ViewOrgUnit AddTabOrgUnit(System.Windows.Forms.TabControl tabControl)
        {
            // The title resource is TabTitleOrganizationUnit, and the icon comes from the OrgUnit
            // key.
            return AddTabGeneric<ViewOrgUnit>(tabControl, ViewTabRes.TabTitleOrganizationUnit,
                TabImagesKeys.OrgUnit);
        }

        /// <summary>
        /// Добавить вкладку "Связь ключей и сертификатов"
        /// </summary>
        public static ViewCertificateLink AddTabCertificateLink(System.Windows.Forms.TabControl tabControl)
        {
            // The key is CertLink, a shorter name than the view type and title resource.
            return AddTabGeneric<ViewCertificateLink>(tabControl, ViewTabRes.TabTitleCertificateLink,
                TabImagesKeys.CertLink);
        }

        /// <summary>
        /// Добавить вкладку "История действий ЦС"
        /// </summary>
        public static ViewCAActionsHistory AddTabCAActionsHistory(System.Windows.Forms.TabControl tabControl)
        {
            // The key is CAAHistory, so the icon comes from ViewTabRes.CAAHistory.
            return AddTabGeneric<ViewCAActionsHistory>(tabControl, ViewTabRes.TabTitleCAActionsHistory,
                TabImagesKeys.CAAHistory);
        }

        /// <summary>
        /// Добавить вкладку "Отложенные кадровые задания"
        /// </summary>
        public static ViewDeferredStaffJob AddTabDeferredStaffJob(System.Windows.Forms.TabControl tabControl)
        {
            // Uses the DeferredStaffJob key. As in all these methods, a null tabControl throws
            // only after the view and page have been created.
            return AddTabGeneric<ViewDeferredStaffJob>(tabControl, ViewTabRes.TabTitleDeferredStaffJob,
                TabImagesKeys.DeferredStaffJob);
        }
    }
}
