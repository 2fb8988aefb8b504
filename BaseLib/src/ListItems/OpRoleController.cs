using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using BaseLib.PickRecordForms;
using ModelLayer;
using System.Drawing;

namespace BaseLib.ListItems
{
	/// <summary>
	/// <para>Opertator roles controller for using with <see cref="ListView"/></para>
	/// </summary>
	public class OpRoleController : MultiCheckListController
	{
		/// <summary>
		/// Column identifiers
		/// </summary>
		private enum ColumnIdentifier
		{
			Enable,
			LocalOnly
		}

		/// <summary>
		/// Internal list of the linked items
		/// </summary>
		List<OperatorRoleListItem> _opRoleList;

		/// <summary>
		/// Link to the WinForms list
		/// </summary>
		ListView _listView;

		/// <summary>
		/// Instatiate new controller
		/// </summary>
		/// <param name="listView">Visual list control</param>
		/// <param name="grantedRoles">Current data</param>
		public OpRoleController(ListView listView, long grantedRoles, long localOnlyRoles, bool isReadOnly, OpRole[] readOnlyRoles) : base(isReadOnly)
		{
			_listView = listView;
			listView.Items.Clear();

			var identifiers = new Object[]
			{
				ColumnIdentifier.Enable,
				ColumnIdentifier.LocalOnly
			};

			RegisterHeaders(listView, new string[]
				{
					ListItemsRes.RoleHeaderEnable,
					ListItemsRes.RoleHeaderLocal
				},
				identifiers);

			_opRoleList = new List<OperatorRoleListItem>();
			Single width = 0;

			using (var graphics = listView.CreateGraphics())
			{
				foreach (OpRole value in Enum.GetValues(typeof(OpRole)))
				{
					// Each role is one bit, shifted by the enum value; a role with value 3 tests
					// bit 3 (mask 8). The shift is done on an int, so values of 32 and above wrap
					// instead of reaching the upper half of the long mask.
					var sh = 1 << (Int16)value;
					var enabledRole = (grantedRoles & sh) != 0;
					var localRole = (localOnlyRoles & sh) != 0;

					// A null readOnlyRoles array means no role is read-only.
					bool isReadOnlyRole = readOnlyRoles != null && readOnlyRoles.Contains(value);
					var opRoleElement = new OperatorRoleListItem(value, enabledRole, localRole, isReadOnlyRole);

					var listItem = CreateItem(opRoleElement, identifiers);
					width = Math.Max(graphics.MeasureString(listItem.Text, listView.Font).Width, width);

					_opRoleList.Add(opRoleElement);
					listView.Items.Add(listItem);
				}
			}

			// The first column is sized to the widest role name measured above, plus 16 pixels of
			// room.
			listView.Columns[0].Width = (Int32)(width + 16);
		}

		protected override bool CheckBoxClick(Object assignedItemTag, Object columnIdentifier)
		{
			if (assignedItemTag is OperatorRoleListItem)
			{
				var item = assignedItemTag as OperatorRoleListItem;

				if (columnIdentifier is ColumnIdentifier && !IsItemReadOnly(assignedItemTag, columnIdentifier))
				{
					switch ((ColumnIdentifier)columnIdentifier)
					{
						case ColumnIdentifier.Enable:
							// Turning a role off also clears its "Local Only" flag; in all-local
							// mode the flag simply follows the enabled state.
							item.IsEnabled = !item.IsEnabled;
							if (!AllRolesLocal)
								item.IsLocalOnly &= item.IsEnabled;
							else
								item.IsLocalOnly = item.IsEnabled;
							return true;

						case ColumnIdentifier.LocalOnly:
							// In all-local mode the "Local Only" column cannot be toggled on its
							// own, but the click is still reported as handled.
							if (!AllRolesLocal)
							{
								item.IsLocalOnly = !item.IsLocalOnly;
								// "Local Only" may only stay set on an enabled role.
								item.IsLocalOnly &= item.IsEnabled;
							}
							return true;
					}
				}
			}

			return false;
		}

		protected override bool IsItemReadOnly(Object assignedItemTag, Object columnIdentifier)
		{
			if (assignedItemTag is OperatorRoleListItem)
			{
				var item = assignedItemTag as OperatorRoleListItem;

				// FlexiStaffManager never takes "Local Only", and in all-local mode its enable
				// column is locked too.
				if (item.AssignedItem == OpRole.FlexiStaffManager)
					switch(columnIdentifier as ColumnIdentifier?)
					{
						case ColumnIdentifier.LocalOnly: return true;
						default: if(AllRolesLocal) return true;
							break;
					}

				return item.IsReadOnly;
			}

			return base.IsItemReadOnly(assignedItemTag, columnIdentifier);
		}

		protected override bool IsItemChecked(Object assignedItemTag, Object identifier)
		{
			if (assignedItemTag is OperatorRoleListItem)
			{
				var item = assignedItemTag as OperatorRoleListItem;

				if (identifier is ColumnIdentifier)
					switch ((ColumnIdentifier)identifier)
					{
						case ColumnIdentifier.Enable: return item.IsEnabled;
						case ColumnIdentifier.LocalOnly: return item.IsLocalOnly;
					}
			}

			return false;
		}

		/// <summary>
		/// <para>Assign effective roles</para>
		/// </summary>
		public long GrantedRoles
		{
			get
			{
				Int64 effective = 0;

				foreach (var role in _opRoleList)
					if (role.IsEnabled)
						effective |= 1 << (Int16)role.AssignedItem;

				return effective;
			}
		}

		/// <summary>
		/// <para>Assigns only local roles</para>
		/// </summary>
		public long LocalOnlyRoles
		{
			get
			{
				Int64 local = 0;

				foreach (var role in _opRoleList)
					if(role.IsEnabled && role.IsLocalOnly)
						local |= 1 << (Int16)role.AssignedItem;

				return local;
			}
		}

		/// <summary>
		/// Works for all roles - no separately "Local" behaviour
		/// </summary>
		bool _allRolesLocal;

		public bool AllRolesLocal
		{
			get { return _allRolesLocal; }
			set
			{
				_allRolesLocal = value;

				if (_allRolesLocal)
				{
					// Switching to all-local copies the enabled state into "Local Only" for every
					// role and switches FlexiStaffManager off entirely.
					foreach (var localItem in _opRoleList)
						localItem.IsLocalOnly = localItem.IsEnabled;

					var itemStaffManager = _opRoleList
						.Where(item => item.AssignedItem == OpRole.FlexiStaffManager)
						.FirstOrDefault();
					if (itemStaffManager != null)
					{
						itemStaffManager.IsEnabled = false;
						itemStaffManager.IsLocalOnly = false;
					}
				}

				// Redraw is needed because flags changed outside of a click; with an empty list
				// the range is 0 to -1.
				_listView.RedrawItems(0, _listView.Items.Count - 1, false);
			}
		}

		/// <summary>
		/// <para>Resets all items to default state</para>
		/// </summary>
		public void ClearAll()
		{
			// Only the enabled flags are reset; "Local Only" flags keep their values but are
			// ignored by LocalOnlyRoles while disabled.
			foreach (var item in _opRoleList)
				item.IsEnabled = false;
		}

		public int ActiveRoleCount
		{
			get
			{
				return _opRoleList
					.Where(item => item.IsEnabled)
					.Count();
			}
		}
	}
}
