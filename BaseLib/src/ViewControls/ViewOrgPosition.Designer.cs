using BaseLib.Navigate;
using BaseLib.Navigators;
using ModelLayer;
using System;
using System.Windows.Forms;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Таблица должностей.
    /// </summary>
    public class ViewOrgPosition : ViewNavTable
    {
        private DataGridViewColumn[] _columns;

        #region Должность > Пункт должности:ОШП

        private void OpenOrganization(object dataBoundItem)
        {
            ViewLinkHelper.ShowOrganization(dataBoundItem as OrgPositionView, this);
        }

        #endregion

        public override void InitializeGrid(DataGridView GridView)
        {
            _columns = new[] // Формирование и настройка столбцов таблицы
			{
				CreateBindedColumn<OrgPositionView, string>(x => x.PositionName, ViewRes.ViewOrgPosPositionName),
                CreateBindedLinkColumn<OrgPositionView, string>(x => x.OrganizationShortName, ViewRes.ViewOrgPosOrganizationShortName, OpenOrganization),
                CreateBindedCheckBoxColumn<OrgPositionView, bool?>(x => x.OrgStampEmpowered, ViewRes.ViewOrgPosOrgStampEmpowered),
                CreateBindedColumn<OrgPositionView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
                CreateBindedColumn<OrgPositionView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated),
            };

            GridView.Columns.AddRange(_columns);
        }

        public override INavigator InitializeNavigator(INavigatorExView view)
        {
            return new OrgPosNavigator(view);
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ViewOrgPosition()
            : base(true)
        {
            ;
        }
    }
}
