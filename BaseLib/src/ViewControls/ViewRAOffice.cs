/*
 * Shows offices in a navigable grid with fixed columns, one a checkbox column, and pairs it with
 * an RAOfficeNavigator. No custom toolbar items are added.
 */
using System;
using System.Windows.Forms;
using BaseLib.Navigate;
using BaseLib.Navigators;
using ModelLayer;

namespace BaseLib.ViewControls
{
    public class ViewRAOffice : ViewNavTable
    {
        public ViewRAOffice()
            : base(true)
        { }

        public override void InitializeGrid(DataGridView gridView)
        {
            gridView.Columns.AddRange(this._columns);
        }


        public override INavigator InitializeNavigator(BaseLib.Navigate.INavigatorExView view)
        {
            return new RAOfficeNavigator(view);
        }

        /// <summary>
        /// Created per instance and added as-is by InitializeGrid, so one instance can fill only
        /// one grid.
        /// </summary>
        private DataGridViewColumn[] _columns = new DataGridViewColumn[] {  
            ViewNavTable.CreateBindedColumn<RAOfficeView, string>(x => x.OfficeName, ViewRes.ViewRAOfficeName),
            ViewNavTable.CreateBindedColumn<RAOfficeView, string>(x => x.Province, ViewRes.ViewRAOfficeState),
            ViewNavTable.CreateBindedColumn<RAOfficeView, string>(x => x.LocalityName, ViewRes.ViewRAOfficeLocalityName),
            ViewNavTable.CreateBindedCheckBoxColumn<RAOfficeView, bool>(x => x.OwnClientsOnly, ViewRes.ViewRAOfficeOwnClientsOnly),
            ViewNavTable.CreateBindedColumn<RAOfficeView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
            ViewNavTable.CreateBindedColumn<RAOfficeView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated)
        };
    }
}
