using System.Windows.Media;
using Obvevan.Core;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Tree entry for one view filter: its icon, title and tooltip text come from the filter.
    /// </summary>
    internal class ViewTreeViewItem : TreeViewItemBase
    {
        private readonly ViewFilter filter;

        internal ViewTreeViewItem(ViewFilter filter)
        {
            // The base constructor asked for the image before the filter was set; setting the
            // title builds the header again, now with the filter's image.
            this.filter = filter;
            ToolTipTitle = filter.GetTitle();
            ToolTipDescription = filter.GetToolTip();
            Title = filter.GetTitle();
        }

        internal ViewFilter Filter
        {
            get { return filter; }
        }

        protected override ImageSource CreateImageSource()
        {
            string url = filter != null ? filter.GetImageUrl() : null;
            return url != null ? url.LoadBitmap() : null;
        }
    }
}
