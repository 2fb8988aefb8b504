/*
 * Wraps a StaffJobStatusConst value so a list shows the enum member's name; a value with no named
 * member shows null.
 */
using System;
using System.Windows.Forms;

using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	public class StaffJobStatusListItem
	{
		public StaffJobStatusConst AssignedItem { get; private set; }

		public override String ToString()
		{
			return Enum.GetName(typeof(StaffJobStatusConst), AssignedItem);
		}

		/// <param name="item"></param>
		public StaffJobStatusListItem(StaffJobStatusConst item)
		{
			AssignedItem = item;
		}
	}
}
