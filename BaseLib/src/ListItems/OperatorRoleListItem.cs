using System;
using System.Windows.Forms;

using ModelLayer;

namespace BaseLib.ListItems
{
	/// <summary>
	/// <para>Operator roles data list item</para>
	/// </summary>
	/// <seealso cref="CheckedListItem"/>
	public class OperatorRoleListItem : CheckedListItem
	{
		/// <summary>
		/// Internal "Local Only" indicator
		/// </summary>
		bool _isLocalOnlyInitialValue;

		/// <summary>
		/// Operator role type
		/// </summary>
		public OpRole AssignedItem { get; private set; }

		/// <summary>
		/// Detailed information of the role: Id and "IsLocalOnly"
		/// </summary>
		public OperatorRoleDetail RoleDetail
		{
			get
			{
				return new OperatorRoleDetail
				{
					OperRoleId = (short)AssignedItem,
					LocalOnly = IsLocalOnly
				};
			}
		}

		/// <summary>
		/// Control the "Local Only" feature of some roles
		/// </summary>
		/// <seealso cref="OperatorRoleDetail.LocalOnly"/>
		public bool IsLocalOnly { get; set; }

		/// <summary>
		/// <para>Evaluates that item is changed</para>
		/// </summary>
		public override bool IsChanged
		{
			get
			{
				// The item counts as changed when either the enabled flag or the "Local Only" flag
				// differs from the value it was created with.
				return base.IsChanged || _isLocalOnlyInitialValue != IsLocalOnly;
			}
		}

		/// <summary>
		/// <para>Logical name of the operator role</para>
		/// </summary>
		/// <returns>Localized resource string if it exists or simple text representation
		/// of the enumerator <see cref="ModelLayer.OpRole"/> type</returns>
		public override string ToString()
		{
			var rName = Enum.GetName(typeof(OpRole), AssignedItem);
			// A role with no resource entry falls back to the enum name, so adding an OpRole
			// member needs no resource change to display.
			var descr = OpRoleRes.ResourceManager.GetString(rName);

			if (String.IsNullOrEmpty(descr))
				return rName;
			else
				return descr;
		}

		public OperatorRoleListItem(OpRole role, bool isEnabled, bool isLocalOnly, bool isReadOnly) : base(isEnabled, isReadOnly)
		{
			AssignedItem = role;
			// The initial value is kept apart so IsChanged can compare against it after the user
			// toggles the flag.
			_isLocalOnlyInitialValue = isLocalOnly;
			IsLocalOnly = isLocalOnly;
		}
	}
}
