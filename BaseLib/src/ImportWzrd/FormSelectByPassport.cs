/*
 * Lets the user pick a personal-data folder and a country, type a passport series and number, and
 * confirm a record file named from them. RefreshDirectoryContent runs in the constructor and again
 * after a folder pick, after the path box loses focus and after a country change; it scans the
 * folder for files that start with the country prefix and offers their passport parts as
 * autocomplete suggestions. OK closes the dialog only when the built file exists, and the caller
 * then reads FileName and LastUsedPath.
 */
using BaseLib.ListItems;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BaseLib.ImportWzrd
{
    public class FormSelectByPassport : Form
    {
        const string fileExtension = "xml";

        private IContainer components;
        private Label label1;
        private TextBox edtPath;
        private Label label2;
        private TextBox edtPassport;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonPickCatalog;
        private FolderBrowserDialog pickPersonalDataFolder;
        private ComboBox comboBoxCountry;
        private Label label3;

        public string CountryCode { get { return comboBoxCountry.Text; } }
        /// <summary>
        /// For example, country text "AB" and passport "XY123456" give "AB-XY123456.xml". The
        /// extension is stored without its dot, and the format string adds it.
        /// </summary>
        public string FileNameWithoutPath { get { return string.Format("{0}-{1}.{2}", CountryCode, edtPassport.Text, fileExtension); } }
        public string FileName { get { return Path.Combine(LastUsedPath, FileNameWithoutPath); } }
        public string LastUsedPath { get; private set; }

        public FormSelectByPassport(string lastUsedPath)
        {
            InitializeComponent();
            LastUsedPath = lastUsedPath;
            edtPath.Text = LastUsedPath;

            CountryListItem.FillComboBox(comboBoxCountry, DbUtils.CachedStorage.Instance.Countries, true, 804);

            RefreshDirectoryContent();
            edtPassport.Focus();
        }

        private void RefreshDirectoryContent()
        {
            // The path box is copied into LastUsedPath before the existence check, so FileName
            // follows the typed folder even when that folder does not exist; in that case no
            // suggestions are loaded.
            LastUsedPath = edtPath.Text;
            if (!Directory.Exists(LastUsedPath))
                return;
            string spec = $"{CountryCode}-*.{fileExtension}";
            // With country "AB" the pattern is "AB-*.xml", and a file "AB-XY123456.xml" becomes
            // the suggestion "XY123456".
            string replaceStr = CountryCode + "-";
            var fileList = Directory.EnumerateFiles(LastUsedPath, spec, SearchOption.TopDirectoryOnly)
                .Select(item => Path.GetFileNameWithoutExtension(item).Replace(replaceStr, string.Empty));

            edtPassport.AutoCompleteSource = AutoCompleteSource.CustomSource;
            edtPassport.AutoCompleteCustomSource.AddRange(fileList.ToArray());
            edtPassport.AutoCompleteMode = AutoCompleteMode.SuggestAppend;            
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult closes the modal form. When the file is missing, a message
            // names the file and the folder, and the dialog stays open so the user can correct the
            // input.
            if (File.Exists(FileName))
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                return;
            }

            MessageBox.Show(string.Format(ImportWzrdRes.MsgFileNotFoundFormat, FileNameWithoutPath, LastUsedPath), ImportWzrdRes.MsgTitle,
                             MessageBoxButtons.OK, MessageBoxIcon.Error);                
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void buttonPickCatalog_Click(object sender, EventArgs e)
        {
            if (pickPersonalDataFolder.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                edtPath.Text = pickPersonalDataFolder.SelectedPath;
                RefreshDirectoryContent();
            }
        }

        /// <summary>
        /// A typed path takes effect only when focus leaves the box.
        /// </summary>
        private void edtPath_Leave(object sender, EventArgs e)
        {
            RefreshDirectoryContent();
        }

        private void comboBoxCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshDirectoryContent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSelectByPassport));
            this.label1 = new Label();
            this.edtPath = new TextBox();
            this.label2 = new Label();
            this.edtPassport = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.buttonPickCatalog = new Button();
            this.pickPersonalDataFolder = new FolderBrowserDialog();
            this.comboBoxCountry = new ComboBox();
            this.label3 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(14, 10);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(198, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Каталог з персональними даними:";
            // 
            // edtPath
            // 
            this.edtPath.Location = new Point(18, 29);
            this.edtPath.Margin = new Padding(4, 3, 4, 3);
            this.edtPath.Name = "edtPath";
            this.edtPath.Size = new Size(377, 23);
            this.edtPath.TabIndex = 3;
            this.edtPath.Leave += new EventHandler(this.edtPath_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(111, 55);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(147, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Серія та номер паспорту:";
            // 
            // edtPassport
            // 
            this.edtPassport.Location = new Point(115, 74);
            this.edtPassport.Margin = new Padding(4, 3, 4, 3);
            this.edtPassport.Name = "edtPassport";
            this.edtPassport.Size = new Size(280, 23);
            this.edtPassport.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(214, 106);
            this.buttonOK.Margin = new Padding(4, 3, 4, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(88, 27);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new Point(307, 106);
            this.buttonCancel.Margin = new Padding(4, 3, 4, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(88, 27);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Скасувати";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonPickCatalog
            // 
            this.buttonPickCatalog.Image = (Image)resources.GetObject("buttonPickCatalog.Image");
            this.buttonPickCatalog.Location = new Point(402, 28);
            this.buttonPickCatalog.Margin = new Padding(4, 3, 4, 3);
            this.buttonPickCatalog.Name = "buttonPickCatalog";
            this.buttonPickCatalog.Size = new Size(25, 25);
            this.buttonPickCatalog.TabIndex = 4;
            this.buttonPickCatalog.UseVisualStyleBackColor = true;
            this.buttonPickCatalog.Click += new EventHandler(this.buttonPickCatalog_Click);
            // 
            // pickPersonalDataFolder
            // 
            this.pickPersonalDataFolder.ShowNewFolderButton = false;
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Location = new Point(18, 74);
            this.comboBoxCountry.Margin = new Padding(4, 3, 4, 3);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new Size(89, 23);
            this.comboBoxCountry.TabIndex = 5;
            this.comboBoxCountry.SelectedIndexChanged += new EventHandler(this.comboBoxCountry_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(14, 55);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(46, 15);
            this.label3.TabIndex = 6;
            this.label3.Text = "Країна:";
            // 
            // FormSelectByPassport
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(440, 144);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxCountry);
            this.Controls.Add(this.buttonPickCatalog);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.edtPassport);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.edtPath);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Margin = new Padding(4, 3, 4, 3);
            this.Name = "FormSelectByPassport";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Вибір файлу персональних даних";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
