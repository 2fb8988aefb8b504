using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Validator;

/// <summary>
/// A passport number. Ukrainian (IsUkrainian): the series of two Ukrainian capital letters and six
/// digits, "АА123456", or the nine digits of an ID card. Other countries: 4 to 20 letters and digits.
/// </summary>
public class PassportValidator : BaseValidator
{
    private static readonly Regex Ukrainian = new(@"^([АБВГҐДЕЄЖЗИІЇЙКЛМНОПРСТУФХЦЧШЩЬЮЯ]{2}\d{6}|\d{9})$", RegexOptions.CultureInvariant);
    private static readonly Regex Foreign = new(@"^[\p{L}\d-]{4,20}$", RegexOptions.CultureInvariant);

    [DefaultValue(true)]
    public bool IsUkrainian { get; set; } = true;

    protected override string FormatMessage => IsUkrainian
        ? "Серія та номер паспорта: дві українські літери та шість цифр (АА123456)"
        : "Номер документа: від 4 до 20 літер і цифр";

    protected override bool Check(Control control)
    {
        var text = RawTextOf(control).ToUpperInvariant();
        return (IsUkrainian ? Ukrainian : Foreign).IsMatch(text);
    }
}
