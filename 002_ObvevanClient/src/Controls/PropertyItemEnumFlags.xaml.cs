/*
 * Builds one property-editor row: a title label, help text on the label and the combo box, and a
 * check combo box whose checked value is two-way bound to a named property of the selected object.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Obvevan.Client.Controls
{
    /// <summary>
    ///     Interaction logic for PropertyItemEnumFlags.xaml
    /// </summary>
    public partial class PropertyItemEnumFlags : UserControl, IPropertyEditor
    {

        public int Order
        {
            get;
            set;
        }

        public PropertyItemEnumFlags( object selectedObject, PropertyDescriptor property, string title, string tooltip,
            string watermark )
        {
            this.InitializeComponent();
            
            // Makes this control the data context of its grid, so bindings in its markup resolve
            // against this instance.
            this.PropertyItemGrid.DataContext = this;

            this.txtName.Text = title;


            HelpProvider.SetHelp( WindowTitles.PropertyEditor(), tooltip, watermark, txtName, cobValue );

            // The property name is used as the binding path on the selected object, and the
            // two-way mode carries checks made in the box back to it.
            this.cobValue.UpdateBinding( CheckComboBox.CheckedValueProperty, selectedObject, property.Name,
                BindingMode.TwoWay );
        }
    }
}
