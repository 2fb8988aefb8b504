namespace Validator;

/// <summary>
/// Requires a value: some text, a chosen list item, or a mask filled in completely. Style
/// Optional (AllowEmpty) lifts the requirement; a partly filled mask is still an error then.
/// </summary>
public class RequireFieldValidator : BaseValidator
{
    protected override bool RequiredByDefault => true;

    protected override string FormatMessage => "Поле заповнене не повністю";

    protected override bool Check(Control control) => IsMaskCompleted(control);
}
