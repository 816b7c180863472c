/*
 * Shows an exception in a modal dialog with localized text, the exception details that can be
 * shown or hidden, a mail report action, and Continue/Quit buttons whose choice reaches the caller
 * through DialogResult. The details box starts collapsed; ShowDetails and HideDetails switch its
 * visibility together with the window height.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Obvevan.Client.Controls;
using Obvevan.Core;

namespace Obvevan.Client.Windows
{
    partial class ErrorWindow
    {
        internal ErrorWindow(Exception ex)
        {
            InitializeComponent();

            // At 100% no transform is applied; otherwise the enum's underlying integer divided by
            // 100 is the factor, e.g. 150 gives 1.5, applied to the adorner so all content scales.
            if (ManagerCore.Settings.DisplayScaling != Core.Poco.ScalingType.Scaling100)
            {
                double fScale = (int)ManagerCore.Settings.DisplayScaling / 100.0d;

                //
                // Scale whole window
                //

                adorner.LayoutTransform = new ScaleTransform(fScale, fScale);
            }

            Title = Context.Msg("wi:error-title");
            textDescription.Text = Context.Msg("wi:error-description");
            buttonContinue.Content = Context.Msg("wi:error-continue");
            buttonQuit.Content = Context.Msg("wi:error-quit");
            buttonReportMail.Content = Context.Msg("wi:error-report");

            // ToString includes the exception type, message and stack trace, which is also the
            // text mailed as the report body.
            textError.Text = ex.ToString();
            textError.Visibility = Visibility.Collapsed;
            // Must follow the visibility assignment because the button label is chosen from it;
            // here it yields the "show" text.
            UpdateDetails();
        }

        void UpdateDetails()
        {
            buttonShowDetails.Content = textError.Visibility == Visibility.Collapsed ? Context.Msg("wi:error-details-show") : Context.Msg("wi:error-details-hide");
        }

        void ButtonShowDetailsClick(object sender, RoutedEventArgs e)
        {
            if (textError.Visibility == Visibility.Collapsed)
                ShowDetails();
            else
                HideDetails(); 
        }

        void HideDetails()
        {
            textError.Visibility = Visibility.Collapsed;
            // The window uses fixed heights, 140 with details collapsed and 250 with them visible.
            Height = 140;
        }

        void ShowDetails()
        {
            textError.Visibility = Visibility.Visible;
            Height = 250;
        }

        void ButtonReportMailClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the body is URI-escaped; the address and subject come straight from
                // localized messages. Any failure to start the mail handler is swallowed by the
                // empty catch, leaving the window open.
                Process.Start("mailto:" + Context.Msg("wi:error-mailaddr") + "?subject=" + Context.Msg("wi:error-mailsub") + "&body=" + Uri.EscapeDataString(textError.Text));
                ShowDetails();
            }
            catch
            {
            }
        }

        void ButtonContinueClick(object sender, RoutedEventArgs e)
        {
            // Continue returns true and Quit returns false from ShowDialog, so the caller decides
            // what to do next.
            DialogResult = true;
            Close(); 
        }

        void ButtonQuitClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close(); 
        }
    }
}
