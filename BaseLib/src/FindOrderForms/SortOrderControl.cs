using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BaseLib.FindOrderForms
{
    /// <summary>
    /// The sort choice of one column in a find form: a check box with the column's name that a
    /// click moves through no sorting, ascending and descending. It is checked while the column is
    /// sorted, and an arrow after the text shows the direction. Bound to a filter's OrderBy
    /// property through <see cref="SortingOrder"/>.
    /// </summary>
    [DefaultProperty("SortingOrder")]
    [DefaultEvent("SortingOrderChanged")]
    public class SortOrderControl : CheckBox
    {
        private const int ArrowWidth = 12;
        private SortOrder _sortingOrder = SortOrder.None;

        public SortOrderControl()
        {
            AutoCheck = false;
            ThreeState = false;
        }

        /// <summary>The sort order the control shows; None when the column is not sorted.</summary>
        [DefaultValue(SortOrder.None)]
        [Bindable(true)]
        public SortOrder SortingOrder
        {
            get => _sortingOrder;
            set
            {
                if (_sortingOrder == value)
                    return;
                _sortingOrder = value;
                Checked = value != SortOrder.None;
                Invalidate();
                SortingOrderChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised when <see cref="SortingOrder"/> changes (data binding listens to it).</summary>
        public event EventHandler SortingOrderChanged;

        /// <summary>
        /// Keeps the order in step when Checked is set from outside (a find form's reset clears
        /// the box as a check box): unchecked means no sorting, checked at least ascending.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (!Checked && SortingOrder != SortOrder.None)
                SortingOrder = SortOrder.None;
            else if (Checked && SortingOrder == SortOrder.None)
                SortingOrder = SortOrder.Ascending;
            base.OnCheckedChanged(e);
        }

        protected override void OnClick(EventArgs e)
        {
            switch (SortingOrder)
            {
                case SortOrder.None:
                    SortingOrder = SortOrder.Ascending;
                    break;
                case SortOrder.Ascending:
                    SortingOrder = SortOrder.Descending;
                    break;
                default:
                    SortingOrder = SortOrder.None;
                    break;
            }
            base.OnClick(e);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var size = base.GetPreferredSize(proposedSize);
            return new Size(size.Width + ArrowWidth, size.Height);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (SortingOrder == SortOrder.None)
                return;

            // A small triangle after the text: pointing up for ascending, down for descending.
            var textWidth = TextRenderer.MeasureText(pevent.Graphics, Text, Font).Width;
            var x = Math.Min(ClientSize.Width - ArrowWidth + 2, 16 + textWidth + 2);
            var middle = ClientSize.Height / 2;
            Point[] triangle = SortingOrder == SortOrder.Ascending
                ? new[] { new Point(x, middle + 3), new Point(x + 8, middle + 3), new Point(x + 4, middle - 3) }
                : new[] { new Point(x, middle - 3), new Point(x + 8, middle - 3), new Point(x + 4, middle + 3) };
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                pevent.Graphics.FillPolygon(brush, triangle);
        }
    }
}

namespace BaseLib
{
    /// <summary>
    /// The name some find forms use for <see cref="FindOrderForms.SortOrderControl"/>; all its
    /// behaviour is there.
    /// </summary>
    public class SortOrderControl : FindOrderForms.SortOrderControl
    {
    }
}
