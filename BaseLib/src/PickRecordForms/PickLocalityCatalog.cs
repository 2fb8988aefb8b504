using System;
using System.Linq;
using System.Windows.Forms;
using AsyncOpLib;
using BaseLib.DbUtils;
using ModelLayer;
using ProxyService.CRMWebService;

namespace BaseLib.PickRecordForms
{
    /// <summary>
    /// Tree picker over the locality catalog (regions, districts, cities, villages, ...). A level is
    /// read from the cached catalog only when its parent is expanded, so the whole catalog is never
    /// loaded at once. A locality assigned to SelectedItem before the dialog is shown is expanded
    /// to and selected.
    /// </summary>
    public class PickLocalityCatalog : Form
    {
        /// <summary>
        /// Text of the placeholder child that gives a not yet expanded node its expand mark.
        /// </summary>
        private const string LoadingNodeText = "...";

        private TreeView trwLocality;
        private TextBox edtPath;
        private Button btnOK;
        private Button btnCancel;
        private Panel panelButtons;

        public LocalityCatalogView SelectedItem { get; set; }

        public PickLocalityCatalog()
        {
            InitializeLayout();
            Load += PickLocalityCatalog_Load;
        }

        private void PickLocalityCatalog_Load(object sender, EventArgs e)
        {
            trwLocality.BeginUpdate();
            try
            {
                trwLocality.Nodes.Clear();
                AddChildNodes(trwLocality.Nodes, CachedStorage.Instance.GetLocalityCatalog(null));
            }
            finally
            {
                trwLocality.EndUpdate();
            }

            if (SelectedItem != null && SelectedItem.Id > 0)
            {
                SelectPath(SelectedItem);
            }
            UpdateState();
        }

        /// <summary>
        /// Expands the tree along the path of the given locality and selects it. The path comes
        /// leaf-first from the server, so it is walked from its end.
        /// </summary>
        private void SelectPath(LocalityCatalogView locality)
        {
            LocalityCatalogView[] path = null;
            SimpleAsync.Execute(async () => { path = await locality.GetPath().ConfigureAwait(false); });
            if (path == null || path.Length == 0)
                return;

            TreeNodeCollection level = trwLocality.Nodes;
            TreeNode found = null;
            for (int index = path.Length - 1; index >= 0; index--)
            {
                var id = path[index].Id;
                found = level.Cast<TreeNode>().FirstOrDefault(node => (node.Tag as LocalityCatalogView)?.Id == id);
                if (found == null)
                    break;
                if (index > 0)
                {
                    EnsureChildrenLoaded(found);
                    found.Expand();
                    level = found.Nodes;
                }
            }

            if (found != null)
            {
                trwLocality.SelectedNode = found;
                found.EnsureVisible();
            }
        }

        private static void AddChildNodes(TreeNodeCollection nodes, LocalityCatalogView[] items)
        {
            if (items == null)
                return;

            foreach (var item in items.OrderBy(item => item.InsideParentNum).ThenBy(item => item.DisplayName))
            {
                var node = nodes.Add(FormatNodeText(item));
                node.Tag = item;
                // Whether the entry has children is known only after asking, so every node starts
                // with a placeholder and is checked on first expansion.
                node.Nodes.Add(new TreeNode(LoadingNodeText));
            }
        }

        private static string FormatNodeText(LocalityCatalogView item)
        {
            return string.IsNullOrEmpty(item.DisplayName) ? item.LocalityName : item.DisplayName;
        }

        /// <summary>
        /// Replaces the placeholder of a node by its real children; a node without children loses
        /// its expand mark.
        /// </summary>
        private void EnsureChildrenLoaded(TreeNode node)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Tag == null && node.Nodes[0].Text == LoadingNodeText)
            {
                var item = (LocalityCatalogView)node.Tag;
                LocalityCatalogView[] children = null;
                Cursor = Cursors.WaitCursor;
                try
                {
                    SimpleAsync.Execute(() => { children = CachedStorage.Instance.GetLocalityCatalog(item.Id); });
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
                trwLocality.BeginUpdate();
                node.Nodes.Clear();
                AddChildNodes(node.Nodes, children);
                trwLocality.EndUpdate();
            }
        }

        private void trwLocality_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            EnsureChildrenLoaded(e.Node);
        }

        private void trwLocality_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateState();
        }

        private void UpdateState()
        {
            var node = trwLocality.SelectedNode;
            btnOK.Enabled = node?.Tag is LocalityCatalogView;
            // The path box shows the chosen place root-first, as the pickers display it.
            edtPath.Text = node == null
                ? string.Empty
                : string.Join(" > ", AncestorsAndSelf(node).Reverse().Select(item => item.Text));
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> AncestorsAndSelf(TreeNode node)
        {
            for (var current = node; current != null; current = current.Parent)
                yield return current;
        }

        private void trwLocality_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Double-clicking a leaf picks it; on a node with children it only expands or
            // collapses, as a tree view does.
            if (e.Node?.Tag is LocalityCatalogView && e.Node.Nodes.Count == 0)
            {
                trwLocality.SelectedNode = e.Node;
                btnOK_Click(sender, e);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (trwLocality.SelectedNode?.Tag is LocalityCatalogView item)
            {
                SelectedItem = item;
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeLayout()
        {
            trwLocality = new TreeView();
            edtPath = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            panelButtons = new Panel();
            panelButtons.SuspendLayout();
            SuspendLayout();

            trwLocality.Dock = DockStyle.Fill;
            trwLocality.HideSelection = false;
            trwLocality.Name = "trwLocality";
            trwLocality.TabIndex = 0;
            trwLocality.BeforeExpand += trwLocality_BeforeExpand;
            trwLocality.AfterSelect += trwLocality_AfterSelect;
            trwLocality.NodeMouseDoubleClick += trwLocality_NodeMouseDoubleClick;

            edtPath.Dock = DockStyle.Top;
            edtPath.ReadOnly = true;
            edtPath.TabStop = false;
            edtPath.Name = "edtPath";

            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new System.Drawing.Point(282, 9);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(88, 27);
            btnOK.TabIndex = 1;
            btnOK.Text = "Вибрати";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;

            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(376, 9);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(88, 27);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Скасувати";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;

            panelButtons.Controls.Add(btnOK);
            panelButtons.Controls.Add(btnCancel);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Size = new System.Drawing.Size(474, 45);
            panelButtons.Name = "panelButtons";

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(474, 480);
            Controls.Add(trwLocality);
            Controls.Add(edtPath);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimumSize = new System.Drawing.Size(300, 300);
            Name = "PickLocalityCatalog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Довідник населених пунктів";
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
