/*
 * Wraps a Country for a ComboBox, showing its Alpha2 code or its FullName, and fills or selects
 * combo entries by CountryID.
 */
using ModelLayer;
using System;
using System.Windows.Forms;
using System.Linq;

namespace BaseLib.ListItems
{
    public class CountryListItem
    {
        public Country AssignedItem { get; private set; }

        public bool IsUseShortName { get; private set; }

        public override string ToString()
        {
            return IsUseShortName ? AssignedItem.Alpha2 : AssignedItem.FullName;
        }

        // Конструктор
        public CountryListItem(Country item) : this(item, isUseShortName: false) { }

        // Конструктор
        public CountryListItem(Country item, bool isUseShortName)
        {
            AssignedItem = item;
            IsUseShortName = isUseShortName;
        }

        /// <summary>
        /// This overload shows full names.
        /// </summary>
        public static void FillComboBox(ComboBox comboBox, Country[] list, int? selectedItemId)
        {
            FillComboBox(comboBox, list, false, selectedItemId);
        }

        public static void FillComboBox(ComboBox comboBox, Country[] list, bool useShortName, int? selectedItemId)
        {
            CountryListItem selection = null;

            comboBox.Items.Clear();
            for (int i = 0; i < list.Length; i++)
            {
                var item = new CountryListItem(list[i], useShortName);
                comboBox.Items.Add(item);
                // A null selectedItemId matches no country. When several countries share the id,
                // the last one is selected.
                if ((list[i].CountryID == selectedItemId))
                {
                    selection = item;
                }
            }
            if (comboBox.Items.Count > 0)
            {
                // With no match, selection stays null and the combo is left with nothing selected.
                comboBox.SelectedItem = selection;
            }
        }

        internal static void SelectItem(ComboBox comboBox, int value)
        {
            // Выбираем подходящий по id элемент списка
            var filteredCbItems = comboBox.Items.Cast<CountryListItem>().Where(cbItem => cbItem.AssignedItem.CountryID == value);
            if (filteredCbItems.Count() > 0)
            {
                comboBox.SelectedItem = filteredCbItems.First();
            }
        }

    }

}
