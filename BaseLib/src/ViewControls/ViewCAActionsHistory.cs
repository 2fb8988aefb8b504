using System;
using System.Linq;
using System.Windows.Forms;
using ModelLayer;
using BaseLib.DbUtils;
using BaseLib.Navigate;
using BaseLib.Navigators;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// Read-only grid of the actions sent to the CA (certificate requests, revocations, blocks and
    /// unblocks) with their results. Records are written by the PKI log, never from this grid.
    /// </summary>
    public class ViewCAActionsHistory : ViewNavTable
    {
        private DataGridViewColumn[] _columns;
        private DataGridViewColumn _columnActionType;
        private DataGridViewColumn _columnSerialNum;

        public override void InitializeGrid(DataGridView GridView)
        {
            // The action type arrives as its id and the serial number as bytes; both are turned
            // into text while the cells are painted.
            _columnActionType = CreateBindedColumn<CAActionsHistoryView, byte>(x => x.CertActionTypeId, ViewRes.ViewCAAHistoryCertActionTypeName);
            _columnSerialNum = CreateBindedColumn<CAActionsHistoryView, byte[]>(x => x.CertSerialNum, ViewRes.ViewCAAHistoryCertSerialNum);

            // The array order sets the column order on screen.
            _columns = new DataGridViewColumn[] {
                _columnActionType,
                CreateBindedColumn<CAActionsHistoryView, byte>(x => x.CertActionReasonId, ViewRes.ViewCAAHistoryCertActionReasonName),
                CreateBindedColumn<CAActionsHistoryView, int?>(x => x.ActionResult, ViewRes.ViewCAAHistoryActionResult),
                _columnSerialNum,
                CreateBindedColumn<CAActionsHistoryView, DateTime>(x => x.Requested, ViewRes.ViewCAAHistoryRequested),
                CreateBindedColumn<CAActionsHistoryView, DateTime?>(x => x.Executed, ViewRes.ViewCAAHistoryExecuted) };

            GridView.Columns.AddRange(_columns);
            GridView.CellFormatting += GridView_CellFormatting;
        }

        private void GridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var grid = (DataGridView)sender;
            if (e.ColumnIndex < 0 || e.Value == null)
                return;

            var column = grid.Columns[e.ColumnIndex];
            if (column == _columnActionType && e.Value is byte actionTypeId)
            {
                // An id missing from the cached list stays a number.
                var name = CachedStorage.Instance.CertActionTypeList?
                    .Where(item => item.CertActionTypeId == actionTypeId)
                    .Select(item => item.Name)
                    .FirstOrDefault();
                if (name != null)
                {
                    e.Value = name;
                    e.FormattingApplied = true;
                }
            }
            else if (column == _columnSerialNum && e.Value is byte[] serial)
            {
                // Most significant byte first, two hex digits each, e.g. {0x0A, 0xFF} gives "0AFF".
                e.Value = string.Concat(serial.Select(b => b.ToString("X2")));
                e.FormattingApplied = true;
            }
        }

        public override INavigator InitializeNavigator(INavigatorExView view)
        {
            return new CAActionsHistoryNavigator(view);
        }

        /// <summary>
        /// History records are never deleted, so the audit mode adds no "deleted" column.
        /// </summary>
        public ViewCAActionsHistory() : base(false)
        {
        }
    }
}
