/*
 * Shows a KeysDeviceModel by Name in a ComboBox and fills a combo from an array, selecting the
 * entry whose id matches.
 */
using ModelLayer;
using System.Windows.Forms;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	public class KeysDeviceModelListItem
	{
		public KeysDeviceModel AssignedItem { get; private set; }

		public override string ToString()
		{
			return AssignedItem.Name;
		}

		// Конструктор
		public KeysDeviceModelListItem(KeysDeviceModel item)
		{
			AssignedItem = item;
		}

		public static void FillComboBox(ComboBox comboBox, KeysDeviceModel[] list, int? selectedItemId)
		{
			comboBox.Items.Clear();
			// Index 0 is kept when nothing matches or the id is null, so the first model is
			// selected. When ids repeat, the last match wins.
			int selectedIndex = 0;
			for (int i = 0; i < list.Length; i++)
			{
				comboBox.Items.Add(new KeysDeviceModelListItem(list[i]));
				if (list[i].KeysDeviceModelId == selectedItemId)
				{
					selectedIndex = i;
				}
			}
			if (comboBox.Items.Count > 0)
			{
				comboBox.SelectedIndex = selectedIndex;
			}
		}

	}
}
