using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ModelLayer.Format;

/// <summary>
/// Display forms of registry numbers; the input forms strip the spaces again.
/// </summary>
public static class RegNumber
{
    /// <summary>
    /// A PKI end entity's registry number (a big-endian unsigned integer of up to 8 bytes) in
    /// decimal, digits grouped by three: 1234567 gives "1 234 567". Null or empty gives "".
    /// </summary>
    public static string FormatRegistryNumber(byte[] registryNum)
    {
        if (registryNum == null || registryNum.Length == 0)
            return string.Empty;
        ulong value = registryNum.Aggregate(0UL, (acc, b) => (acc << 8) | b);
        return value.ToString("#,0", new NumberFormatInfo { NumberGroupSeparator = " ", NumberGroupSizes = new[] { 3 } });
    }

    /// <summary>
    /// A keys device's product registration number in blocks of four characters:
    /// "ABCDEFGHJK" gives "ABCD EFGH JK". Null gives "".
    /// </summary>
    public static string FormatRegistryNumber(string regNumber)
    {
        if (string.IsNullOrEmpty(regNumber))
            return string.Empty;
        var sb = new StringBuilder(regNumber.Length + regNumber.Length / 4);
        for (int i = 0; i < regNumber.Length; i++)
        {
            if (i > 0 && i % 4 == 0)
                sb.Append(' ');
            sb.Append(regNumber[i]);
        }
        return sb.ToString();
    }
}
