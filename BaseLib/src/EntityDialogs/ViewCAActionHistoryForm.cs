/*
 * Shows one CA action history record read-only in two tabbed tables of caption and value rows. The
 * constructor takes the record and its certificate from the edit context, looks up the end
 * entity's name and the key device's registry number through the service, and fills the rows with
 * AddRow. When the context has no certificate, the certificate tab is dropped. The save button
 * writes the record's raw request bytes to a file chosen in a save dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AsyncOpLib;
using BaseLib.CertInfoControl;
using BaseLib.DbUtils;
using ModelLayer;
using ProxyService.CRMWebService;
using ProxyService.EditContext;

namespace BaseLib.EntityDialogs
{
    /// <summary>
    /// Read-only card of one action sent to the CA: what was asked for whom, when it was asked and
    /// done, with which result, and the certificate it concerned. The request sent to the CA can be
    /// saved to a file.
    /// </summary>
    public class ViewCAActionHistoryForm : Form
    {
        /// <summary>
        /// Kept for the save button, which reads the record's id and request bytes from it.
        /// </summary>
        private readonly CAActionsHistoryEditCtx _editCtx;
        private TabControl tabControl;
        private TabPage tabPageMain;
        private TabPage tabPageCert;
        private TableLayoutPanel tableMain;
        private TableLayoutPanel tableCert;
        private Panel panelButtons;
        private Button buttonSaveRequest;
        private Button buttonClose;
        private SaveFileDialog saveRequestDialog;

        public ViewCAActionHistoryForm(CAActionsHistoryEditCtx editCtx)
        {
            _editCtx = editCtx;
            InitializeComponent();

            var entity = editCtx.Entity;
            // Both texts start empty, so a missing end entity, a missing key device id or a device
            // the service does not find leaves them empty. The end entity row then falls back to
            // the raw id, and the key device row stays blank.
            string pkiEndEntityText = string.Empty;
            string keysDeviceText = string.Empty;
            // The end entity is named the way its picker names it ("type: person").
            var pkiEndEntityNamer = new PickEntityControls.PickPkiEndEntity();
            SimpleAsync.Execute(async () =>
            {
                var pkiEndEntity = await entity.GetPkiEndEntityIdValue().ConfigureAwait(false);
                if (pkiEndEntity != null)
                {
                    pkiEndEntityText = await pkiEndEntityNamer.EntityToDisplay(pkiEndEntity).ConfigureAwait(false);
                }
                if (entity.KeysDeviceId.HasValue)
                {
                    var keysDevice = (await ProxyService.DataSetPager.Service.GetKeysDeviceById(entity.KeysDeviceId.Value).ConfigureAwait(false)).WrapGetEntityById();
                    if (keysDevice != null)
                        keysDeviceText = ModelLayer.Format.RegNumber.FormatRegistryNumber(keysDevice.RegNumber);
                }
            });

            // The namer is needed only for the name lookup above, so it is disposed at once.
            pkiEndEntityNamer.Dispose();

            // A null cached list or no matching type gives the numeric id instead of a name; for
            // example, type 3 missing from the list shows "3".
            var actionType = CachedStorage.Instance.CertActionTypeList?
                .Where(item => item.CertActionTypeId == entity.CertActionTypeId)
                .Select(item => item.Name)
                .FirstOrDefault() ?? entity.CertActionTypeId.ToString();

            AddRow(tableMain, "ID:", entity.CAActionsHistoryId?.ToString());
            AddRow(tableMain, "Дія:", actionType);
            AddRow(tableMain, "Суб'єкт ЕЦП:", string.IsNullOrEmpty(pkiEndEntityText) ? entity.PkiEndEntityId.ToString() : pkiEndEntityText);
            AddRow(tableMain, "Ключовий носій:", keysDeviceText);
            AddRow(tableMain, "Код причини:", entity.CertActionReasonId.ToString());
            AddRow(tableMain, "Подробиці причини:", entity.ReasonDetails, multiline: true);
            AddRow(tableMain, "Запит:", FormatDate(entity.Requested));
            AddRow(tableMain, "Виконання:", FormatDate(entity.Executed));
            AddRow(tableMain, "Результат:", entity.ActionResult?.ToString());
            AddRow(tableMain, "Створено:", FormatDate(entity.Created));
            AddRow(tableMain, "Оновлено:", FormatDate(entity.Updated));

            var cert = editCtx.CertificateLink;
            if (cert != null)
            {
                // Each byte becomes two uppercase hex digits in array order, so {0x0A, 0xFF} shows
                // "0AFF"; a null serial shows nothing.
                AddRow(tableCert, PkiParamRes.CertSerialNumber + ":", cert.CertSerialNum == null ? string.Empty : string.Concat(cert.CertSerialNum.Select(b => b.ToString("X2"))));
                AddRow(tableCert, PkiParamRes.Issued + ":", FormatDate(cert.Issued));
                AddRow(tableCert, PkiParamRes.CertValidFrom + ":", FormatDate(cert.CertValidFrom));
                AddRow(tableCert, PkiParamRes.CertValidBefore + ":", FormatDate(cert.CertValidBefore));
                AddRow(tableCert, PkiParamRes.KeyValidFrom + ":", FormatDate(cert.KeyValidFrom));
                AddRow(tableCert, PkiParamRes.KeyValidBefore + ":", FormatDate(cert.KeyValidBefore));
                AddRow(tableCert, PkiParamRes.RevokeDate + ":", FormatDate(cert.Revoked));
                AddRow(tableCert, PkiParamRes.BlockDate + ":", FormatDate(cert.Blocked));
                AddRow(tableCert, PkiParamRes.StartCert + ":", cert.IsStartCert ? PkiParamRes.Yes : PkiParamRes.No);
            }
            else
            {
                // An action without a certificate (e.g. a refused request) has no second page.
                tabControl.TabPages.Remove(tabPageCert);
            }

            // The button is disabled when the request is null or zero bytes long, because there is
            // nothing to save then.
            buttonSaveRequest.Enabled = entity.UserRequest != null && entity.UserRequest.Length > 0;
        }

        private static string FormatDate(DateTime? value)
        {
            // Null and DateTime.MinValue both count as no date and give an empty box; other values
            // use the current culture's short date and short time ("g").
            return value.HasValue && value.Value != DateTime.MinValue ? value.Value.ToString("g") : string.Empty;
        }

        private static void AddRow(TableLayoutPanel table, string caption, string value, bool multiline = false)
        {
            // The new row goes at index RowCount, which CreateTable starts at 0, so rows are
            // numbered in the order they are added. The caption sits in column 0 and a read-only
            // text box in column 1, which is 60 pixels high with a vertical scroll bar when
            // multiline and 23 pixels otherwise.
            int row = table.RowCount;
            table.RowCount = row + 1;
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.Controls.Add(new Label
            {
                Anchor = AnchorStyles.Left | AnchorStyles.Top,
                AutoSize = true,
                Margin = new Padding(3, 6, 3, 3),
                Text = caption
            }, 0, row);
            table.Controls.Add(new TextBox
            {
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
                BackColor = SystemColors.Window,
                Multiline = multiline,
                Height = multiline ? 60 : 23,
                ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None,
                ReadOnly = true,
                Text = value ?? string.Empty
            }, 1, row);
        }

        private void buttonSaveRequest_Click(object sender, EventArgs e)
        {
            // The suggested name carries the record id: id 42 gives request-42.p10, and a null id
            // gives request-.p10.
            saveRequestDialog.FileName = string.Format("request-{0}.p10", _editCtx.Entity.CAActionsHistoryId);
            if (saveRequestDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // Only IO and access errors are caught and shown in the error form; any other
                    // exception leaves the handler.
                    File.WriteAllBytes(saveRequestDialog.FileName, _editCtx.Entity.UserRequest);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    ErrorLib.ErrorMsg.ExceptionForm.Show(ErrorLib.FlexiCRMSeverity.Error, ErrorLib.FlexiCRMFacilityCode.CAActionsHistoryNavigator,
                        ErrorLib.FlexiCRMErrorCode.ErrorSaveFile, ex);
                }
            }
        }

        private static TableLayoutPanel CreateTable(string name)
        {
            // RowCount starts at 0 so AddRow can append rows one at a time. The caption column
            // sizes to its text and the value column takes the rest of the width.
            var table = new TableLayoutPanel
            {
                AutoScroll = true,
                ColumnCount = 2,
                Dock = DockStyle.Fill,
                Name = name,
                Padding = new Padding(4),
                RowCount = 0
            };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            return table;
        }

        /// <summary>
        /// Both tabs are always built here; the constructor removes the certificate tab afterwards
        /// when there is no certificate. Close is both the accept and the cancel button, so Enter
        /// and Esc both press Close, whose DialogResult is Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl = new TabControl();
            tabPageMain = new TabPage();
            tabPageCert = new TabPage();
            tableMain = CreateTable("tableMain");
            tableCert = CreateTable("tableCert");
            panelButtons = new Panel();
            buttonSaveRequest = new Button();
            buttonClose = new Button();
            saveRequestDialog = new SaveFileDialog();
            tabControl.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            tabPageMain.Controls.Add(tableMain);
            tabPageMain.Name = "tabPageMain";
            tabPageMain.Text = "Основне";
            tabPageMain.UseVisualStyleBackColor = true;

            tabPageCert.Controls.Add(tableCert);
            tabPageCert.Name = "tabPageCert";
            tabPageCert.Text = "Сертифікат";
            tabPageCert.UseVisualStyleBackColor = true;

            tabControl.Controls.Add(tabPageMain);
            tabControl.Controls.Add(tabPageCert);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Name = "tabControl";
            tabControl.TabIndex = 0;

            buttonSaveRequest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonSaveRequest.Location = new Point(10, 9);
            buttonSaveRequest.Name = "buttonSaveRequest";
            buttonSaveRequest.Size = new Size(130, 28);
            buttonSaveRequest.TabIndex = 1;
            buttonSaveRequest.Text = "Зберегти запит...";
            buttonSaveRequest.UseVisualStyleBackColor = true;
            buttonSaveRequest.Click += buttonSaveRequest_Click;

            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new Point(372, 9);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(95, 28);
            buttonClose.TabIndex = 2;
            buttonClose.Text = "Закрити";
            buttonClose.UseVisualStyleBackColor = true;

            panelButtons.Controls.Add(buttonSaveRequest);
            panelButtons.Controls.Add(buttonClose);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(478, 46);

            saveRequestDialog.Filter = "Запит на сертифікат|*.p10;*.req|Усі файли|*.*";

            AcceptButton = buttonClose;
            CancelButton = buttonClose;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(478, 460);
            Controls.Add(tabControl);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "ViewCAActionHistoryForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Дія ЦС";
            tabControl.ResumeLayout(false);
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The save dialog is a component created here and never placed in Controls, so
            // disposing the form's controls does not reach it; it is disposed here instead.
            if (disposing)
                saveRequestDialog.Dispose();
            base.Dispose(disposing);
        }
    }
}
