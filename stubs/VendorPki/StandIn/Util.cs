// Stand-in for the crypto vendor's PKI SDK: small helpers of the stand-in (not vendor code).
using System.Text;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace VendorPkiStandIn;

internal static class FileUtil
{
    /// <summary>Writes through a temporary file and a rename, so a reader never sees half a file.</summary>
    public static void WriteAllBytesAtomic(string path, byte[] data)
    {
        var dir = Path.GetDirectoryName(Path.GetFullPath(path));
        if (!string.IsNullOrEmpty(dir))
            Directory.CreateDirectory(dir);
        var tmp = path + "." + Guid.NewGuid().ToString("N") + ".tmp";
        File.WriteAllBytes(tmp, data);
        if (File.Exists(path))
            File.Replace(tmp, path, null);
        else
            File.Move(tmp, path);
    }

    public static void WriteAllTextAtomic(string path, string text) =>
        WriteAllBytesAtomic(path, new UTF8Encoding(false).GetBytes(text));
}

/// <summary>Salted PBKDF2-HMAC-SHA256 hashes of secrets, as "pbkdf2-sha256$iterations$salt$hash" (base64).</summary>
internal static class PasswordHash
{
    private const int Iterations = 20000;

    public static string Create(string secret)
    {
        var salt = new byte[16];
        StandInCrypto.Random.NextBytes(salt);
        return "pbkdf2-sha256$" + Iterations + "$" + Convert.ToBase64String(salt) + "$" +
               Convert.ToBase64String(Derive(secret, salt, Iterations));
    }

    public static bool Verify(string secret, string stored)
    {
        var parts = (stored ?? "").Split('$');
        if (parts.Length != 4 || parts[0] != "pbkdf2-sha256" || !int.TryParse(parts[1], out var iterations))
            return false;
        var expected = Convert.FromBase64String(parts[3]);
        var actual = Derive(secret, Convert.FromBase64String(parts[2]), iterations);
        return Org.BouncyCastle.Utilities.Arrays.ConstantTimeAreEqual(expected, actual);
    }

    private static byte[] Derive(string secret, byte[] salt, int iterations)
    {
        var gen = new Pkcs5S2ParametersGenerator(new Sha256Digest());
        gen.Init(Encoding.UTF8.GetBytes(secret ?? ""), salt, iterations);
        return ((KeyParameter)gen.GenerateDerivedMacParameters(256)).GetKey();
    }
}

internal static class Hex
{
    public static string Of(byte[] data)
    {
        var sb = new StringBuilder(data.Length * 2);
        foreach (var b in data)
            sb.Append(b.ToString("X2"));
        return sb.ToString();
    }
}

/// <summary>
/// Names of enum values by their first declared name: the SDK's enums have aliases (one value,
/// two names), and Enum.ToString may pick either.
/// </summary>
internal static class EnumNames
{
    public static string Of(Enum value)
    {
        var type = value.GetType();
        var fields = type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
        var number = Convert.ToInt64(value);
        foreach (var field in fields)
        {
            if (Convert.ToInt64(field.GetValue(null)) == number)
                return field.Name;
        }
        if (number == 0 || !type.IsDefined(typeof(FlagsAttribute), false))
            return number.ToString();
        var names = new List<string>();
        var seen = new HashSet<long>();
        long covered = 0;
        foreach (var field in fields)
        {
            var bit = Convert.ToInt64(field.GetValue(null));
            if (bit != 0 && seen.Add(bit) && (number & bit) == bit)
            {
                names.Add(field.Name);
                covered |= bit;
            }
        }
        if (covered != number)
            return number.ToString();
        return string.Join(", ", names);
    }
}

/// <summary>Writes enums by <see cref="EnumNames"/> in the CA database's JSON files.</summary>
internal sealed class EnumNameConverter : Newtonsoft.Json.JsonConverter
{
    public override bool CanConvert(Type objectType) =>
        (Nullable.GetUnderlyingType(objectType) ?? objectType).IsEnum;

    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
    {
        if (value == null)
            writer.WriteNull();
        else
            writer.WriteValue(EnumNames.Of((Enum)value));
    }

    public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
    {
        var type = Nullable.GetUnderlyingType(objectType) ?? objectType;
        if (reader.TokenType == Newtonsoft.Json.JsonToken.Null)
            return null;
        if (reader.TokenType == Newtonsoft.Json.JsonToken.Integer)
            return Enum.ToObject(type, Convert.ToInt64(reader.Value));
        return Enum.Parse(type, (string)reader.Value);
    }
}
