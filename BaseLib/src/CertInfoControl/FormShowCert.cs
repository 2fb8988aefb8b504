/*
 * Shows a certificate's HTML description in a sizable dialog with Copy and Close buttons. The view
 * is picked once, while InitializeComponent runs, by CreateContentView: either a browser given the
 * HTML, or a read-only monospaced text box holding HtmlToText's output. Copy always puts the text
 * form on the clipboard, never the HTML, whichever view is shown. Close is both the accept and the
 * cancel button, so Enter and Esc both close the dialog.
 */
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BaseLib.CertInfoControl
{
    /// <summary>
    /// Shows the details of a certificate as the PKI module describes it (PkiStatus.Html): the
    /// HTML in a browser control, or, where no browser control can be made, as plain text.
    /// </summary>
    public class FormShowCert : Form
    {
        private readonly string _html;
        private Control viewContent;
        private Panel panelButtons;
        private Button buttonCopy;
        private Button buttonClose;

        public FormShowCert(string html)
        {
            // A null HTML becomes empty here, so neither the browser nor HtmlToText ever gets
            // null; an empty page gives empty text, and Copy then does nothing.
            _html = html ?? string.Empty;
            InitializeComponent();
        }

        /// <summary>
        /// The text of the HTML: line breaks for the block tags, the other tags dropped and the
        /// entities decoded.
        /// </summary>
        internal static string HtmlToText(string html)
        {
            // Script and style blocks go first, with their content, because the later steps only
            // strip tags and would leave the code inside as text; \1 makes the closing tag match
            // the opening one.
            var text = Regex.Replace(html, @"<\s*(script|style)[^>]*>.*?<\s*/\s*\1\s*>", string.Empty,
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // These replacements run before the general tag strip: "<td>A</td><td>B</td></tr>"
            // becomes "<td>A</td><td>B</td>\r\n", then "<td>A\t<td>B\t\r\n", then "A\tB\t\r\n"
            // after the strip, and "A\tB\r\n" once trailing tabs are cut.
            text = Regex.Replace(text, @"<\s*(br|/p|/tr|/div|/h\d|/li)\s*/?\s*>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<\s*/t[dh]\s*>", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]+>", string.Empty);
            // Entities are decoded after the tags are gone, so an encoded "&lt;b&gt;" stays
            // visible as "<b>" and is not stripped as a tag.
            text = WebUtility.HtmlDecode(text);
            text = Regex.Replace(text, @"[ \t]+\r\n", "\r\n");
            // Three or more line breaks in a row shrink to a single blank line.
            text = Regex.Replace(text, @"(\r\n){3,}", "\r\n\r\n");
            return text.Trim();
        }

        /// <summary>
        /// A browser control needs an engine the platform may not have (Mono's has none, and its
        /// control stays blank); then the text is shown.
        /// </summary>
        private Control CreateContentView()
        {
            try
            {
                // On Mono this is thrown on purpose, so the catch below shows the text box.
                if (Type.GetType("Mono.Runtime") != null)
                    throw new PlatformNotSupportedException();
                var browser = new WebBrowser
                {
                    AllowWebBrowserDrop = false,
                    IsWebBrowserContextMenuEnabled = true,
                    ScriptErrorsSuppressed = true,
                    WebBrowserShortcutsEnabled = true,
                    Name = "browserCert"
                };
                browser.DocumentText = _html;
                return browser;
            }
            catch (Exception ex) when (!(ex is OutOfMemoryException))
            {
                // Any failure while making the browser lands here, except OutOfMemoryException,
                // which is passed on.
                return new TextBox
                {
                    Multiline = true,
                    ReadOnly = true,
                    ScrollBars = ScrollBars.Both,
                    WordWrap = false,
                    BackColor = SystemColors.Window,
                    Font = new Font(FontFamily.GenericMonospace, 9F),
                    Text = HtmlToText(_html),
                    Name = "textCert"
                };
            }
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            var text = HtmlToText(_html);
            // Clipboard.SetText throws on an empty string, so nothing is copied when the text is
            // empty.
            if (text.Length > 0)
                Clipboard.SetText(text);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            panelButtons = new Panel();
            buttonCopy = new Button();
            buttonClose = new Button();
            panelButtons.SuspendLayout();
            SuspendLayout();

            viewContent = CreateContentView();
            viewContent.Dock = DockStyle.Fill;
            viewContent.TabIndex = 0;

            buttonCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonCopy.Location = new Point(10, 9);
            buttonCopy.Name = "buttonCopy";
            buttonCopy.Size = new Size(110, 28);
            buttonCopy.TabIndex = 1;
            buttonCopy.Text = "Копіювати текст";
            buttonCopy.UseVisualStyleBackColor = true;
            buttonCopy.Click += buttonCopy_Click;

            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new Point(482, 9);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(95, 28);
            buttonClose.TabIndex = 2;
            buttonClose.Text = "Закрити";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += buttonClose_Click;

            panelButtons.Controls.Add(buttonCopy);
            panelButtons.Controls.Add(buttonClose);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(588, 46);

            AcceptButton = buttonClose;
            CancelButton = buttonClose;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(588, 520);
            Controls.Add(viewContent);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimumSize = new Size(320, 240);
            Name = "FormShowCert";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Сертифікат";
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
