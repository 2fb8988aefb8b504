using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Validator;

/// <summary>
/// A name: letters of the allowed alphabets plus the validator's extra characters (by default
/// space, hyphen and apostrophe), with at least one letter or digit.
/// <para>
/// The alphabets come from LanguageFilter when it names any ("UA", "RU", "EN", comma-separated,
/// as the configuration stores them), else from AllowedLanguages; with neither, any letter goes.
/// </para>
/// </summary>
public class NameValidator : BaseValidator
{
    private const string UkrainianLetters = "АБВГҐДЕЄЖЗИІЇЙКЛМНОПРСТУФХЦЧШЩЬЮЯабвгґдеєжзиіїйклмнопрстуфхцчшщьюя";
    private const string RussianLetters = "АБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯабвгдеёжзийклмнопрстуфхцчшщъыьэюя";
    private const string EnglishLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

    /// <summary>The alphabets a name may use.</summary>
    [Flags]
    public enum Language
    {
        /// <summary>No restriction of its own (LanguageFilter, or any letter).</summary>
        None = 0,
        Ukrainian = 1,
        English = 2,
        Both = Ukrainian | English,
    }

    private readonly Regex _extra;
    private string _languageFilter;
    private Language _allowedLanguages;
    private string _letters;

    public NameValidator()
        : this(@" '’ʼ-")
    {
    }

    /// <summary>
    /// <paramref name="extraCharacters"/>: the characters allowed besides letters, written as the
    /// inside of a regular-expression character class ("0-9" allows digits).
    /// </summary>
    public NameValidator(string extraCharacters)
    {
        _extra = new Regex("^[" + extraCharacters + "]$", RegexOptions.CultureInvariant);
    }

    [DefaultValue(Language.None)]
    public Language AllowedLanguages
    {
        get => _allowedLanguages;
        set
        {
            _allowedLanguages = value;
            _letters = null;
        }
    }

    /// <summary>Comma-separated language codes (UA, RU, EN) that override AllowedLanguages.</summary>
    [DefaultValue(null)]
    public string LanguageFilter
    {
        get => _languageFilter;
        set
        {
            _languageFilter = value;
            _letters = null;
        }
    }

    protected override string FormatMessage => "Поле містить недопустимі символи";

    /// <summary>Whether the character may be typed into the name.</summary>
    public bool IsAllowedCharacter(char c) => IsLetter(c) || _extra.IsMatch(c.ToString());

    protected bool IsLetter(char c)
    {
        var letters = _letters ??= GetLetters();
        return letters.Length == 0 ? char.IsLetter(c) : letters.IndexOf(c) >= 0;
    }

    protected override bool Check(Control control)
    {
        var text = TextOf(control);
        return text.All(IsAllowedCharacter) && text.Any(char.IsLetterOrDigit) && CheckForm(text);
    }

    /// <summary>A further rule on the shape of the trimmed name; any shape by default.</summary>
    protected virtual bool CheckForm(string text) => true;

    private string GetLetters()
    {
        var codes = (_languageFilter ?? "")
            .Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(code => code.Trim().ToUpperInvariant())
            .ToArray();
        var letters = "";
        if (codes.Contains("UA"))
            letters += UkrainianLetters;
        if (codes.Contains("RU"))
            letters += RussianLetters;
        if (codes.Contains("EN"))
            letters += EnglishLetters;
        if (letters.Length > 0)
            return letters;

        if ((_allowedLanguages & Language.Ukrainian) != 0)
            letters += UkrainianLetters;
        if ((_allowedLanguages & Language.English) != 0)
            letters += EnglishLetters;
        return letters;
    }
}
