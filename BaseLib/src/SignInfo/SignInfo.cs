/*
 * Shows the signature details of an edited record in read-only text boxes. Assigning EditContext
 * stores the context and at once fills the boxes through ShowSignInfo. ShowSignInfo clears every
 * box for a new record or for a context without signing support. Otherwise it copies the dates,
 * the ids, the operator details, the certificate serial number and the verification result, using
 * GetSN to turn the serial number bytes into hex text.
 */
using ProxyService.EditContext;

using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace BaseLib.SignInfo
{
    /// <summary>
    /// Статус електронної сторінки.
    /// </summary>
    public partial class SignInfo : UserControl
    {
        #region EditContext: EditContextBase

        private EditContextBase _editContext;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EditContextBase EditContext
        {
            get { return _editContext; }
            // The display is refreshed on every assignment, including when the same context is
            // assigned again.
            set
            {
                _editContext = value;
                ShowSignInfo(_editContext);
            }
        }

        #endregion EditContext: EditContextBase

        /// <summary>
        /// Each byte becomes two uppercase hex digits, in array order, so {0x0A, 0xFF} gives "0AFF"
        /// and an empty array gives an empty string; the builder's capacity is exactly two
        /// characters per byte.
        /// </summary>
        private string GetSN(byte[] sn)
        {
            var builder = new StringBuilder(sn.Length * 2);
            for (int i = 0; i < sn.Length; i++)
            {
                builder.AppendFormat("{0:X2}", sn[i]);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Показати інформацію про підписані дані електронної сторінки.
        /// </summary>
        /// <param name="ctx">Контекст редагування електронної сторінки.</param>
        private void ShowSignInfo(EditContextBase ctx)
        {
            // Clearing every box before returning keeps values from a previously shown context
            // from staying on screen.
            if (ctx.EditMode == ContextMode.CreateNew || !ctx.IsSignSupported)
            {
                edtCreated.Text = string.Empty;
                edtUpdated.Text = string.Empty;
                edtDeleted.Text = string.Empty;
                edtID.Text = edtES.Text = edtOperatorId.Text = edtTS.Text = string.Empty;
                edtSignerName.Text = string.Empty;
                edtSignerAccount.Text = string.Empty;
                edtCertSN.Text = string.Empty;
                edtResult.Text = string.Empty;
                edtSignTime.Text = string.Empty;
                return;
            }

            // The dates are read from EntityModel but shown only when EntitySignInfo exists;
            // Deleted may be unset and then shows as empty.
            edtCreated.Text = ctx.EntitySignInfo != null ? ctx.EntityModel.Created.ToString() : "";
            edtUpdated.Text = ctx.EntitySignInfo != null ? ctx.EntityModel.Updated.ToString() : "";
            edtDeleted.Text = ctx.EntitySignInfo != null ? ctx.EntityModel.Deleted?.ToString() ?? string.Empty : "";
            edtID.Text = ctx.EntitySignInfo?.EntityId.ToString();
            edtTS.Text = ctx.EntitySignInfo?.Id.ToString();
            edtES.Text = ctx.EntitySignInfo?.SelectedStateId.ToString();
            // Comparing with true turns the null from a missing EntitySignInfo into false, so both
            // a missing record and a missing operator id leave the box empty.
            edtOperatorId.Text = ctx.EntitySignInfo?.OperatorId.HasValue == true ? ctx.EntitySignInfo.OperatorId.ToString() : string.Empty;
            edtSignerName.Text = ctx.EntitySignInfo?.OperatorName ?? string.Empty;
            edtSignerAccount.Text = ctx.EntitySignInfo?.OperatorLogin ?? string.Empty;
            if (ctx.EntitySignInfo?.CertSerialNum is not null)
                edtCertSN.Text = GetSN(ctx.EntitySignInfo.CertSerialNum);
            else edtCertSN.Text = string.Empty;

            // The result code's name is the resource key, and the name itself is shown when no
            // resource matches; a failure cause is appended in brackets, for example "<text>
            // [cause]".
            var resCode = ctx.SignState.ResultCode.ToString();
            var resultText = new StringBuilder(SignInfoRes.ResourceManager.GetString(resCode) ?? resCode);
            if (!string.IsNullOrEmpty(ctx.SignState.FailureCause))
                resultText.Append($" [{ctx.SignState.FailureCause}]");
            edtResult.Text = resultText.ToString();
            // The signing time shown is the Updated value of EntitySignInfo, not of EntityModel.
            edtSignTime.Text = ctx.EntitySignInfo?.Updated.ToString();
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public SignInfo()
        {
            InitializeComponent();
        }

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
