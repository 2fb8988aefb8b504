/*
 * Wraps a StreetType so it shows its ShortName and selects street types in a combo box by id.
 * FillComboBox rebuilds the items and picks the matching one, while SelectItem changes the
 * selection among items already present.
 */
using System;
using System.Windows.Forms;
using System.Linq;

using ModelLayer;

namespace BaseLib.ListItems
{
	public class StreetTypeListItem
	{
		public StreetType AssignedItem { get; private set; }

		/// <param name="item"></param>
		public StreetTypeListItem(StreetType item)
		{
			AssignedItem = item;
		}

		public override String ToString()
		{
			return AssignedItem.ShortName;
		}

		/// <param name="comboBox"></param>
		/// <param name="list"></param>
		/// <param name="selectedItem"></param>
		public static void FillComboBox(ComboBox comboBox, StreetType[] list, Byte? selectedItem)
		{
			Int32 idx = 0;

			comboBox.Items.Clear();

			for (Int32 i = 0; i < list.Length; i++)
			{
				comboBox.Items.Add(new StreetTypeListItem(list[i]));
				if (list[i].StreetTypeId == selectedItem)
					idx = i;
			}

			if (comboBox.Items.Count > 0)
				comboBox.SelectedIndex = idx;
		}

		/// <param name="comboBox"></param>
		/// <param name="value"></param>
		public static void SelectItem(ComboBox comboBox, Byte value)
		{
			// Every item must be a StreetTypeListItem, because Cast throws otherwise. When no id
			// matches, the current selection is kept.
			var selectedItem = comboBox
				.Items
				.Cast<StreetTypeListItem>()
				.Where(cbItem => cbItem.AssignedItem.StreetTypeId == value);

			if(selectedItem.Count() > 0)
				comboBox.SelectedItem = selectedItem.First();
		}
	}
}
