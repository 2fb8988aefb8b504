/*
 * Maps a boolean to a localized gender label, true to the male string and false to the female one,
 * so it can serve as a ComboBox entry.
 */
using System.Windows.Forms;
using ModelLayer;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	public partial class ListItemGender
	{
		public bool AssignedItem { get; private set; }

		public static string FormatGender(bool value)
		{
			return value ? ListItemsRes.GenderMale : ListItemsRes.GenderFemale;
		}


		public override string ToString()
		{
			return FormatGender(AssignedItem);
		}

		// Конструкторы
		public ListItemGender(bool item)
		{
			AssignedItem = item;
		}

		private static ListItemGender[] _dictionary =
		{
			new ListItemGender(false),
			new ListItemGender(true)
		};
	}
}
