using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// A drop-down of check boxes for a flags enum: one check box per single-bit value of the bound
    /// value's type. CheckedValue is the combination of the checked values.
    /// </summary>
    public class CheckComboBox : ComboBox
    {
        public static readonly DependencyProperty CheckedValueProperty = DependencyProperty.Register("CheckedValue", typeof(object), typeof(CheckComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, CheckedValueChanged));

        private bool updating;

        public CheckComboBox()
        {
            // The closed box shows the checked names as text, not a selected item.
            IsEditable = true;
            IsReadOnly = true;
        }

        public object CheckedValue
        {
            get { return GetValue(CheckedValueProperty); }
            set { SetValue(CheckedValueProperty, value); }
        }

        private static void CheckedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CheckComboBox)d).UpdateItems();
        }

        private void UpdateItems()
        {
            Enum value = CheckedValue as Enum;
            if (value == null)
            {
                return;
            }

            updating = true;
            if (Items.Count == 0 || ((Enum)((CheckBox)Items[0]).Tag).GetType() != value.GetType())
            {
                Items.Clear();
                foreach (Enum flag in Enum.GetValues(value.GetType()))
                {
                    long bits = Convert.ToInt64(flag);
                    if (bits != 0 && (bits & (bits - 1)) == 0)
                    {
                        CheckBox checkBox = new CheckBox { Content = flag.ToString().GetTranslation(), Tag = flag };
                        checkBox.Checked += CheckBoxChanged;
                        checkBox.Unchecked += CheckBoxChanged;
                        Items.Add(checkBox);
                    }
                }
            }

            foreach (CheckBox checkBox in Items)
            {
                checkBox.IsChecked = value.HasFlag((Enum)checkBox.Tag);
            }

            updating = false;
            UpdateText();
        }

        /// <summary>
        /// An entry is checked, not selected: a selection is undone and the box keeps showing the
        /// checked names.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedIndex != -1)
            {
                SelectedIndex = -1;
                UpdateText();
            }
        }

        private void UpdateText()
        {
            Text = string.Join(", ", Items.Cast<CheckBox>().Where(item => item.IsChecked == true).Select(item => item.Content));
        }

        private void CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            if (updating)
            {
                return;
            }

            long bits = Items.Cast<CheckBox>().Where(item => item.IsChecked == true).Aggregate(0L, (current, item) => current | Convert.ToInt64(item.Tag));
            CheckedValue = Enum.ToObject(CheckedValue.GetType(), bits);
        }
    }
}
