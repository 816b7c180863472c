using System.Globalization;

/// <summary>
/// The core's numbered string lookup. Each lookup gives the number's invariant text.
/// </summary>
internal static class StringTable {
    internal static string Lookup(int key) {
        return key.ToString(CultureInfo.InvariantCulture);
    }
}
