/*
 * Lets the user pick one personal data file from a folder. The folder is read when the form is
 * shown, when Enter is pressed in the path box, after a folder is chosen with the browse button,
 * and when the chosen file has vanished. Each .xml file at the folder's top level becomes a
 * preview in the cache, and a file whose read throws is dropped. Typing in the search box only
 * re-filters that cache and rebuilds the list, so keystrokes never touch the disk. OK or a
 * double-click copies the selected preview's path to FileName and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AsyncOpLib;

namespace BaseLib.ImportWzrd
{
    /// <summary>
    /// Chooses a personal data file for the import wizard: reads the last name and passport of
    /// every record file of a folder and lists those whose last name or passport contains the typed
    /// text. OK returns the chosen file and the folder, which the caller keeps for next time.
    /// </summary>
    public class FormSelectAdvanced : Form
    {
        const string fileMask = "*.xml";

        private readonly DirectoryCache _cache = new DirectoryCache();
        private Label labelPath;
        private TextBox edtPath;
        private Button buttonPickCatalog;
        private Label labelSearch;
        private TextBox edtSearch;
        private ListView listRecords;
        private ColumnHeader columnLastName;
        private ColumnHeader columnPassport;
        private ColumnHeader columnFile;
        private Label labelCount;
        private Button buttonOK;
        private Button buttonCancel;
        private FolderBrowserDialog pickPersonalDataFolder;

        /// <summary>The folder the files were read from.</summary>
        public string LastUsedPath { get; private set; }

        /// <summary>The full path of the chosen file.</summary>
        public string FileName { get; private set; }

        public FormSelectAdvanced(string lastUsedPath)
        {
            InitializeComponent();
            // A null argument becomes empty, so neither the path box nor LastUsedPath starts out
            // null.
            LastUsedPath = lastUsedPath ?? string.Empty;
            edtPath.Text = LastUsedPath;
            Shown += (_, _) =>
            {
                // Reading waits for Shown so the form is already on screen while the folder is
                // read; the search box then takes the focus.
                RefreshDirectoryContent();
                edtSearch.Focus();
            };
        }

        /// <summary>
        /// Re-reads the folder named in the path box. Files that are not record files are left
        /// out; a folder that does not exist gives an empty list.
        /// </summary>
        private void RefreshDirectoryContent()
        {
            // LastUsedPath takes whatever the box holds, even a folder that does not exist, and
            // the caller gets that value back.
            LastUsedPath = edtPath.Text.Trim();
            var items = new List<CacheItem>();
            if (Directory.Exists(LastUsedPath))
            {
                // The lambda reads this local copy rather than the property, which a later refresh
                // reassigns.
                var path = LastUsedPath;
                SimpleAsync.Execute(() =>
                {
                    foreach (var file in Directory.EnumerateFiles(path, fileMask, SearchOption.TopDirectoryOnly))
                    {
                        try
                        {
                            items.Add(ImportWizardBase.GetRecordPreview(file));
                        }
                        catch (Exception)
                        {
                            // Not a personal data record (or unreadable): not offered.
                        }
                    }
                });
            }
            // For a missing folder the cache is set to an empty array and the count reads 0 of 0.
            _cache.SetCache(items.ToArray());
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            _cache.Filter = edtSearch.Text.Trim();
            listRecords.BeginUpdate();
            listRecords.Items.Clear();
            for (int i = 0; i < _cache.FilteredItemCount; i++)
            {
                var item = _cache.GetFilteredItem(i);
                // Tag keeps the preview itself, so OK reads the full path from it rather than from
                // the file name shown in the third column.
                var row = new ListViewItem(new[] { item.LastName, item.Passport, Path.GetFileName(item.Path) }) { Tag = item };
                listRecords.Items.Add(row);
            }
            listRecords.EndUpdate();
            // Selecting the first row enables OK, so Enter accepts it at once; with no rows OK
            // stays disabled.
            if (listRecords.Items.Count > 0)
                listRecords.Items[0].Selected = true;
            labelCount.Text = string.Format("Знайдено: {0} з {1}", _cache.FilteredItemCount, _cache.TotalCount);
            buttonOK.Enabled = listRecords.SelectedItems.Count > 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listRecords.SelectedItems.Count == 0)
                return;
            var item = (CacheItem)listRecords.SelectedItems[0].Tag;
            // The file may have gone since the folder was read; the refresh drops its row and the
            // dialog stays open.
            if (!File.Exists(item.Path))
            {
                MessageBox.Show(string.Format(ImportWzrdRes.MsgFileNotFoundFormat, Path.GetFileName(item.Path), LastUsedPath),
                    ImportWzrdRes.MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                RefreshDirectoryContent();
                return;
            }
            FileName = item.Path;
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void buttonPickCatalog_Click(object sender, EventArgs e)
        {
            // Only an existing folder seeds the browser; otherwise it opens at its own default.
            if (Directory.Exists(edtPath.Text))
                pickPersonalDataFolder.SelectedPath = edtPath.Text;
            if (pickPersonalDataFolder.ShowDialog(this) == DialogResult.OK)
            {
                edtPath.Text = pickPersonalDataFolder.SelectedPath;
                RefreshDirectoryContent();
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // A typed folder is read on Enter, so Enter does not choose a file here (the
            // AcceptButton would take the key before the box sees it).
            if (keyData == Keys.Enter && edtPath.Focused)
            {
                RefreshDirectoryContent();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void edtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // The arrow keys move through the list while the search box keeps the focus.
            if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && listRecords.Items.Count > 0)
            {
                // With no selection the index is -1, so Down gives min(0, n-1) and Up gives
                // max(-2, 0), and both select row 0; at the last of 5 rows, Down stays at index 4.
                int index = listRecords.SelectedIndices.Count > 0 ? listRecords.SelectedIndices[0] : -1;
                index = e.KeyCode == Keys.Down ? Math.Min(index + 1, listRecords.Items.Count - 1) : Math.Max(index - 1, 0);
                listRecords.SelectedItems.Clear();
                listRecords.Items[index].Selected = true;
                listRecords.EnsureVisible(index);
                // Marking the key handled keeps the text box from acting on the arrow as well.
                e.Handled = true;
            }
        }

        /// <summary>
        /// The tab order starts in the search box (0), then runs through the list, OK, the path box
        /// and the browse button, with Cancel last (5).
        /// </summary>
        private void InitializeComponent()
        {
            labelPath = new Label();
            edtPath = new TextBox();
            buttonPickCatalog = new Button();
            labelSearch = new Label();
            edtSearch = new TextBox();
            listRecords = new ListView();
            columnLastName = new ColumnHeader();
            columnPassport = new ColumnHeader();
            columnFile = new ColumnHeader();
            labelCount = new Label();
            buttonOK = new Button();
            buttonCancel = new Button();
            pickPersonalDataFolder = new FolderBrowserDialog();
            SuspendLayout();

            labelPath.AutoSize = true;
            labelPath.Location = new Point(14, 10);
            labelPath.Name = "labelPath";
            labelPath.Text = "Каталог з персональними даними:";

            edtPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edtPath.Location = new Point(18, 29);
            edtPath.Name = "edtPath";
            edtPath.Size = new Size(467, 23);
            edtPath.TabIndex = 3;

            buttonPickCatalog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonPickCatalog.Location = new Point(490, 28);
            buttonPickCatalog.Name = "buttonPickCatalog";
            buttonPickCatalog.Size = new Size(28, 25);
            buttonPickCatalog.TabIndex = 4;
            buttonPickCatalog.Text = "...";
            buttonPickCatalog.UseVisualStyleBackColor = true;
            buttonPickCatalog.Click += buttonPickCatalog_Click;

            labelSearch.AutoSize = true;
            labelSearch.Location = new Point(14, 58);
            labelSearch.Name = "labelSearch";
            labelSearch.Text = "Прізвище або серія та номер паспорту:";

            edtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edtSearch.CharacterCasing = CharacterCasing.Upper;
            edtSearch.Location = new Point(18, 77);
            edtSearch.Name = "edtSearch";
            edtSearch.Size = new Size(500, 23);
            edtSearch.TabIndex = 0;
            edtSearch.TextChanged += (_, _) => ApplyFilter();
            edtSearch.KeyDown += edtSearch_KeyDown;

            columnLastName.Text = "Прізвище";
            columnLastName.Width = 180;
            columnPassport.Text = "Паспорт";
            columnPassport.Width = 120;
            columnFile.Text = "Файл";
            columnFile.Width = 180;

            listRecords.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listRecords.Columns.AddRange(new[] { columnLastName, columnPassport, columnFile });
            listRecords.FullRowSelect = true;
            listRecords.HideSelection = false;
            listRecords.Location = new Point(18, 108);
            listRecords.MultiSelect = false;
            listRecords.Name = "listRecords";
            listRecords.Size = new Size(500, 260);
            listRecords.TabIndex = 1;
            listRecords.UseCompatibleStateImageBehavior = false;
            listRecords.View = View.Details;
            listRecords.SelectedIndexChanged += (_, _) => buttonOK.Enabled = listRecords.SelectedItems.Count > 0;
            listRecords.DoubleClick += buttonOK_Click;

            labelCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelCount.AutoSize = true;
            labelCount.Location = new Point(14, 382);
            labelCount.Name = "labelCount";

            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.Location = new Point(336, 376);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(88, 27);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;

            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(430, 376);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(88, 27);
            buttonCancel.TabIndex = 5;
            buttonCancel.Text = "Скасувати";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;

            pickPersonalDataFolder.ShowNewFolderButton = false;

            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(532, 414);
            Controls.Add(labelPath);
            Controls.Add(edtPath);
            Controls.Add(buttonPickCatalog);
            Controls.Add(labelSearch);
            Controls.Add(edtSearch);
            Controls.Add(listRecords);
            Controls.Add(labelCount);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimumSize = new Size(420, 300);
            Name = "FormSelectAdvanced";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Вибір файлу персональних даних";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
