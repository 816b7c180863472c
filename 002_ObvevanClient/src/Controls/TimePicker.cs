/*
 * Wraps an editable combo box offering the 48 half-hour times of a day. The typed or chosen text
 * is parsed into SelectedTime when the user presses Return or the box loses focus. Whenever
 * SelectedTime changes, whether from the box or through the two-way binding, TimeChanged rewrites
 * the text as HH:mm, or "-" when the value is null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Obvevan.Client.Controls
{
    public class TimePicker : Grid
    {
        public static readonly DependencyProperty SelectedTimeProperty =
            DependencyProperty.Register("SelectedTime", typeof (TimeSpan?), typeof (TimePicker),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      TimeChanged));

        private readonly ComboBox comboBox;

        public TimePicker()
        {
            comboBox = new ComboBox();
            comboBox.IsEditable = true;
            Children.Add(comboBox);

            // Entry i is i/2 hours and (i%2)*30 minutes, so i = 3 gives "01:30" and i = 47 gives
            // "23:30".
            for (int i = 0; i < 48; i++)
            {
                int hours = i/2;
                int minutes = (i%2)*30;

                comboBox.Items.Add(string.Format("{0:00}:{1:00}", hours, minutes));
            }
            UpdateText();

            comboBox.LostFocus += ComboBoxLostFocus;
            comboBox.KeyDown += ComboBoxKeyDown;
        }

        private void ComboBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ParseAndUpdate();
            }
        }

        private void ComboBoxLostFocus(object sender, RoutedEventArgs e)
        {
            ParseAndUpdate();
        }

        private void ParseAndUpdate()
        {
            TimeSpan timeSpan;
            // Appending ":00" makes a lone number read as hours: "9" becomes "9:00" (9 hours), and
            // "9:30" becomes 9:30:00. Text that does not parse, such as "-", leaves SelectedTime
            // unchanged, and UpdateText then restores the text of the current value.
            if (TimeSpan.TryParse(comboBox.Text + ":00", out timeSpan))
            {
                SelectedTime = timeSpan;
            }
            UpdateText();
        }

        public TimeSpan? SelectedTime
        {
            get { return (TimeSpan?) GetValue(SelectedTimeProperty); }
            set
            {
                // Bindings bypass this setter; the equality check only avoids setting the same
                // value again from code.
                if (SelectedTime != value)
                {
                    SetValue(SelectedTimeProperty, value);
                }
            }
        }

        private static void TimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePicker me = (TimePicker) d;
            me.UpdateText();
        }

        private void UpdateText()
        {
            TimeSpan? time = SelectedTime;
            // Only Hours and Minutes are shown, so days and seconds are dropped: 1 day 1 hour
            // displays as "01:00".
            comboBox.Text = time != null ? string.Format("{0:00}:{1:00}", time.Value.Hours, time.Value.Minutes) : "-";
        }
    }
}
