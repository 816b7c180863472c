using System.Windows;
using System.Windows.Controls;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// The multi-line notes box of an action. Its owner reads and writes the text itself, so the
    /// item changes only when the owner decides to write it back.
    /// </summary>
    public class NotesEditor : TextBox
    {
        public NotesEditor()
        {
            AcceptsReturn = true;
            TextWrapping = TextWrapping.Wrap;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            MinHeight = 60;
        }

        internal string GetText()
        {
            return Text;
        }

        internal void SetText(string text)
        {
            Text = text ?? string.Empty;
        }
    }
}
