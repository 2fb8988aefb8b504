namespace Validator;

/// <summary>
/// A street name: letters, digits, spaces, hyphens, apostrophes, quotes, dots, commas, brackets,
/// slashes and №, with at least one letter ("вул. Січових Стрільців", "просп. 40-річчя Жовтня").
/// </summary>
public class StreetValidator : NameValidator
{
    public StreetValidator()
        : base(@"0-9 '’ʼ""«».,()№/-")
    {
    }

    protected override string FormatMessage => "Назва вулиці містить недопустимі символи";

    protected override bool CheckForm(string text) => text.Any(IsLetter);
}
