using System.ComponentModel;
using System.Drawing.Printing;

namespace ReportGenerator;

/// <summary>
/// The report of a list: a print preview of the rows the grid shows (its visible columns, in
/// display order), which can be printed or saved as CSV. Made from a snapshot taken in the
/// constructor; when the grid has no rows or no visible columns the operator is told so and
/// <see cref="Canceled"/> is set, and the form need not be shown. Without an installed printer
/// there is no page preview: the report is shown as a table and can be saved as CSV.
/// </summary>
public class MainReportForm : Form
{
    private readonly GridReport _report;
    private readonly GridReportDocument _document;
    private readonly PrintPreviewControl _preview;

    public MainReportForm(DataGridView grid)
    {
        if (grid == null)
            throw new ArgumentNullException(nameof(grid));

        Text = "Звіт";
        StartPosition = FormStartPosition.CenterParent;
        ShowInTaskbar = false;
        MinimizeBox = false;
        Size = new Size(900, 700);

        var title = grid.FindForm()?.Text;
        _report = GridReport.FromGrid(grid, string.IsNullOrWhiteSpace(title) ? "Звіт" : title);

        if (_report.Headers.Count == 0 || _report.Rows.Count == 0)
        {
            Canceled = true;
            MessageBox.Show(grid.FindForm(), "Немає даних для звіту.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        var toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        Control view;
        if (HasPrinter())
        {
            _document = new GridReportDocument(_report);
            _preview = new PrintPreviewControl
            {
                Dock = DockStyle.Fill,
                Document = _document,
                Zoom = 1.0,
                UseAntiAlias = true
            };
            view = _preview;
            toolStrip.Items.Add(new ToolStripButton("Друк…", null, (_, _) => Print()) { Name = "buttonPrint" });
            toolStrip.Items.Add(new ToolStripButton("Зберегти CSV…", null, (_, _) => SaveCsv()) { Name = "buttonSaveCsv" });
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(new ToolStripButton("−", null, (_, _) => _preview.Zoom = Math.Max(0.25, _preview.Zoom / 1.25)) { ToolTipText = "Зменшити" });
            toolStrip.Items.Add(new ToolStripButton("+", null, (_, _) => _preview.Zoom = Math.Min(4.0, _preview.Zoom * 1.25)) { ToolTipText = "Збільшити" });
            toolStrip.Items.Add(new ToolStripButton("◄", null, (_, _) => _preview.StartPage = Math.Max(0, _preview.StartPage - 1)) { ToolTipText = "Попередня сторінка" });
            toolStrip.Items.Add(new ToolStripButton("►", null, (_, _) => _preview.StartPage++) { ToolTipText = "Наступна сторінка" });
        }
        else
        {
            view = CreateTable(_report);
            toolStrip.Items.Add(new ToolStripButton("Зберегти CSV…", null, (_, _) => SaveCsv()) { Name = "buttonSaveCsv" });
            toolStrip.Items.Add(new ToolStripLabel("Принтер не встановлено") { Name = "labelNoPrinter" });
        }
        toolStrip.Items.Add(new ToolStripSeparator());
        toolStrip.Items.Add(new ToolStripButton("Закрити", null, (_, _) => Close()) { Name = "buttonClose" });

        Controls.Add(view);
        Controls.Add(toolStrip);
        Text = "Звіт: " + _report.Title;
    }

    /// <summary>True when there was nothing to report; the caller then doesn't show the form.</summary>
    public bool Canceled { get; }

    /// <summary>The snapshot the report is made of.</summary>
    public GridReport Report => _report;

    private static bool HasPrinter()
    {
        try
        {
            return PrinterSettings.InstalledPrinters.Count > 0;
        }
        catch (Exception ex) when (ex is Win32Exception || ex is InvalidPrinterException)
        {
            return false;
        }
    }

    /// <summary>The report as a read-only table, for a machine without a printer.</summary>
    private static DataGridView CreateTable(GridReport report)
    {
        var table = new DataGridView
        {
            Name = "gridReport",
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells
        };
        for (var i = 0; i < report.Headers.Count; i++)
            table.Columns.Add("column" + i, report.Headers[i]);
        foreach (var row in report.Rows)
            table.Rows.Add(row.Cast<object>().ToArray());
        return table;
    }

    private void Print()
    {
        using var dialog = new PrintDialog { Document = _document, UseEXDialog = true, AllowSomePages = false };
        if (dialog.ShowDialog(this) != DialogResult.OK)
            return;
        try
        {
            // Mono's preview leaves its own controller on the document, which would print to the preview.
            _document.PrintController = new StandardPrintController();
            _document.Print();
        }
        catch (Exception ex) when (ex is InvalidPrinterException || ex is Win32Exception)
        {
            MessageBox.Show(this, "Не вдалося надрукувати: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    private void SaveCsv()
    {
        using var dialog = new SaveFileDialog
        {
            Filter = "CSV (*.csv)|*.csv",
            DefaultExt = "csv",
            FileName = string.Concat(_report.Title.Split(System.IO.Path.GetInvalidFileNameChars())) + ".csv"
        };
        if (dialog.ShowDialog(this) != DialogResult.OK)
            return;
        try
        {
            _report.SaveCsv(dialog.FileName);
        }
        catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
        {
            MessageBox.Show(this, "Не вдалося зберегти файл: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _document?.Dispose();
        base.Dispose(disposing);
    }
}
