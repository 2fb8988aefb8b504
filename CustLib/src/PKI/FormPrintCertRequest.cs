/*
 * Shows a generated certificate request PDF in an embedded WebView2 and lets the user choose
 * whether the position is included before confirming. On load, the PDF for the current parameters
 * is written to a temp file while the browser core starts asynchronously. Whichever of LoadFile
 * and InitializeAsync finishes second assigns the file to the view, with pdfUri and
 * webViewInitialized as the shared handshake. Toggling the checkbox regenerates or reuses a cached
 * file, and every cached file is deleted when the form closes. If the core cannot start, an error
 * panel offers to install WebView2 or to open the file externally.
 */
using PdfUtilLib;
using System.Configuration;
using System.Diagnostics;
using ErrorLib.ErrorMsg;
using Microsoft.Web.WebView2.Core;

namespace CustLib.PKI;

public partial class FormPrintCertRequest : Form
{
    private readonly CertificateRequestPdfParams baseParams;
    /// <summary>
    /// Keyed by the parameter value that ResultParams builds, so toggling back to an earlier state
    /// reuses its file instead of generating it again.
    /// </summary>
    private readonly Dictionary<CertificateRequestPdfParams, string> tempFiles = [];
    private readonly string adminPIB;

    /// <summary>
    /// When unchecked, a copy with an empty Position is returned; baseParams itself is never
    /// changed.
    /// </summary>
    public CertificateRequestPdfParams ResultParams => chkIncludePosition.Checked ? baseParams : baseParams with { Position = string.Empty };

    /// <summary>
    /// Stays null when the first generation aborts, which is why InitializeAsync and the
    /// external-view link check it.
    /// </summary>
    private Uri pdfUri = null!;
    private bool webViewInitialized;

    public FormPrintCertRequest(CertificateRequestPdfParams pdfParams, string adminPIB)
    {
        baseParams = pdfParams;
        this.adminPIB = adminPIB;
        InitializeComponent();

        webView21.CreationProperties = new()
        {
            AdditionalBrowserArguments = "--disable-extensions --disable-plugins",
            Language = "uk-UA"
        };
    }

    private void FormPrintCertRequest_Load(object o, EventArgs args)
    {
        // LoadFile runs first so pdfUri is normally set by the time InitializeAsync checks it; the
        // task is not awaited, and its failures are handled inside it.
        LoadFile();
        _ = InitializeAsync();
    }

    private void LoadFile()
    {
        var p = ResultParams;
        if (!tempFiles.TryGetValue(p, out var file))
        {
            // A random name with a .pdf extension in the user's temp folder.
            file = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetRandomFileName(), "pdf"));
            try
            {
                CertificateRequestPdfCreator.GenerateCertificateRequestPdf(p, adminPIB, file);
            }
            catch (IncorrectPhoneNumberException)
            {
                MessageBox.Show(
                    string.Format(CustLibRes.ErrorIncorrectPhoneNumberFormat, p.Phone),
                    CustLibRes.ErrorTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );

                // Abort tells the caller the request was not confirmed; pdfUri keeps its previous
                // value.
                DialogResult = DialogResult.Abort;
                return;
            }

            File.SetAttributes(file, FileAttributes.Temporary);
            tempFiles.Add(p, file);
        }

        pdfUri = new(file);

        // Before the core is ready, Source is left unset and InitializeAsync applies pdfUri once
        // it finishes.
        if (webViewInitialized)
        {
            webView21.Source = pdfUri;
        }
    }

    private async Task InitializeAsync()
    {
        try
        {
            // NOTE: userFolder must be user-writeable, otherwise WV2 creation will fail since we're not allowed by the "write mark" mechanism.
            var exeDir = Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal)!.FilePath)!;
            // User data goes into the directory of the per-user config file.
            CoreWebView2Environment coreWebView2Environment = await CoreWebView2Environment.CreateAsync(
                browserExecutableFolder: null,
                userDataFolder: exeDir);

            await webView21.EnsureCoreWebView2Async(coreWebView2Environment);

            var core = webView21.CoreWebView2;
            var settings = core.Settings;
            settings.AreDevToolsEnabled = false;
            // The complement hides every PDF toolbar item except print, zoom in, zoom out and fit
            // page.
            settings.HiddenPdfToolbarItems =
                ~(CoreWebView2PdfToolbarItems.Print
                | CoreWebView2PdfToolbarItems.ZoomIn
                | CoreWebView2PdfToolbarItems.ZoomOut
                | CoreWebView2PdfToolbarItems.FitPage);
            // Suppress all context menus.
            core.ContextMenuRequested += (_, e) => e.Handled = true;

            webViewInitialized = true;
            if (pdfUri is not null)
                webView21.Source = pdfUri;
        }
        catch (Exception e)
        {
            // Any failure here leaves webViewInitialized false, so later LoadFile calls never
            // assign Source.
            ErrorCollector.WriteLog(e);
            // The panel was added to Controls before the WebView, so it sits on top of it; the
            // WebView is hidden too, as painting it needs the native component.
            webView21.Visible = false;
            tblWebViewError.Visible = true;
            tblWebViewError.Enabled = true;
        }
    }

    private void btnCancel_Click(object sender, EventArgs e) => DialogResult = DialogResult.Cancel;

    private void btnNext_Click(object sender, EventArgs e) => DialogResult = DialogResult.OK;

    private void FormPrintCertRequest_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Removes every variant generated while the form was open, not only the one last shown.
        foreach (var file in tempFiles.Values)
        {
            File.Delete(file);
        }
    }

    /// <summary>
    /// Reloads for the new checkbox state, hitting the cache when that variant was generated
    /// before.
    /// </summary>
    private void chkIncludePosition_CheckedChanged(object sender, EventArgs e) => LoadFile();

    private void lnkViewExternal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        if (pdfUri is not null)
        {
            // Mono's shell execute opens no document (it stops before its xdg-open fallback).
            Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT
                ? new ProcessStartInfo { FileName = pdfUri.AbsolutePath, UseShellExecute = true }
                : new ProcessStartInfo("xdg-open", "\"" + pdfUri.LocalPath + "\""));
            lnkViewExternal.LinkVisited = true;
        }
    }

    private void lnkInstallWebView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // Opens the WebView2 runtime download page in the default browser through the shell.
        Process.Start(new ProcessStartInfo { FileName = "https://go.microsoft.com/fwlink/p/?LinkId=2124703", UseShellExecute = true });
        lnkInstallWebView.LinkVisited = true;
    }
}
