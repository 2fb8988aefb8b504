using BaseLib.Navigate;
using BaseLib.Navigators;
using ModelLayer;
using System;
using System.Windows.Forms;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Грид должностных функций
    /// </summary>
    public class ViewOrgRole : ViewNavTable
    {
        private DataGridViewColumn[] _columns;

        #region Роль ОШП > Основные:ОШП

        void OpenOrganization(object dataBoundItem)
        {
            ViewLinkHelper.ShowOrganization(dataBoundItem as OrgRoleFilterView, this);
        }

        #endregion

        public override void InitializeGrid(DataGridView gridView)
        {
            _columns = new[] // Формирование и настройка столбцов таблицы
			{
				CreateBindedLinkColumn<OrgRoleFilterView, string>(x => x.OrganizationShortName, ViewRes.ViewOrgRoleOrganizationShortName, OpenOrganization),
                CreateBindedColumn<OrgRoleFilterView, string>(x => x.RoleName, ViewRes.ViewOrgRoleRoleName),
				CreateBindedColumn<OrgRoleFilterView, string>(x => x.DecreeNumber, ViewRes.ViewOrgRoleDecreeNumber),
                CreateBindedColumn<OrgRoleFilterView, DateTime>(x => x.DecreeDate, ViewRes.ViewOrgRoleDecreeDate),
                CreateBindedColumn<OrgRoleFilterView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
                CreateBindedColumn<OrgRoleFilterView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated),
            };

            gridView.Columns.AddRange(_columns);
        }

        public override INavigator InitializeNavigator(INavigatorExView view)
        {
            return new OrgRoleNavigator(view);
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ViewOrgRole()
            : base(true)
        {
            ;
        }
    }
}
