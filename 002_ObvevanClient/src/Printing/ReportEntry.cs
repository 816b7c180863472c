/*
 * Wraps one listed item together with the notes visibility and title font weight that the
 * paginator chose from PrintDetails.
 */
namespace Obvevan.Client.Printing
{
    using System.Windows;

    public class ReportEntry
    {
        public ReportEntry()
        {
        }

        public object Item { get; set; }

        public Visibility NotesVisibility { get; set; }

        public FontWeight TitleFontWeight { get; set; }
    }
}
