using System.Windows;
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Shows which list an action is in: the icon of that list's filter or, for an action of a
    /// project, the project icon in the project's colour. It only shows; it is not clicked.
    /// </summary>
    public class StateControl : SmallButton
    {
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(ActionStateType), typeof(StateControl), new PropertyMetadata(ActionStateType.Inbox, ValueChanged));

        public static readonly DependencyProperty ProjectProperty = DependencyProperty.Register("Project", typeof(IProject), typeof(StateControl), new PropertyMetadata(null, ValueChanged));

        public StateControl()
        {
            ReadOnly = true;
        }

        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((StateControl)d).UpdateImage();
        }

        /// <summary>
        /// A reference has no list of its own, so it shows no icon.
        /// </summary>
        protected override ImageSource GetImage()
        {
            IProject project = (IProject)GetValue(ProjectProperty);
            if (project != null)
            {
                return ImageColorizer.Colorize("/Resources/Filter.Project.png".LoadBitmap(), Color.FromArgb(255, project.Color.Red, project.Color.Green, project.Color.Blue));
            }

            switch ((ActionStateType)GetValue(StateProperty))
            {
                case ActionStateType.Inbox:
                    return "/Resources/Filter.ProcessThoughts.png".LoadBitmap();
                case ActionStateType.DoAsap:
                    return "/Resources/Filter.DoNext.png".LoadBitmap();
                case ActionStateType.Scheduled:
                    return "/Resources/Filter.Scheduled.png".LoadBitmap();
                case ActionStateType.Delegated:
                    return "/Resources/Filter.Delegated.png".LoadBitmap();
                case ActionStateType.Hold:
                    return "/Resources/Filter.Hold.png".LoadBitmap();
                case ActionStateType.Someday:
                    return "/Resources/Filter.Someday.png".LoadBitmap();
                default:
                    return null;
            }
        }
    }
}
