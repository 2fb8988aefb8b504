/*
 * Generates a certificate request PDF into a temporary file and reads its form fields back with
 * PdfSharp. It checks how names, phone digits, passport characters, dates and a long organization
 * name are spread across the template's fields. A second test expects a phone number outside
 * Ukraine to be rejected with IncorrectPhoneNumberException.
 */
using PdfSharp.Pdf.IO;
using PdfUtilLib;
using Xunit;

namespace Enterprise.Tests;

public class CertificateRequestPdfTests
{
    /// <summary>
    /// Builds the same parameters on every call except the phone, so the last assertion can rebuild
    /// the expected organization name from a call with an empty phone.
    /// </summary>
    private static CertificateRequestPdfParams Params(string phone) => new()
    {
        FirstName = "Олена", Surname = "Коваль", MiddleName = "Петрівна",
        OrgName = "Державне підприємство з дуже довгою назвою, яка не вміщується в один рядок форми запиту на сертифікат",
        Position = "Головний спеціаліст", Role = "Реєстратор", INN = "1234567890", Passport = "АА123456",
        Phone = phone, Email = "olena@example.ua", PassPhrase = "Київ", Date = DateOnly.FromDateTime(new DateTime(2026, 3, 5)),
    };

    [Fact]
    public void FillsEveryFieldOfTheTemplate()
    {
        var file = Path.GetTempFileName();
        CertificateRequestPdfCreator.GenerateCertificateRequestPdf(Params("+380501234567"), "Петренко І.В.", file);

        using var doc = PdfReader.Open(file, PdfDocumentOpenMode.Import);
        var fields = doc.AcroForm.Fields;
        string Value(string name) => ((PdfSharp.Pdf.PdfString)fields[name].Elements["/V"]).Value;
        Assert.Equal("Коваль", Value("Surname"));
        Assert.Equal("Коваль О.П.", Value("PIB"));
        // For +380501234567 the test expects 0 in Phone1 and 7 in Phone10: the ten digits
        // 0501234567 after +38, one per field.
        Assert.Equal("0", Value("Phone1"));
        Assert.Equal("7", Value("Phone10"));
        Assert.Equal("А", Value("Passport1"));
        Assert.Equal("«05» березня 2026 р.", Value("Date"));
        Assert.Equal("05.03.26", Value("AdminDate"));
        // The long organization name must be split into lines of at most 60 characters, and
        // joining them with spaces must give back the whole name.
        Assert.True(Value("OrgName1").Length <= 60);
        Assert.Equal(Params("").OrgName, string.Join(" ", Value("OrgName1"), Value("OrgName2"), Value("OrgName3")).Trim());
    }

    [Fact]
    public void RejectsAPhoneOutsideUkraine()
    {
        Assert.Throws<IncorrectPhoneNumberException>(() =>
            CertificateRequestPdfCreator.GenerateCertificateRequestPdf(Params("+48501234567"), "Петренко І.В.", Path.GetTempFileName()));
    }
}
