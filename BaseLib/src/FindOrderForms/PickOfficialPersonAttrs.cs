/*
 * Builds a two-column table with four labelled search fields. The captions sit on the left and the
 * editors stretch across the right, and a fifth row takes the leftover height. At run time the
 * role list is filled from the cached official roles, using their names with empty ones dropped
 * and duplicates removed.
 */
using System.Linq;
using System.Windows.Forms;
using BaseLib.DbUtils;

namespace BaseLib.FindOrderForms
{
    /// <summary>
    /// The official person part of a find form: organization, unit, position and role, each
    /// searched by name. The form that hosts it binds the four fields to its filter.
    /// </summary>
    public class PickOfficialPersonAttrs : UserControl
    {
        private TableLayoutPanel tableLayout;
        private Label labelOrganization;
        private Label labelOrgUnitName;
        private Label labelPositionName;
        private Label labelRole;
        internal TextBox edtOrganization;
        internal TextBox edtOrgUnitName;
        internal TextBox edtPositionName;
        /// <summary>
        /// Offers the names of the known roles; any text may be typed, so the host reads its Text
        /// when the search is confirmed.
        /// </summary>
        internal ComboBox edtRole;

        public PickOfficialPersonAttrs()
        {
            InitializeComponent();

            // The role names are loaded only at run time, so design mode does not read the cache.
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                edtRole.Items.AddRange(CachedStorage.Instance.OfficialRoles
                    .Select(role => role.RoleName).Where(name => !string.IsNullOrEmpty(name)).Distinct().ToArray());
            }
        }

        private void InitializeComponent()
        {
            tableLayout = new TableLayoutPanel();
            labelOrganization = new Label();
            labelOrgUnitName = new Label();
            labelPositionName = new Label();
            labelRole = new Label();
            edtOrganization = new TextBox();
            edtOrgUnitName = new TextBox();
            edtPositionName = new TextBox();
            edtRole = new ComboBox();
            tableLayout.SuspendLayout();
            SuspendLayout();

            tableLayout.ColumnCount = 2;
            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayout.RowCount = 5;
            for (int i = 0; i < 4; i++)
                tableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayout.Dock = DockStyle.Fill;
            tableLayout.Name = "tableLayout";

            AddRow(0, labelOrganization, "Організація:", edtOrganization, "edtOrganization");
            AddRow(1, labelOrgUnitName, "Підрозділ:", edtOrgUnitName, "edtOrgUnitName");
            AddRow(2, labelPositionName, "Посада:", edtPositionName, "edtPositionName");
            edtRole.DropDownStyle = ComboBoxStyle.DropDown;
            AddRow(3, labelRole, "Роль:", edtRole, "edtRole");

            Controls.Add(tableLayout);
            Name = "PickOfficialPersonAttrs";
            Size = new System.Drawing.Size(294, 139);
            tableLayout.ResumeLayout(false);
            tableLayout.PerformLayout();
            ResumeLayout(false);
        }

        private void AddRow(int row, Label label, string labelText, Control field, string fieldName)
        {
            label.Anchor = AnchorStyles.Left;
            label.AutoSize = true;
            label.Text = labelText;
            field.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            field.Name = fieldName;
            // TabIndex follows the row number, so Tab moves top to bottom from organization (0) to
            // role (3).
            field.TabIndex = row;
            tableLayout.Controls.Add(label, 0, row);
            tableLayout.Controls.Add(field, 1, row);
        }
    }
}
