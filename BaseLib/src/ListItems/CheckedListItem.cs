/*
 * Holds the tick state of a list box entry and remembers its constructor value. IsChanged reports
 * whether IsEnabled now differs from that value, and setting it back clears the change.
 */
namespace BaseLib.ListItems
{
	/// <summary>
	/// Чекбоксы в компоненте CheckedListBox
	/// </summary>
	public class CheckedListItem
	{
		private bool _isEnabledInitialValue;
		public bool IsEnabled { get; set; }

		public bool IsReadOnly { get; set; }

		public CheckedListItem(bool initialValue, bool isReadOnly)
		{
			_isEnabledInitialValue = initialValue;
			IsEnabled = initialValue;
			IsReadOnly = isReadOnly;
		}

		public virtual bool IsChanged
		{
			get
			{
				return !(IsEnabled == _isEnabledInitialValue);
			}
		}
	}
} 
