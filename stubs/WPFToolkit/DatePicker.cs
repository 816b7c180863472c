// Stand-in for the WPF Toolkit's DatePicker (assembly WPFToolkit, namespace Microsoft.Windows.Controls): the DatePicker
// that WPF took over from the toolkit serves it, with the toolkit's XML namespace that ActionTemplateDetailControl.xaml uses.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    /// <summary>
    /// Date picker: a text box for the date and a drop-down calendar; SelectedDateProperty holds the date.
    /// </summary>
    public class DatePicker : System.Windows.Controls.DatePicker
    {
    }
}
