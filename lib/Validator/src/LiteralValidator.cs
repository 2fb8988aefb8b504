using System.Text.RegularExpressions;

namespace Validator;

/// <summary>
/// A value in words: for a combo box, one of its items (chosen or typed exactly); for a text box,
/// letters with spaces, hyphens, apostrophes and dots between them.
/// </summary>
public class LiteralValidator : BaseValidator
{
    private static readonly Regex Words = new(@"^\p{L}[\p{L} '’ʼ.-]*$", RegexOptions.CultureInvariant);

    protected override string FormatMessage => ValidateControl is ComboBox ? "Виберіть значення зі списку" : "Допускаються лише літери";

    protected override bool Check(Control control)
    {
        if (control is ComboBox combo)
            return combo.SelectedIndex >= 0 || combo.FindStringExact(combo.Text) >= 0;
        return Words.IsMatch(TextOf(control));
    }
}
