/*
 * Draws an icon in its own bounds to stand for a value. An ActionPriorityType picks one of four
 * priority images, and a boxed true picks the active image. A null value draws an empty white box
 * with a black border. Any other value, such as false or a priority outside the four cases, draws
 * nothing. The five bitmaps are loaded once in the static constructor and shared by every
 * instance.
 */
namespace Obvevan.Client.Printing
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Obvevan.Addins.Sdk;
    using Obvevan.Client.Controls;

    public class ReportImage : Canvas
    {
        /// <summary>
        /// Registered with plain metadata and no render flag or callback, so a new value is drawn
        /// only when the element is rendered again.
        /// </summary>
        public static DependencyProperty ImageObjProperty = DependencyProperty.Register(
            "ImageObj", typeof(object), typeof(ReportImage), new PropertyMetadata());

        private static readonly BitmapSource imageLow;
        private static readonly BitmapSource imageNormal;
        private static readonly BitmapSource imageHigh;
        private static readonly BitmapSource imageUrgent;
        private static readonly BitmapSource imageActive;

        static ReportImage()
        {
            imageLow = ExtensionHelper.LoadBitmap("Resources/Low.png");
            imageNormal = ExtensionHelper.LoadBitmap("Resources/Normal.png");
            imageHigh = ExtensionHelper.LoadBitmap("Resources/High.png");
            imageUrgent = ExtensionHelper.LoadBitmap("Resources/Urgent.png");
            imageActive = ExtensionHelper.LoadBitmap("Resources/Active.png");
        }
        
        public ReportImage()
        {
        }

        public object ImageObj
        {
            get
            {
                return GetValue(ImageObjProperty);
            }

            set
            {
                SetValue(ImageObjProperty, value);
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            ImageSource img = null;
            if (ImageObj != null)
            {
                if (ImageObj is ActionPriorityType)
                {
                    switch ((ActionPriorityType)ImageObj)
                    { 
                        case ActionPriorityType.Urgent:
                            img = imageUrgent;
                            break;
                        case ActionPriorityType.High:
                            img = imageHigh;
                            break;
                        case ActionPriorityType.Normal:
                            img = imageNormal;
                            break;
                        case ActionPriorityType.Low:
                            img = imageLow;
                            break;
                    }
                }
                else if (true.Equals(ImageObj))
                {
                    img = imageActive;
                }
            }

            if (img != null)
            {
                // Width and Height are the explicitly set values, not ActualWidth and
                // ActualHeight, so the image is scaled to those.
                dc.DrawImage(img, new Rect(0, 0, this.Width, this.Height));
            }
            else
            {
                // Only null gets the placeholder box; a non-null value with no matching image
                // draws nothing. The 2-pixel pen is centred on the rectangle edge, so half of the
                // stroke lies outside the bounds.
                if (ImageObj == null)
                {
                    dc.DrawRectangle(
                       Brushes.White,
                       new Pen(Brushes.Black, 2),
                       new Rect(0, 0, this.Width, this.Height));
                }
            }
        }
    }
}
