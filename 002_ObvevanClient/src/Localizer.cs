using System.Globalization;

/// <summary>
/// The numbered string lookup behind Resources2. Each lookup gives the number's invariant text.
/// </summary>
internal static class Localizer {
    internal static string Lookup(int key) {
        return key.ToString(CultureInfo.InvariantCulture);
    }
}
