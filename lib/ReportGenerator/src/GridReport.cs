using System.Globalization;
using System.IO;
using System.Text;

namespace ReportGenerator;

/// <summary>
/// A snapshot of what a grid shows: the visible columns in display order (header and width) and
/// the text of their cells in every row, as the grid formats it. The report is made of this, so
/// it doesn't change when the grid does.
/// </summary>
public sealed class GridReport
{
    private GridReport(string title, IReadOnlyList<string> headers, IReadOnlyList<int> widths, IReadOnlyList<string[]> rows)
    {
        Title = title;
        Headers = headers;
        Widths = widths;
        Rows = rows;
    }

    public string Title { get; }

    public IReadOnlyList<string> Headers { get; }

    /// <summary>The columns' widths in the grid, in pixels; the printout keeps their proportions.</summary>
    public IReadOnlyList<int> Widths { get; }

    public IReadOnlyList<string[]> Rows { get; }

    public DateTime Created { get; } = DateTime.Now;

    public static GridReport FromGrid(DataGridView grid, string title)
    {
        var columns = grid.Columns.Cast<DataGridViewColumn>()
            .Where(c => c.Visible)
            .OrderBy(c => c.DisplayIndex)
            .ToArray();

        var rows = new List<string[]>();
        foreach (DataGridViewRow row in grid.Rows)
        {
            if (row.IsNewRow || !row.Visible)
                continue;
            rows.Add(columns.Select(c => CellText(row.Cells[c.Index])).ToArray());
        }

        return new GridReport(title,
            columns.Select(c => c.HeaderText ?? c.Name ?? string.Empty).ToArray(),
            columns.Select(c => Math.Max(c.Width, 20)).ToArray(),
            rows);
    }

    private static string CellText(DataGridViewCell cell)
    {
        object value;
        try
        {
            value = cell.FormattedValue;
        }
        catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException)
        {
            value = cell.Value;
        }

        return value switch
        {
            null => string.Empty,
            bool flag => flag ? "так" : "ні",
            CheckState state => state == CheckState.Checked ? "так" : state == CheckState.Unchecked ? "ні" : string.Empty,
            DateTime date => date.ToString("g", CultureInfo.CurrentCulture),
            _ => Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty,
        };
    }

    /// <summary>
    /// The table as CSV (RFC 4180: fields with the separator, quotes or line breaks are quoted and
    /// their quotes doubled), headers first; separated by ";" as spreadsheets expect in locales
    /// with a decimal comma.
    /// </summary>
    public void WriteCsv(TextWriter writer, char separator = ';')
    {
        writer.WriteLine(string.Join(separator.ToString(), Headers.Select(h => CsvField(h, separator))));
        foreach (var row in Rows)
            writer.WriteLine(string.Join(separator.ToString(), row.Select(v => CsvField(v, separator))));
    }

    public void SaveCsv(string path)
    {
        using var writer = new StreamWriter(path, false, new UTF8Encoding(true));
        WriteCsv(writer);
    }

    private static string CsvField(string value, char separator)
    {
        value ??= string.Empty;
        if (value.IndexOfAny(new[] { separator, '"', '\r', '\n' }) < 0)
            return value;
        return "\"" + value.Replace("\"", "\"\"") + "\"";
    }
}
