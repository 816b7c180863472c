/*
 * Ribbon tab with general tools: update check, about box, database integrity check, and web pages
 * for help and feature requests. The constructor fills in localized captions and tooltips.
 * UpdateControls turns the integrity button off unless an unlocked communicator is present. The
 * integrity check walks action references, contact images and all core items, collects messages,
 * and shows them in one result box. Problems with contact images are instead asked about one by
 * one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Odyssey.Controls;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using ContentControl=System.Windows.Controls.ContentControl;

namespace Obvevan.Client.Modes.Settings
{
  /// <summary>
  /// Interaction logic for ToolsRibbon.xaml
  /// </summary>
  public partial class ToolsRibbon : RibbonBase
  {
    public ToolsRibbon()
    {
      InitializeComponent();
      this.Title = WindowTitles.ToolsRibbonTitle();

      groupAdvanced.Title = WindowTitles.Advanced();
      buttonUpdate.Content = WindowTitles.Update();
      buttonAbout.Content = WindowTitles.About();
      buttonIntegriy.Content = WindowTitles.DatabaseIntegrityCheck();
      buttonHelp.Content = WindowTitles.Help();
      buttonRequestFeature.Content = WindowTitles.RequestFeature();

      tooltipUpdate.Title = WindowTitles.Update();
      tooltipUpdate.Description = WindowTitles.UpdateDescription();
      tooltipAbout.Title = WindowTitles.About();
      tooltipAbout.Description = WindowTitles.AboutDescription();
      tooltipIntegrity.Title = WindowTitles.DatabaseIntegrityTitle();
      tooltipIntegrity.Description = WindowTitles.DatabaseIntegrityDescription();
      tooltipHelp.Title = WindowTitles.Help();
      tooltipHelp.Description = WindowTitles.HelpDescription();
      tooltipRequestFeature.Title = WindowTitles.RequestFeature();
      tooltipRequestFeature.Description = WindowTitles.RequestFeatureDescription();


    }

    /// <summary>
    /// The integrity check reads the store, so it is off while locked.
    /// </summary>
    protected internal override void UpdateControls(bool containsTag, bool containsAction, bool containsActionTemplate, bool containsUser)
    {
      // The four flags are ignored here; only the communicator's presence and lock state matter.
      buttonIntegriy.IsEnabled = Communicator != null && !Communicator.IsLocked;
    }
    

    

    private void ButtonAboutClick(object sender, RoutedEventArgs e)
    {
       var dlg = new AboutWindow ();
       dlg.ShowDialog();
    }

    private void ButtonUpdateClick(object sender, RoutedEventArgs e)
    {
      // With no communicator the click is ignored.
      if (Communicator != null)
      {
        Communicator.CheckForUpdates (true);
      }
    }

    /// <summary>
    /// Three passes build a list of messages, and the list is shown once at the end. An empty list
    /// produces the no-errors box instead.
    /// </summary>
    private void ButtonIntegrityClick(object sender, RoutedEventArgs e)
    {
      var errors = new List<string>();
      // For each reference with a DataKey, the stored data is fetched. A null data hashkey means
      // the data is missing, and a different hashkey is a mismatch. For example, a reference
      // hashkey "a" against data hashkey "b" adds the mismatch message. A reference without a
      // DataKey is flagged only if it still carries a non-empty hashkey.
      foreach (var action in Communicator.TorlaLin.GetActions())
      {
        foreach (var reference in action.References)
        {
          if (reference.DataKey != null)
          {
            var data = Communicator.Core.GetReferenceData(reference);
            if (data.Hashkey == null)
            {
              errors.Add (StringResources.ReferenceDataMissing);
            }
            else if (reference.Hashkey != data.Hashkey)
            {
              errors.Add (StringResources.ReferenceHashkeyMismatch);
            }
          }
          else
          {
            if (!string.IsNullOrEmpty (reference.Hashkey))
            {
              errors.Add (StringResources.ReferenceHashkeyWithoutData);
            }
          }
        }
      }

      // Same checks as for action references, but the missing-data and mismatch cases ask a Yes/No
      // question per contact, with the contact's full name appended to the caption. Answering Yes
      // sets ImageRaw to null. The hashkey-without-data case goes into the collected list.
      foreach (var user in Communicator.TorlaLin.GetUsers())
      {
        if (user.ImageRaw != null)
        {
          var reference = user.ImageRaw;
          if (reference.DataKey != null)
          {
            var data = Communicator.Core.GetReferenceData(reference);
            if (data.Hashkey == null)
            {

              if (MessageBox.Show(StringResources.ContactImageDataMissing, StringResources.ContactImageProblemCaption + user.Fullname, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
              {
                user.ImageRaw = null;
              }
            }
            else if (reference.Hashkey != data.Hashkey)
            {
              if (MessageBox.Show(StringResources.ContactImageHashkeyMismatch, StringResources.ContactImageProblemCaption + user.Fullname, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
              {
                user.ImageRaw = null;
              }
            }
          }
          else
          {
            if (!string.IsNullOrEmpty (reference.Hashkey))
            {
              
              errors.Add (StringResources.ContactImageHashkeyWithoutData);
            }
          }
        }
      }


      // Separate casts, not else-if branches, so an item that implements several of these
      // interfaces is checked once for each. Projects and contact groups are compared only against
      // Guid.Empty.
      foreach (var item in Communicator.Core.Items)
      {
        var action = item as IAction;
        if (action != null)
        {
          if (action.Id == null || action.Id == Guid.Empty)
          {
            errors.Add (StringResources.ActionWithoutId);
          }
        }
        var template = item as IActionTemplate;
        if (template != null)
        {
          if (template.Id == null || template.Id == Guid.Empty)
          {
            errors.Add (StringResources.ActionTemplateWithoutId);
          }
        }
        var project = item as IProject;
        if (project != null)
        {
          if (project.Id == Guid.Empty)
          {
            errors.Add (StringResources.ProjectWithoutId);
          }
        }
        var user = item as IContact;
        if (user != null)
        {
          if (user.Id == null || user.Id == Guid.Empty)
          {
            errors.Add (StringResources.ContactWithoutId);
          }
        }
        var contactGroup = item as IContactGroup;
        if (contactGroup != null)
        {
          if (contactGroup.Id == Guid.Empty)
          {
            errors.Add (StringResources.ContactGroupWithoutId);
          }
        }
      }

      if (errors.Count > 0)
      {
        // Each message is followed by a newline, so two errors A and B give "A\nB\n". Repeated
        // messages stay as separate lines.
        var message = errors.Aggregate (string.Empty, (current, error) => current + error + Environment.NewLine);
        MessageBox.Show (message, StringResources.IntegrityCheckResultCaption);
      }
      else
      {
        MessageBox.Show (StringResources.IntegrityCheckNoErrors, StringResources.IntegrityCheckResultCaption);
      }
    }

    private void ButtonHelpClick(object sender, RoutedEventArgs e)
    {
      // Process.Start receives a web address, which is opened by the system's default handler for
      // it.
      Process.Start ("http://www.gtd-help.example/Manual/gtdanleitung?utm_source=ApplicationSupport031&utm_medium=email&utm_campaign=Softwarehilfe031&utm_content=Hilfe");
    }

    private void ButtonRequestFeatureClick(object sender, RoutedEventArgs e)
    {
      Process.Start ("http://support.gtd-help.example?utm_source=ApplicationSupport031&utm_medium=email&utm_campaign=Softwarehilfe031&utm_content=F511hlerberichtFeedback");
    }
   

  }
}
