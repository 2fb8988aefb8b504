/*
 * Tracks which non-frozen columns of a DataGridView are shown and in what order, without touching
 * the grid itself. The constructor snapshots each non-frozen column as a ColumnListItem, taking
 * its order from DisplayIndex, and only counts the frozen ones. Show, Hide, Up and Down edit the
 * visible list and renumber the orders into a gapless run that starts at the frozen count. They
 * then raise OnListChange so a listener can apply the new layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BaseLib.Navigate
{
    /// <summary>
    /// Менеджирование видимыми столбцами
    /// </summary>
    class ColumnController
    {

        // фиксированные столбцы
        readonly int numFrozen;

        // Хранение информации о столбцах, которые должны быть видимы.
        readonly List<ColumnListItem> _visibleColumn;

        // Хранение информации о столбцах
        readonly List<ColumnListItem> _allColumns;

        /// <summary>
        /// Raised after every ShowColumn and HideColumn call, even when nothing changed, and after
        /// each Up or Down move that actually moved a column.
        /// </summary>
        public event EventHandler OnListChange;

        void RiseOnListChange()
        {
            if (OnListChange != null)
                OnListChange(this, EventArgs.Empty);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="gridView">таблица</param>
        public ColumnController(DataGridView gridView)
        {            
            _visibleColumn = new List<ColumnListItem>();
            _allColumns = new List<ColumnListItem>();

            for (int i = 0; i < gridView.Columns.Count; i++)
            {
                DataGridViewColumn column = gridView.Columns[i];
                // Frozen columns are only counted, so they can never be hidden or reordered here;
                // the count later offsets every Order.
                if (column.Frozen)
                {
                    numFrozen++;
                    continue;
                }

                var item = new ColumnListItem(column, column.DisplayIndex);
                _allColumns.Add(item);

                if (column.Visible)
                    _visibleColumn.Add(item);
            }
        }

        /// <summary>
        /// Максимальное значение видимого индекса
        /// </summary>
        public int MaxOrderValue => _visibleColumn.Select(item => item.Order).DefaultIfEmpty(0).Max();


        /// <summary>
        /// Минимальное значение видимого индекса
        /// </summary>
        public int MinOrderValue => _visibleColumn.Select(item => item.Order).DefaultIfEmpty(0).Min();

        /// <summary>
        /// Перебор видимых столбцов в порядке индекса
        /// </summary>
        /// <returns></returns>
        IEnumerable<ColumnListItem> getOrderedList()
        {
            // Walks each integer from the lowest to the highest Order, so gaps are skipped and
            // items sharing an Order come out in list order.
            for (int i = MinOrderValue; i <= MaxOrderValue; i++)
                foreach (var item in _visibleColumn.Where(item => item.Order == i))
                    yield return item;
        }

        /// <summary>
        /// Нормировать значения индекса
        /// </summary>
        void NormalizeIndex()
        {
            // Reading the property is what renumbers the orders; the returned array itself is not
            // needed.
            var tmp = OrderedVisibleColumns;
        }

        /// <summary>
        /// Порядок показа столбцов
        /// </summary>
        public ColumnListItem[] OrderedVisibleColumns
        {
            get
            {
                var res = getOrderedList().ToArray();

                for (int i = 0; i < res.Length; i++)
                {
                    // Example: with two frozen columns, visible items at orders 3, 5 and 7 get 2,
                    // 3 and 4.
                    res[i].Order = i + numFrozen;
                }

                return res;
            }

        }

        /// <summary>
        /// Hidden means present in the snapshot but absent from the visible list; frozen columns
        /// never appear here.
        /// </summary>
        public ColumnListItem[] HiddenColumns => _allColumns.Where(item => !_visibleColumn.Contains(item)).ToArray();

        public bool IsCanHideColumns => _visibleColumn.Count() > 1;



        public void ShowColumn(ColumnListItem item)
        {
            if (!_visibleColumn.Contains(item))
            {
                // Places the column after the current last one; normalization then shifts the
                // order up by the frozen offset.
                int newOrder = _visibleColumn.Count > 0 ? MaxOrderValue + 1 : 0;
                item.Order = newOrder;

                _visibleColumn.Add(item);
            }

            NormalizeIndex();
            RiseOnListChange();
        }

        public void HideColumn(ColumnListItem item)
        {
            // With only one column visible the request is ignored, but the orders are still
            // renormalized and the event still fires.
            if (IsCanHideColumns)
                _visibleColumn.Remove(item);

            NormalizeIndex();
            RiseOnListChange();
        }

        internal void ShowColumn(IEnumerable<ColumnListItem> columnsToShow)
        {
            foreach (var item in columnsToShow)
                ShowColumn(item);
        }

        internal void HideColumn(IEnumerable<ColumnListItem> columnsToHide)
        {
            foreach (var item in columnsToHide)
                HideColumn(item);
        }

        internal void DownColumn(ColumnListItem col)
        {
            if (_visibleColumn.Contains(col))
            {
                // Orders are gapless after normalization, so the item at Order+1 is the next
                // neighbour and the two swap. Example: the column at 3 and its neighbour at 4 end
                // at 4 and 3.
                if (col.Order < MaxOrderValue)
                {
                    var newOrderLevel = col.Order + 1;
                    foreach (var item in _visibleColumn.Where(sel => sel.Order == newOrderLevel))
                        item.Order = col.Order;

                    col.Order = newOrderLevel;

                    NormalizeIndex();

                    RiseOnListChange();
                }
            }
        }


        internal void UpColumn(ColumnListItem col)
        {
            if (_visibleColumn.Contains(col))
            {
                // Mirror of DownColumn: swaps with the neighbour at Order-1 unless the column is
                // already first.
                if (col.Order > MinOrderValue)
                {
                    var newOrderLevel = col.Order - 1;
                    foreach (var item in _visibleColumn.Where(sel => sel.Order == newOrderLevel))
                        item.Order = col.Order;

                    col.Order = newOrderLevel;

                    NormalizeIndex();
                    RiseOnListChange();
                }
            }
        }
    }

    /// <summary>
    /// Pairs a grid column with its working display position; ToString returns the column's header
    /// text.
    /// </summary>
    class ColumnListItem
    {
        public DataGridViewColumn AssignedItem { get; private set; }
        public int Order { get; set; }

        public override string ToString()
        {
            return AssignedItem.HeaderText;
        }
        public ColumnListItem(DataGridViewColumn column, int order)
        {
            AssignedItem = column;
            Order = order;
        }
    }
}
