namespace Validator;

/// <summary>
/// An EDRPOU code (the Ukrainian register number of a legal entity): eight digits whose last one
/// is the check digit.
/// </summary>
public class EdrpouValidator : BaseValidator
{
    protected override string FormatMessage => "Код ЄДРПОУ: вісім цифр з правильною контрольною цифрою";

    protected override bool Check(Control control) => IsValidCode(RawTextOf(control));

    /// <summary>
    /// The check digit is the weighted sum of the first seven digits modulo 11, with weights 1..7,
    /// or 7,1..6 for codes from 30000000 to 60000000. A remainder of 10 is computed again with
    /// every weight raised by 2, and a second 10 gives 0.
    /// </summary>
    public static bool IsValidCode(string code)
    {
        if (code == null || code.Length != 8 || !code.All(c => c >= '0' && c <= '9'))
            return false;
        var digits = code.Select(c => c - '0').ToArray();
        var value = long.Parse(code);
        var weights = value >= 30000000 && value <= 60000000
            ? new[] { 7, 1, 2, 3, 4, 5, 6 }
            : new[] { 1, 2, 3, 4, 5, 6, 7 };

        var check = WeightedSum(digits, weights, 0) % 11;
        if (check == 10)
        {
            check = WeightedSum(digits, weights, 2) % 11;
            if (check == 10)
                check = 0;
        }
        return check == digits[7];
    }

    private static int WeightedSum(int[] digits, int[] weights, int raise)
    {
        var sum = 0;
        for (var i = 0; i < 7; i++)
            sum += digits[i] * (weights[i] + raise);
        return sum;
    }
}
