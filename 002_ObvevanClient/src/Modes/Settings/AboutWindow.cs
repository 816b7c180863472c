using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Settings
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    internal class AboutWindow : BaseWindow
    {
        public AboutWindow()
        {
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            Title = WindowTitles.About();
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = Application.Current != null ? Application.Current.MainWindow : null;

            BaseButton buttonOk = new BaseButton { Content = WindowTitles.Ok(), IsDefault = true, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 75 };
            buttonOk.Click += (sender, e) => Close();

            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = name.Name + " " + name.Version, Margin = new Thickness(0, 0, 0, 16) });
            panel.Children.Add(buttonOk);
            Content = panel;
        }
    }
}
