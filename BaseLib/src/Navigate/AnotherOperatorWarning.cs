/*
 * Modal warning dialog whose three buttons close it with Yes, No or Cancel. It shows the system
 * warning icon and plays the exclamation beep on load, and callers can disable the No button
 * through OwnButtonEnabled before showing it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BaseLib.Navigate
{
    public partial class AnotherOperatorWarning : Form
    {
        // Звук предупреждения (MB_ICONEXCLAMATION)
        private const int MB_ICONEXCLAMATION = 0x30;

        [DllImport("user32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeep(int wType);

        public AnotherOperatorWarning()
        {
            InitializeComponent();
            pictureBoxError.Image = SystemIcons.Warning.ToBitmap();
        }

        public bool OwnButtonEnabled
        {
            get => btnOwn.Enabled;
            set => btnOwn.Enabled = value;
        }

        private void AnotherOperatorWarning_Load(object sender, EventArgs e)
        {
            MessageBeep(MB_ICONEXCLAMATION);
        }
    }
}
