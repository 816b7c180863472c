using System;
using System.Text.RegularExpressions;
namespace Obvevan.Synchronizer.Notes
{
    /// <summary>
    /// One "NAME:value" line of the calendar file, with folded continuation lines already appended
    /// to Content.
    /// </summary>
    public class IcsEntry
    {
        string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        string _content;
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Unescapes "\,", "\;" and "\\", and turns the literal "\n" sequence into a real line
        /// break, in one pass, so an unescaped backslash never starts another sequence.
        /// </summary>
        public string ClearContent
        {
            get { return Regex.Replace(Content, "\\\\([,;\\\\n])", m => m.Groups[1].Value == "n" ? Environment.NewLine : m.Groups[1].Value); }
        }

        /// <summary>
        /// Same unescaping as ClearContent, but "\n" becomes a space so the text fits a one-line
        /// title.
        /// </summary>
        public string ClearContentSingleLine
        {
            get { return Regex.Replace(Content, "\\\\([,;\\\\n])", m => m.Groups[1].Value == "n" ? " " : m.Groups[1].Value); }
        }
    }
}
