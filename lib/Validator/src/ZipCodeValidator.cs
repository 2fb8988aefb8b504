using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Validator;

/// <summary>
/// A postcode: five digits in Ukraine (IsUkrainian); elsewhere 2 to 10 Latin letters, digits,
/// spaces and hyphens, starting with a letter or digit.
/// </summary>
public class ZipCodeValidator : BaseValidator
{
    private static readonly Regex Ukrainian = new(@"^\d{5}$", RegexOptions.CultureInvariant);
    private static readonly Regex Foreign = new(@"^[A-Za-z0-9][A-Za-z0-9 -]{1,9}$", RegexOptions.CultureInvariant);

    [DefaultValue(true)]
    public bool IsUkrainian { get; set; } = true;

    protected override string FormatMessage => IsUkrainian ? "Поштовий індекс: п'ять цифр" : "Невірний поштовий індекс";

    protected override bool Check(Control control) => (IsUkrainian ? Ukrainian : Foreign).IsMatch(TextOf(control));
}
