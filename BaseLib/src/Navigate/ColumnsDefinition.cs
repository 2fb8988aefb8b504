/*
 * Serializable records for saving column layouts: a ColumnsDefinition holds one entry per grid
 * name, and each entry holds per-column visibility, display index and width.
 */
using System;
using System.Collections.Generic;

namespace BaseLib.Navigate
{
    [Serializable]
    public class ColumnsDefinition : List<GridViewColumnsEntry>
    {
    }

    [Serializable]
    public class ColumnEntry
    {
        public ColumnEntry(String columnName, bool visible, int displayIndex, int width)
        {
            this.Visible = visible;
            this.DisplayIndex = displayIndex;
            this.ColumnName = columnName;
            this.Width = width;
        }

        public ColumnEntry() { }

        public bool Visible { get; set; }
        public int DisplayIndex { get; set; }
        public string ColumnName { get; set; }

        public int Width { get; set; }
    }

    [Serializable]
    public class GridViewColumnsEntry
    {
        public GridViewColumnsEntry(String gridName, int nColumns)
        {
            this.GridName = gridName;
            // The array starts with nColumns null slots, and the caller must fill each one.
            this.Columns = new ColumnEntry[nColumns];
        }

        /// <summary>
        /// Leaves Columns null.
        /// </summary>
        public GridViewColumnsEntry() { }

        public string GridName { get; set; }
        public ColumnEntry[] Columns { get; set; }
    }
}
