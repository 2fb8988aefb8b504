/*
 * Wraps a StaffActionType so a combo box shows its StaffActiontName. FillComboBox fills a combo
 * box with one wrapper per type and selects the entry by id.
 */
using System;
using System.Windows.Forms;

using ModelLayer;

namespace BaseLib.ListItems
{
	class StaffActionTypeListItem
	{
		public StaffActionType AssignedType { get; private set; }

		/// <param name="staffActionType"></param>
		public StaffActionTypeListItem(StaffActionType staffActionType)
		{
			AssignedType = staffActionType;
		}

		public override string ToString()
		{
			return AssignedType.StaffActiontName;
		}

		/// <param name="comboBox"></param>
		/// <param name="list"></param>
		/// <param name="selectedItemId"></param>
		public static void FillComboBox(ComboBox comboBox, StaffActionType[] list, Byte? selectedItemId)
		{
			comboBox.Items.Clear();
			Int32 idx = 0;

			for (int i = 0; i < list.Length; i++)
			{
				if ((Int32?)list[i].StaffActionTypeId == (Int32?)selectedItemId)
					idx = i;

				comboBox.Items.Add(new StaffActionTypeListItem(list[i]));
			}

			// An empty list leaves no selection; otherwise, when no id matches, the first entry is
			// selected.
			if(comboBox.Items.Count > 0)
				comboBox.SelectedIndex = idx;
		}
	}
}
