/*
 * Fills a ComboBox with locality types shown by ShortName. Types that are keys of
 * deperecatedLocalities are left out, and a selected id of such a type is redirected to the type
 * it maps to. The map holds a single pair.
 */
using ModelLayer;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	/// <summary>
	/// Класс инкапсулирует работу со списком типов населенных пунктов
	/// которые используются для определения адреса
	/// </summary>
	public class LocalityTypeListItem
	{
		public LocalityType AssignedItem { get; private set; }

		// Конструктор
		public LocalityTypeListItem(LocalityType item)
		{
			AssignedItem = item;
		}

		public override string ToString()
		{
			return AssignedItem.ShortName;
		}

		/// <summary>
		/// Метод, заполняющий combobox
		/// </summary>
		public static void FillComboBox(ComboBox comboBox, LocalityType[] list, byte? selectedItemId)
		{
			comboBox.Items.Clear();
			int selectedIndex = 0;

			if (selectedItemId != null)
			{
				// A selected SettlementUrban id is replaced by the RegionalCenter id, because
				// SettlementUrban itself is never added.
				var selectedIdLocality = (LocalityTypeConst)selectedItemId;
				if (deperecatedLocalities.TryGetValue(selectedIdLocality, out var mapped))
					selectedItemId = (byte)mapped;
			}

			// The index counts only the items added, so it matches combo positions. If the second
			// element is skipped, the third gets index 1.
			var index = 0;
			foreach (var item in list)
			{
				if (!deperecatedLocalities.ContainsKey((LocalityTypeConst)item.LocalityTypeId))
				{
					comboBox.Items.Add(new LocalityTypeListItem(item));
					if (item.LocalityTypeId == selectedItemId)
					{
						selectedIndex = index;
					}
					++index;
				}
			}
			if (comboBox.Items.Count > 0)
			{
				// Index 0 is selected when nothing matches.
				comboBox.SelectedIndex = selectedIndex;
			}
		}

		/// <summary>
		/// Ids of deprecated types find no entry here, so the selection stays unchanged.
		/// </summary>
		public static void SelectItem(ComboBox comboBox, byte addressLocalityType)
		{
			// Выбираем подходящий по id элемент списка
			var filteredCbItems = comboBox.Items.Cast<LocalityTypeListItem>().Where(cbItem => cbItem.AssignedItem.LocalityTypeId == addressLocalityType);
			if (filteredCbItems.Count() > 0)
			{
				comboBox.SelectedItem = filteredCbItems.First();
			}
		}

		private static readonly IReadOnlyDictionary<LocalityTypeConst, LocalityTypeConst> deperecatedLocalities =
			new Dictionary<LocalityTypeConst, LocalityTypeConst>
			{
				{ LocalityTypeConst.SettlementUrban, LocalityTypeConst.RegionalCenter }
			};
	}
}
