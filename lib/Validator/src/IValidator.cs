namespace Validator;

/// <summary>
/// Something on a form that can tell whether what the user entered is acceptable: each validator
/// control, and composite controls that check their own parts.
/// </summary>
public interface IValidator
{
    bool IsValid { get; }
}
