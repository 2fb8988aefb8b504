/*
 * Wraps key-device states as combo box entries that display their name. FillComboBox rebuilds the
 * list, then reselects the previous state by id or falls back to the default id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ModelLayer;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	internal class KeysDeviceStateListItem
	{
		public KeysDeviceState AssignedItem { get; private set; }

		public override string ToString()
		{
			return AssignedItem.Name;
		}


		public KeysDeviceStateListItem(KeysDeviceState item)
		{
			AssignedItem = item;
		}

		public static void FillComboBox(ComboBox comboBox, KeysDeviceState[] list, byte? defaultKeysStateId = null)
		{
			// Запоминаем выбранный элемент
			var selection = comboBox.SelectedItem as KeysDeviceStateListItem;

			// Очищаем список элементов
			comboBox.Items.Clear();

			comboBox.Items.AddRange(list.Select(item => new KeysDeviceStateListItem(item)).ToArray());

			// Если ранее был выбран какой либо элемент, выбираем его
			if (selection != null)
			{
				// The old selection belongs to the cleared items, so it is matched by state id,
				// not by reference.
				selection = comboBox.Items.Cast<KeysDeviceStateListItem>()
					.Where(item => item.AssignedItem.KeysDeviceStateId == selection.AssignedItem.KeysDeviceStateId)
					.FirstOrDefault();
			}
			//если ничего не был выбран, выбираем статус по умолчанию
			if (selection == null)
			{
				// Also reached when the old state is gone from the new array; if nothing matches,
				// the selection is cleared.
				selection = comboBox.Items.Cast<KeysDeviceStateListItem>()
					.Where(item => item.AssignedItem.KeysDeviceStateId == defaultKeysStateId)
					.FirstOrDefault();
			}
			comboBox.SelectedItem = selection;
		}
	}
}
