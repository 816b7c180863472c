/*
 * Base for the parts of a report. A container calls Initialize, then Render once per page until
 * IsEof turns true, and reads each built page from CurrentPageBody and its items from
 * CurrentPageDataSource. When space runs short, ShrinkControl asks a section to lose height and
 * ShrinkData asks it to give items back.
 */
namespace Obvevan.Client.Printing
{
    using System.Windows;

    internal abstract class Section : DependencyObject
    {
        #region Margin
        public static readonly DependencyProperty MarginProperty =
            DependencyProperty.Register("Margin", typeof(Thickness), typeof(Section), new UIPropertyMetadata(new Thickness(0, 0, 0, 0)));

        public Thickness Margin
        {
            get 
            {
                return (Thickness) GetValue(MarginProperty); 
            } 
            
            set 
            { 
                SetValue(MarginProperty, value); 
            }
        }

        #endregion

        #region Style

        public static readonly DependencyProperty StyleProperty =
            DependencyProperty.Register("Style", typeof(Style), typeof(Section), new UIPropertyMetadata(null));

        public Style Style
        {
            get 
            {
                return (Style) GetValue(StyleProperty);
            }

            set 
            { 
                SetValue(StyleProperty, value); 
            }            
        }

        #endregion

        internal FrameworkElement CurrentPageBody;

        internal object CurrentPageDataSource;

        /// <summary>
        /// ReportSection resets this to 0 when it places the report footer.
        /// </summary>
        internal int ItemIndex;

        /// <summary>
        /// size is the area left for the section, including its left and top; reportPageNumber
        /// counts from 0.
        /// </summary>
        internal abstract void Render(Rect size, int reportPageNumber);

        internal abstract void ShrinkData();

        internal abstract bool ShrinkControl(double minimumHeightToReduce);

        internal abstract void Initialize(object mainSource, object parentData);

        protected internal virtual bool IsEof { get; set; }
    }
}
