/*
 * Shows a record's signature check as an icon and a one-line text. Assigning EditContext redraws
 * the state at once through ShowSignState, which builds the text from the context's SignState and
 * EntitySignInfo and chooses the icon and colour by the result code. SetStateImage owns the bitmap
 * shown and frees the one it replaces; Dispose frees the last one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ProxyService.EditContext;
using ModelSignProvider;

namespace BaseLib.SignInfo
{
    /// <summary>
    /// One-line signature state of a record for the footer of its dialog: an icon and the result
    /// of the signature check, with who signed and when. The full details are on the SignInfo tab.
    /// </summary>
    public class MiniSignInfo : UserControl
    {
        private PictureBox pictureState;
        private Label labelState;

        #region EditContext: EditContextBase

        private EditContextBase _editContext;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EditContextBase EditContext
        {
            get { return _editContext; }
            set
            {
                _editContext = value;
                // As with SignInfo, the state is shown at once, so assign a loaded context.
                ShowSignState(_editContext);
            }
        }

        #endregion EditContext: EditContextBase

        public MiniSignInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new record, or one whose type is not signed, shows nothing.
        /// </summary>
        private void ShowSignState(EditContextBase ctx)
        {
            // A null context is treated like a new or unsigned record; the icon and text are
            // cleared so the control does not keep a previous record's state.
            if (ctx == null || ctx.EditMode == ContextMode.New || !ctx.IsSignSupported)
            {
                SetStateImage(null);
                labelState.Text = string.Empty;
                return;
            }

            var code = ctx.SignState.ResultCode;
            // The resource key is the enum member name; a code with no entry is shown by that name
            // itself.
            var text = new StringBuilder(SignInfoRes.ResourceManager.GetString(code.ToString()) ?? code.ToString());
            if (!string.IsNullOrEmpty(ctx.SignState.FailureCause))
                text.Append($" [{ctx.SignState.FailureCause}]");

            var signInfo = ctx.EntitySignInfo;
            // For example, with name N, login l and a failure cause x, the text becomes "<result>
            // [x]: N (l), <Updated>"; a null name with a login leaves the name part empty.
            if (signInfo != null && (signInfo.OperatorName != null || signInfo.OperatorLogin != null))
            {
                text.Append(": ");
                text.Append(signInfo.OperatorName ?? string.Empty);
                if (!string.IsNullOrEmpty(signInfo.OperatorLogin))
                    text.Append($" ({signInfo.OperatorLogin})");
                text.Append($", {signInfo.Updated}");
            }

            labelState.Text = text.ToString();

            // A valid (verified) signature is marked as information, a record not yet signed as a
            // warning, anything else as an error.
            if (code == SignVerifyResultCode.Valid || code == SignVerifyResultCode.Success)
            {
                SetStateImage(SystemIcons.Information);
                labelState.ForeColor = SystemColors.ControlText;
            }
            else if (code == SignVerifyResultCode.NotSignedYet)
            {
                SetStateImage(SystemIcons.Warning);
                labelState.ForeColor = SystemColors.ControlText;
            }
            else
            {
                SetStateImage(SystemIcons.Error);
                labelState.ForeColor = Color.Red;
            }
            // The label cuts long text with an ellipsis, so the tooltip carries the whole line.
            toolTip.SetToolTip(labelState, labelState.Text);
        }

        private ToolTip toolTip;

        private void SetStateImage(Icon icon)
        {
            // ToBitmap makes a new bitmap on each call. The old one is disposed only after it is
            // swapped out, so the box never holds a disposed image.
            var old = pictureState.Image;
            pictureState.Image = icon?.ToBitmap();
            old?.Dispose();
        }

        private void InitializeComponent()
        {
            pictureState = new PictureBox();
            labelState = new Label();
            toolTip = new ToolTip();
            ((ISupportInitialize)pictureState).BeginInit();
            SuspendLayout();

            pictureState.Dock = DockStyle.Left;
            pictureState.Name = "pictureState";
            pictureState.Size = new Size(20, 20);
            pictureState.SizeMode = PictureBoxSizeMode.Zoom;
            pictureState.TabStop = false;

            labelState.AutoEllipsis = true;
            labelState.Dock = DockStyle.Fill;
            labelState.Name = "labelState";
            labelState.Padding = new Padding(3, 0, 0, 0);
            labelState.TextAlign = ContentAlignment.MiddleLeft;

            Controls.Add(labelState);
            Controls.Add(pictureState);
            Name = "MiniSignInfo";
            Size = new Size(439, 22);
            ((ISupportInitialize)pictureState).EndInit();
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip?.Dispose();
                // The last state bitmap is owned by this control and is freed here.
                pictureState.Image?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
