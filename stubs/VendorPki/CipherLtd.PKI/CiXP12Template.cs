// Stand-in for the crypto vendor's PKI SDK, written from the project's calls (CustLib).
namespace CipherLtd.PKI;

/// <summary>
/// Template of the contexts that <see cref="CiXCtx.GenerateKeys"/> creates. The stand-in's
/// template file is text, one "name = value" a line, '#' starting a comment:
/// KeyBits (RSA key size, 2048 when absent, 1024 to 8192) and ValidityDays (validity of the
/// certificate issued on the request, 365 when absent). The setup command writes one.
/// </summary>
public sealed class CiXP12Template : IDisposable
{
    private CiXP12Template(string path, int keyBits, int validityDays)
    {
        FilePath = path;
        KeyBits = keyBits;
        ValidityDays = validityDays;
    }

    internal string FilePath { get; }
    internal int KeyBits { get; }
    internal int ValidityDays { get; }

    /// <summary>Reads a template file. CTX_FILE_NOT_FOUND when it is missing, CIX_INVALID_PARAMETER when a line is wrong.</summary>
    public static CiXResult CreateFromFile(string path, ref CiXP12Template template)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
            return CiXResult.Error(CixErrCode.CTX_FILE_NOT_FOUND, $"Template file not found: '{path}'.");
        int keyBits = 2048, validityDays = 365;
        string[] lines;
        try
        {
            lines = File.ReadAllLines(path);
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return CiXResult.Error(CixErrCode.CIX_IO_ERROR, ex.Message);
        }
        foreach (var raw in lines)
        {
            var line = raw.Trim();
            if (line.Length == 0 || line[0] == '#')
                continue;
            var eq = line.IndexOf('=');
            if (eq < 0)
                return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, $"Template {path}: '{line}' is not 'name = value'.");
            var name = line.Substring(0, eq).Trim();
            var value = line.Substring(eq + 1).Trim();
            if (!int.TryParse(value, out var number))
                return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, $"Template {path}: {name} must be a number.");
            if (name.Equals("KeyBits", StringComparison.OrdinalIgnoreCase) && number >= 1024 && number <= 8192)
                keyBits = number;
            else if (name.Equals("ValidityDays", StringComparison.OrdinalIgnoreCase) && number > 0)
                validityDays = number;
            else
                return CiXResult.Error(CixErrCode.CIX_INVALID_PARAMETER, $"Template {path}: '{line}' is not allowed.");
        }
        template = new CiXP12Template(path, keyBits, validityDays);
        return CiXResult.Ok();
    }

    internal static string DefaultText =>
        "# Request template of the vendor PKI SDK stand-in\n" +
        "KeyBits = 2048\n" +
        "ValidityDays = 365\n";

    public void Dispose()
    {
    }
}
