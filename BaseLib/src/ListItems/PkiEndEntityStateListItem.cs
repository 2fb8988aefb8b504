/*
 * Wraps a PkiEndEntityState so it shows its ShortName. FillComboBox fills a combo box with one
 * wrapper per state and selects the entry whose id equals the requested one.
 */
using System;
using System.Windows.Forms;

using ModelLayer;

namespace BaseLib.ListItems
{
	public class PkiEndEntityStateListItem
	{
		public PkiEndEntityState AssignedItem { get; private set; }

		public override String ToString()
		{
			return AssignedItem.ShortName;
		}

		/// <param name="item"></param>
		public PkiEndEntityStateListItem(PkiEndEntityState item)
		{
			AssignedItem = item;
		}

		/// <param name="comboBox"></param>
		/// <param name="list"></param>
		/// <param name="selectedItemId"></param>
		public static void FillComboBox(ComboBox comboBox, PkiEndEntityState[] list, Byte? selectedItemId = null)
		{
			comboBox.Items.Clear();
			int idx = 0;

			for (int i = 0; i < list.Length; i++)
			{
				var selectedId = (int?)selectedItemId;
				var listedId = (int?)list[i].PkiEndEntityStateId;
				// When no id matches, the first entry is selected; with repeated ids, the last
				// match wins.
				if (selectedId == listedId)
					idx = i;

				comboBox.Items.Add(new PkiEndEntityStateListItem(list[i]));
			}

			// An empty list leaves the box with no selection.
			if (comboBox.Items.Count > 0)
				comboBox.SelectedIndex = idx;
		}
	}
}
