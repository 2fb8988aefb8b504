using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ModelLayer;
using ProxyService.EditContext;

namespace BaseLib.History
{
    /// <summary>
    /// The History tab of a record dialog: the record's versions, oldest first, with the one the
    /// dialog shows marked. The version buttons of the dialog's footer move to the first, previous,
    /// next or last version, and a double click opens any listed one; each opens the dialog again
    /// for that version (HistoryForm.ChangeEntityTime). Older versions open read-only. In a record
    /// opened for editing, the apply button brings the shown older version back: it opens the
    /// current version for editing with the older values filled in, to be saved with OK.
    /// </summary>
    internal class HistoryControl : UserControl
    {
        private readonly HistoryForm _form;
        private readonly List<HistoryEntry> _versions;
        private readonly int _currentIndex;
        private DataGridView gridVersions;

        public HistoryControl(HistoryForm form)
        {
            _form = form;
            InitializeComponent();

            _versions = BuildVersions(form.EditContext);
            _currentIndex = FindShownVersion(form.EditContext, _versions);

            FillGrid();
            WireFooter();
        }

        /// <summary>
        /// Orders the versions by the time they were outdated; the current version (never outdated)
        /// comes last. When the server's list has no current version, one is added for it.
        /// </summary>
        private static List<HistoryEntry> BuildVersions(EditContextBase editContext)
        {
            var entries = editContext.HistoryEntries ?? Array.Empty<HistoryEntry>();
            var versions = entries.Where(entry => entry.Outdated != null)
                .OrderBy(entry => entry.Outdated)
                .ToList();

            var current = entries.FirstOrDefault(entry => entry.Outdated == null)
                ?? new HistoryEntry { Outdated = null, Signed = null };
            versions.Add(current);

            // ChangeEntityTime opens a version for editing only when its NavigatorIndex is positive:
            // that is the current version, so the older ones open read-only.
            foreach (var version in versions)
                version.NavigatorIndex = 0;
            current.NavigatorIndex = versions.Count;
            return versions;
        }

        /// <summary>
        /// The position of the version the dialog shows: its history entry, or the current
        /// version when it has none.
        /// </summary>
        private static int FindShownVersion(EditContextBase editContext, List<HistoryEntry> versions)
        {
            var shown = editContext.HistoryEntry;
            if (shown == null || shown.Outdated == null)
                return versions.Count - 1;

            int index = versions.IndexOf(shown);
            if (index < 0)
                index = versions.FindIndex(version => version.Outdated == shown.Outdated);
            return index < 0 ? versions.Count - 1 : index;
        }

        private void FillGrid()
        {
            gridVersions.Rows.Clear();
            for (int i = 0; i < _versions.Count; i++)
            {
                var version = _versions[i];
                int row = gridVersions.Rows.Add(
                    (i + 1).ToString(),
                    version.Signed?.ToString() ?? string.Empty,
                    version.Outdated?.ToString() ?? "поточна");
                gridVersions.Rows[row].Tag = version;
                if (i == _currentIndex)
                {
                    gridVersions.Rows[row].DefaultCellStyle.Font = new Font(gridVersions.Font, FontStyle.Bold);
                }
            }

            if (_currentIndex >= 0 && _currentIndex < gridVersions.Rows.Count)
            {
                gridVersions.ClearSelection();
                gridVersions.Rows[_currentIndex].Selected = true;
                gridVersions.CurrentCell = gridVersions.Rows[_currentIndex].Cells[0];
            }
        }

        private void WireFooter()
        {
            int last = _versions.Count - 1;
            _form.lblHistoryIndex.Text = string.Format("{0} / {1}", _currentIndex + 1, _versions.Count);

            _form.btnHistoryFirst.Enabled = _form.btnHistoryPrev.Enabled = _currentIndex > 0;
            _form.btnHistoryNext.Enabled = _form.btnHistoryLast.Enabled = _currentIndex < last;

            _form.btnHistoryFirst.Click += (_, _) => OpenVersion(0);
            _form.btnHistoryPrev.Click += (_, _) => OpenVersion(_currentIndex - 1);
            _form.btnHistoryNext.Click += (_, _) => OpenVersion(_currentIndex + 1);
            _form.btnHistoryLast.Click += (_, _) => OpenVersion(last);

            // Only an older version can be brought back, and only into a record opened for
            // editing.
            _form.btnHistoryApply.Text = "Застосувати";
            _form.btnHistoryApply.Enabled = _currentIndex < last
                && _form.RootEditContext.EditMode == ContextMode.Edit;
            _form.btnHistoryApply.Click += (_, _) => ApplyShownVersion();
        }

        private void OpenVersion(int index)
        {
            if (index < 0 || index >= _versions.Count || index == _currentIndex)
                return;
            _form.ChangeEntityTime(_versions[index]);
        }

        /// <summary>
        /// Opens the current version with the values of the shown one; saving it makes them the
        /// record's values again.
        /// </summary>
        private void ApplyShownVersion()
        {
            _form.ChangeEntityTime(_versions[_versions.Count - 1], _form.EditContext.EntityModel);
        }

        private void gridVersions_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                OpenVersion(e.RowIndex);
        }

        private void InitializeComponent()
        {
            gridVersions = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)gridVersions).BeginInit();
            SuspendLayout();

            gridVersions.AllowUserToAddRows = false;
            gridVersions.AllowUserToDeleteRows = false;
            gridVersions.AllowUserToResizeRows = false;
            gridVersions.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridVersions.BackgroundColor = SystemColors.Window;
            gridVersions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridVersions.Dock = DockStyle.Fill;
            gridVersions.MultiSelect = false;
            gridVersions.Name = "gridVersions";
            gridVersions.ReadOnly = true;
            gridVersions.RowHeadersVisible = false;
            gridVersions.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridVersions.Columns.Add(new DataGridViewTextBoxColumn { Name = "columnNumber", HeaderText = "№", FillWeight = 20, SortMode = DataGridViewColumnSortMode.NotSortable });
            gridVersions.Columns.Add(new DataGridViewTextBoxColumn { Name = "columnSigned", HeaderText = "Підписано", FillWeight = 40, SortMode = DataGridViewColumnSortMode.NotSortable });
            gridVersions.Columns.Add(new DataGridViewTextBoxColumn { Name = "columnOutdated", HeaderText = "Діяла до", FillWeight = 40, SortMode = DataGridViewColumnSortMode.NotSortable });
            gridVersions.CellDoubleClick += gridVersions_CellDoubleClick;

            Controls.Add(gridVersions);
            Name = "HistoryControl";
            Size = new Size(540, 340);
            ((System.ComponentModel.ISupportInitialize)gridVersions).EndInit();
            ResumeLayout(false);
        }
    }
}
