/*
 * Wraps an Organization so a list control shows its ShortName through ToString.
 */
using System;

using ModelLayer;

namespace BaseLib.ListItems
{
	public class OrgListItem
	{
		public Organization AssignedItem { get; private set; }

		public override String ToString()
		{
			return AssignedItem.ShortName;
		}

		public OrgListItem(Organization item)
		{
			AssignedItem = item;
		}
	}
}
