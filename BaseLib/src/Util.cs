using System;
using System.Globalization;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows.Forms;
using BaseLib.EntityDialogs;
using Validator;

namespace BaseLib
{
    /// <summary>
    /// Small helpers of the dialogs: the program's main window, name clean-up, the EDRPOU code
    /// format and the warning beep.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The EDRPOU code (the state register code of a legal entity) has eight digits, with
        /// leading zeros; the format for numeric columns.
        /// </summary>
        public const string EDRPOUCodeFormat = "00000000";

        /// <summary>The apostrophe stored in Ukrainian names; look-alikes typed instead become it.</summary>
        private const char Apostrophe = '\'';

        private static readonly char[] ApostropheLookAlikes = { '\u2019', '\u2018', '\u02BC', '\u02B9', '\u0060', '\u00B4', '\u2032' };

        /// <summary>
        /// The program's main window: the owner of the dialogs opened from code that has no form
        /// of its own. Set by the program when it creates the window.
        /// </summary>
        public static Form MainForm { get; set; }

        /// <summary>
        /// The code as eight digits (e.g. 1234567 → "01234567"); null when there is no code.
        /// </summary>
        public static string EDRPOUCode2String(long? code)
        {
            return code?.ToString(EDRPOUCodeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Tidies a name typed into a dialog before it is stored: trims it and reduces runs of
        /// white space to one space. For a person's name (<paramref name="isPersonName"/>) each
        /// part, also after a hyphen or apostrophe, starts with a capital letter ("іванко-петренко"
        /// → "Іванко-Петренко"). For a Ukrainian name the apostrophe look-alikes (’ ʼ ` ...) become
        /// the one apostrophe used in stored names.
        /// </summary>
        public static string FixName(string name, bool isPersonName = false, bool isUkrainian = false)
        {
            if (name == null)
                return null;

            var text = string.Join(" ", name.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));

            if (isUkrainian)
            {
                foreach (var c in ApostropheLookAlikes)
                    text = text.Replace(c, Apostrophe);
            }

            if (isPersonName && text.Length > 0)
            {
                var result = new StringBuilder(text.Length);
                var startOfPart = true;
                foreach (var c in text)
                {
                    result.Append(startOfPart && char.IsLetter(c) ? char.ToUpper(c, CultureInfo.CurrentCulture) : c);
                    startOfPart = c == ' ' || c == '-' || (c == Apostrophe && !isUkrainian);
                }
                text = result.ToString();
            }

            return text;
        }

        /// <summary>
        /// Plays the system sound of a message box kind, as Win32 MessageBeep does: 0x10 error,
        /// 0x20 question, 0x30 warning, 0x40 information, anything else (e.g. -1) the simple beep.
        /// </summary>
        public static void MessageBeep(int type)
        {
            try
            {
                switch (type)
                {
                    case 0x10:
                        SystemSounds.Hand.Play();
                        break;
                    case 0x20:
                        SystemSounds.Question.Play();
                        break;
                    case 0x30:
                        SystemSounds.Exclamation.Play();
                        break;
                    case 0x40:
                        SystemSounds.Asterisk.Play();
                        break;
                    default:
                        SystemSounds.Beep.Play();
                        break;
                }
            }
            catch (Exception)
            {
                // A machine without sound just stays silent.
            }
        }

        /// <summary>
        /// Whether every validator on the form (in panels and tab pages too) accepts its value,
        /// except the ones listed; the first invalid one's tab page is brought to front.
        /// </summary>
        public static bool IsAllValid(this Form form, params IValidator[] exceptions)
        {
            return EntityDialogHelper.IsAllValid(form, exceptions);
        }
    }
}
