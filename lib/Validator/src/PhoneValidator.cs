using System.Text.RegularExpressions;

namespace Validator;

/// <summary>
/// A phone number: in a masked box, the mask filled in completely; as plain text, digits with
/// optional spaces, hyphens and brackets and a leading "+", 10 to 15 digits in all
/// (e.g. +380 44 123 45 67 or 044 123 45 67).
/// </summary>
public class PhoneValidator : BaseValidator
{
    private static readonly Regex Pattern = new(@"^\+?[\d\s()-]+$", RegexOptions.CultureInvariant);

    protected override string FormatMessage => "Невірний номер телефону";

    protected override bool Check(Control control)
    {
        if (control is MaskedTextBox { Mask.Length: > 0 })
            return IsMaskCompleted(control);
        var text = TextOf(control);
        var digits = text.Count(char.IsDigit);
        return Pattern.IsMatch(text) && digits >= 10 && digits <= 15;
    }
}
