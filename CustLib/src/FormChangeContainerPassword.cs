/*
 * Dialog that changes the password of the crypto container at the configured path. OK loads the
 * container with the old password and sets the new one only if the load succeeds. On success,
 * NewPassword holds the new text and the dialog closes with OK. On failure, an error form chosen
 * by the error code is shown and the dialog stays open. OK is enabled only when the old password
 * is non-empty and both new entries are non-empty and equal.
 */
using CipherLtd.PKI;
using ErrorLib;
using System;
using System.Windows.Forms;
using static ErrorLib.FlexiCRMErrorCode;

namespace CustLib
{
	internal partial class FormChangeContainerPassword : Form
	{
		private readonly PKI.PkiCipherCfg _pkiRuntimeConfig;

		public string NewPassword { get; private set; }

		public FormChangeContainerPassword(PKI.PkiCipherCfg cipherPkiSettings)
		{
			InitializeComponent();

			_pkiRuntimeConfig = cipherPkiSettings;
			// Appends the container path to the designer title, so the user sees which container
			// is being changed.
			Text += " " + _pkiRuntimeConfig.ContainerPath;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The context is disposed after each attempt, whether it succeeded or failed.
			using (var cipherCtx = new CiXCtx())
			{
				var res = cipherCtx.Load(_pkiRuntimeConfig.ContainerPath, edtOldPwd.Text);
				if (res.IsSuccessful)
					res = cipherCtx.SetNewPassword(edtNewPwd1.Text);

				if (res.IsSuccessful)
				{
					NewPassword = edtNewPwd1.Text;
					DialogResult = DialogResult.OK;
				}
				else if (res.ErrorCode == CixErrCode.ERR_HASPWD)
				{
					// ERR_HASPWD is reported as an invalid old password. ERR_NOPWD is reported as
					// a device whose password cannot be changed. Any other code wraps the result
					// in a CiXException.
					ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.error, FlexiCRMFacilityCode.Winapi, ErrorCodeInvalidPassword);
				}
				else if (res.ErrorCode == CixErrCode.ERR_NOPWD)
				{
					ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.error, FlexiCRMFacilityCode.Winapi,
						ErrorCodeCantChangeNonfilePassword);
				}
				else
				{
					ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.error, FlexiCRMFacilityCode.Winapi, ErrLoadCtxNoErrCodeMessage, new CiXException(res, "LoadCtx"));
				}
			}
		}

		private void edtPwd_TextChanged(object sender, EventArgs e)
		{
			// Shared by all three password boxes. For example, old "a" with new "x"/"x" enables
			// OK, while new "x"/"y" or an empty old password disables it.
			buttonOK.Enabled =
				!string.IsNullOrEmpty(edtOldPwd.Text) &&
				!string.IsNullOrEmpty(edtNewPwd1.Text) &&
				(edtNewPwd1.Text == edtNewPwd2.Text);
		}
	}
}
