/*
 * Checked list entry for a LocalityCatalogView. Its text comes from FormatFullName followed by
 * GetResultSync and is computed anew on every ToString call.
 */
using ModelLayer;
using System.Windows.Forms;
using ProxyService;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	/// <summary>
	/// Класс инкапсулирвует название и привязку Должностного лица
	/// </summary>
	public class LocalitySupervisorOUListItem : CheckedListItem
	{
		public LocalityCatalogView AssignedItem { get; private set; }

		public override string ToString()
		{
			return AssignedItem.FormatFullName().GetResultSync();
		}

		public LocalitySupervisorOUListItem(LocalityCatalogView item, bool initialValue)
			: base(initialValue, false)
		{
			AssignedItem = item;
		}
	}
}
