using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ModelLayer;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	internal class KeysDeviceTypeListItem
	{
		public KeysDeviceType AssignedItem { get; private set; }

		public override string ToString()
		{
			return AssignedItem.Name;
		}
		// Конструктор
		public KeysDeviceTypeListItem(KeysDeviceType type)
		{
			AssignedItem = type;
		}
		
		/// <summary>
		/// Заполняет виды электронных Ключей.
		/// </summary>
		/// <param name="comboBox">Combobox, куда заполняются список электронных Ключей</param>
		/// <param name="list">Список электронных Ключей</param>
		public static void FillComboBox(ComboBox comboBox, KeysDeviceType[] list)
		{
			// Items are appended without clearing, so a second call duplicates every type. No item
			// is selected.
			comboBox.Items.AddRange(list.Select(item => new KeysDeviceTypeListItem(item)).ToArray());
		}
	}
}
