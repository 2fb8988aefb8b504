/*
 * Builds a checkbox grid on a ListView in which the row tag is an item and every cell sub-item has
 * its own tag. Subclasses build rows with CreateItem, set up columns with RegisterHeaders and
 * answer IsItemChecked and CheckBoxClick for an item and a cell tag. RegisterHeaders configures
 * the ListView and attaches the draw and click handlers. Cells are painted from two shared
 * checkboxes, greyed when the list, the controller or the cell is read-only. A click finds the
 * cell from the column widths and asks the subclass to toggle it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BaseLib.ListItems
{
	/// <summary>
	/// Абстрактный организатор работы множественных списков с чекбоксами
	/// Заполнение столбцов и строк заголовков
	/// А также механизмы перекрашивания
	/// </summary>
	public abstract class MultiCheckListController
	{
		private static CheckBox cbChecked = InitCheckBox(true);
		private static CheckBox cbUnchecked = InitCheckBox(false);
		private bool _isReadOnly;
		/// <summary>
		/// The identifier is the cell tag set by CreateItem.
		/// </summary>
		protected abstract bool IsItemChecked(object item, object identifier);
		/// <summary>
		/// Returns true when the row must be repainted. It is not called while the controller is
		/// read-only.
		/// </summary>
		protected abstract bool CheckBoxClick(object assignedItemTag, object columnIdentifier);
		public bool ReadOnly { get { return _isReadOnly; } set { _isReadOnly = value; } }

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
			Size sz = cb.GetPreferredSize(new Size(0, 0));
			sz.Height += 1;
			cb.Size = sz;
			cb.Checked = initValue;
			return cb;
		}

		public MultiCheckListController(bool isReadOnly)
		{
			_isReadOnly = isReadOnly;
		}

		/// <summary>
		/// The row text is item.ToString(). tags[i] ends up in column i + 1, because the text is
		/// sub-item 0; empty tags give a row with only a label.
		/// </summary>
		protected ListViewItem CreateItem(object item, object[] tags)
		{
			ListViewItem rwi = new ListViewItem();
			rwi.Tag = item;
			rwi.Text = item.ToString();
			foreach (var tag in tags)
			{
				ListViewItem.ListViewSubItem cell = new ListViewItem.ListViewSubItem();
				cell.Tag = tag;
				rwi.SubItems.Add(cell);
			}
			return rwi;
		}

		/// <summary>
		/// Overriding this greys single cells. It only affects drawing, because the click handler
		/// checks just the controller flag.
		/// </summary>
		protected virtual bool IsItemReadOnly(object item, object identifier)
		{
			return false;
		}

		/// <summary>
		/// Этот метод программно настраивает свойства формы
		/// в зависимости от назначения окна списка данных ERO, SEO
		/// </summary>
		protected void RegisterHeaders(ListView listView, string[] headers, object[] colTag)
		{
			listView.View = View.Details;
			listView.FullRowSelect = true;
			listView.Columns.Clear();
			// Column 0 is the unlabelled column for item names.
			listView.Columns.Add(string.Empty).TextAlign =	HorizontalAlignment.Center;
			float maxWidth = 0;
			using (Graphics gr = listView.CreateGraphics())
			{
				maxWidth = 0;
				foreach (var header in headers)
				{
					var newEiSubHeader = new ColumnHeader();
					newEiSubHeader.Text = header;
					// Every header gets the same colTag array as its Tag; cells are told apart by
					// the sub-item tags from CreateItem.
					newEiSubHeader.Tag = colTag;
					newEiSubHeader.TextAlign = HorizontalAlignment.Center;
					listView.Columns.Add(newEiSubHeader);
					maxWidth = Math.Max(gr.MeasureString(header, listView.Font).Width, maxWidth);
				}
			}
			foreach (ColumnHeader col in listView.Columns)
			{
				// All columns, including the label column, get the widest header width plus 8. A
				// widest header of 52.4 gives 60.
				col.Width = (int)(maxWidth + 8);
			}
			listView.OwnerDraw = true;
			listView.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(listView_DrawColumnHeader);
			listView.DrawSubItem += new DrawListViewSubItemEventHandler(listView_DrawSubItem);
			listView.MouseClick += new MouseEventHandler(listView_MouseClick);
		}

		private void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			// Headers keep the system look.
			e.DrawDefault = true;
		}

		private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			if (e.ColumnIndex > 0) // пропускаем выравнивание имен стран
			{
				e.DrawDefault = false;
				CheckBox cb = IsItemChecked(e.Item.Tag, e.SubItem.Tag) ? cbChecked : cbUnchecked;
				// The shared checkbox's Enabled state is set just before each cell is rendered, so
				// greying is decided for each cell separately.
				cb.Enabled = (sender as ListView).Enabled && !ReadOnly && !IsItemReadOnly(e.Item.Tag, e.SubItem.Tag);
				Bitmap imageChecker = new Bitmap(cb.ClientRectangle.Width, cb.ClientRectangle.Height);
				try
				{
					e.DrawBackground();
					cb.DrawToBitmap(imageChecker, new Rectangle(0, 0, cb.Bounds.Width, cb.Bounds.Height));
					e.Graphics.DrawImage(imageChecker, e.Bounds.Left + e.Bounds.Width / 2 - cb.Width / 2, e.Bounds.Top);
				}
				finally
				{
					imageChecker?.Dispose();
				}
			}
			else
			{
				e.DrawDefault = false;
				e.DrawBackground();
				e.DrawText(TextFormatFlags.LeftAndRightPadding | TextFormatFlags.VerticalCenter);
			}

		}

		private void listView_MouseClick(object sender, MouseEventArgs e)
		{
			ListView lv = sender as ListView;
			ListViewItem rwi = lv.GetItemAt(e.X, e.Y);
			if (rwi != null)
			{
				ListViewItem.ListViewSubItem cell = null;
				int x = 0;
				// The cell is found by adding column widths from the left edge. With widths 60, 60
				// and 60, a click at x=130 falls in column 2.
				for (int i = 0; i < rwi.SubItems.Count; i++)
				{
					var x2 = x + lv.Columns[i].Width;
					if (e.X >= x && e.X < x2)
					{
						cell = rwi.SubItems[i];
						break;
					}
					x = x2;
				}
				if (cell != null)
				{
					// A click on column 0 passes the label sub-item, whose tag is null, unless the
					// controller is read-only.
					if (_isReadOnly)
						return;
					if (CheckBoxClick(rwi.Tag, cell.Tag))
					{
						lv.RedrawItems(rwi.Index, rwi.Index, false);
					}
				}
			}
		}


	}
}
