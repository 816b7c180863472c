/*
 * Provides a file-name editor: a borderless text box in column 0 and a browse button in column 1.
 * Both typed text and a file picked in the open-file dialog go through the Filename setter. That
 * setter rewrites rooted paths relative to the working directory when they share a leading
 * segment. A change of the dependency property then writes the stored value back into the text
 * box.
 */
using System.Windows.Media;

namespace Obvevan.Client.Controls
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Win32;
    using Obvevan.Core;

    internal class FilenameBox : Grid
    {
        /// <summary>
        /// The property binds two-way by default. A binding writes through SetValue and bypasses
        /// the CLR setter, so values coming from a binding reach the text box without relative
        /// conversion.
        /// </summary>
        public static readonly DependencyProperty FilenameProperty = DependencyProperty.Register("Filename", typeof(string), typeof(FilenameBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, FilenameChanged));
        private readonly Button buttonBrowse;
        private readonly TextBox textBox;

        public FilenameBox()
        {           
            this.ColumnDefinitions.Add(new ColumnDefinition());
            this.ColumnDefinitions.Add(new ColumnDefinition());

            this.textBox = new TextBox();
            this.textBox.Width = 140;
            this.textBox.TextChanged += this.TextBoxTextChanged;
            this.textBox.BorderThickness = new Thickness(0);
            this.textBox.Background = Brushes.Transparent;
            this.textBox.VerticalAlignment = VerticalAlignment.Center;

            this.buttonBrowse = new BaseButton();
            this.buttonBrowse.Width = 60;
            this.buttonBrowse.Height = 18;
            this.buttonBrowse.Click += this.ButtonBrowseClick;
            this.buttonBrowse.Content = Resources2.LocalizedText092();

            this.Children.Add(this.textBox);

            Grid.SetColumn(this.buttonBrowse, 1);
            this.Children.Add(this.buttonBrowse);

            
        }

        private void ButtonBrowseClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // The dialog opens on the absolute form of the current name, because the stored value
            // may be relative.
            dialog.FileName = this.FilenameRooted;
            bool? result = dialog.ShowDialog();

            // A cancelled or closed dialog returns false or null and leaves Filename unchanged.
            if (result == true && result != null)
            {
                this.Filename = dialog.FileName;
            }
        }

        /// <summary>
        /// Each keystroke passes the text through the setter. If conversion changes it, UpdateText
        /// replaces the text box contents with the relative form.
        /// </summary>
        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            this.Filename = this.textBox.Text;
        }

        private static void FilenameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FilenameBox control = (FilenameBox)d;
            control.UpdateText();
        }

        /// <summary>
        /// A rooted name is returned as is, and any other name is passed to PathEx.GetFullPath.
        /// </summary>
        internal string FilenameRooted
        {
            get
            {
                if (System.IO.Path.IsPathRooted(this.Filename))
                {
                    return this.Filename;
                }

                return PathEx.GetFullPath(this.Filename);
            }
        }

        internal string Filename
        {
            get
            {
                return (string)this.GetValue(FilenameProperty);
            }

            set
            {
                // Here absolutePath is the working directory and relativeTo is the incoming name.
                value = RelativePath(PathEx.GetWorkingDirectory(), value);
                // The equality check ends the text-box round trip: after UpdateText, TextChanged
                // sets the same string again and nothing more happens.
                if (this.Filename != value)
                {
                    this.SetValue(FilenameProperty, value);                    
                }
            }
        }

        private void UpdateText()
        {            
            this.textBox.Text = this.Filename;
        }

        /// <summary>
        /// Names that are not rooted come back unchanged. For example, with absolutePath
        /// "C:\Work\App" and relativeTo "C:\Work\Data\file.txt", the segments "C:" and "Work"
        /// match, so lastCommonRoot is 1. One "../" is added for "App", then "Data/", then
        /// "file.txt", which gives "../Data/file.txt".
        /// </summary>
        private static string RelativePath(string absolutePath, string relativeTo)
        {
            if (!Path.IsPathRooted(relativeTo)) return relativeTo;
            string[] absoluteDirectories = absolutePath.Split('\\');
            string[] relativeDirectories = relativeTo.Split('\\');

            // Get the shortest of the two paths
            int length = absoluteDirectories.Length < relativeDirectories.Length
                                 ? absoluteDirectories.Length
                                 : relativeDirectories.Length;

            // Use to determine where in the loop we exited
            int lastCommonRoot = -1;

            // Find common root
            for (int x = 0; x < length; x++)
            {
                // Segments are compared ordinally and case-sensitively, so "C:" and "c:" count as
                // different roots. A different drive stops the loop at index 0.
                if (absoluteDirectories[x] != relativeDirectories[x])
                    break;
                lastCommonRoot = x;
            }

            // If we didn't find a common prefix then keep the path as it is
            if (lastCommonRoot == -1)
                return relativeTo;

            // Build up the relative path
            System.Text.StringBuilder relativePath = new System.Text.StringBuilder();

            // Add on the ..
            for (int x = lastCommonRoot + 1; x < absoluteDirectories.Length; x++)
            {
                // Empty segments, such as one left by a trailing backslash, add no "../".
                if (absoluteDirectories[x].Length > 0)
                {
                    relativePath.Append("../");
                }
            }

            // Add on the folders
            for (int x = lastCommonRoot + 1; x < relativeDirectories.Length - 1; x++)
            {
                relativePath.Append(relativeDirectories[x] + "/");
            }
            // The result uses forward slashes, even though the input was split on backslashes.
            relativePath.Append(relativeDirectories[relativeDirectories.Length - 1]);

            return relativePath.ToString();
        }
    }
}
