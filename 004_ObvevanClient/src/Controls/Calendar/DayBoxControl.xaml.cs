using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Obvevan.Client.Services;

namespace Obvevan.Client.Controls.Calendar
{
    /// <summary>
    /// Interaction logic for DayBoxControl.xaml
    /// </summary>
    internal partial class DayBoxControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal DayBoxControl()
        {
            // Loads the XAML so DayNumberLabel and DayAppointmentsStack exist; touching them
            // before this call finds null fields.
            InitializeComponent();
        }
    }
}
