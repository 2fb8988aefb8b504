/*
 * Modal picker that lists the tokens CiXCtx.ListTokens reports for signing. Loading the form and
 * pressing Refresh both rebuild the list, keeping the earlier choice if it is still present, and
 * OK is enabled only while a row is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CipherLtd.PKI;

namespace CustLib.KeysDev
{
	public partial class PickPkcs11ActiveTokenForm : Form
	{
		private IEnumerable<string> DeviceList
		{
			set
			{
				lvDevice.Items.Clear();
				// Each item's Name is set to its text so that the selection setter can find it by
				// key with Items.Find.
				lvDevice.Items.AddRange(value.Select(x => new ListViewItem(x) { Name = x }).ToArray());
			}
		}

		public string SelectedItemSN
		{
			get
			{
				if (!IsItemSelected)
					return null;
				return lvDevice.SelectedItems[0].Text;
			}
			private set
			{
				lvDevice.SelectedItems.Clear();
				// A null or empty value, or one no longer in the list, leaves nothing selected.
				var item = (string.IsNullOrEmpty(value) ? null : lvDevice.Items.Find(value, false).FirstOrDefault());
				if (item != null)
					item.Selected = true;
			}
		}

		public PickPkcs11ActiveTokenForm()
		{
			InitializeComponent();

			Load += PickDeviceForm_Load;
		}

		private void PickDeviceForm_Load(object sender, EventArgs e)
		{
			RefreshList();
		}

		private void RefreshList()
		{
			// Captured before the list is rebuilt, because clearing the items drops the selection.
			var snc = SelectedItemSN;
            CiXCtx.ListTokens(TokenEnumMode.ForSignature, out var devList);
            DeviceList = devList;
			SelectedItemSN = snc;
            UpdateSelection();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			RefreshList();
		}

		private bool IsItemSelected => (lvDevice.SelectedItems.Count > 0 && lvDevice.SelectedItems[0] != null);

		private void lvDevice_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateSelection();
		}

		private void UpdateSelection()
		{
			btnOK.Enabled = IsItemSelected;
        }

		/// <summary>
		/// A double-click acts like OK, but only when a row is selected.
		/// </summary>
		private void lvDevice_DoubleClick(object sender, EventArgs e)
		{
			if (IsItemSelected)
				btnOK_Click(sender, e);
		}
	}
}
