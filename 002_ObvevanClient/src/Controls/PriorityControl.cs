/*
 * A button that shows an icon for an action priority and, when clicked while not ReadOnly, opens a
 * menu to pick one of four priorities. The Priority dependency property is the control's single
 * state. Setting it, from the menu handlers or a binding, triggers PriorityChanged, which asks the
 * control to refresh its image. GetImage supplies the bitmap for the current value. The four
 * bitmaps are static, loaded once for the type and shared by every instance and menu.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Controls
{
    public class PriorityControl : SmallButton
    {
        public static readonly DependencyProperty PriorityProperty;

        private static readonly BitmapSource imageHigh;

        private static readonly BitmapSource imageLow;
        private static readonly BitmapSource imageNormal;
        private static readonly BitmapSource imageUrgent;

        static PriorityControl()
        {
            // The default is Normal, so a new control shows the normal icon until a value is set.
            // The callback runs whenever the effective value changes.
            PriorityProperty = DependencyProperty.Register(aa.wg(-291671850), typeof (ActionPriorityType), typeof (PriorityControl), new PropertyMetadata(ActionPriorityType.Normal, PriorityChanged));

            imageLow = ExtensionHelper.LoadBitmap(aa.wg(-291673720));
            imageNormal = ExtensionHelper.LoadBitmap(aa.wg(-291673664));
            imageHigh = ExtensionHelper.LoadBitmap(aa.wg(-291673851));
            imageUrgent = ExtensionHelper.LoadBitmap(aa.wg(-291673796));
        }

        public ActionPriorityType Priority
        {
            get { return (ActionPriorityType)GetValue(PriorityProperty); }
            set { SetValue(PriorityProperty, value); }
        }

        private static void PriorityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PriorityControl) d).UpdateImage();
        }

        private void LowClick(object sender, RoutedEventArgs e)
        {
            Priority = ActionPriorityType.Low;
        }

        private void NormalClick(object sender, RoutedEventArgs e)
        {
            Priority = ActionPriorityType.Normal;
        }

        private void HighClick(object sender, RoutedEventArgs e)
        {
            Priority = ActionPriorityType.High;
        }

        private void UrgentClick(object sender, RoutedEventArgs e)
        {
            Priority = ActionPriorityType.Urgent;
        }

        protected override ImageSource GetImage()
        {
            // Any value other than Urgent, High or Low, including Normal, falls through to the
            // normal icon.
            switch (Priority)
            {
                case ActionPriorityType.Urgent:
                    return imageUrgent;
                case ActionPriorityType.High:
                    return imageHigh;
                case ActionPriorityType.Low:
                    return imageLow;
                default:
                    return imageNormal;
            }
        }

        protected override void OnClick()
        {
            base.OnClick();
            // When ReadOnly is set, the click still goes through base.OnClick, but no menu
            // appears.
            if (!ReadOnly)
            {
                // A new menu is built on every click, listed from Urgent down to Low. Each item's
                // handler only sets Priority, which in turn updates the icon.
                var contextMenu = new ContextMenu();
                var urgentMenuItem = new MenuItem
                {
                    Icon = new Image {Source = imageUrgent},
                    Header = Tools.ActionPriorityUrgent
                };
                urgentMenuItem.Click += UrgentClick;
                contextMenu.Items.Add(urgentMenuItem);
                var highMenuItem = new MenuItem
                {
                    Icon = new Image {Source = imageHigh},
                    Header = Tools.ActionPriorityHigh
                };
                highMenuItem.Click += HighClick;
                contextMenu.Items.Add(highMenuItem);
                var normalMenuItem = new MenuItem
                {
                    Icon = new Image {Source = imageNormal},
                    Header = Tools.ActionPriorityNormal
                };
                normalMenuItem.Click += NormalClick;
                contextMenu.Items.Add(normalMenuItem);
                var lowMenuItem = new MenuItem
                {
                    Icon = new Image {Source = imageLow},
                    Header = Tools.ActionPriorityLow
                };
                lowMenuItem.Click += LowClick;
                contextMenu.Items.Add(lowMenuItem);
                // Setting IsOpen shows the menu at once, without assigning it to the control's
                // ContextMenu property.
                contextMenu.PlacementTarget = this;
                contextMenu.IsOpen = true;
            }
        }
    }
}
