namespace Validator;

/// <summary>
/// An operator's login: letters of the allowed alphabet (English by default), digits, dots,
/// underscores, hyphens and "@", starting with a letter or digit. A value is required unless
/// Style allows empty.
/// </summary>
public class LoginValidator : NameValidator
{
    public LoginValidator()
        : base(@"0-9._@-")
    {
        AllowedLanguages = Language.English;
    }

    protected override bool RequiredByDefault => true;

    protected override string FormatMessage => "Логін: латинські літери, цифри та символи . _ - @";

    protected override bool CheckForm(string text) => char.IsLetterOrDigit(text[0]);
}
