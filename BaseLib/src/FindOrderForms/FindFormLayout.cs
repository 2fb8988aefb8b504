using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseLib.FindOrderForms
{
    /// <summary>
    /// Lays out a find and sort dialog the way the designer-made ones look: a "Пошук" group with
    /// labelled fields one under another, a "Сортування" group with the sort check boxes in two
    /// columns, and the Очистити / Знайти / Скасувати buttons at the bottom.
    /// </summary>
    internal sealed class FindFormLayout
    {
        private const int GroupLeft = 12;
        private const int GroupWidth = 298;
        private const int FieldLeft = 10;
        private const int FieldWidth = 278;
        private const int SortRowHeight = 27;

        private readonly Form _form;
        private readonly GroupBox _groupSearch;
        private readonly GroupBox _groupSort;
        private int _searchTop = 20;
        private int _sortCount;
        private int _tabIndex;

        public FindFormLayout(Form form)
        {
            _form = form;
            _groupSearch = new GroupBox
            {
                Location = new Point(GroupLeft, 10),
                Name = "groupSearch",
                Text = "Пошук",
                TabIndex = 0,
                TabStop = false
            };
            _groupSort = new GroupBox
            {
                Name = "groupSort",
                Text = "Сортування",
                TabIndex = 1,
                TabStop = false
            };
        }

        /// <summary>
        /// A label and, under it, the field it names, across the width of the group.
        /// </summary>
        public T AddField<T>(string labelText, T control, int width = FieldWidth) where T : Control
        {
            var label = new Label
            {
                AutoSize = true,
                Location = new Point(FieldLeft - 3, _searchTop),
                Text = labelText
            };
            _groupSearch.Controls.Add(label);
            control.Location = new Point(FieldLeft, _searchTop + 19);
            control.Width = width;
            control.TabIndex = _tabIndex++;
            _groupSearch.Controls.Add(control);
            _searchTop += 19 + Math.Max(control.Height, 23) + 6;
            return control;
        }

        /// <summary>
        /// A check box that switches a search on, with its value field indented under it (as the
        /// dates of the decree search are).
        /// </summary>
        public CheckBox AddSwitchedField(string checkText, Control control)
        {
            var check = new CheckBox
            {
                AutoSize = true,
                Location = new Point(FieldLeft, _searchTop + 4),
                Text = checkText,
                TabIndex = _tabIndex++,
                UseVisualStyleBackColor = true
            };
            _groupSearch.Controls.Add(check);
            control.Location = new Point(FieldLeft + 19, _searchTop + 27);
            control.Width = 219;
            control.TabIndex = _tabIndex++;
            _groupSearch.Controls.Add(control);
            _searchTop += 27 + 23 + 6;
            // The value can be edited only while its search is switched on.
            control.Enabled = check.Checked;
            check.CheckedChanged += (_, _) => control.Enabled = check.Checked;
            return check;
        }

        /// <summary>
        /// A check box on its own line, e.g. a three-state flag of the search.
        /// </summary>
        public CheckBox AddCheck(string text, bool threeState)
        {
            var check = new CheckBox
            {
                AutoSize = true,
                Location = new Point(FieldLeft, _searchTop + 4),
                Text = text,
                ThreeState = threeState,
                TabIndex = _tabIndex++,
                UseVisualStyleBackColor = true
            };
            _groupSearch.Controls.Add(check);
            _searchTop += 29;
            return check;
        }

        /// <summary>
        /// The next sort check box; they fill the left column first, then the right one, row by
        /// row.
        /// </summary>
        public SortOrderControl AddSort(string text)
        {
            int column = _sortCount % 2;
            int row = _sortCount / 2;
            var sort = new SortOrderControl
            {
                Location = new Point(column == 0 ? 10 : 155, 23 + row * SortRowHeight),
                Size = new Size(column == 0 ? 140 : 133, 24),
                Text = text,
                TabStop = false,
                UseVisualStyleBackColor = true
            };
            _groupSort.Controls.Add(sort);
            _sortCount++;
            return sort;
        }

        /// <summary>
        /// Sizes the groups, adds the buttons and sets up the form; returns the reset, find and
        /// cancel buttons for the dialog to wire.
        /// </summary>
        public void Complete(string title, out Button buttonReset, out Button buttonFind, out Button buttonCancel)
        {
            _groupSearch.Size = new Size(GroupWidth, _searchTop + 4);
            int top = _groupSearch.Bottom + 8;
            _form.Controls.Add(_groupSearch);

            if (_sortCount > 0)
            {
                _groupSort.Location = new Point(GroupLeft, top);
                _groupSort.Size = new Size(GroupWidth, 23 + ((_sortCount + 1) / 2) * SortRowHeight + 6);
                _form.Controls.Add(_groupSort);
                top = _groupSort.Bottom + 12;
            }
            else
            {
                top += 4;
            }

            buttonReset = new Button
            {
                Location = new Point(11, top),
                Name = "buttonReset",
                Size = new Size(88, 28),
                Text = "Очистити",
                TabIndex = 2,
                UseVisualStyleBackColor = true
            };
            buttonFind = new Button
            {
                Location = new Point(125, top),
                Name = "buttonFind",
                Size = new Size(88, 28),
                Text = "Знайти",
                TabIndex = 3,
                UseVisualStyleBackColor = true
            };
            buttonCancel = new Button
            {
                DialogResult = DialogResult.Cancel,
                Location = new Point(222, top),
                Name = "buttonCancel",
                Size = new Size(88, 28),
                Text = "Скасувати",
                TabIndex = 4,
                UseVisualStyleBackColor = true
            };
            // The reset handler clears the controls of the button's parent, so the buttons sit on
            // the form itself, next to the two groups.
            _form.Controls.Add(buttonReset);
            _form.Controls.Add(buttonFind);
            _form.Controls.Add(buttonCancel);

            _form.AcceptButton = buttonFind;
            _form.CancelButton = buttonCancel;
            _form.AutoScaleDimensions = new SizeF(7F, 15F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.ClientSize = new Size(322, top + 28 + 14);
            _form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            _form.ShowInTaskbar = false;
            _form.StartPosition = FormStartPosition.CenterParent;
            _form.Text = title;
        }
    }
}
