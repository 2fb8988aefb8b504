using Grpc.Core;
using ProxyService;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

#nullable enable

namespace ErrorLib.ErrorMsg {
	/// <summary>
	/// Use this class instead of MessageBox class for any error displaying in application,
	/// so all presentation changes will be centralized in this class
	/// </summary>
	public partial class ExceptionForm : Form {

		private Exception? _exc;
		/// <summary>
		/// The icons are converted once and shared by every instance, so they are not disposed with
		/// a form.
		/// </summary>
		private static Bitmap _imgInfo = SystemIcons.Information.ToBitmap();

		private static Bitmap _imgWarning = SystemIcons.Warning.ToBitmap();
		
		private static Bitmap _imgError = SystemIcons.Error.ToBitmap();
		
		/// <summary>
		/// Create new ExceptionForm
		/// </summary>
		/// <param name="severity">Info type, default is Error</param>
		/// <param name="facility">The module where this problem is occurred</param>
		/// <param name="error">Error code</param>
		/// <param name="causedBy">This wrong is caused by this exception</param>
		public static void Show(FlexiCRMSeverity severity, FlexiCRMFacilityCode facility, FlexiCRMErrorCode error,
			Exception causedBy) {
			Show(new FlexiCRMException(facility, error, causedBy));
		}

		/// <summary>
		/// Create a new ExceptionForm
		/// </summary>
		/// <param name="severity"></param>
		/// <param name="facility"></param>
		/// <param name="error"></param>
		/// <param name="formatParam"></param>
		public static void Show(FlexiCRMSeverity severity, FlexiCRMFacilityCode facility, FlexiCRMErrorCode error,
			params object[] formatParam) {
			// Only Error severity is logged; Info and Warning messages are shown without a log
			// entry.
			if (severity == FlexiCRMSeverity.Error) {
				ErrorCollector.WriteLog(new FlexiCRMException(facility, error, null, formatParam));
			}
			new ExceptionForm(severity, FlexiCRMException.FormatMessage(facility, error, null, formatParam), null).ShowDialog();
		}

		/// <summary>
		/// Create a new ExceptionForm
		/// </summary>
		/// <param name="exc"></param>
		public static void Show(FlexiCRMException exc) {
			ErrorCollector.WriteLog(exc);

			new ExceptionForm(FlexiCRMSeverity.Error, exc.Message, exc).ShowDialog();
		}
		
		/// <summary>
		/// Create a new ExceptionForm
		/// </summary>
		/// <param name="exc"></param>
		public static void Show(Exception exc) {
			ErrorCollector.WriteLog(exc);

			new ExceptionForm(FlexiCRMSeverity.Error, exc.Message, exc).ShowDialog();
		}


		private void FillDetails() {
			StringBuilder builder = new StringBuilder();
			ErrorCollector.FormatException(builder, _exc);
			textBoxDetails.Text = builder.ToString();
		}

		private string _msg = String.Empty;

		public ExceptionForm(FlexiCRMSeverity severity, string msg, Exception? exc) {
			// Walks the whole InnerException chain, so an RpcException nested at any depth is
			// found. It is rethrown through ExceptionDispatchInfo to keep its original stack
			// trace. This runs before InitializeComponent, so no controls are built for an
			// exception passed back to the caller.
			for (Exception? t = exc; t != null; t = t.InnerException)
			{
				// Compares the extracted code against this single code; any
				// other RpcException is shown in the dialog.
				if (t is RpcException re && WSErrorDecoder.ExtractCode(re) == WSErrorCode.SESSION_EXPIRED)
				{
					ExceptionDispatchInfo.Capture(t).Throw();
				}
			}
			InitializeComponent();
			
			// Any severity other than Info or Warning, including undefined enum values, falls
			// through to the error icon and title.
			switch ( severity) {
				case FlexiCRMSeverity.Info:
					pictureBoxError.Image = _imgInfo;
					Text = ErrorDlgRes.TitleInfo;
					break;
				case FlexiCRMSeverity.Warning:
					pictureBoxError.Image = _imgWarning;
					Text = ErrorDlgRes.TitleWarning;
					break;
				default:
					pictureBoxError.Image = _imgError;
					Text = ErrorDlgRes.TitleError;
					break;
			}

			// _exc must be set before FillDetails, which formats it; with a null exception the
			// details box is filled from null.
			_exc = exc;
			FillDetails();
			_msg = msg;
			labelErrorMsg.Text = _msg;
			// The More button appears only when there is an exception, so the details can only be
			// revealed when they exist.
			cmdMore.Visible = exc != null;
			ShowDetails(false);
		}
		
		private void ShowDetails( bool isEnable) {
			if (isEnable) {
				textBoxDetails.Visible = true;
				// ShowDetails(true) is only reached from the More button, which then hides itself,
				// so details open once and stay open.
				labelErrorMsg.Text = _msg;
				cmdMore.Visible = !isEnable;
			}
			else {
				textBoxDetails.Visible = false;
			}
		}

		private void cmdMore_Click(object sender, EventArgs e) {
			ShowDetails(true);
		}

		private void cmdClose_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.OK;
		}

		private void cmdCopy_Click(object sender, EventArgs e) {
			// With an exception, the formatted details are copied in place of the short message,
			// whether or not they are visible.
			if (_exc != null) {
				Clipboard.SetText(textBoxDetails.Text);
			}
			else {
				Clipboard.SetText(_msg);
			}
		}

		private void ExceptionForm_Load(object sender, EventArgs e) {
			// An empty Location means no position was set before showing, so the dialog centres
			// itself on the screen.
			if (Location.IsEmpty) {
				CenterToScreen();
			}
		}
	}
}
