/*
 * Link column that passes the row data item of a given cell to its assigned delegate.
 */
using System.Windows.Forms;

namespace BaseLib.Navigate
{
    /// <summary>
    /// Класс колонки с действием
    /// </summary>
    class DataGridViewLinkActionColumn : DataGridViewLinkColumn, IActionColumn
    {
        public LinkCellAction AssignedAction { get; set; }

        public void DoAssignedColumnAction(DataGridViewCell cell)
        {
            // AssignedAction must be set before this is called.
            AssignedAction(cell.OwningRow.DataBoundItem);            
        }
    }
}
