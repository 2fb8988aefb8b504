/*
 * Prints a GridReport by splitting it into pages. Each OnPrintPage call draws the header row and
 * then as many rows as fit. The index of the next unprinted row is kept in _nextRow across those
 * calls, and OnBeginPrint resets it and the page counter so every print run starts over. The
 * document owns its three fonts and releases them in Dispose.
 */
using System.Drawing.Printing;

namespace ReportGenerator;

/// <summary>
/// Prints a <see cref="GridReport"/> as a table: the title and date on the first page, the column
/// headers on every page, the columns scaled to the page width in the proportions of the grid,
/// cell text cut with an ellipsis, page numbers at the foot. Landscape when there are many
/// columns.
/// </summary>
public sealed class GridReportDocument : PrintDocument
{
    private readonly GridReport _report;
    private readonly Font _titleFont = new("Arial", 12f, FontStyle.Bold);
    private readonly Font _headerFont = new("Arial", 8f, FontStyle.Bold);
    private readonly Font _cellFont = new("Arial", 8f);
    /// <summary>
    /// Index of the first row not yet drawn. It is carried from one page to the next.
    /// </summary>
    private int _nextRow;
    private int _pageNumber;

    public GridReportDocument(GridReport report)
    {
        _report = report;
        DocumentName = report.Title;
        // Seven or more columns switch the page to landscape.
        DefaultPageSettings.Landscape = report.Headers.Count > 6;
        DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);
    }

    protected override void OnBeginPrint(PrintEventArgs e)
    {
        base.OnBeginPrint(e);
        // A preview and a real print each run the document from the start. Without this reset, the
        // second run would begin after the last row of the first.
        _nextRow = 0;
        _pageNumber = 0;
    }

    protected override void OnPrintPage(PrintPageEventArgs e)
    {
        base.OnPrintPage(e);
        var g = e.Graphics;
        var bounds = e.MarginBounds;
        _pageNumber++;
        float y = bounds.Top;

        if (_pageNumber == 1)
        {
            g.DrawString(_report.Title, _titleFont, Brushes.Black, bounds.Left, y);
            y += _titleFont.GetHeight(g) + 2;
            var subtitle = string.Format("{0:g}; записів: {1}", _report.Created, _report.Rows.Count);
            g.DrawString(subtitle, _cellFont, Brushes.Black, bounds.Left, y);
            y += _cellFont.GetHeight(g) + 8;
        }

        var columnWidths = ScaleWidths(bounds.Width);
        // Cells stay on one line and are cut with an ellipsis. The header format has no NoWrap
        // flag, so a header can wrap within its double-height row.
        using var cellFormat = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter, LineAlignment = StringAlignment.Center };
        using var headerFormat = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, LineAlignment = StringAlignment.Center };
        using var gridPen = new Pen(Color.Gray, 0.5f);

        // Headers may take two lines.
        var headerHeight = _headerFont.GetHeight(g) * 2 + 4;
        DrawRow(g, _report.Headers, columnWidths, bounds.Left, y, headerHeight, _headerFont, headerFormat, gridPen, Brushes.LightGray);
        y += headerHeight;

        var rowHeight = _cellFont.GetHeight(g) + 6;
        var footerHeight = _cellFont.GetHeight(g) + 4;
        // A row is drawn only if it fits entirely above the strip kept for the page number.
        while (_nextRow < _report.Rows.Count && y + rowHeight <= bounds.Bottom - footerHeight)
        {
            DrawRow(g, _report.Rows[_nextRow], columnWidths, bounds.Left, y, rowHeight, _cellFont, cellFormat, gridPen, null);
            y += rowHeight;
            _nextRow++;
        }

        var footer = string.Format("Сторінка {0}", _pageNumber);
        var footerSize = g.MeasureString(footer, _cellFont);
        g.DrawString(footer, _cellFont, Brushes.Black, bounds.Right - footerSize.Width, bounds.Bottom - footerSize.Height);

        // Another page is requested while any row is still undrawn.
        e.HasMorePages = _nextRow < _report.Rows.Count;
    }

    private float[] ScaleWidths(float pageWidth)
    {
        var total = _report.Widths.Sum();
        // Each grid width becomes the same share of the page. For example, widths 100 and 300 on
        // an 800-wide page give 200 and 600. When the widths sum to zero, every column gets an
        // equal share.
        return _report.Widths.Select(w => total > 0 ? pageWidth * w / total : pageWidth / _report.Widths.Count).ToArray();
    }

    private static void DrawRow(Graphics g, IReadOnlyList<string> cells, float[] widths, float left, float top, float height,
        Font font, StringFormat format, Pen pen, Brush background)
    {
        var x = left;
        // Loops over the columns. A row with fewer cells than columns gets empty cells for the
        // rest.
        for (var i = 0; i < widths.Length; i++)
        {
            var cell = new RectangleF(x, top, widths[i], height);
            if (background != null)
                g.FillRectangle(background, cell);
            g.DrawRectangle(pen, cell.X, cell.Y, cell.Width, cell.Height);
            // The text is inset 2 units on each side so it does not touch the cell's border.
            var text = new RectangleF(cell.X + 2, cell.Y, cell.Width - 4, cell.Height);
            g.DrawString(i < cells.Count ? cells[i] : string.Empty, font, Brushes.Black, text, format);
            x += widths[i];
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The fonts are created with the document, so they are released only here.
            _titleFont.Dispose();
            _headerFont.Dispose();
            _cellFont.Dispose();
        }
        base.Dispose(disposing);
    }
}
