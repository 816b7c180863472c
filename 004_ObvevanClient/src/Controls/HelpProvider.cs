/*
 * Registers an attached HelpKeyword property holding a ToolTip, plus one class-wide Help command
 * binding for every FrameworkElement. The command can run only on an element whose HelpKeyword is
 * set. Running it copies that RibbonToolTip's title, description and image into a new tooltip
 * shown at the element. A single static field tracks the open help tooltip, so a new request
 * closes the previous one. SetHelp works separately: it assigns an ordinary tooltip and a
 * watermark and does not set HelpKeyword.
 */
namespace Obvevan.Client.Controls {
  using System.Windows;
  using System.Windows.Input;
  using Odyssey.Controls;

  /// <summary>
  /// Shows help tooltips for editors when the help command is executed.
  /// </summary>
  public static class HelpProvider {
    public static readonly DependencyProperty HelpKeywordProperty;

    private static RibbonToolTip currentToolTip;

    static HelpProvider() {
      HelpKeywordProperty = DependencyProperty.RegisterAttached("HelpKeyword",
        typeof(System.Windows.Controls.ToolTip), typeof(HelpProvider));

      // A class command binding applies to every FrameworkElement, including ones created later.
      // It reacts to ApplicationCommands.Help, which WPF maps to F1 by default.
      CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement),
          new CommandBinding(ApplicationCommands.Help,
              OnHelpExecuted, OnHelpCanExecute));
    }

    /// <summary>
    /// One RibbonToolTip instance is shared by the image and all editors.
    /// </summary>
    internal static void SetHelp(string tooltipTitle, string tooltipDetail, string watermarkHelp,
      FrameworkElement image, params FrameworkElement[] editors) {

      RibbonToolTip tooltip = new RibbonToolTip {
        Title = tooltipTitle,
        Description = tooltipDetail
      };

      if(image != null) {
        image.ToolTip = tooltip;
      }

      foreach(FrameworkElement editor in editors) {
        editor.ToolTip = tooltip;
      }

      // Only the first editor gets the watermark, and only when one or more editors are passed.
      if(watermarkHelp != null && editors.Length > 0) {
        WatermarkService.SetWatermark(editors[0], watermarkHelp);
      }
    }

    /// <summary>
    /// Gets the help tooltip.
    /// </summary>
    public static System.Windows.Controls.ToolTip GetHelpKeyword(DependencyObject obj) {
      return (System.Windows.Controls.ToolTip)obj.GetValue(HelpKeywordProperty);
    }

    /// <summary>
    /// Sets the help tooltip.
    /// </summary>
    public static void SetHelpKeyword(DependencyObject obj, System.Windows.Controls.ToolTip value) {
      obj.SetValue(HelpKeywordProperty, value);
    }

    private static void OnHelpCanExecute(object sender, CanExecuteRoutedEventArgs e) {
      bool canExecute = CanExecuteHelp((DependencyObject)sender);
      e.CanExecute = canExecute;
      // Handled is set only when help is available, so for elements without HelpKeyword the query
      // keeps routing to ancestors.
      e.Handled = canExecute;
    }

    private static bool CanExecuteHelp(DependencyObject sender) {
      if(sender != null && GetHelpKeyword(sender) != null) {
        return true;
      }

      return false;
    }

    private static void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e) {
      // A HelpKeyword that is a plain ToolTip rather than a RibbonToolTip gives null here, so
      // nothing opens.
      RibbonToolTip tooltip = GetHelpKeyword(sender as DependencyObject) as RibbonToolTip;

      if(tooltip != null) {
        // Closing the previous tooltip raises Closed, which clears the static field before the new
        // tooltip is stored.
        if(currentToolTip != null) {
          currentToolTip.IsOpen = false;
        }

        currentToolTip = new RibbonToolTip();
        currentToolTip.Description = tooltip.Description;
        currentToolTip.Title = tooltip.Title;
        currentToolTip.Image = tooltip.Image;
        currentToolTip.StaysOpen = false;
        currentToolTip.PlacementTarget = (UIElement)sender;
        currentToolTip.IsOpen = true;
        currentToolTip.Closed += CurrentToolTipClosed;
      }

      // The command is marked handled even when no tooltip was shown.
      e.Handled = true;
    }

    private static void CurrentToolTipClosed(object sender, RoutedEventArgs e) {
      currentToolTip = null;
    }
  }
}
