using System.Windows.Forms;

namespace BaseLib.ViewControls
{
    /// <summary>
    /// An input box for a phone number. Without a Mask it takes the characters a phone number is
    /// written with (digits, "+", spaces, brackets and hyphens) and ignores other keys; a dialog
    /// may still set a Mask, as on any MaskedTextBox. PhoneValidator checks the result.
    /// </summary>
    public class PhoneTextBox : MaskedTextBox
    {
        public PhoneTextBox()
        {
            MaxLength = 20;
        }

        /// <summary>Whether the character may appear in a phone number.</summary>
        public static bool IsPhoneCharacter(char c)
        {
            return char.IsDigit(c) || c == '+' || c == ' ' || c == '(' || c == ')' || c == '-';
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (string.IsNullOrEmpty(Mask) && !char.IsControl(e.KeyChar) && !IsPhoneCharacter(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
