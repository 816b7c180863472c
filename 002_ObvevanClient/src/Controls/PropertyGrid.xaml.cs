/*
 * Builds a panel of editors for the properties of the object assigned to SelectedObject. Setting
 * SelectedObject rebuilds the panel through SelectedObjectHelper. That method reads the properties
 * via TypeDescriptor, picks an editor for each one from its SynchronizeSettingsAttribute and type,
 * sorts the editors by the attribute's OrderId and adds them to PropertyPanel. Each editor binds
 * itself to the object, so edits go straight to its properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Interaction logic for PropertyGrid.xaml
    /// </summary>
    public partial class PropertyGrid : HeaderedContentControl
    {
        private object selectedObject;

        public PropertyGrid()
        {
            InitializeComponent();
        }

        public object SelectedObject
        {
            get { return selectedObject; }
            set
            {
                selectedObject = value;
                // The setter rebuilds on every assignment, even when the same object is assigned
                // again, which discards any editors already shown.
                SelectedObjectHelper(selectedObject, null);
            }
        }

        internal bool CreateNew { get; set; }

        public void SelectedObjectHelper(object value, EventArgs e)
        {
            // Off the UI thread, the call is queued on the application dispatcher with the same
            // arguments and returns at once, so the panel changes later rather than before the
            // caller continues.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new EventHandler(SelectedObjectHelper), value, e);
                return;
            }
            // Old editors are removed first, so a rebuild does not leave editors of a previous
            // object behind.
            PropertyPanel.Children.Clear();
            var items = new List<IPropertyEditor>();
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(value))
            {
                // Properties that are not browsable, or that are browsable but carry no
                // SynchronizeSettingsAttribute, get no editor.
                if (p.IsBrowsable)
                {
                    foreach (var attribute in p.Attributes)
                    {
                        var editorAttribute = attribute as SynchronizeSettingsAttribute;
                        if (editorAttribute != null)
                        {
                            // Only the first SynchronizeSettingsAttribute on a property counts;
                            // every branch ends the attribute loop with break, and Hide
                            // skips the property.
                            if (editorAttribute.Type == SynchronizeSettingsAttributeType.Hide)
                                break;
                            var name = editorAttribute.TitleKey.GetTranslation();
                            var tooltip = editorAttribute.TooltipKey.GetTranslation();
                            var watermark = editorAttribute.HintKey.GetTranslation();
                            // EditableEx wins over the type checks, so such a property
                            // gets the checkbox-and-text editor whatever its type.
                            if (editorAttribute.Type == SynchronizeSettingsAttributeType.EditableEx)
                            {
                                var pt = new PropertyItemTextEnable(selectedObject, p, name, tooltip, watermark);
                                pt.Order = editorAttribute.OrderId;
                                items.Add(pt);
                                break;
                            }
                            if (p.PropertyType.IsEnum)
                            {
                                var f =
                                    p.PropertyType.GetCustomAttributes(typeof (FlagsAttribute), true).Any();
                                if (f)
                                {
                                    var pe = new PropertyItemEnumFlags(selectedObject, p, name, tooltip, watermark);
                                    pe.Order = editorAttribute.OrderId;
                                    items.Add(pe);
                                    break;
                                }
                                var pe2 = new PropertyItemEnum(selectedObject, p, name, tooltip, watermark);
                                pe2.Order = editorAttribute.OrderId;
                                items.Add(pe2);
                                break;
                            }
                            // IsAssignableFrom(typeof(bool)) holds for bool, bool? and object
                            // properties, so all three get a checkbox. Anything else falls through
                            // to a text box.
                            if (p.PropertyType.IsAssignableFrom(typeof (bool)))
                            {
                                var pi = new PropertyItemBool(selectedObject, p, name, tooltip, watermark);
                                pi.Order = editorAttribute.OrderId;
                                items.Add(pi);
                                break;
                            }
                            var pt2 = new PropertyItemText(selectedObject, p, name, tooltip, watermark);
                            pt2.Order = editorAttribute.OrderId;
                            items.Add(pt2);
                            break;
                        }
                    }
                }
            }
            List<IPropertyEditor> list;
            list =
                items.OrderBy(x => x.Order).ToList();
            // Each editor must also be a UIElement, or this cast throws.
            list.ForEach(item => this.PropertyPanel.Children.Add((UIElement) item));
        }
    }
}
