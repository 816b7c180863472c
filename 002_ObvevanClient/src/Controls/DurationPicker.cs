using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Editable combo box of durations in minutes, listed every quarter of an hour up to eight
    /// hours and shown as hours and minutes ("1:30"); typed text such as "0:50" is accepted too.
    /// </summary>
    public class DurationPicker : Grid
    {
        public static readonly DependencyProperty SelectedDurationProperty =
            DependencyProperty.Register("SelectedDuration", typeof(int?), typeof(DurationPicker),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      DurationChanged));

        private readonly ComboBox comboBox;

        public DurationPicker()
        {
            comboBox = new ComboBox();
            comboBox.IsEditable = true;
            Children.Add(comboBox);

            for (int minutes = 15; minutes <= 8 * 60; minutes += 15)
            {
                comboBox.Items.Add(Format(minutes));
            }
            UpdateText();

            comboBox.LostFocus += ComboBoxLostFocus;
            comboBox.KeyDown += ComboBoxKeyDown;
        }

        public int? SelectedDuration
        {
            get { return (int?)GetValue(SelectedDurationProperty); }
            set
            {
                if (SelectedDuration != value)
                {
                    SetValue(SelectedDurationProperty, value);
                }
            }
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

        /// <summary>
        /// Text that is not a duration keeps the old value.
        /// </summary>
        private void ParseAndUpdate()
        {
            TimeSpan duration;
            if (TimeSpan.TryParse(comboBox.Text + ":00", out duration))
            {
                SelectedDuration = (int)duration.TotalMinutes;
            }
            UpdateText();
        }

        private static void DurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DurationPicker)d).UpdateText();
        }

        private void UpdateText()
        {
            int? duration = SelectedDuration;
            comboBox.Text = duration != null ? Format(duration.Value) : "-";
        }

        private static string Format(int minutes)
        {
            return string.Format("{0}:{1:00}", minutes / 60, minutes % 60);
        }
    }
}
