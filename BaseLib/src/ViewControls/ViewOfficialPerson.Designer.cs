using BaseLib.Navigate;
using BaseLib.Navigators;
using ModelLayer;
using System;
using System.Windows.Forms;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Грид должностных лиц.
    /// </summary>
    public class ViewOfficialPerson : ViewNavTable
    {
        private DataGridViewColumn[] _columns;

        #region Занимаемая должность > Должностное:ШПД

        public void PhysicalPersonOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowPhysicalPerson(dataBoundItem as OfficialPersonView, this);
        }

        #endregion

        #region Занимаемая должность > Должностное:ОШД

        public void OrgUnitOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowOrgUnit(dataBoundItem as OfficialPersonView, this);
        }

        #endregion

        #region Занимаемая должность > Должностное:ОШД

        public void OrganizationOpen(object dataBoundItem)
        {
            ViewLinkHelper.ShowOrganization(dataBoundItem as OfficialPersonView, this);
        }

        #endregion

        public override void InitializeGrid(DataGridView GridView)
        {
            _columns = new[] // Формирование и настройка столбцов таблицы
			{
				CreateBindedLinkColumn<OfficialPersonView, string>(x => x.PhysicalPersonName, ViewRes.ViewOffPersonPhyName, PhysicalPersonOpen),
				CreateBindedColumn<OfficialPersonView,string>(x => x.PassportSeriesNumber, ViewRes.ViewPhysicalPersonPassportSeriesNumber),
				CreateBindedLinkColumn<OfficialPersonView, string>(x => x.OrganizationName, ViewRes.ViewDefStaffJobOrganizationShortName, OrganizationOpen),
				CreateBindedLinkColumn<OfficialPersonView, string>(x => x.OrganizationUnitName, ViewRes.ViewOffPersonOUShortName, OrgUnitOpen),
                CreateBindedColumn<OfficialPersonView, string>(x => x.PositionName, ViewRes.ViewOffPersonPositionName),
                CreateBindedColumn<OfficialPersonView, string>(x => x.RoleName, ViewRes.ViewOrgPosRoleName),
                CreateBindedColumn<OfficialPersonView, string>(x => x.WorkPhone, ViewRes.ViewOfficialPersonWorkPhone),
                CreateBindedColumn<OfficialPersonView, string>(x => x.MobilePhone, ViewRes.ViewOfficialPersonMobilePhone),
                CreateBindedCheckBoxColumn<OfficialPersonView, bool>(x => x.IsRoleBoosted, ViewRes.ViewOfficialPersonRoleBoosted),
                CreateBindedColumn<OfficialPersonView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
                CreateBindedColumn<OfficialPersonView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated),
            };

            GridView.Columns.AddRange(_columns);
        }

        public override INavigator InitializeNavigator(INavigatorExView view)
        {
            return new OfficialPersonNavigator(view);
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ViewOfficialPerson()
            : base(true)
        {
            ButtonAddItem.Visible = false;
            ButtonDeleteItem.Visible = false;
        }
    }
}
