using System.Windows.Forms;
using ModelLayer;

namespace BaseLib.ListItems
{
	/// <summary>
	/// Combo box wrapper for blood groups, shown by name.
	/// </summary>
	public class BloodGroupListItem
	{
		public BloodGroup AssignedItem { get; private set; }

		public BloodGroupListItem(BloodGroup item)
		{
			AssignedItem = item;
		}

		public override string ToString()
		{
			return AssignedItem.Name;
		}

		/// <summary>
		/// Fills the list with an empty first entry, standing for an unknown blood group, and one
		/// entry per group. The empty entry stays selected when selectedId is null or not found.
		/// </summary>
		public static void CreateComboBoxListWithNullElement(ComboBox comboBox, BloodGroup[] list, byte? selectedId)
		{
			comboBox.Items.Clear();
			comboBox.Items.Add(string.Empty);
			int selectedIndex = 0;
			if (list != null)
			{
				foreach (var item in list)
				{
					comboBox.Items.Add(new BloodGroupListItem(item));
					if (selectedId.HasValue && item.BloodGroupID == selectedId.Value)
					{
						// The index counts the empty entry, so list[0] is at index 1.
						selectedIndex = comboBox.Items.Count - 1;
					}
				}
			}
			comboBox.SelectedIndex = selectedIndex;
		}
	}
}
