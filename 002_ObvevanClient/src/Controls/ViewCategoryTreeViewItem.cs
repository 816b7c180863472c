/*
 * Builds a tree header row showing a category title as a single text block, with extra space above
 * and below to set it apart.
 */
using System.Windows;
using System.Windows.Controls;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Controls
{
    class ViewCategoryTreeViewItem : StackPanel
    {
        public ViewCategoryTreeViewItem(string categoryTitle)
        {
            Orientation = Orientation.Horizontal;
            Margin = new Thickness(0, 8, 0, 5);
            TextBlock textBlock = new TextBlock
                                  {
                                      Text = categoryTitle,
                                      Margin = new Thickness(3, 0, 0, 0)
                                  };

            Children.Add(textBlock);
        }
    }
}
