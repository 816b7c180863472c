namespace Obvevan.Client.Properties
{
    /// <summary>
    /// Paths of the client's menu icons, relative to the application's resources.
    /// </summary>
    internal static class ImageProvider
    {
        internal const string Default_Icon_Delete16 = "Resources/Delete16.png";
    }
}
