using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BaseLib.PickRecordForms;
using ModelLayer;

namespace BaseLib.ListItems
{
	/// <summary>
	/// <para>Controller for RA Offices</para>
	/// </summary>
	/// <seealso cref="CheckedListBox"/>
	public class OrgUnitRAOfficeController : CheckedListController
	{
		/// <summary>
		/// Link to the WinForms list
		/// </summary>
		CheckedListBox _listBox;

		/// <summary>
		/// <para>Add office</para>
		/// </summary>
		public void AddRAOffice()
		{
			var formOfficePicker = new FormPickRAOffice();

			if (formOfficePicker.ShowDialog(_listBox) == DialogResult.OK)
			{
				AddRAOffice(formOfficePicker.SelectedItem);
			}
		}

		/// <summary>
		/// Add new office if it is not in the list yet
		/// </summary>
		/// <param name="office"></param>
		public void AddRAOffice(RAOffice office)
		{
			// Offices are matched by RAOfficeId, so picking one already listed adds nothing.
			if (_officeList.Where(item => item.AssignedItem.RAOfficeId == office.RAOfficeId).Count() == 0)
			{
				// A picked office starts with initial value false and is then enabled, so it
				// reports as changed.
				var officeItem = new OrgUnitRAOfficeListItem(office, false);
				officeItem.IsEnabled = true;
				AddItem(officeItem);
			}
		}

		/// <summary>
		/// <para>All offices assigned to the <see cref="OrgUnit"/></para>
		/// </summary>
		/// <value><see cref="System.Linq.Enumerable.ToArray()"/> of the internal list</value>
		public OrgUnitRAOfficeListItem[] OfficeList
		{
			get
			{
				return _officeList.ToArray();
			}
		}

		List<OrgUnitRAOfficeListItem> _officeList = new List<OrgUnitRAOfficeListItem>();

		/// <param name="listBox"></param>
		/// <param name="officeList"></param>
		public OrgUnitRAOfficeController(CheckedListBox listBox, RAOffice[] officeList, bool isReadOnly) : base(isReadOnly)
		{
			listBox.Items.Clear();
			_listBox = listBox;

			foreach (var office in officeList)
			{
				// Offices passed in start as checked and unchanged.
				var item = new OrgUnitRAOfficeListItem(office, true);
				AddItem(item);
			}

			// Called after all items are added, so the base controller sees the complete list.
			FinishInitialization(listBox);
		}

		/// <param name="item"></param>
		private void AddItem(OrgUnitRAOfficeListItem item)
		{
			// The checkbox state and the internal list are added together to keep their indices
			// aligned. The tick is set after the row is added: Mono paints a row added by
			// Items.Add(item, true) before it stores the tick.
			_listBox.SetItemChecked(_listBox.Items.Add(item), item.IsEnabled);
			_officeList.Add(item);
		}
	}
}
