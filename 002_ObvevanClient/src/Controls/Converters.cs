using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Binds an enum property to a combo box filled by FillComboBox. Translated lists hold an
    /// EnumWrapper per value, plain lists (translate false) the values themselves.
    /// </summary>
    public class EnumConverter : IValueConverter
    {
        private readonly bool translate;

        public EnumConverter() : this(true)
        {
        }

        public EnumConverter(bool translate)
        {
            this.translate = translate;
        }

        public static void FillComboBox(ComboBox comboBox, Type enumType)
        {
            FillComboBox(comboBox, enumType, true);
        }

        public static void FillComboBox(ComboBox comboBox, Type enumType, bool translate)
        {
            comboBox.Items.Clear();
            foreach (Enum value in Enum.GetValues(enumType))
            {
                comboBox.Items.Add(translate ? new EnumWrapper(value) : (object)value);
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum enumValue = value as Enum;
            return translate && enumValue != null ? new EnumWrapper(enumValue) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            EnumWrapper wrapper = value as EnumWrapper;
            return wrapper != null ? wrapper.Value : value;
        }
    }

    /// <summary>
    /// A list entry for one enum value, shown as the value name's translation. Entries of the same
    /// value are equal, so a bound selection finds its entry.
    /// </summary>
    public class EnumWrapper
    {
        public EnumWrapper(Enum value)
        {
            Value = value;
        }

        public Enum Value { get; private set; }

        public override string ToString()
        {
            return Value.ToString().GetTranslation();
        }

        public override bool Equals(object obj)
        {
            EnumWrapper other = obj as EnumWrapper;
            return other != null && Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }

    /// <summary>
    /// Checked while the bound text is not empty. Unchecking empties the text; checking leaves it to
    /// the text box bound to the same property.
    /// </summary>
    public class EmptyStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? Binding.DoNothing : string.Empty;
        }
    }

    /// <summary>
    /// Shows a project by its title; no project shows nothing.
    /// </summary>
    public class ProjectConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IProject project = value as IProject;
            return project != null ? project.Title : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
