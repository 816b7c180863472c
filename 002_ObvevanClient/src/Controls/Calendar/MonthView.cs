namespace Obvevan.Client.Controls.Calendar
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;

    /// <summary>
    /// A month of the calendar, starting with the current one: one row per week, its number
    /// first, and one box per day holding that day's appointments in the order of their start.
    /// The arrows show the month before or after.
    /// </summary>
    internal class MonthView : UserControl
    {
        private readonly TextBlock monthTitle = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, FontWeight = FontWeights.Bold };
        private readonly UniformGrid weeks = new UniformGrid { Columns = 1 };
        private List<Appointment> monthAppointments = new List<Appointment>();
        private DateTime displayStartDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        internal MonthView()
        {
            var previous = new Button { Content = "<", Width = 24 };
            previous.Click += (sender, e) => ShowMonth(displayStartDate.AddMonths(-1));
            var next = new Button { Content = ">", Width = 24 };
            next.Click += (sender, e) => ShowMonth(displayStartDate.AddMonths(1));

            var header = new DockPanel();
            DockPanel.SetDock(previous, Dock.Left);
            DockPanel.SetDock(next, Dock.Right);
            header.Children.Add(previous);
            header.Children.Add(next);
            header.Children.Add(monthTitle);

            var panel = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            panel.Children.Add(header);
            panel.Children.Add(weeks);
            Content = panel;
            ShowMonth(displayStartDate);
        }

        internal List<Appointment> MonthAppointments
        {
            set
            {
                monthAppointments = value ?? new List<Appointment>();
                ShowMonth(displayStartDate);
            }
        }

        private void ShowMonth(DateTime firstOfMonth)
        {
            displayStartDate = firstOfMonth;
            monthTitle.Text = firstOfMonth.ToString("Y", CultureInfo.CurrentCulture);
            weeks.Children.Clear();

            // The first row starts on the first day of the week that holds the first of the month.
            DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            DateTime day = firstOfMonth.AddDays(-(((int)firstOfMonth.DayOfWeek - (int)firstDayOfWeek + 7) % 7));
            while (day < firstOfMonth.AddMonths(1))
            {
                var week = new WeekOfDaysControls { Week = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(day, CalendarWeekRule.FirstFourDayWeek, firstDayOfWeek) };
                week.WeekRowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                for (int column = 1; column <= 7; column++, day = day.AddDays(1))
                {
                    week.WeekRowGrid.ColumnDefinitions.Add(new ColumnDefinition());
                    var box = new DayBoxControl();
                    box.DayNumberLabel.Content = day.Day;
                    if (day.Month != firstOfMonth.Month)
                    {
                        box.Opacity = 0.5;
                    }

                    if (day == DateTime.Today)
                    {
                        box.DayLabelRowBorder.Background = Brushes.LightBlue;
                    }

                    DateTime date = day;
                    foreach (Appointment appointment in monthAppointments.Where(a => a.StartTime.Date == date).OrderBy(a => a.StartTime))
                    {
                        // The colour first: a done appointment turns gray when it becomes the data.
                        box.DayAppointmentsStack.Children.Add(new DayBoxAppointmentControl { Color = appointment.Color, DataContext = appointment });
                    }

                    Grid.SetColumn(box, column);
                    week.WeekRowGrid.Children.Add(box);
                }

                weeks.Children.Add(week);
            }
        }
    }
}
