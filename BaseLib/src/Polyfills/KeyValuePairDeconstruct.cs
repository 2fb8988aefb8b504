namespace System.Collections.Generic
{
    /// <summary>
    /// KeyValuePair.Deconstruct, which .NET Framework lacks: lets `foreach (var (key, value) in
    /// dictionary)` compile on net48.
    /// </summary>
    internal static class KeyValuePairDeconstruct
    {
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
