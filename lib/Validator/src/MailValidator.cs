using System.Text.RegularExpressions;

namespace Validator;

/// <summary>
/// An e-mail address: local part, "@", and a domain of at least two labels.
/// </summary>
public class MailValidator : BaseValidator
{
    private static readonly Regex Pattern = new(
        @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([\p{L}\p{Nd}]([\p{L}\p{Nd}-]*[\p{L}\p{Nd}])?\.)+[\p{L}]{2,}$",
        RegexOptions.CultureInvariant);

    protected override string FormatMessage => "Невірна адреса електронної пошти";

    protected override bool Check(Control control) => Pattern.IsMatch(TextOf(control));
}
