namespace Validator;

/// <summary>
/// A person's first, middle or last name: letters with spaces, hyphens and apostrophes between
/// them ("Олена", "Петренко-Коваль", "Мар'яна"). A value is required unless Style allows empty.
/// </summary>
public class PersonNameValidator : NameValidator
{
    public PersonNameValidator()
        : base(@" '’ʼ`-")
    {
    }

    protected override bool RequiredByDefault => true;

    protected override string FormatMessage => "Допускаються лише літери, пробіл, дефіс та апостроф; ім'я починається і закінчується літерою";

    protected override bool CheckForm(string text) => IsLetter(text[0]) && IsLetter(text[text.Length - 1]);
}
