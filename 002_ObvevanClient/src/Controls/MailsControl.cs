using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client.Modes.Users.Windows;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// The e-mail addresses of a contact, one a line, and a button that adds one through
    /// AddUserMail. The list shown is the contact's own, so an added address belongs to the contact
    /// at once.
    /// </summary>
    public class MailsControl : UserControl
    {
        public static readonly DependencyProperty MailsProperty =
            DependencyProperty.Register("Mails", typeof(IList<string>), typeof(MailsControl), new PropertyMetadata(null, OnMailsChanged));

        private readonly ItemsControl list = new ItemsControl();

        public MailsControl()
        {
            var buttonAdd = new BaseButton { Content = WindowTitles.EMailAdd_Title, HorizontalAlignment = HorizontalAlignment.Left };
            buttonAdd.Click += this.ButtonAddClick;

            var panel = new StackPanel();
            panel.Children.Add(this.list);
            panel.Children.Add(buttonAdd);
            this.Content = panel;
        }

        public IList<string> Mails
        {
            get { return (IList<string>)this.GetValue(MailsProperty); }
            set { this.SetValue(MailsProperty, value); }
        }

        private static void OnMailsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MailsControl)d).UpdateList();
        }

        /// <summary>
        /// The list is no observable collection, so it is handed over again after each change.
        /// </summary>
        private void UpdateList()
        {
            this.list.ItemsSource = null;
            this.list.ItemsSource = this.Mails;
        }

        private void ButtonAddClick(object sender, RoutedEventArgs e)
        {
            // Without a contact there is no list to add to.
            if (this.Mails == null)
                return;

            var window = new AddUserMail { Owner = Window.GetWindow(this) };
            if (window.ShowDialog() == true)
            {
                this.Mails.Add(window.Mail);
                this.UpdateList();
            }
        }
    }
}
