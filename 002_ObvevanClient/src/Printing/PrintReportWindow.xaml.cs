/*
 * Shows a report in a window centred on its owner. Setting HeaderText writes the text into the
 * reportSection element and into the window title. Actions holds the items to list. Once loaded,
 * the window becomes its own DataContext, so bindings resolve against its own properties. Escape
 * closes it.
 */
namespace Obvevan.Client.Printing
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Obvevan.Addins.Sdk;

    public partial class PrintReportWindow : Window
    {
        public PrintReportWindow()
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
        }

        public List<IItemBase> Actions { get; set; }

        public string HeaderText
        {
            get
            {
                return reportSection.HeaderText;
            }

            set
            {
                reportSection.HeaderText = value;
                Title = value;
            }
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {            
            this.DataContext = this;
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
