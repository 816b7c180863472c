/*
 * Code-behind for a calendar week row that shows its week number as text.
 */
namespace Obvevan.Client.Controls.Calendar
{
    using System.Windows.Controls;

    public partial class WeekOfDaysControls : UserControl
    {
        public WeekOfDaysControls()
        {
            this.InitializeComponent();
        }

        public int Week
        {
            get
            {
                return 0;
            }
            // The assigned number is shown as text in calendarWeek.
            set
            {
                this.calendarWeek.Text = value.ToString();
            }
        }
    }
}
