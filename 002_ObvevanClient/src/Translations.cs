using System.Resources;
using Obvevan.Client.Controls;

namespace Obvevan.Client
{
    /// <summary>
    /// Key-based access to the string table. A key the table lacks comes back unchanged.
    /// </summary>
    internal static class Translations
    {
        internal static ResourceManager CurrentTranslations
        {
            get { return Resources2.ResourceManager(); }
        }

        internal static string Translate(string key)
        {
            return ExtensionHelper.GetTranslation(key);
        }
    }

    /// <summary>
    /// The start-up windows' name for the string table.
    /// </summary>
    internal static class Context
    {
        internal static string Msg(string key)
        {
            return ExtensionHelper.GetTranslation(key);
        }
    }
}
