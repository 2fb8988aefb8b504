/*
 * Turns an owner-drawn ListView into a grid of checkboxes. Subclasses add columns with
 * RegisterColumn and rows with RegisterRow, each with a tag, and they answer IsItemChecked and
 * CheckBoxClick for a pair of column tag and row tag. The constructor adds the empty label column
 * 0 and hooks the handlers, so it runs before any register call. Each cell is painted with an
 * image of one of two shared checkboxes. A click asks the subclass to toggle the cell and repaints
 * the row, and hovering shows a tooltip naming the row and the column.
 */
using ModelLayer;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	/// <summary>
	/// Абстрактный организатор работы матрицы чекбоксов
	/// Заполнение столбцов и строк заголовков
	/// А также механизмы перекрашивания
	/// </summary>
	internal abstract class CheckBoxMatrixController
	{
		/// <summary>
		/// These checkboxes are shared by every instance and are never placed on a form. They are
		/// only rendered into bitmaps, so their size is the size of every checkbox image.
		/// </summary>
		private static CheckBox cbChecked = InitCheckBox(true);
		private static CheckBox cbUnchecked = InitCheckBox(false);
		private bool _isReadOnly;
		private ListView _listView;
		protected  abstract bool IsItemChecked(object columnTag, object rowTag);
		/// <summary>
		/// Returns true when the cell changed and the row must be repainted. It is not called while
		/// read-only or when the row tag is null.
		/// </summary>
		protected  abstract bool CheckBoxClick(object columnTag, object rowTag);
		/// <summary>
		/// The click handler reads this on every click, so a change takes effect with the next
		/// click.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return _isReadOnly;
			}
			set
			{
				_isReadOnly = value;
			}
		}
		/// <summary>
		/// Создаем и инициализируем чекбокс с учетом высоты шрифта
		/// </summary>
		/// <param name="initValue">Инициализирующее значение чекбокса</param>
		/// <returns>Настроенный чекбокс</returns>
		private static CheckBox InitCheckBox(bool initValue)
		{
			CheckBox cb = new CheckBox()
			{
				AutoSize = true,
				Text = string.Empty,
				Margin = new Padding(1),
				Padding = new Padding(0),
				CheckAlign = ContentAlignment.TopLeft
			};
			// With an empty caption the preferred size is just the check glyph; one pixel is then
			// added to its height.
			Size sz = cb.GetPreferredSize(new Size(0, 0));
			sz.Height += 1;
			cb.Size = sz;
			cb.Checked = initValue;
			return cb;
		}
		protected void RegisterColumn(string name, object tag)
		{
			ColumnHeader headerItem = new ColumnHeader();
			headerItem.Text = name;
			headerItem.Tag = tag;
			// A screen Graphics is used only to measure the header text. For a text 100 pixels
			// wide, the width is round(100 * 1.1 + 16) = 126.
			using (Graphics gr = Graphics.FromHwnd(IntPtr.Zero))
			{
				// Задаем максимально возможное число для ширины столбца из левого нижнего угла
				// чекбокса
				var width = Math.Round(gr.MeasureString(name, _listView.Font).Width * 1.1D + 16);
				headerItem.Width = (int)width;
			}
			// Rows get one sub-item per column that exists when they are added, so all columns
			// must be registered before any row.
			_listView.Columns.Add(headerItem);
		}
		protected void RegisterRow(string name, object tag)
		{
			ListViewItem item = new ListViewItem();
			item.Text = name;
			item.Tag = tag;
			using (Graphics gr = Graphics.FromHwnd(IntPtr.Zero))
			{
				// Задаем максимально возможное число для ширины столбца из левого нижнего угла
				// чекбокса в нулевой колонке
				var width = Math.Round(gr.MeasureString(name, _listView.Font).Width * 1.1D + 16);
				// Column 0 only grows, so it ends up fitting the longest row label.
				if (_listView.Columns[0].Width < width)
				{
					_listView.Columns[0].Width = (int) width;
				}
			}
			// Empty sub-items give every cell an object, which hit testing and drawing need.
			ListViewItem.ListViewSubItem[] sub = new ListViewItem.ListViewSubItem[_listView.Columns.Count];
			for (int col = 0; col < sub.Length; col++)
			{
				sub[col] = new ListViewItem.ListViewSubItem(item, "");
			}
			item.SubItems.AddRange(sub);
			_listView.Items.Add(item);
		}
		public CheckBoxMatrixController(ListView listView, bool isReadOnly)
		{
			_isReadOnly = isReadOnly;
			_listView = listView;
			// Column 0 holds the row labels and has no tag; drawing and tooltips treat index 0 as
			// the label column.
			_listView.Columns.Add(string.Empty);
			_listView.FullRowSelect = true;
			_listView.DrawColumnHeader +=new DrawListViewColumnHeaderEventHandler(listView_DrawColumnHeader);
			_listView.DrawSubItem += new DrawListViewSubItemEventHandler(listView_DrawSubItem);
			_listView.MouseClick += new MouseEventHandler(listView_MouseClick);
			_listView.OwnerDraw = true;
			_listView.MouseMove += new MouseEventHandler(listView_MouseMove);
			_listView.MouseLeave += new EventHandler(listView_MouseLeave);
		}

		ToolTip _toolTip = new ToolTip();
		/// <summary>
		/// The value is in milliseconds from Environment.TickCount.
		/// </summary>
		int _lastToolTip; // для группировки сообщений в пределах toolTipDuration
		ListViewItem.ListViewSubItem _lastSubItem; // для проверки, смена ли ячейки
		const int _toolTipDuration = 5000;

		private void listView_MouseMove(object sender, MouseEventArgs e)
		{
			var senderListView = sender as ListView;
			var hi = senderListView.HitTest(e.X, e.Y);

			if (hi.Item == null || hi.SubItem == null)
				return;
			// Staying in the same cell does not restart the tooltip until 5000 ms have passed.
			// Shown at tick 10000, a move at 14000 returns here, and a move at 15001 shows it
			// again.
			if (hi.SubItem == _lastSubItem && System.Environment.TickCount - _lastToolTip <= _toolTipDuration)
				return;

			ColumnHeader header = null;
			// The column index is found by matching the hit sub-item by reference among the row's
			// sub-items.
			for (int i = 0; i < hi.Item.SubItems.Count; i++)
			{
				if (hi.SubItem == hi.Item.SubItems[i])
				{
					// this is the one!
					header = senderListView.Columns[i];
				}
			}
			// The label column and columns with empty header text hide the tooltip instead.
			if (header != null && !string.IsNullOrEmpty(header.Text) && header.Index > 0)
			{
				var tt = string.Format("{0} /\n{1}", hi.Item.Text, header.Text);
				var r = hi.SubItem.Bounds;
				_lastToolTip = System.Environment.TickCount;
				_lastSubItem = hi.SubItem;
				// A checkbox is drawn centred, so its right edge is at X + (Width + checkbox
				// width) / 2. For X=100, Width=60 and a checkbox 13 wide, the tooltip starts at
				// 2+100+36=138, just right of the box.
				_toolTip.Show(tt, senderListView, 2 + r.X + (r.Width + cbChecked.ClientRectangle.Width)/2, r.Y, _toolTipDuration);
			}
			else
			{
				_toolTip.Hide(senderListView);
			}
		}

		private void listView_MouseLeave(object sender, EventArgs e)
		{
			var senderListView = sender as ListView;
			// MouseLeave has no coordinates, so the current cursor position is hit-tested. The
			// tooltip is hidden only when the cursor is not over a cell.
			var hi = senderListView.HitTest(senderListView.PointToClient(System.Windows.Forms.Cursor.Position));

			if (hi.Item == null || hi.SubItem == null)
			 _toolTip.Hide(_listView);
		}

		private void listView_MouseHover(object sender, EventArgs e)
		{

		}

		private void listView_MouseClick(object sender, MouseEventArgs e)
		{
			var senderListView = sender as ListView;
			var hi = senderListView.HitTest(e.X, e.Y);

			if (hi.Item != null && hi.SubItem != null)
			{
				ColumnHeader header = null;
				for (int i = 0; i < hi.Item.SubItems.Count; i++)
				{
					if (hi.SubItem == hi.Item.SubItems[i])
					{
						// this is the one!
						header = senderListView.Columns[i];
					}
				}
				if (header != null)
				{
					// Column 0 is not excluded here. A click on a row label still reaches
					// CheckBoxClick, with that column's null tag.
					if (hi.Item.Tag == null || _isReadOnly)
						return;
					if (CheckBoxClick(header.Tag, hi.Item.Tag))
					{
						// Only the clicked row is repainted, which calls IsItemChecked again for
						// its cells.
						senderListView.RedrawItems(hi.Item.Index, hi.Item.Index, false);
					}
				}
			}
		}
		private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			e.DrawDefault = false;
			if (e.ColumnIndex > 0) // пропускаем подписи строк
			{
				var columnTag = _listView.Columns[e.ColumnIndex].Tag;
				var rowTag = e.Item.Tag;
				// The state is asked for on every paint; the ListView itself stores no checked
				// state.
				CheckBox cb = IsItemChecked(columnTag, rowTag) ? cbChecked : cbUnchecked;
				// A temporary bitmap the size of the checkbox is created and disposed for each
				// painted cell.
				Bitmap imageChecker = new Bitmap(cb.ClientRectangle.Width, cb.ClientRectangle.Height);
				try
				{
					e.DrawBackground();
					cb.DrawToBitmap(imageChecker,
						new Rectangle(0, 0, cb.Bounds.Width, cb.Bounds.Height));
					// The checkbox is centred horizontally and aligned to the top of the cell.
					e.Graphics.DrawImage(imageChecker, e.Bounds.Left + e.Bounds.Width / 2 - cb.Width / 2, e.Bounds.Top);
				}
				finally {
					imageChecker?.Dispose();
				}
			}
			else
			{
				e.DrawBackground();
				// Column 0 draws the row label text, vertically centred.
				e.DrawText(TextFormatFlags.LeftAndRightPadding | TextFormatFlags.VerticalCenter);
			}
		}
		private void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = false;
			e.DrawBackground();
			e.DrawText(TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
