namespace Validator;

/// <summary>
/// A house or building number: digits and letters with slashes, hyphens, dots, commas and spaces
/// ("12", "12А", "12/3", "12-Б", "б/н").
/// </summary>
public class HouseValidator : NameValidator
{
    public HouseValidator()
        : base(@"0-9 /.,-")
    {
    }

    protected override string FormatMessage => "Невірний номер будинку";
}
