/*
 * Provides static and extension helpers for the client's WPF controls. They load images as frozen
 * bitmaps, read the build time from the calling assembly's PE header, and detach an element from
 * the template held by its style. They also detect a second running copy of this executable, set
 * or clear data bindings, and look up resource strings that fall back to their key. The helpers
 * share no state, so they can be called in any order.
 */
using System.Windows.Media.Effects;

namespace Obvevan.Client.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    internal static class ExtensionHelper
    {
        /// <summary>
        /// A path without a scheme, such as "/Resources/Filter.Someday.png" or
        /// @"Images\ModeImages\lock.png", is read as a resource of this application.
        /// </summary>
        internal static BitmapSource LoadBitmap(this string uri)
        {
            if (!uri.Contains("://"))
            {
                uri = "pack://application:,,,/" + uri.Replace('\\', '/').TrimStart('/');
            }

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // OnLoad reads the whole image during EndInit. Freeze then makes the bitmap immutable,
            // so it can be shared between controls and threads.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(uri);
            bitmap.EndInit();
            bitmap.Freeze();
            return bitmap;
        }

        /// <summary>
        /// Reads the first 2048 bytes of the calling assembly's file and takes the linker timestamp
        /// from its PE header. The result is converted from seconds since 1970 UTC to local time.
        /// </summary>
        internal static DateTime RetrieveLinkerTimestamp()
        {
            string filePath = Assembly.GetCallingAssembly().Location;
            const int cPeHeaderOffset = 60;
            const int cLinkerTimestampOffset = 8;
            byte[] b = new byte[2048];
            Stream s = null;

            try
            {
                s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            // The DOS header field at offset 60 gives the position of the PE signature. The COFF
            // timestamp lies 8 bytes after that position, past the 4-byte signature and two 2-byte
            // fields.
            int i = BitConverter.ToInt32(b, cPeHeaderOffset);
            int secondsSince1970 = BitConverter.ToInt32(b, i + cLinkerTimestampOffset);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(secondsSince1970);
            // Adds the current zone's UTC offset for that instant, which turns the UTC value into
            // local time.
            dt = dt.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(dt).TotalHours);
            return dt;
        }

        /// <summary>
        /// For each Setter in the element's style whose value is a template, the element is removed
        /// from the HybridDictionary the template keeps in a private WPF field. The style is then
        /// cleared. The reflection step is skipped when that field does not exist.
        /// </summary>
        internal static void DisposeStyle(this FrameworkElement element)
        {
            if (element != null && element.Style != null)
            {
                foreach (SetterBase setter in element.Style.Setters)
                {
                    // Event setters carry no value, so only a Setter can hold a template.
                    FrameworkTemplate template = (setter as Setter)?.Value as FrameworkTemplate;
                    if (template != null)
                    {
                        FieldInfo fi = typeof(FrameworkTemplate).GetField("_templatedParentHasWeakReference", BindingFlags.Instance | BindingFlags.NonPublic);
                        if (fi != null)
                        {
                            HybridDictionary templatedParents = fi.GetValue(template) as HybridDictionary;
                            if (templatedParents != null && templatedParents.Contains(element))
                            {
                                templatedParents.Remove(element);
                            }
                        }
                    }
                }

                element.Style = null;
            }
        }

        /// <summary>
        /// Returns true when another process has the same process name and its main module file
        /// matches this assembly's location, with forward slashes turned into backslashes.
        /// </summary>
        internal static bool AlreadyRunning()
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);

            foreach (Process process in processes)
            {
                try
                {
                    // The comparison is case-sensitive and ordinal, and the current process is
                    // excluded by Id.
                    if (process.Id != currentProcess.Id && Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                    {
                        return true;
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // Another user's or an elevated copy can't be read, so it is not taken for
                    // this one.
                }
            }

            return false;
        }

        internal static void UpdateBinding(this FrameworkElement control, DependencyProperty dependencyProperty, object source, string path)
        {
            UpdateBinding(control, dependencyProperty, source, path, BindingMode.Default);
        }

        internal static void UpdateBinding(this FrameworkElement control, DependencyProperty dependencyProperty, object source, string path, BindingMode mode)
        {
            UpdateBinding(control, dependencyProperty, source, path, mode, null);
        }

        /// <summary>
        /// A null control does nothing. A null source clears the property instead of binding, so
        /// passing null removes both an earlier binding and any local value.
        /// </summary>
        internal static void UpdateBinding(this FrameworkElement control, DependencyProperty dependencyProperty, object source, string path, BindingMode mode, IValueConverter converter)
        {
            if (control == null) return;
            if (source == null)
            {
                control.ClearValue(dependencyProperty);
                return;
            }

            control.SetBinding(dependencyProperty, new Binding()
            { Path = new PropertyPath(path), Source = source, Mode = mode, Converter = converter });
        }

        internal static void PrintVisualTree(System.Windows.Media.Visual currentVisual)
        {
            PrintVisualTree(currentVisual, 0);
        }

        private static void PrintVisualTree(System.Windows.DependencyObject currentVisual, int depth)
        {
            // Walks the visual tree depth-first, passing depth + 1 to each child.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(currentVisual); i++)
            {
                Visual childVisual = (Visual)VisualTreeHelper.GetChild(currentVisual, i);
                PrintVisualTree(childVisual, depth + 1);
            }
        }

        /// <summary>
        /// A null key returns null. A key with no string in the resource manager for
        /// Resources2.Culture() returns the key itself.
        /// </summary>
        internal static string GetTranslation(this string key) {
            if(key == null) {
                return key;
            }

            return Resources2.ResourceManager().GetString(key, Resources2.Culture()) ?? key;
        }

        internal static string Localize(this string key) {
            return GetTranslation(key);
        }
    }
}
