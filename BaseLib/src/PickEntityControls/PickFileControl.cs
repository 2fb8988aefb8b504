/*
 * Shows a stored file's bytes as a clickable name and lets the user load, save or clear them,
 * reporting validity as an IValidator. Loading reads a file through the caller-supplied
 * OpenFileDialog, sets DisplayName and then FileContent, and raises ItemSelectionChanged. Each of
 * those setters rebuilds the link label inside the read-only rich text box. The file type shown in
 * the name comes from matching the content's first bytes against a fixed table. Opening the link
 * writes the bytes to a fresh temporary folder, and Dispose deletes every such folder.
 */
using ErrorLib;
using ErrorLib.ErrorMsg;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Validator;
// ReSharper disable LocalizableElement

namespace BaseLib.PickEntityControls
{
    [DefaultEvent("ItemSelectionChanged")]
    public partial class PickFileControl : UserControl, IValidator
    {
        // ReSharper disable InconsistentNaming
        static readonly Dictionary<byte[], string> _fileTypesMap = new Dictionary<byte[], string>
        {
            {new byte[]{0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A}, "png"},
            {new byte[]{0x25, 0x50, 0x44, 0x46}, "pdf"},
            {new byte[]{0xFF, 0xD8 }, "jpg"},
            {new byte[]{0x42, 0x4D}, "bmp"},
            {new byte[]{0x49, 0x49, 0x2A, 0x00}, "tif"},
            {new byte[]{0x4D, 0x4D, 0x00, 0x2A}, "tif"},
        };

        /// <summary>
        /// Holds the name with invalid file-name characters already replaced, and can be null only
        /// if DisplayName was set to null.
        /// </summary>
        private string _displayName;
        private byte[] _fileContent;
        /// <summary>
        /// Backing value for IsRequired, which also drives the validator's visibility and style.
        /// </summary>
        private bool _isRequired;

        /// <summary>
        /// Must be assigned by the host before the load button is clicked, because neither the
        /// constructor nor InitializeComponent creates it.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpenFileDialog OpenFileDialog { get; set; }

        /// <summary>
        /// Must be assigned by the host before the save button is clicked, because neither the
        /// constructor nor InitializeComponent creates it.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SaveFileDialog SaveFileDialog { get; set; }

        /// <summary>
        /// Every temporary folder created by a link click is kept here so Dispose can remove it.
        /// </summary>
        private readonly List<string> _tempDirs = new List<string>();

        public PickFileControl()
        {
            InitializeComponent();
            // Starts as empty rather than null, so FileName falls back to the default name until a
            // name is set.
            _displayName = string.Empty;
        }
        /// <summary>
        /// Returns the extension paired with the first table signature that the content starts
        /// with, or an empty string when there is no content or no match.
        /// </summary>
        public string FileType
        {
            get
            {
                if (FileContent == null)
                    return string.Empty;
                // Take never throws on short content: a file shorter than a signature yields fewer
                // bytes, SequenceEqual fails, and the next signature is tried.
                foreach (byte[] typeMark in _fileTypesMap.Keys)
                    if (FileContent.Take(typeMark.Length).SequenceEqual(typeMark))
                        return _fileTypesMap[typeMark];
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a save or open name from DisplayName, or a fixed default, plus the detected
        /// extension. It adds the extension only when the name doesn't already end with it,
        /// compared in lower case.
        /// </summary>
        public string FileName
        {
            get
            {
                string displayName = string.IsNullOrEmpty(DisplayName) ? "Файл" : DisplayName;
                string extension = FileType;
                // With no detected type the extension is empty and EndsWith("") is true, so the
                // name is returned without a trailing dot. For example, "scan.PDF" with PDF
                // content lowers to "scan.pdf", already ends with "pdf", and is kept as it is.
                return !displayName.ToLower().EndsWith(extension) ? displayName + @"." + extension : displayName;
            }
        }

        private void UpdateName()
        {
            // Removes any earlier link before adding a new one, so there is at most one link at a
            // time and none when the content is null.
            edtFileName.Controls.Clear();
            if (FileContent != null)
            {
                // The link is disabled when the type is unknown, so content of an unrecognised
                // type can still be saved but not opened.
                var fileLink = new LinkLabel
                {
                    Text = FileName,
                    Enabled = !string.IsNullOrEmpty(FileType),
                    AutoSize = true
                };
                fileLink.LinkClicked += fileLink_LinkClicked;
                edtFileName.Controls.Add(fileLink);
            }
        }

        void fileLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var fileLink = (LinkLabel)sender;
            // Each click writes to a new randomly named folder, so repeated opens never collide
            // with a copy an external program still holds open.
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            _tempDirs.Add(dir);
            var file = Path.Combine(dir, fileLink.Text);
            File.WriteAllBytes(file, FileContent);
            // The Temporary attribute is set after writing, once the file exists.
            File.SetAttributes(file, FileAttributes.Temporary);
            try
            {
                Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            }
            catch (Win32Exception ex)
            {
                // Only this error code falls back: to the shell's "Open with" dialog on Windows,
                // to xdg-open elsewhere (Mono's shell execute stops before it). Any other Win32
                // error is swallowed.
                if (ex.ErrorCode == -2147467259 && Environment.OSVersion.Platform == PlatformID.Win32NT)
                    Process.Start("rundll32.exe", "shell32.dll, OpenAs_RunDLL " + file);
                else if (ex.ErrorCode == -2147467259)
                    Process.Start("xdg-open", "\"" + file + "\"");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, and ignores failures, for example a copy
            // still locked by the program that opened it.
            foreach (string tempDir in _tempDirs)
            {
                try
                {
                    Directory.Delete(tempDir, true);
                }
                catch
                {
                }
            }
            base.Dispose(disposing);
        }

        [Browsable(true)]
        public bool IsRequired
        {
            get { return _isRequired; }
            // When required, the validator is shown with its full style; otherwise it is hidden
            // and set to the image style.
            set
            {
                valFile.Visible = value;
                valFile.Style = value ? ValidatorStyle.All : ValidatorStyle.Img;
                _isRequired = value;
            }
        }

        /// <summary>
        /// Differs from a plain null check: an empty array counts as no content when enabling
        /// buttons.
        /// </summary>
        private bool IsFileContentValid
        {
            get
            {
                return _fileContent != null && _fileContent.Length > 0;
            }
        }

        private bool _isReadOnly;

        [Browsable(true)]
        public bool ReadOnly
        {
            get { return _isReadOnly; }
            // Only the load and clear buttons are disabled; saving stays possible in read-only
            // mode.
            set
            {
                _isReadOnly = value;
                buttonClearFile.Enabled = !value;
                buttonLoadFile.Enabled = !value;
            }
        }

        [Browsable(false)]
        public byte[] FileContent
        {
            get { return _fileContent; }
            // Resetting the name and the save and clear buttons on every assignment keeps them
            // consistent with the content. Clear is also re-checked against read-only, so loading
            // content never re-enables it on a read-only control.
            set
            {
                _fileContent = value;
                UpdateName();
                buttonSaveFile.Enabled = IsFileContentValid;
                buttonClearFile.Enabled = !_isReadOnly && IsFileContentValid;
            }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get { return _displayName ?? string.Empty; }
            // Characters that Path.GetInvalidFileNameChars reports are replaced with underscores.
            // This keeps the name usable both in the save dialog and as the temporary file name
            // when the link is opened.
            set
            {
                _displayName = value;
                if (_displayName != null)
                {
                    foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                        _displayName = _displayName.Replace(invalidFileNameChar, '_');
                }
                UpdateName();
            }
        }

        public bool IsValid
        {
            // Valid whenever the field is optional. When required, both the validator must pass
            // and the content must be non-null, so an empty array still passes this check.
            get { return !IsRequired || (valFile.IsValid && _fileContent != null); }
        }

        private void buttonSaveFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog.FileName = FileName;
            
            if (SaveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    using (FileStream stream = File.Create(SaveFileDialog.FileName))
                    {
                        // File.Create truncates an existing file, so the saved copy holds exactly
                        // FileContent.
                        stream.Write(FileContent, 0, FileContent.Length);
                    }
                }
                catch (Exception exception)
                {
                    ExceptionForm.Show(FlexiCRMSeverity.LogAlways, FlexiCRMFacilityCode.Client,
                                       FlexiCRMErrorCode.MethodExecutingError, exception);
                }
            }
        }

        /// <summary>
        /// The read happens before any state changes, so a failed read leaves the name and content
        /// as they were and raises no event.
        /// </summary>
        private void buttonLoadFile_Click(object sender, EventArgs e)
        {
            if (OpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    byte[] content = File.ReadAllBytes(OpenFileDialog.FileName);
                    // DisplayName is set before FileContent, so the final UpdateName call,
                    // triggered by the content, shows the new name with the new file's type.
                    DisplayName = Path.GetFileName(OpenFileDialog.FileName);
                    FileContent = content;
                    RiseItemSelectionChanged();
                }
                catch (Exception exception)
                {
                    ExceptionForm.Show(FlexiCRMSeverity.LogAlways, FlexiCRMFacilityCode.Client,
                                       FlexiCRMErrorCode.FileLoadingError, exception);
                }
            }
        }

        public event EventHandler ItemSelectionChanged;

        void RiseItemSelectionChanged()
        {
            ItemSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Content is cleared first, removing the link, and then the name is reset before listeners
        /// are notified.
        /// </summary>
        private void buttonClearFile_Click(object sender, EventArgs e)
        {
            FileContent = null;
            DisplayName = string.Empty;
            RiseItemSelectionChanged();
        }
    }
}
