namespace Obvevan.Client.Printing
{
    using System.IO;
    using System.Windows.Markup;
    using System.Xml;

    internal  class UiUtility
    {
        public UiUtility()
        {
        }

        // Kopiert ein Objekt in den UI.
        // Wichtig: Das Resultat ist nicht in UI Tree also ohne DataContext
        internal static T CreateDeepCopy<T>(T originalElement) where T : class
        {
            // The copy goes through XAML text, so it keeps only what XamlWriter can serialize;
            // bindings and event handlers are not carried over.
            string savedObject = System.Windows.Markup.XamlWriter.Save(originalElement);
            StringReader stringReader = new StringReader(savedObject);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            return XamlReader.Load(xmlReader) as T;
        }
    }
}
