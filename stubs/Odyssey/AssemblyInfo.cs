// Stand-in for the Odyssey WPF ribbon library: the XML namespace that 002 MainWindow.xaml maps to Odyssey.Controls.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.odyssey.com/wpf", "Odyssey.Controls")]
