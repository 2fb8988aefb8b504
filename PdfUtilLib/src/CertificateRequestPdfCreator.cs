/*
 * Fills a PDF form template stored beside the assembly with a certificate request's data, flattens
 * the form and saves it to a new file. GenerateCertificateRequestPdf drives the work: it opens the
 * template, writes plain fields through FillFormField, and spreads one-character-per-box values
 * through FillFormMultiField. Long organisation and position text is wrapped across fixed rows by
 * SplitIntoLines. SplitIntoLines picks word-boundary breaks from the candidates that the recursive
 * GenerateSplitPositions yields. The static constructor sets up font lookup before any PDF work
 * runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PdfUtilLib;

public record CertificateRequestPdfParams
{
    public required string FirstName { get; init; }
    public required string Surname { get; init; }
    public required string MiddleName { get; init; }
    public required string OrgName { get; init; }
    public required string Position { get; init; }
    public required string Role { get; init; }
    public required string INN { get; init; }
    public required string Passport { get; init; }
    public required string Phone { get; init; }
    public required string Email { get; init; }
    public required string PassPhrase { get; init; }
    public required DateOnly Date { get; init; }
}

public class IncorrectPhoneNumberException : Exception
{
    public IncorrectPhoneNumberException() : base("Incorrect phone number format") { }
}

public static class CertificateRequestPdfCreator
{
    /// <summary>
    /// Gives the Ukrainian month names used in the long date format below.
    /// </summary>
    private static readonly System.Globalization.CultureInfo UaCulture = new System.Globalization.CultureInfo("uk-UA");
    private const int maxLineSizeSymbols = 60;

    /// <summary>
    /// On Unix a font resolver is installed only if none has been assigned already, because of ??=.
    /// </summary>
    static CertificateRequestPdfCreator()
    {
        PdfSharp.Fonts.GlobalFontSettings.UseWindowsFontsUnderWindows = true;
        if (Environment.OSVersion.Platform == PlatformID.Unix)
            PdfSharp.Fonts.GlobalFontSettings.FontResolver ??= new UnixFontResolver();
    }

    public static void GenerateCertificateRequestPdf(CertificateRequestPdfParams requestParams, string adminPIB, string outFile)
    {
        string templatePath = Path.Combine(
            Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "",
            "CertificateRequestTemplate.pdf"
        );

        try
        {
            using var doc = PdfSharp.Pdf.IO.PdfReader.Open(templatePath);
            var form = doc.AcroForm;
            
            // NeedAppearances asks PDF viewers to rebuild field appearances from the values set
            // below.
            if (form.Elements.ContainsKey("/NeedAppearances"))
                form.Elements["/NeedAppearances"] = new PdfSharp.Pdf.PdfBoolean(true);
            else
                form.Elements.Add("/NeedAppearances", new PdfSharp.Pdf.PdfBoolean(true));

            FillFormField(form, "FirstName", requestParams.FirstName);
            FillFormField(form, "Surname", requestParams.Surname);
            FillFormField(form, "MiddleName", requestParams.MiddleName);
            // SplitIntoLines returns exactly linesCount entries, even for blank input, so indices
            // 0 to 2 exist here.
            var orgNames = SplitIntoLines(requestParams.OrgName, 3, maxLineLength: maxLineSizeSymbols);
            FillFormField(form, "OrgName1", orgNames[0]);
            FillFormField(form, "OrgName2", orgNames[1]);
            FillFormField(form, "OrgName3", orgNames[2]);
            var positions = SplitIntoLines(requestParams.Position, 2, maxLineLength: maxLineSizeSymbols);
            FillFormField(form, "Position1", positions[0]);
            FillFormField(form, "Position2", positions[1]);
            FillFormField(form, "Role", requestParams.Role);
            FillFormMultiField(form, "INN", requestParams.INN);
            FillFormMultiField(form, "Passport", requestParams.Passport);
            // A blank phone leaves the Phone boxes empty. Otherwise "+38" is stripped, e.g.
            // "+380501234567" fills Phone1 to Phone10 with "0501234567".
            if (!string.IsNullOrWhiteSpace(requestParams.Phone))
            {
                if (!requestParams.Phone.StartsWith("+38"))
                {
                    throw new IncorrectPhoneNumberException();
                }

                var fullPhone = requestParams.Phone;
                const string prefix = "+38";
                var phone = fullPhone.Substring(prefix.Length, fullPhone.Length - prefix.Length);
                FillFormMultiField(form, "Phone", phone);
            }
            FillFormField(form, "Email", requestParams.Email);
            FillFormField(form, "PassPhrase", requestParams.PassPhrase);
            FillFormField(form, "Date", requestParams.Date.ToString("«dd» MMMM yyyy р.", UaCulture));
            // An empty FirstName or MiddleName makes the [0] indexing throw, which the catch below
            // rewraps.
            FillFormField(form, "PIB", $"{requestParams.Surname} {requestParams.FirstName[0]}.{requestParams.MiddleName[0]}.");
            FillFormField(form, "AdminPIB", adminPIB);
            FillFormField(form, "AdminDate", requestParams.Date.ToString("dd.MM.yy", UaCulture));
            
            // Flattening happens after every field is set, so the values become fixed page
            // content.
            doc.Flatten();
            doc.Save(outFile);
        
        }
        catch (Exception ex) when (ex is not IncorrectPhoneNumberException)
        {
            // Every failure except IncorrectPhoneNumberException is wrapped here. The exception
            // filter lets the phone exception propagate unchanged.
            throw new InvalidOperationException("Error processing PDF template: " + ex.Message, ex);
        }
    }
    
    /// <summary>
    /// Box names are 1-based: INN "123" sets INN1="1", INN2="2" and INN3="3". Boxes past the
    /// value's length are left untouched.
    /// </summary>
    private static void FillFormMultiField(PdfSharp.Pdf.AcroForms.PdfAcroForm form, string fieldName, string value)
    {
        value = value.Trim();
        for (var index = 0; index < value.Length; index++)
        {
            var c = value[index];
            FillFormField(form, $"{fieldName}{index + 1}", c.ToString());
        }
    }

    /// <summary>
    /// Trims the value and throws InvalidOperationException when the named field is not a text
    /// field.
    /// </summary>
    private static void FillFormField(PdfSharp.Pdf.AcroForms.PdfAcroForm form, string fieldName, string value)
    {
        value = value.Trim();
        
        var field = form.Fields[fieldName];
        
        if (field is PdfSharp.Pdf.AcroForms.PdfTextField textField)
        {
            textField.Value = new PdfSharp.Pdf.PdfString(value);
        }
        else
        {
            throw new InvalidOperationException($"Field '{fieldName}' not found or is not a text field.");
        }
    }

    private static string[] SplitIntoLines(string input, int linesCount, int maxLineLength)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            var emptyArr = new string[linesCount];
            for (var i = 0; i < linesCount; i++)
            {
                emptyArr[i] = "";
            }

            return emptyArr;
        }

        var words = input.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        
        (int[]? Positions, int penalty) bestSplit = (null, int.MaxValue);
        // Holds linesCount-1 cumulative word indices where each line ends. For example, [2,5]
        // means words 0-1, 2-4 and 5-end.
        var linesBuf = new int[linesCount - 1];
        foreach (var splitPositions in GenerateSplitPositions(words.Length, linesBuf, linesBuf.Length - 1))
        {
            var lines = GetLines(splitPositions);

            var lengths = lines.Select(lineLength).ToArray();
            // The penalty is the largest overflow beyond maxLineLength across all lines; 0 means
            // every line fits.
            var penalty = lengths.Select(l => Math.Max(l - maxLineLength, 0))
                .Max();

            // Each fitting split replaces the best one. The search stops at the first fitting
            // split whose line lengths never grow. Candidates arrive with the most words placed
            // early, so earlier lines tend to be fuller.
            if (penalty <= 0)
            {
                bestSplit = (splitPositions, penalty);

                var nonIncreasing = true;
                for (int i = 1; i < lengths.Length; i++)
                {
                    if (lengths[i] <= lengths[i - 1]) continue;

                    nonIncreasing = false;
                    break;
                }

                if (nonIncreasing)
                    break;

                continue;
            }

            // Only reached for overflowing splits. Once a fit is stored with penalty 0, no
            // overflowing split can replace it.
            if (penalty < bestSplit.penalty)
            {
                bestSplit = (splitPositions, penalty);
            }
        }

        return GetLines(bestSplit.Positions!).Select(line => (string.Join(' ', line))).ToArray();

        // Line i runs from the previous split index to its own; the last line runs to the end of
        // words. Equal indices yield an empty line, which joins to "".
        IEnumerable<IEnumerable<string>> GetLines(int[] splitPosition)
        {
            for (var i = 0; i < linesCount; i++)
            {
                var start = i == 0 ? 0 : splitPosition[i - 1];
                var end = i >= splitPosition.Length ? words.Length : splitPosition[i];

                var line = words.Skip(start)
                    .Take(end - start);
                yield return line;
            }
        }

        int lineLength(IEnumerable<string> words)
        {
            // Counts each word plus one space, then drops the trailing space: ["ab","cde"] gives
            // 3+4-1=6.
            var length = words.Sum(w => w.Length + 1);
            if (length > 0)
                length -= 1; // Remove trailing space
            return length;
        }
    }

    /// <summary>
    /// Fills linesBuf from the last slot down to slot 0. Each slot counts down from the slot above
    /// it, or from wordsCount, to 1, so positions never decrease. For 3 words and 2 slots it yields
    /// [3,3], [2,3], [1,3], [2,2], [1,2], [1,1]. Clones are yielded because the buffer is reused.
    /// </summary>
    private static IEnumerable<int[]> GenerateSplitPositions(int wordsCount, int[] linesBuf, int position)
    {
        if (position < 0)
        {
            yield return (int[])linesBuf.Clone();
        }
        else
        {
            var max = position + 1 >= linesBuf.Length ? wordsCount : linesBuf[position + 1];
            
            for (int i = max; i > 0; i--)
            {
                linesBuf[position] = i;
                foreach (var sp in GenerateSplitPositions(wordsCount, linesBuf, position - 1))
                    yield return sp;
            }
        }
    }
}
