using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BaseLib.PickRecordForms;
using ModelLayer;

namespace BaseLib.ListItems
{
	public class TerritoryController : CheckedListController
	{
		CheckedListBox _listBox;

		public void AddNewTerritory()
		{
			var formLocalityCatalog = new PickLocalityCatalog();

			if(formLocalityCatalog.ShowDialog(_listBox) == DialogResult.OK)
			{
				var item = new LocalitySupervisorOUListItem(
					item: formLocalityCatalog.SelectedItem, 
					initialValue: false);
				// Created unchecked and then enabled, so a newly picked territory counts as
				// changed.
				item.IsEnabled = true;

				// Проверяем, что такой элемент не существует ранее в списке
				// Если существует, то наблюдается нежелательное поведение, когда 
				// произвольный пдразделенише - родительский случайному элементу
				// по какой-то причине удаляется из списка
				if (_territoryList.Where(existItems => existItems.AssignedItem.Id == item.AssignedItem.Id).Count() == 0)
				{
					AddItem(item);
				}
			}
		}

		public LocalitySupervisorOUListItem[] TerritoryList
		{
			get
			{
				return _territoryList.ToArray();
			}
		}

		public int EnabledTerritoryCount
		{
			get
			{
				// Counts only the territories that are still checked, not every item in the list.
				return TerritoryList.Where(item => item.IsEnabled).Count();
			}
		}

		/// <param name="item"></param>
		private void AddItem(LocalitySupervisorOUListItem item)
		{
			// The tick is set after the row is added: Mono paints a row added by
			// Items.Add(item, true) before it stores the tick.
			_listBox.SetItemChecked(_listBox.Items.Add(item), item.IsEnabled);
			_territoryList.Add(item);
		}

		private List<LocalitySupervisorOUListItem> _territoryList = new List<LocalitySupervisorOUListItem>();

		/// <param name="listBox"></param>
		/// <param name="enabledTerritoryList"></param>
		public TerritoryController(CheckedListBox listBox, LocalityCatalogView[] enabledTerritoryList, bool isReadOnly) : base(isReadOnly)
		{
			_listBox = listBox;
			_listBox.Items.Clear();

			foreach (var territoryCatalogItem in enabledTerritoryList)
			{
				var item = new LocalitySupervisorOUListItem(territoryCatalogItem, true);
				AddItem(item);
			}

			FinishInitialization(listBox);
		}

		/// <param name="territory"></param>
		public void AddOrEnableTerritory(LocalityCatalogView territory)
		{
			var item = _territoryList.Find(t => t.AssignedItem.Id == territory.Id);

			if (item == null)
			{
				item = new LocalitySupervisorOUListItem(territory, false);
				AddItem(item);
			}

			// Whether found or newly added, the item ends up checked in the list box.
			_listBox.SetItemChecked(_listBox.Items.IndexOf(item), true);
		}
	}
}
