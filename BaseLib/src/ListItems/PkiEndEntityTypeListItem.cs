using System;
using System.Windows.Forms;

using ModelLayer;

namespace BaseLib.ListItems
{
	/// <summary>
	/// <para>Visual model for the <see cref="ModelLayer.EndEntityType"/> data model.</para>
	/// </summary>
	public class PkiEndEntityTypeListItem
	{
		/// <summary>
		/// <para>The <see cref="ModelLayer.EndEntityType"/> assigned to item.</para>
		/// </summary>
		public EndEntityType AssignedItem { get; private set; }

		/// <summary>
		/// <para>Short name of the item.</para>
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			return AssignedItem.ShortName;
		}

		/// <summary>
		/// <para>Create item.</para>
		/// </summary>
		/// <param name="item"></param>
		public PkiEndEntityTypeListItem(EndEntityType item)
		{
			AssignedItem = item;
		}

		/// <summary>
		/// <para>Create items for list and select item corresponded the <paramref name="selectedItemId"/>.</para>
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="list"></param>
		/// <param name="selectedItemId"></param>
		public static void FillComboBox(ComboBox comboBox, EndEntityType[] list, Byte? selectedItemId)
		{
			comboBox.Items.Clear();
			Int32 idx = 0;

			for (int i = 0; i < list.Length; i++)
			{
				// When the id is null or not found the first type is selected; if several entries
				// share the id, the last one wins.
				if ((Int32?)selectedItemId == (Int32?)list[i].EndEntityTypeId)
					idx = i;

				comboBox.Items.Add(new PkiEndEntityTypeListItem(list[i]));
			}

			// SelectedIndex is only set when the list has items, since assigning 0 to an empty
			// combo box throws.
			if (comboBox.Items.Count > 0)
				comboBox.SelectedIndex = idx;
		}
	}
}
