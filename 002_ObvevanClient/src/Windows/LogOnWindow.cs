/*
 * Password prompt dialog that applies display scaling, localizes its labels, optionally naming who
 * the password is for, attaches help, and focuses the password box once shown. After ShowDialog
 * returns true the caller reads Password; OK saves application settings first.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Media;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Obvevan.Client.Properties;

namespace Obvevan.Client.Windows
{
    partial class LogOnWindow
    {
        internal LogOnWindow(string name)
        {
            InitializeComponent();

            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                double fScale = (int)ManagerCore.Settings.DisplayScaling / 100.0d;

                //
                // Scale whole window
                //

                adorner.LayoutTransform = new ScaleTransform(fScale, fScale);
            }

            Title = Context.Msg("wi:login-title");

            // A null name gives the generic prompt; otherwise the name is inserted into the format
            // message.
            if (name == null)
            {
                lblDescription.Content = Context.Msg("wi:login-entry");
            }
            else
            {
                lblDescription.Content = String.Format(Context.Msg("wi:login-entry-3"), name);
            }

            // Reuses the description text set just above, so it must come after that branch.
            HelpProvider.SetHelp(Context.Msg("wi:login-help"), (string)lblDescription.Content, Context.Msg("wi:login-help-password"), imagePassword, textBoxPassword);
            buttonOk.Content = Context.Msg("wi:common-ok");
            buttonCancel.Content = Context.Msg("wi:common-cancel");

            IsVisibleChanged += OnVisibleChanged;
        }

        void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // when the window is actually visible
            if (e.NewValue.Equals(true))
            {
                // bring this window to the front (in case something else was brought forward)
                Activate();
                // Focus is queued on the dispatcher rather than set directly, so it runs after the
                // visibility change and activation have been processed.
                Dispatcher.BeginInvoke(new System.Windows.Forms.MethodInvoker(SetFocus));
            }
        }

        public void SetFocus()
        {
            textBoxPassword.Focus();
        }

        /// <summary>
        /// Each get copies the box's characters into a new SecureString, so every call returns a
        /// separate instance; an empty box gives an empty one.
        /// </summary>
        public SecureString Password
        {
            get
            {
                SecureString pwd = new SecureString();
                foreach (var x in textBoxPassword.Password)
                    pwd.AppendChar(x);

                return pwd;
            }
        }

        void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // Settings are saved only on OK; Cancel leaves them unsaved.
            Properties.Settings.Default.Save();

            // Setting DialogResult on a window shown with ShowDialog closes it, so no Close call
            // is needed.
            DialogResult = true;
        }

        void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
