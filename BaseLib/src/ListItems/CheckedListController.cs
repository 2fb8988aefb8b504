/*
 * Keeps CheckedListBox ticks in step with CheckedListItem objects. A subclass fills the list box
 * and then calls FinishInitialization, which hooks ItemCheck and greys the background when
 * read-only. After that, every check change is either reverted or written to the item's IsEnabled.
 */
using ModelLayer;
using System;
using System.Windows.Forms;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	/// <summary>
	/// Класс контроллер для правильной работы  чекбоксов в списке
	/// </summary>
	public class CheckedListController
	{
		private bool _isReadOnly;

		public CheckedListController(bool isReadOnly)
		{
			_isReadOnly = isReadOnly;
		}

		protected void FinishInitialization(CheckedListBox listBox)
		{
			listBox.ItemCheck += new ItemCheckEventHandler(listBox_ItemCheck);
			if (_isReadOnly)
			{
				listBox.BackColor = System.Drawing.SystemColors.Control;
			}
		}

		private void listBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			CheckedListBox lbx = sender as CheckedListBox;
			// Every list box entry must be a CheckedListItem for IsEnabled to be updated.
			CheckedListItem cli = lbx.Items[e.Index] as CheckedListItem;
			if (_isReadOnly)
			{
				// отклоняем изменение
				e.NewValue = e.CurrentValue;
			}
			else
			{
				// меняем значение
				e.NewValue = (e.CurrentValue == CheckState.Checked) ? CheckState.Unchecked : CheckState.Checked;
				cli.IsEnabled = e.NewValue == CheckState.Checked;
			}
		}
	}
}
