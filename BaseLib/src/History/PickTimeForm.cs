/*
 * Modal dialog for picking a date and time to the second; callers set Time before ShowDialog and
 * read it back afterwards.
 */
namespace BaseLib.History
{
    using System;
    using System.Windows.Forms;

    public partial class PickTimeForm : Form
    {
        public PickTimeForm()
        {
            InitializeComponent();
        }

        public DateTime Time
        {
            get
            {
                return this.dateTimePicker.Value;
            }

            set
            {
                this.dateTimePicker.Value = value;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult closes the modal form; unlike cancelButton, okButton has no
            // DialogResult set in the designer.
            this.DialogResult = DialogResult.OK;
        }
    }
}
