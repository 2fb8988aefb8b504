// .NET API that the code calls and net48 lacks, compiled into each net48 project.
namespace System;

/// <summary>
/// Each extension block adds members to the named type, so the calls below compile under the same
/// names as in newer .NET.
/// </summary>
internal static class Polyfills
{
    extension(System.Threading.Tasks.ValueTask)
    {
        // A default ValueTask counts as already completed, so no Task is allocated.
        public static System.Threading.Tasks.ValueTask CompletedTask => default;
        public static System.Threading.Tasks.ValueTask<T> FromResult<T>(T result) => new(result);
    }

    extension(StringSplitOptions)
    {
        // Bit 2 is the flag that Split below tests to decide whether to trim.
        public static StringSplitOptions TrimEntries => (StringSplitOptions)2;
    }

    extension(string)
    {
        public static string Join(char separator, System.Collections.Generic.IEnumerable<string> values) =>
            string.Join(separator.ToString(), values);
    }

    extension(string s)
    {
        public string[] Split(char separator, StringSplitOptions options)
        {
            // Trimming comes before removing empty entries, so blank entries go too: "a, ,b" split
            // on ',' with both options gives a, " ", b, then a, "", b, then a, b.
            var parts = s.Split(new[] { separator }, StringSplitOptions.None);
            if (((int)options & 2) != 0)
                parts = Linq.Enumerable.ToArray(Linq.Enumerable.Select(parts, p => p.Trim()));
            if ((options & StringSplitOptions.RemoveEmptyEntries) != 0)
                parts = Linq.Enumerable.ToArray(Linq.Enumerable.Where(parts, p => p.Length > 0));
            return parts;
        }
    }

    /// <summary>
    /// Returns defaultValue only when the key is missing; a stored value is returned as it is.
    /// </summary>
    public static TValue GetValueOrDefault<TKey, TValue>(this System.Collections.Generic.IReadOnlyDictionary<TKey, TValue> dictionary,
        TKey key, TValue defaultValue) =>
        dictionary.TryGetValue(key, out var value) ? value : defaultValue;
}
