/*
 * Wraps an RAOffice as a checked list entry that shows its OfficeName. The given initial check
 * state is passed to the base, and read-only is always false.
 */
using System;
using System.Windows.Forms;

using ModelLayer;

namespace BaseLib.ListItems
{
	/// <summary>
	/// <para><see cref="RAOffice"/> checked list item.</para>
	/// </summary>
	public class OrgUnitRAOfficeListItem : CheckedListItem
	{
		public RAOffice AssignedItem { get; private set; }

		public override String ToString()
		{
			return AssignedItem.OfficeName;
		}

		/// <param name="item"></param>
		public OrgUnitRAOfficeListItem(RAOffice item, Boolean initialValue) : base (initialValue, false)
		{
			AssignedItem = item;
		}
	}
}
