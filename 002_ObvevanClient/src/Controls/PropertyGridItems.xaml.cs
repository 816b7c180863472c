/*
 * Four small editors that the property grid creates: a checkbox for booleans, a combo box for
 * enums, a text box for other values, and a checkbox plus text box. Each constructor loads its
 * XAML, points its grid's DataContext at itself, shows the translated title and registers tooltip
 * and watermark help. It then binds its input two-way to the named property of the selected
 * object, so user edits write back without further code. The grid sets Order after construction
 * and uses it for sorting.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.ComponentModel;
using Obvevan.Core;

namespace Obvevan.Client.Controls
{
    /// <summary>
    ///     Interaction logic for PropertyItemBool.xaml
    /// </summary>
    public partial class PropertyItemBool : IPropertyEditor
    {
        public PropertyItemBool(object selectedObject, MemberDescriptor property, string title, string tooltip, string watermark)
        {
            InitializeComponent();
            PropertyItemGrid.DataContext = this;
            chkValue.Content = title;
            // A single checkbox serves as both label and input, so it is passed twice, and no
            // watermark is given.
            HelpProvider.SetHelp(Tools.PropertyGridHelpID, tooltip, null, chkValue, chkValue);
            ExtensionHelper.UpdateBinding(chkValue, ToggleButton.IsCheckedProperty, selectedObject, property.Name, BindingMode.TwoWay);
        }

        public int Order { get; set; }
    }

    /// <summary>
    ///     Interaction logic for PropertyItemEnum.xaml
    /// </summary>
    public partial class PropertyItemEnum : IPropertyEditor
    {
        public PropertyItemEnum(object selectedObject, PropertyDescriptor property, string title, string tooltip, string watermark)
        {
            InitializeComponent();
            PropertyItemGrid.DataContext = this;
            txtName.Text = title;
            HelpProvider.SetHelp(Tools.PropertyGridHelpID, tooltip, watermark, txtName, cobValue);
            // The items are filled in before the binding is attached, and EnumConverter translates
            // between a selected item and the property value.
            EnumConverter.FillComboBox(cobValue, property.PropertyType);
            ExtensionHelper.UpdateBinding(cobValue, Selector.SelectedItemProperty, selectedObject, property.Name, BindingMode.TwoWay, new EnumConverter());
        }

        public int Order { get; set; }
    }

    /// <summary>
    ///     Interaction logic for PropertyItemText.xaml
    /// </summary>
    public partial class PropertyItemText : IPropertyEditor
    {
        public PropertyItemText(object selectedObject, MemberDescriptor property, string title, string tooltip, string watermark)
        {
            InitializeComponent();
            PropertyItemGrid.DataContext = this;
            txtName.Text = title;
            HelpProvider.SetHelp(Tools.PropertyGridHelpID, tooltip, watermark, txtName, txtValue);
            ExtensionHelper.UpdateBinding(txtValue, TextBox.TextProperty, selectedObject, property.Name, BindingMode.TwoWay);
        }

        public int Order { get; set; }
    }

    /// <summary>
    ///     Interaction logic for PropertyItemTextEnable.xaml
    /// </summary>
    public partial class PropertyItemTextEnable : IPropertyEditor
    {
        public PropertyItemTextEnable(object selectedObject, MemberDescriptor property, string title, string tooltip, string watermark)
        {
            InitializeComponent();
            PropertyItemGrid.DataContext = this;
            chkName.Content = title;
            HelpProvider.SetHelp(Tools.PropertyGridHelpID, tooltip, watermark, chkName, txtValue);
            // The checkbox and the text box bind to the same property. The checkbox's state goes
            // through EmptyStringConverter, so both controls reflect and edit one value.
            ExtensionHelper.UpdateBinding(chkName, ToggleButton.IsCheckedProperty, selectedObject, property.Name, BindingMode.TwoWay, new EmptyStringConverter());
            ExtensionHelper.UpdateBinding(txtValue, TextBox.TextProperty, selectedObject, property.Name, BindingMode.TwoWay);
        }

        public int Order { get; set; }
    }
}
