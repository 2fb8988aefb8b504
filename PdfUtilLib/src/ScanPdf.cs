using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using DrawingImage = System.Drawing.Image;

namespace PdfUtilLib;

/// <summary>
/// Collects the pages of a scanned document (a passport, the tax number card) and makes one PDF of
/// them. Pages come from image files the user adds (JPEG, PNG, BMP, GIF, TIFF), and from the PDF
/// the control was given in <see cref="GeneratedPdfFileName"/> (the document stored before); the
/// user can page through, remove and add pages. <see cref="GeneratePdf"/> writes the pages in
/// their order, each image scaled onto an A4 page, with the person's data (FIO, INN or passport,
/// birth date, country) in the document properties.
/// </summary>
[DefaultProperty(nameof(MinPages))]
public class ScanPdf : UserControl
{
    private const int JpegQuality = 85;
    private const int MaxImageSide = 2480; // A4 at 300 dpi

    private readonly List<ScanPage> _pages = new();
    private readonly ToolStrip _toolStrip;
    private readonly ToolStripButton _buttonAdd;
    private readonly ToolStripButton _buttonRemove;
    private readonly ToolStripButton _buttonPrev;
    private readonly ToolStripButton _buttonNext;
    private readonly ToolStripButton _buttonView;
    private readonly PictureBox _pictureBox;
    private readonly Label _labelPage;
    private readonly Label _labelStatus;

    private int _currentPage = -1;
    private string _generatedPdfFileName;
    private bool _showToolBar = true;

    public ScanPdf()
    {
        _buttonAdd = new ToolStripButton("Додати…", null, (_, _) => AddPagesFromDialog()) { ToolTipText = "Додати сторінки з файлів зображень" };
        _buttonRemove = new ToolStripButton("Видалити", null, (_, _) => RemoveCurrentPage()) { ToolTipText = "Видалити показану сторінку" };
        _buttonPrev = new ToolStripButton("◄", null, (_, _) => ShowPage(_currentPage - 1)) { ToolTipText = "Попередня сторінка" };
        _buttonNext = new ToolStripButton("►", null, (_, _) => ShowPage(_currentPage + 1)) { ToolTipText = "Наступна сторінка" };
        _buttonView = new ToolStripButton("PDF", null, (_, _) => OpenPdf()) { ToolTipText = "Переглянути документ у програмі перегляду PDF" };
        _toolStrip = new ToolStrip
        {
            Dock = DockStyle.Top,
            GripStyle = ToolStripGripStyle.Hidden
        };
        // Added through Items: Mono's ToolStrip(items) constructor leaves them without an owner, undrawn.
        _toolStrip.Items.AddRange(new ToolStripItem[] { _buttonAdd, _buttonRemove, new ToolStripSeparator(), _buttonPrev, _buttonNext, new ToolStripSeparator(), _buttonView });

        _pictureBox = new PictureBox
        {
            Dock = DockStyle.Fill,
            SizeMode = PictureBoxSizeMode.Zoom,
            BorderStyle = BorderStyle.FixedSingle,
            BackColor = Color.White
        };
        _labelPage = new Label
        {
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleCenter,
            BackColor = Color.White,
            BorderStyle = BorderStyle.FixedSingle
        };
        _labelStatus = new Label
        {
            Dock = DockStyle.Bottom,
            Height = 20,
            TextAlign = ContentAlignment.MiddleLeft
        };

        Controls.Add(_pictureBox);
        Controls.Add(_labelPage);
        Controls.Add(_labelStatus);
        Controls.Add(_toolStrip);
        Size = new Size(380, 356);

        UpdateView();
    }

    #region Person's data written into the document properties

    /// <summary>The person's full name (the document's author).</summary>
    [DefaultValue(null)]
    public string FIO { get; set; }

    /// <summary>The tax number (РНОКПП).</summary>
    [DefaultValue(null)]
    public string INN { get; set; }

    /// <summary>The document is the tax number card.</summary>
    [DefaultValue(false)]
    public bool IsINN { get; set; }

    /// <summary>The passport series and number.</summary>
    [DefaultValue(null)]
    public string Passport { get; set; }

    /// <summary>The document is the passport.</summary>
    [DefaultValue(false)]
    public bool IsPassport { get; set; }

    public DateTime BirthDate { get; set; }

    /// <summary>The country of the document (ISO code, e.g. UA).</summary>
    [DefaultValue(null)]
    public string CountryCode { get; set; }

    #endregion

    /// <summary>The fewest pages a complete document has.</summary>
    [DefaultValue(0)]
    public int MinPages { get; set; }

    /// <summary>The most pages the document may have (0: no limit).</summary>
    [DefaultValue(0)]
    public int MaxPages { get; set; }

    /// <summary>Whether the tool bar (add, remove, page through, view) is shown.</summary>
    [DefaultValue(true)]
    public bool ShowToolBar
    {
        get => _showToolBar;
        set
        {
            _showToolBar = value;
            _toolStrip.Visible = value;
            UpdateView();
        }
    }

    /// <summary>
    /// The PDF file of the document: set it to show a stored document (its pages become the
    /// control's pages); <see cref="GeneratePdf"/> sets it to the file it writes.
    /// </summary>
    [DefaultValue(null)]
    public string GeneratedPdfFileName
    {
        get => _generatedPdfFileName;
        set
        {
            _generatedPdfFileName = value;
            LoadStoredPages(value);
        }
    }

    /// <summary>The number of pages the document has now.</summary>
    [Browsable(false)]
    public int PageCount => _pages.Count;

    /// <summary>Some pages are there, but fewer than <see cref="MinPages"/>.</summary>
    [Browsable(false)]
    public bool IsIncomplete => _pages.Count > 0 && _pages.Count < MinPages;

    /// <summary>There are pages to make a PDF of.</summary>
    [Browsable(false)]
    public bool CanGeneratePdf => _pages.Count > 0;

    /// <summary>Adds image files as pages after the last one, as far as MaxPages allows.</summary>
    public void AddPages(IEnumerable<string> imageFiles)
    {
        foreach (var file in imageFiles)
        {
            if (MaxPages > 0 && _pages.Count >= MaxPages)
                break;
            _pages.Add(ScanPage.FromImageFile(file));
        }
        ShowPage(_pages.Count - 1);
    }

    /// <summary>Removes the page shown.</summary>
    public void RemoveCurrentPage()
    {
        if (_currentPage < 0 || _currentPage >= _pages.Count)
            return;
        _pages[_currentPage].Dispose();
        _pages.RemoveAt(_currentPage);
        ShowPage(Math.Min(_currentPage, _pages.Count - 1));
    }

    /// <summary>
    /// Writes the pages as one PDF to <paramref name="output"/> and to a new temporary file, which
    /// becomes <see cref="GeneratedPdfFileName"/> (the caller deletes it when done).
    /// </summary>
    public void GeneratePdf(Stream output)
    {
        if (!CanGeneratePdf)
            throw new InvalidOperationException("There are no pages to make a PDF of.");

        byte[] pdf;
        var storedDocuments = new Dictionary<string, PdfDocument>(StringComparer.Ordinal);
        try
        {
            using var document = new PdfDocument();
            document.Info.Title = DocumentTitle();
            document.Info.Author = FIO ?? string.Empty;
            document.Info.Subject = DocumentTitle();
            document.Info.Keywords = DocumentKeywords();
            document.Info.Creator = nameof(PdfUtilLib);

            foreach (var page in _pages)
            {
                if (page.StoredFile != null)
                {
                    if (!storedDocuments.TryGetValue(page.StoredFile, out var stored))
                    {
                        stored = OpenForImport(page.StoredFile);
                        storedDocuments.Add(page.StoredFile, stored);
                    }
                    document.AddPage(stored.Pages[page.StoredPageIndex]);
                }
                else
                {
                    AddImagePage(document, page.JpegData);
                }
            }

            using var memory = new MemoryStream();
            document.Save(memory, false);
            pdf = memory.ToArray();
        }
        finally
        {
            foreach (var stored in storedDocuments.Values)
                stored.Dispose();
        }

        output.Write(pdf, 0, pdf.Length);

        // The new file replaces the stored one as the document's file; its pages are already the
        // control's pages, so they are kept as they are.
        var file = Path.Combine(Path.GetTempPath(), "scan_" + Guid.NewGuid().ToString("N") + ".pdf");
        File.WriteAllBytes(file, pdf);
        _generatedPdfFileName = file;
    }

    private string DocumentTitle()
    {
        if (IsPassport)
            return string.IsNullOrWhiteSpace(Passport) ? "Паспорт" : "Паспорт " + Passport.Trim();
        if (IsINN)
            return string.IsNullOrWhiteSpace(INN) ? "РНОКПП" : "РНОКПП " + INN.Trim();
        return "Скан-копія документа";
    }

    private string DocumentKeywords()
    {
        var parts = new List<string>();
        if (!string.IsNullOrWhiteSpace(FIO)) parts.Add("FIO=" + FIO.Trim());
        if (IsINN && !string.IsNullOrWhiteSpace(INN)) parts.Add("INN=" + INN.Trim());
        if (IsPassport && !string.IsNullOrWhiteSpace(Passport)) parts.Add("Passport=" + Passport.Trim());
        if (BirthDate.Year > 1) parts.Add("BirthDate=" + BirthDate.ToString("yyyy-MM-dd"));
        if (!string.IsNullOrWhiteSpace(CountryCode)) parts.Add("Country=" + CountryCode.Trim());
        return string.Join("; ", parts);
    }

    /// <summary>An A4 page with the image scaled to fit inside a 10 mm margin, centred.</summary>
    private static void AddImagePage(PdfDocument document, byte[] jpegData)
    {
        using var stream = new MemoryStream(jpegData);
        using var image = XImage.FromStream(stream);
        var landscape = image.PixelWidth > image.PixelHeight;
        var page = document.AddPage();
        page.Width = XUnit.FromMillimeter(landscape ? 297 : 210);
        page.Height = XUnit.FromMillimeter(landscape ? 210 : 297);

        var margin = XUnit.FromMillimeter(10).Point;
        var maxWidth = page.Width.Point - 2 * margin;
        var maxHeight = page.Height.Point - 2 * margin;
        var scale = Math.Min(maxWidth / image.PixelWidth, maxHeight / image.PixelHeight);
        var width = image.PixelWidth * scale;
        var height = image.PixelHeight * scale;

        using var graphics = XGraphics.FromPdfPage(page);
        graphics.DrawImage(image, (page.Width.Point - width) / 2, (page.Height.Point - height) / 2, width, height);
    }

    private static PdfDocument OpenForImport(string file)
    {
        // The file may be read-only; only reading is needed.
        using var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        return PdfReader.Open(stream, PdfDocumentOpenMode.Import);
    }

    private void LoadStoredPages(string file)
    {
        foreach (var page in _pages)
            page.Dispose();
        _pages.Clear();

        if (!string.IsNullOrEmpty(file) && File.Exists(file) && new FileInfo(file).Length > 0)
        {
            try
            {
                using var document = OpenForImport(file);
                for (var i = 0; i < document.PageCount; i++)
                    _pages.Add(ScanPage.FromStoredPdf(file, i));
            }
            catch (Exception ex) when (ex is PdfReaderException || ex is IOException || ex is InvalidOperationException)
            {
                Trace.TraceWarning("The stored document {0} can't be read: {1}", file, ex.Message);
            }
        }

        ShowPage(_pages.Count > 0 ? 0 : -1);
    }

    private void AddPagesFromDialog()
    {
        using var dialog = new OpenFileDialog
        {
            Title = "Сторінки документа",
            Filter = "Зображення|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff|Усі файли|*.*",
            Multiselect = true
        };
        if (dialog.ShowDialog(this) != DialogResult.OK)
            return;
        try
        {
            AddPages(dialog.FileNames);
        }
        catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is OutOfMemoryException || ex is System.Runtime.InteropServices.ExternalException)
        {
            MessageBox.Show(this, "Файл не є зображенням або не читається: " + ex.Message, Text,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    private void OpenPdf()
    {
        try
        {
            if (CanGeneratePdf)
            {
                using var memory = new MemoryStream();
                GeneratePdf(memory);
            }
            if (!string.IsNullOrEmpty(_generatedPdfFileName))
                // Mono's shell execute opens no document (it stops before its xdg-open fallback).
                Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT
                    ? new ProcessStartInfo(_generatedPdfFileName) { UseShellExecute = true }
                    : new ProcessStartInfo("xdg-open", "\"" + _generatedPdfFileName + "\""));
        }
        catch (Exception ex) when (ex is Win32Exception || ex is IOException || ex is InvalidOperationException)
        {
            MessageBox.Show(this, "Не вдалося відкрити документ: " + ex.Message, Text,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    private void ShowPage(int index)
    {
        _currentPage = _pages.Count == 0 ? -1 : Math.Max(0, Math.Min(index, _pages.Count - 1));
        UpdateView();
    }

    private void UpdateView()
    {
        var page = _currentPage >= 0 ? _pages[_currentPage] : null;
        _pictureBox.Image = page?.Preview;
        _pictureBox.Visible = page?.Preview != null;
        _labelPage.Visible = !_pictureBox.Visible;
        _labelPage.Text = page == null
            ? (ShowToolBar ? "Немає сторінок. Додайте скан-копії кнопкою «Додати…»." : "Немає сторінок.")
            : $"Сторінка {_currentPage + 1} збереженого документа";

        var limits = MinPages > 0 && MaxPages > 0 && MinPages != MaxPages ? $"{MinPages}–{MaxPages}"
            : MinPages > 0 ? MinPages.ToString() : MaxPages > 0 ? "до " + MaxPages : null;
        _labelStatus.Text = (page == null ? "Сторінок: 0" : $"Сторінка {_currentPage + 1} з {_pages.Count}")
            + (limits != null ? $" (потрібно {limits})" : string.Empty);
        _labelStatus.ForeColor = IsIncomplete ? Color.Red : SystemColors.ControlText;

        _buttonAdd.Enabled = MaxPages <= 0 || _pages.Count < MaxPages;
        _buttonRemove.Enabled = page != null;
        _buttonPrev.Enabled = _currentPage > 0;
        _buttonNext.Enabled = _currentPage >= 0 && _currentPage < _pages.Count - 1;
        _buttonView.Enabled = page != null || !string.IsNullOrEmpty(_generatedPdfFileName);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _pictureBox.Image = null;
            foreach (var page in _pages)
                page.Dispose();
            _pages.Clear();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// One page: an added image (kept as JPEG, with a preview) or a page of the stored PDF.
    /// </summary>
    private sealed class ScanPage : IDisposable
    {
        public byte[] JpegData { get; private set; }
        public DrawingImage Preview { get; private set; }
        public string StoredFile { get; private set; }
        public int StoredPageIndex { get; private set; }

        public static ScanPage FromStoredPdf(string file, int index) =>
            new() { StoredFile = file, StoredPageIndex = index };

        /// <summary>
        /// Reads any image GDI+ reads and keeps it as a JPEG no larger than an A4 page at 300 dpi,
        /// which keeps the PDF small enough to store.
        /// </summary>
        public static ScanPage FromImageFile(string file)
        {
            using var source = DrawingImage.FromFile(file);
            var scale = Math.Min(1.0, (double)MaxImageSide / Math.Max(source.Width, source.Height));
            var width = Math.Max(1, (int)Math.Round(source.Width * scale));
            var height = Math.Max(1, (int)Math.Round(source.Height * scale));

            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(source, 0, 0, width, height);
            }

            using var memory = new MemoryStream();
            var jpeg = ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.FormatID == ImageFormat.Jpeg.Guid);
            if (jpeg != null)
            {
                using var parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)JpegQuality);
                bitmap.Save(memory, jpeg, parameters);
            }
            else
            {
                bitmap.Save(memory, ImageFormat.Jpeg);
            }

            return new ScanPage { JpegData = memory.ToArray(), Preview = bitmap };
        }

        public void Dispose()
        {
            Preview?.Dispose();
            Preview = null;
        }
    }
}
