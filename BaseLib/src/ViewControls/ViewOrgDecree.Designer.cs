using BaseLib.Navigate;
using BaseLib.Navigators;
using ModelLayer;
using System;
using System.Windows.Forms;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Грид приказов.
    /// </summary>
    public class ViewOrgDecree : ViewNavTable
    {
        private DataGridViewColumn[] _columns;

        #region Приказ об организации > Основные:ОШП

        private void OpenOrganization(object dataBoundItem)
        {
            ViewLinkHelper.ShowOrganization(dataBoundItem as OrgDecreeView, this);
        }

        #endregion

        public override void InitializeGrid(DataGridView GridView)
        {
            _columns = new[] // Формирование и настройка столбцов таблицы
			{
                CreateBindedLinkColumn<OrgDecreeView, string>(x => x.OrganizationShortName, ViewRes.ViewOrgDecreeOrganizationShortName, OpenOrganization),
                CreateBindedColumn<OrgDecreeView, int>(x => x.OrgNum, ViewRes.ViewOrgDecreeSysOrgCode),
				CreateBindedColumn<OrgDecreeView, string>(x => x.DecreeNumber, ViewRes.ViewOrgDecreeDecreeNumber),
                CreateBindedColumn<OrgDecreeView, DateTime?>(x => x.DecreeDate, ViewRes.ViewOrgDecreeDecreeDate),
                CreateBindedColumn<OrgDecreeView, DateTime?>(x => x.InureDate, ViewRes.ViewOrgDecreeInureDate),
                CreateBindedColumn<OrgDecreeView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
                CreateBindedColumn<OrgDecreeView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated),
			};

            GridView.Columns.AddRange(_columns);
        }

        // Создание навигатора приказа
        public override INavigator InitializeNavigator(INavigatorExView view)
        {
            return new OrgDecreeNavigator(this);
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        public ViewOrgDecree() 
            : base(false)
        {
            ButtonDeleteItem.Visible = false;
        }
    }
}
