using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseLib.DbUtils;

namespace BaseLib.RoleEditor
{
    /// <summary>
    /// The matrix of official roles (columns) and credentials (rows): a checked cell means the role
    /// grants the credential. Clicks change the cells unless the editor is read-only; after OK the
    /// caller sends the changed pairs (EditedItems whose item IsChanged).
    /// </summary>
    public class FormRoleEditor : Form
    {
        private readonly RoleCredentialController _controller;
        private ListView listMatrix;
        private Label labelHint;
        private Panel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;

        /// <param name="activeItems">The credentials each role grants now.</param>
        /// <param name="isReadOnly">Shows the matrix without letting it change.</param>
        public FormRoleEditor(RoleCredentialPair[] activeItems, bool isReadOnly)
        {
            InitializeComponent();

            _controller = new RoleCredentialController(listMatrix, isReadOnly,
                CachedStorage.Instance.Credentials, CachedStorage.Instance.OfficialRoles, activeItems);
            _controller.StateChanged += (_, _) => buttonOK.Enabled = true;

            // Nothing can change in a read-only matrix, so only closing is offered.
            buttonOK.Visible = !isReadOnly;
            buttonOK.Enabled = false;
            buttonCancel.Text = isReadOnly ? "Закрити" : "Скасувати";
            labelHint.Text = isReadOnly
                ? "Права ролей (лише перегляд)."
                : "Клацніть клітинку, щоб надати роль право або забрати його.";
        }

        /// <summary>
        /// Every pair the matrix holds: those it was opened with and those added by clicks; the
        /// changed ones are marked by their item's IsChanged.
        /// </summary>
        public RoleCredentialPair[] EditedItems => _controller.EditedItems.ToArray();

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            listMatrix = new ListView();
            labelHint = new Label();
            panelButtons = new Panel();
            buttonOK = new Button();
            buttonCancel = new Button();
            panelButtons.SuspendLayout();
            SuspendLayout();

            listMatrix.Dock = DockStyle.Fill;
            listMatrix.FullRowSelect = true;
            listMatrix.GridLines = true;
            listMatrix.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listMatrix.HideSelection = false;
            listMatrix.MultiSelect = false;
            listMatrix.Name = "listMatrix";
            listMatrix.TabIndex = 0;
            listMatrix.UseCompatibleStateImageBehavior = false;
            listMatrix.View = View.Details;

            labelHint.Dock = DockStyle.Top;
            labelHint.Name = "labelHint";
            labelHint.Padding = new Padding(4, 4, 4, 0);
            labelHint.Size = new Size(700, 24);

            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.Location = new Point(494, 10);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(95, 28);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "ОК";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;

            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(595, 10);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(95, 28);
            buttonCancel.TabIndex = 2;
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;

            panelButtons.Controls.Add(buttonOK);
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(700, 48);

            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(700, 520);
            Controls.Add(listMatrix);
            Controls.Add(labelHint);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimumSize = new Size(400, 300);
            Name = "FormRoleEditor";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Права ролей";
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
