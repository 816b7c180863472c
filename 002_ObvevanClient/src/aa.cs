using System.Globalization;

/// <summary>
/// The numbered string lookup of the client controls. Each lookup gives the number's invariant
/// text.
/// </summary>
internal static class aa {
    internal static string wg(int key) {
        return key.ToString(CultureInfo.InvariantCulture);
    }
}
