/*
 * Lays out one page of a report around a child Body section. On the first page an optional report
 * header sits above the body. Every page gets optional page header and page footer rows built from
 * one shared per-page data context, and once Body runs out of data an optional report footer is
 * fitted below it. Render subtracts each header and footer height from the page height, lets Body
 * fill the rest, then places everything in a Grid exposed as CurrentPageBody. Initialize must run
 * before the first Render; it stores the source, resets the page counter and end-of-data flag, and
 * passes both on to Body.
 */
namespace Obvevan.Client.Printing
{
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;

    internal class ReportSection : Section
    {
        public ReportSection()
        {
        }

        /// <summary>
        /// Counts pages rendered while Body still had data; 0 means the report header is still due.
        /// </summary>
        protected int CurrentPage;
        /// <summary>
        /// The source given to Initialize. The report header receives it whole as its item list,
        /// not just one page's items.
        /// </summary>
        private object mainSource;
        protected object ParentDataContext;
        
        #region Body

        public static DependencyProperty BodyProperty = DependencyProperty.Register(
             "Body", typeof(Section), typeof(ReportSection), new PropertyMetadata());

        public Section Body
        {
            get
            {
                return (Section)GetValue(BodyProperty);
            }

            set
            {
                SetValue(BodyProperty, value);
            }
        }

        #endregion

        #region Footer

        public static DependencyProperty FooterProperty =
            DependencyProperty.Register("Footer", typeof(DataTemplate), typeof(ReportSection), new PropertyMetadata());

        public DataTemplate Footer
        {
            get
            {
                return (DataTemplate)GetValue(FooterProperty);
            }

            set
            {
                SetValue(FooterProperty, value);
            }
        }

        #endregion

        #region Header

        public static DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(DataTemplate), typeof(ReportSection), new PropertyMetadata());

        public DataTemplate Header
        {
            get
            {
                return (DataTemplate)GetValue(HeaderProperty);
            }

            set
            {
                SetValue(HeaderProperty, value);
            }
        }

        #endregion

        #region PageFooter

        public static DependencyProperty PageFooterProperty =
            DependencyProperty.Register("PageFooter", typeof(DataTemplate), typeof(ReportSection), new PropertyMetadata());

        public DataTemplate PageFooter
        {
            get
            {
                return (DataTemplate)GetValue(PageFooterProperty);
            }

            set
            {
                SetValue(PageFooterProperty, value);
            }
        }

        #endregion

        #region PageHeader

        public static DependencyProperty PageHeaderProperty =
            DependencyProperty.Register("PageHeader", typeof(DataTemplate), typeof(ReportSection), new PropertyMetadata());

        public DataTemplate PageHeader
        {
            get
            {
                return (DataTemplate)GetValue(PageHeaderProperty);
            }

            set
            {
                SetValue(PageHeaderProperty, value);
            }
        }

        #endregion

        #region HeaderSize

        public static DependencyProperty HeaderSizeProperty =
            DependencyProperty.Register("HeaderSize", typeof(Size), typeof(ReportSection), new PropertyMetadata());

        public Size HeaderSize
        {
            get
            {
                return (Size)GetValue(HeaderSizeProperty);
            }

            set
            {
                SetValue(HeaderSizeProperty, value);
            }
        }

        #endregion

        #region FooterSize

        public static DependencyProperty FooterSizeProperty =
            DependencyProperty.Register("FooterSize", typeof(Size), typeof(ReportSection), new PropertyMetadata());

        public Size FooterSize
        {
            get
            {
                return (Size)GetValue(FooterSizeProperty);
            }

            set
            {
                SetValue(FooterSizeProperty, value);
            }
        }

        #endregion

        #region PageHeaderSize

        public static DependencyProperty PageHeaderSizeProperty =
           DependencyProperty.Register("PageHeaderSize", typeof(Size), typeof(ReportSection), new PropertyMetadata());

        public Size PageHeaderSize
        {
            get
            {
                return (Size)GetValue(PageHeaderSizeProperty);
            }

            set
            {
                SetValue(PageHeaderSizeProperty, value);
            }
        }

        #endregion

        #region PageFooterSize

        public static DependencyProperty PageFooterSizeProperty =
                   DependencyProperty.Register("PageFooterSize", typeof(Size), typeof(ReportSection), new PropertyMetadata());

        public Size PageFooterSize
        {
            get
            {
                return (Size)GetValue(PageFooterSizeProperty);
            }

            set
            {
                SetValue(PageFooterSizeProperty, value);
            }
        }

        public string HeaderText { get; set; }

        #endregion
        
        /// <summary>
        /// End of data lives on Body alone, so setting it here sets Body's flag, and loops that run
        /// until IsEof follow Body's state.
        /// </summary>
        protected internal override bool IsEof
        {
            get
            {
                return Body.IsEof;
            }

            set
            {
                Body.IsEof = value;
            }
        }

        internal override void Render(Rect size, int reportPageNumber)
        {           
            // The row that the page header, or else the body, goes into. It starts at 0 and rises
            // past each header that is added.
            int currentRow = 0;

            // Example: a 1000-high area with top and bottom margins of 20 leaves 960; a 100 report
            // header, 40 page header and 30 page footer then leave 790 for Body.
            double bodyAvailableHeight = size.Height - Margin.Top - Margin.Bottom;

            var grid = new Grid();
            grid.Margin = Margin;
            // This star row takes the leftover height. Header rows are inserted before it and
            // footer rows after it, so it ends up holding the body.
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions[currentRow].Height = new GridLength(1, GridUnitType.Star);

            if (Style != null)
            {
                grid.Style = Style;
            }

            if (CurrentPage == 0 && Header != null)
            {
                var header = new ContentControl();
                header.ContentTemplate = Header;
                header.Height = HeaderSize.Height;
                bodyAvailableHeight -= HeaderSize.Height;

                // The report header sees the whole source from GetCurrentItemsSource and no page
                // number.
                var headerDataContext = new ReportDataContext(ParentDataContext, GetCurrentItemsSource() as IList);
                headerDataContext.HeaderText = HeaderText;

                header.Content = headerDataContext;

                var rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(HeaderSize.Height, GridUnitType.Pixel);
                grid.RowDefinitions.Insert(0, rowDefinition);
                grid.Children.Add(header);

                Grid.SetRow(header, 0);
                currentRow++;
            }
           
            if (PageHeader != null)
            {
                // Only the height is reserved at this point. The page header and footer controls
                // are built after Body.Render, because their context needs the items Body placed
                // on the page.
                bodyAvailableHeight -= PageHeaderSize.Height;
            }

            if (PageFooter != null)
            {
                bodyAvailableHeight -= PageFooterSize.Height;
            }

            // Width loses the left and right margins. The offset itself comes from the grid's
            // Margin that Body is later placed in.
            Body.Render(
                new Rect(
                    size.Left,
                    size.Top,
                    size.Width - Margin.Left - Margin.Right,
                    bodyAvailableHeight), 
                reportPageNumber);

            // Page header and page footer share this context. PageNumber is 1-based while
            // reportPageNumber counts from 0, so the first page shows 1.
            var pageDataContext = new ReportDataContext(ParentDataContext, Body.CurrentPageDataSource as IList);
            pageDataContext.HeaderText = HeaderText;
            pageDataContext.PageNumber = reportPageNumber + 1;
            if (PageHeader != null)
            {
                var header = new ContentControl();
                header.ContentTemplate = PageHeader;
                header.Height = PageHeaderSize.Height;
                header.Content = pageDataContext;

                var rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(PageHeaderSize.Height, GridUnitType.Pixel);
                grid.RowDefinitions.Insert(currentRow, rowDefinition);
                grid.Children.Add(header);

                Grid.SetRow(header, currentRow);
                currentRow++;
            }

            if (PageFooter != null)
            {
                var header = new ContentControl();
                header.ContentTemplate = PageFooter;
                header.Height = PageFooterSize.Height;
                header.Content = pageDataContext;
                var rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(PageFooterSize.Height, GridUnitType.Pixel);
                // Inserting at currentRow + 1 puts the page footer right after the body row, ahead
                // of any report footer, which is appended at the end.
                grid.RowDefinitions.Insert(currentRow + 1, rowDefinition);
                grid.Children.Add(header);

                Grid.SetRow(header, currentRow + 1);
            }

            // Once Body has run out of data, try to fit the report footer. Otherwise, or when the
            // footer gave data back, count the page, which also keeps the report header off the
            // following pages.
            if (Body.IsEof)
            {
                FrameworkElement footer;
                // A true result with a null footer means no Footer template is set, so nothing is
                // added in that case.
                if (CurrentItemSourceReachesEnd(Body.CurrentPageBody, out footer, pageDataContext, bodyAvailableHeight))
                {
                    if (footer != null)
                    {
                        var rowDefinition = new RowDefinition();
                        rowDefinition.Height = new GridLength(FooterSize.Height, GridUnitType.Pixel);
                        grid.RowDefinitions.Add(rowDefinition);
                        grid.Children.Add(footer);
                        Grid.SetRow(footer, grid.RowDefinitions.Count - 1);
                    }
                }
            }

            if (!Body.IsEof)
            {
                CurrentPage++;
            }

            if (Body.CurrentPageBody != null)
            { 
                grid.Children.Add(Body.CurrentPageBody);
                Grid.SetRow(Body.CurrentPageBody, currentRow);
            }

            // CreateFixedDocumentPages reads ActualHeight and ActualWidth of this grid after
            // Render returns.
            grid.Arrange(size);

            // Enclosing code reads these two fields after Render; the data source is passed on
            // unchanged from Body.
            CurrentPageBody = grid;
            CurrentPageDataSource = Body.CurrentPageDataSource;
        }

        protected virtual object GetCurrentItemsSource()
        {
            return mainSource;
        }

        /// <summary>
        /// Marks the context as the last page, then decides on the report footer. With no Footer
        /// template it returns true and no control. When the footer fits, it returns a
        /// ContentControl built from Footer, resets ItemIndex and sets IsEof. Otherwise it asks
        /// Body to give data back and returns false with no footer.
        /// </summary>
        protected virtual bool CurrentItemSourceReachesEnd(
            FrameworkElement body, 
            out FrameworkElement footer, 
            ReportDataContext headerFooterContent, 
            double pageHeight)
        {
            
            headerFooterContent.IsLastPage = true;

            if (Footer != null)
            {
                // If body, body margins and footer together reach the height that the headers and
                // margins leave, the body is shrunk by the footer height first.
                if ((body.ActualHeight + body.Margin.Top + body.Margin.Bottom + FooterSize.Height) >= pageHeight)
                {
                    Body.ShrinkControl(FooterSize.Height);
                }
            }
            else
            {
                footer = null;
                return true;
            }
                        
            if (body.ActualHeight + FooterSize.Height <= pageHeight)
            {
                // ItemIndex belongs to this section, while IsEof writes through to Body.
                ItemIndex = 0;
                IsEof = true;
                var footerControl = new ContentControl();
                footerControl.ContentTemplate = Footer;
                footerControl.Height = FooterSize.Height;
                footerControl.Content = headerFooterContent;

                footer = footerControl;

                return true;
            }
            else
            {
                Body.ShrinkData();
                footer = null;
                return false;
            }
        }

        /// <summary>
        /// Forwards the request to Body. Only if Body could shrink is this section's last page grid
        /// re-arranged shorter by the same amount at its current width, so a prior Render is
        /// required.
        /// </summary>
        internal override bool ShrinkControl(double minimumToReduce)
        {
            if (Body.ShrinkControl(minimumToReduce))
            {
                CurrentPageBody.Arrange(new Rect(0, 0, CurrentPageBody.ActualWidth, CurrentPageBody.ActualHeight - minimumToReduce));
                return true;
            }

            return false;
        }

        internal override void ShrinkData()
        {
            Body.ShrinkData();
        }

        /// <summary>
        /// IsEof is cleared after Body.Initialize. Since it writes through to Body, Body starts
        /// with data pending, whatever its own Initialize set.
        /// </summary>
        internal override void Initialize(object mainSourceInit, object parentDataContext)
        {
            mainSource = mainSourceInit;
            ParentDataContext = parentDataContext;
            CurrentPage = 0;
            Body.Initialize(mainSourceInit, parentDataContext);
            IsEof = false;
        }
    }
}
