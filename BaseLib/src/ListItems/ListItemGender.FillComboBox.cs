using System.Linq;
using System.Windows.Forms;

namespace BaseLib.ListItems
{
	public partial class ListItemGender
	{
		/// <summary>
		/// Fills the combo box with the two genders and selects <paramref name="selected"/>
		/// (true: male); with null nothing is selected.
		/// </summary>
		public static void FillComboBox(ComboBox comboBox, bool? selected = null)
		{
			comboBox.Items.Clear();
			comboBox.Items.AddRange(_dictionary.Cast<object>().ToArray());
			comboBox.SelectedItem = selected.HasValue
				? _dictionary.FirstOrDefault(item => item.AssignedItem == selected.Value)
				: null;
		}
	}
}
