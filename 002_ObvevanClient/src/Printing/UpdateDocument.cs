namespace Obvevan.Client.Printing
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Markup;

    /// <summary>
    /// Paginator that lays the report out page by page through MainSection. It builds the preview
    /// FixedDocument and, after CreatePages, serves the pages for printing.
    /// </summary>
    internal class UpdateDocument : DocumentPaginator
    {
        #region pageMargin

        private Thickness pageMargin;

        #endregion

        private List<DocumentPage> pages;
        
        private readonly Report report;
        private readonly DocumentPaginatorSource documentPaginatorSource;
        private bool isPageCountValid;
        private int pageCount;
        private readonly double pageHeight;

        /// <summary>
        /// ItemsSource, PrintDetails and DataContext are read once here; later changes need a new
        /// instance. ItemsSource must not be null.
        /// </summary>
        internal UpdateDocument(Report report, Thickness margin, Size printPageArea)
        {
            this.report = report;            
            pageMargin = margin;

            // 1. Der Report soll das Docuemnt bestimmen
            pageHeight = printPageArea.Height - pageMargin.Top - pageMargin.Bottom;
            // Example: a page 1100 high with margins of 50 at top and bottom gives pageHeight
            // 1000.
            PageSize = printPageArea;

            // 1. 
            // Da jede Report einen Context hat muss allen 
            // untergeordneten Section dies bekanntgegeben werden.
            // Jeder Section drakretin eventuell den Context
            // der Vorgesetzten weiterzugeben.
            var pageingCollectionWorker = new CollectionViewSource();

            // A ListCollectionView is unwrapped to its source collection and passed on as is; any
            // other source is wrapped in ReportEntry objects.
            if (report.ItemsSource is ListCollectionView)
            {
                //1. Es kommt vorwiegend bei Debugging in VS2010 noch nicht geladene List s
                //2. bzw DataSourceProvider s
                pageingCollectionWorker.Source = (report.ItemsSource as ListCollectionView).SourceCollection;
            }
            else
            {
                // Beim PrintReportWindow (Listenausdruck)
                pageingCollectionWorker.Source = report.ItemsSource
                                                       .Cast<object>()
                                                       .Select(item => new ReportEntry { 
                                                                                         Item = item, 
                                                                                         NotesVisibility = report.PrintDetails ? Visibility.Visible : Visibility.Collapsed,
                                                                                         TitleFontWeight = report.PrintDetails ? FontWeights.Bold : FontWeights.Normal})
                                                       .ToList();
            }
            
            // Both paging loops read MainSection without a check, so it must be set before they
            // run.
            if (this.report.MainSection != null)
            {
                this.report.MainSection.Initialize(pageingCollectionWorker.Source, this.report.DataContext);
            }

            // sourceView stays null unless the view built by CollectionViewSource is a
            // ListCollectionView.
            sourceView = pageingCollectionWorker.View as ListCollectionView;
            documentPaginatorSource = new DocumentPaginatorSource(this);

            if (sourceView != null)
            {
                sourceView.MoveCurrentToFirst();
            }
        }

        #region Overrides of DocumentPaginator

        // 1. Paging wird beim 1. ausführen berechnet, ist essentiell was 
        // mehr arbeit verlangt, also wird in Bool gespeichert.
        public override bool IsPageCountValid
        {
            // False until CreatePages has finished; PageCount stays 0 until then.
            get
            {
                return isPageCountValid;
            }
        }

        public override int PageCount
        {
            get
            {
                return pageCount;
            }
        }

        /// <summary>
        /// Sealed, so the assignment in the constructor cannot reach an override in a derived
        /// class.
        /// </summary>
        public sealed override Size PageSize { get; set; }
        private readonly ListCollectionView sourceView;

        public override IDocumentPaginatorSource Source
        {
            get 
            {
                return documentPaginatorSource;
            }
        }

        #endregion

        /// <summary>
        /// Builds every page at once. It must run before the paginator is handed to a print dialog,
        /// because GetPage only reads the list it fills.
        /// </summary>
        internal virtual void CreatePages()
        {
            //Created the pages
            pages = new List<DocumentPage>();
            int reportPageNumber = 0;
            
            // 0. bei main section eof braucht nichts gemacht werden
            while (!report.MainSection.IsEof)
            {
                // 1.  Der Position des Layouts jeder Section hängt from der vorherigen Section ab
                // RekumsiveSizing
                var size = new Rect(
                                    0,
                                    0,
                                    PageSize.Width - pageMargin.Left - pageMargin.Right,
                                    pageHeight);

                // pageHeight already lacks the top and bottom margins, so a page 1100 high with
                // margins of 50 gives a render area 1000 high. The loop runs until MainSection
                // reports end of data.
                report.MainSection.Render(size, reportPageNumber);  

                // 2. Pages werden mit allen benötigten Informationen wie Seiten größe, 
                // aber auch der Anfangs Position der Page
                // mit Rect(usw.. ) angezeigt bzw. als Page gefüllt

                var page = new DocumentPage(report.MainSection.CurrentPageBody);
            
                pages.Add(page);
                                               
                reportPageNumber++;
            }

            // The count is set only after the loop, so IsPageCountValid stays false until every
            // page exists.
            pageCount = reportPageNumber;
            isPageCountValid = true;
        }

        /// <summary>
        /// Builds the preview document. Unlike CreatePages, it fills no page list and leaves
        /// PageCount unset.
        /// </summary>
        internal virtual FixedDocument CreateFixedDocumentPages()
        {
            var fixedDocument = new FixedDocument();
            fixedDocument.IsEnabled = false;

            int reportPageNumber = 0;

            // 0. bei main section eof braucht nichts gemacht werden
            while (!report.MainSection.IsEof)
            {
                // 1.  Der Position des Layouts jeder Section hängt from der vorherigen Section ab
                // RekumsiveSizing
                var size = new Rect(
                                    0,
                                    0,
                                    PageSize.Width - pageMargin.Left - pageMargin.Right,
                                    pageHeight);

                report.MainSection.Render(size, reportPageNumber);


                // Fixing Height and Width to the arranged size keeps the page body from being laid
                // out again to another size inside the FixedPage.
                report.MainSection.CurrentPageBody.Height = report.MainSection.CurrentPageBody.ActualHeight;
                report.MainSection.CurrentPageBody.Width = report.MainSection.CurrentPageBody.ActualWidth;
                var pageContent = new PageContent();
                var fixedPage = new FixedPage();
                // The FixedPage takes the report's full page size, margins included.
                fixedPage.Width = report.PageSize.Width;
                fixedPage.Height = report.PageSize.Height;
                fixedPage.Children.Add(report.MainSection.CurrentPageBody);
                ((IAddChild)pageContent).AddChild(fixedPage);
                pageContent.Arrange(size);

                // 2. Pages werden mit allen benötigten Informationen wie Seiten größe, 
                // aber auch der Anfangs Position der Page
                // mit Rect(usw.. ) angezeigt bzw. als Page gefüllt

                fixedDocument.Pages.Add(pageContent);

                reportPageNumber++;
            }

            return fixedDocument;
        }

        /// <summary>
        /// Works only after CreatePages; pageNumber runs from 0 to PageCount - 1.
        /// </summary>
        public override DocumentPage GetPage(int pageNumber)
        {
            return pages[pageNumber];
        }
    }
}
