namespace Obvevan.Client.Controls.Calendar
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    internal partial class DayBoxAppointmentControl : UserControl
    {
        private Color color;

        internal DayBoxAppointmentControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.DayBoxAppointmentControlDataContextChanged;
        }

        internal Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                // Text is white only when red is below 190 and green below 127, so (0,0,139) gets
                // white text and (200,50,50) gets black.
                this.BorderElement.Background = new SolidColorBrush(color);
                 // so that the text comes up darker or lighter depending on the background

                if (color.R < 190 && color.G < 127 && color.B <= 255)
                {
                    this.Foreground = Brushes.White;
                }
                else
                {
                    this.Foreground = Brushes.Black;
                }
            }
        }

        private void DayBoxAppointmentControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var appointment = this.DataContext as Appointment;
            if (appointment != null)
            {
                this.ToolTip = appointment.Subject;
                // Gray for done items is set only when the data context changes, and setting Color
                // afterwards replaces it.
                if (appointment.Done)
                {
                    BorderElement.Background = Brushes.Gray;
                }
            }
        }

        /// <summary>
        /// Called when the size of the element changes.  This function collapses the start and
        /// end time textblocks when the name is too long.
        /// </summary>
        /// <param name="sizeInfo">Size change info.</param>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (sizeInfo.WidthChanged == true)
            {
                // Start time shows above width 70 and end time above 100, so at width 85 only the
                // start time shows.
                this.startTime.Visibility = sizeInfo.NewSize.Width > 70 ? Visibility.Visible : Visibility.Collapsed;
                this.endTime.Visibility = sizeInfo.NewSize.Width > 100 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
