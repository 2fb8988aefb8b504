using BaseLib.FindFilters;
using BaseLib.Navigate;
using BaseLib.Navigators;
using ModelLayer;
using System;
using System.Windows.Forms;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Справочник 'Организации'.
    /// </summary>
    public class ViewOrganization : ViewNavTable
    {
        private DataGridViewColumn[] _columns;

        #region Организация > Основное:Кол-во подразделений

        private void OrgUnitCountAction(object dataBoundItem)
        {
            if (dataBoundItem is OrganizationView)
            {
                OrganizationView curOrganization = dataBoundItem as OrganizationView;
                if (curOrganization.OrgUnitChildCount > 0)
                {
                    FilterOrgUnit orgUnitFilter = new FilterOrgUnit();
                    orgUnitFilter.SearchByOrganizationId = curOrganization.Id;
                    orgUnitFilter.IsSearchByOrganizationId = true;
                    orgUnitFilter.AddUnchangableProperty(() => orgUnitFilter.SearchByOrganizationId);
                    orgUnitFilter.AddUnchangableProperty(() => orgUnitFilter.SearchByOrganizationShortName);
                    var tabPage = new PickRecordForm<ViewOrgUnit, Organization>(
                                                ViewTabRes.TabTitleOrganizationUnit,
                                                false, orgUnitFilter);
                    tabPage.ShowDialog(this);
                }
            }
        }
        #endregion

        #region Организация > Основное:Кол-во должностных лиц

        private void OffPersonCountAction(object dataBoundItem)
        {
            if (dataBoundItem is OrganizationView)
            {
                OrganizationView curOrganization = dataBoundItem as OrganizationView;
                if (curOrganization.OfficialPersonChildCount > 0)
                {
                    FilterOfficialPerson offPersonFilter = new FilterOfficialPerson();
                    offPersonFilter.SearchByOrganizationId = curOrganization.Id;
                    offPersonFilter.IsSearchByOrganizationId = true;
                    offPersonFilter.AddUnchangableProperty(() => offPersonFilter.SearchByOrganizationId);
                    var tabPage = new PickRecordForm<ViewOfficialPerson, OfficialPerson>(
                                                ViewTabRes.TabTitleOfficialPerson,
                                                false, offPersonFilter);
                    tabPage.ShowDialog(this);
                }
            }
        }
        #endregion

        #region Организация > Основное:Головная поддержка

        void OpenHead(object dataBoundItem)
        {
            ViewLinkHelper.ShowHead(dataBoundItem as OrganizationView, this);
        }

        #endregion

        /// <summary>
        /// Метод формирует и настройки колонок для таблицы.
        /// </summary>
        /// <param name="gridView">Таблица, которую заполняем.</param>
        public override void InitializeGrid(DataGridView gridView)
        {
            _columns = new[] // Формирование и настройка столбцов таблицы
			{
				CreateBindedColumn<OrganizationView,string>(x => x.ShortName, ViewRes.ViewOrganizationShortName),
                CreateBindedColumn<OrganizationView,int>(x => x.OrgNum, ViewRes.ViewOrganizationOUCodeMask),
                CreateBindedLinkColumn<OrganizationView,string>(x => x.HeadName, ViewRes.ViewOrganizationHeadName, OpenHead),
                CreateBindedLinkColumn<OrganizationView,int>(x => x.OrgUnitChildCount, ViewRes.ViewOrganizationSumOrgUnit, OrgUnitCountAction),
                CreateBindedLinkColumn<OrganizationView, int>(x => x.OfficialPersonChildCount, ViewRes.ViewOrganizationSumOffPerson, OffPersonCountAction),
                CreateBindedColumn<OrganizationView,DateTime>(x => x.Created, ViewRes.ColumnCreated),
                CreateBindedColumn<OrganizationView,DateTime>(x => x.Updated, ViewRes.ColumnUpdated),
            };

            gridView.Columns.AddRange(_columns);
        }

        public override INavigator InitializeNavigator(INavigatorExView view)
        {
            return new OrganizationNavigator(view);
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ViewOrganization()
            : base(true) // Кнопки добавления, удаления, получение записей из репозитория и сохранения записей
        {
            ;
        }
    }
}
