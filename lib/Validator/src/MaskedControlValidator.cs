namespace Validator;

/// <summary>
/// For a MaskedTextBox: a value once begun must fill every required position of the mask.
/// </summary>
public class MaskedControlValidator : BaseValidator
{
    protected override string FormatMessage => "Поле заповнене не повністю";

    protected override bool Check(Control control) => IsMaskCompleted(control);
}
