/*
 * Shows an OfficialRole by RoleName, looks up a role name by id in the cached role list, and
 * builds a ComboBox with an empty first entry followed by the roles.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BaseLib.DbUtils;
using ModelLayer;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	internal class OfficialRoleListItem
	{
		public OfficialRole AssignedItem { get; private set; }

		public OfficialRoleListItem(OfficialRole item)
		{
			AssignedItem = item;
		}

		public override string ToString()
		{
			return AssignedItem.RoleName;
		}

		public static string FormatValue(int officialRoleId)
		{
			// The first cached role with this id gives the name; an unknown id gives an empty
			// string.
			var result = CachedStorage.Instance.OfficialRoles.Where(item => item.OfficialRoleId == officialRoleId).Select(item => item.RoleName);
			if (result.Count() > 0)
			{
				return result.First();
			}
			return string.Empty;
		}

		/// <summary>
		/// Заполняет список элементов выбора должности.
		/// </summary>
		/// <param name="comboBox">Combobox, куда заполняется список.</param>
		/// <param name="list">Список должностей.</param>
		/// <param name="selectedId">Идентификатор выбранной должности.</param>
		public static void CreateComboBoxList(ComboBox comboBox, OfficialRole[] list, int? selectedId)
		{
			var selectedIndex = 0;
			comboBox.Items.Clear();
			// The empty entry at index 0 stands for no role and is selected when selectedId is
			// null or matches nothing.
			comboBox.Items.Add(string.Empty);
			for (int i = 0; i < list.Length; i++)
			{
				comboBox.Items.Add(new OfficialRoleListItem(list[i]));
				if (selectedId.HasValue && list[i].OfficialRoleId == selectedId.Value)
				{
					// Count - 1 is the index of the item just added, i + 1. A match at list[2]
					// selects index 3.
					selectedIndex = comboBox.Items.Count - 1;
				}
			}
			comboBox.SelectedIndex = selectedIndex;
		}
	}
}
