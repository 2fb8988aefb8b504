namespace Validator;

/// <summary>
/// The name of an organization, unit, office or position: letters, digits, spaces and the usual
/// punctuation of such names (quotes, brackets, №, dots, commas, slashes), with at least one
/// letter. A value is required unless Style allows empty.
/// </summary>
public class OrgNameValidator : NameValidator
{
    public OrgNameValidator()
        : base(@"0-9 '’ʼ""«».,:;!?()№/\\&+_-")
    {
    }

    protected override bool RequiredByDefault => true;

    protected override string FormatMessage => "Назва містить недопустимі символи";

    protected override bool CheckForm(string text) => text.Any(IsLetter);
}
