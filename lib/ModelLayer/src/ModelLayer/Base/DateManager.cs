using System;
using System.Globalization;

namespace ModelLayer;

public static class DateManager
{
    /// <summary>
    /// The time in UTC as SQL text, e.g. "2024-03-15 09:30:05", for literals in filter clauses.
    /// </summary>
    public static string ToUTCDate(DateTime value) =>
        value.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
}
