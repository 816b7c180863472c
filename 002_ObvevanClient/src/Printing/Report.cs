/*
 * Turns the items in ItemsSource into paged output through MainSection. Whenever the items, page
 * size, main section or PrintDetails change, a fresh UpdateDocument paginator re-initialises
 * MainSection and renders it page by page into the FixedDocument held in Document, which a viewer
 * can bind to. PrintCommand runs the same pagination again with no page margin and sends the pages
 * to the printer chosen in the standard print dialog.
 */
namespace Obvevan.Client.Printing
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;

    internal class Report : ItemsControl
    {
        #region MainSectionProperty

        public static DependencyProperty MainSectionProperty = DependencyProperty.Register(
            "MainSection", 
            typeof(Section), 
            typeof(Report), 
            new UIPropertyMetadata(null, OnMainSectionChanged));


        #endregion
       
        #region PageSizeProp
        
        public static DependencyProperty PageSizeProperty = DependencyProperty.Register(
            "PageSize", 
            typeof(Size), 
            typeof(Report), 
            new PropertyMetadata());


        #endregion

        #region DocumentProp

        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
            "Document", 
            typeof(FixedDocument), 
            typeof(Report), 
            new UIPropertyMetadata(null));


        #endregion

        public Report()
        {
            // PrintCommand is created once per instance and ignores its parameter except for
            // passing it to Print, which does not use it.
            PrintCommand = new DelegateCommand<object>(Print);
        }

        public Section MainSection
        {
            get
            {
                return (Section)GetValue(MainSectionProperty);
            }

            set
            {
                SetValue(MainSectionProperty, value);
            }
        }

        public Size PageSize
        {
            get
            {
                return (Size)GetValue(PageSizeProperty);
            }

            set
            {
                SetValue(PageSizeProperty, value);
            }
        }

        public ICommand PrintCommand { get; set; }

        public FixedDocument Document
        {
            get
            {
                return (FixedDocument)GetValue(DocumentProperty);
            }

            set
            {
                SetValue(DocumentProperty, value);
            }
        }

        private bool printDetails;

        public bool PrintDetails
        {
            get { return printDetails; }
            set 
            {
                printDetails = value;
                // The setter rebuilds Document every time it is called, even with an unchanged
                // value. When the items are not already a ListCollectionView, UpdateDocument reads
                // PrintDetails to pick the notes visibility and title weight of each ReportEntry.
                UpdateDocument();
            }
        }
        
        #region Event Handlers

        private static void OnMainSectionChanged(
            DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var rep = obj as Report;

            if (rep == null)
            {
                return;
            }
            else
            {
                if (rep.ItemsSource == null)
                {
                    return;
                }
            }

            rep.UpdateDocument();
        }
        
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Properties are matched by name; changes to any other property leave Document as it
            // is. As for MainSection, the rebuild waits until items are present.
            if ((e.Property.Name == "ItemsSource" || e.Property.Name == "PageSize") && ItemsSource != null)
            {
                UpdateDocument();
            }
        }

        #endregion

        private void UpdateDocument()
        {
            // Each call builds a new paginator, whose constructor re-initialises MainSection and
            // so restarts it from its first item. The control's own Margin serves as the page
            // margin for the preview.
            var updateDocument = new UpdateDocument(this, Margin, PageSize);
            Document = updateDocument.CreateFixedDocumentPages();
        }

        private void Print(object parameter)
        {
            var dialog = new PrintDialog();

            if (dialog.ShowDialog() ?? false)
            {
                // Printing paginates afresh with no page margin. CreatePages must fill the page
                // list before PrintDialog asks the paginator for pages through GetPage.
                var updateDocument = new UpdateDocument(this, new Thickness(0), PageSize);
                updateDocument.CreatePages();
                dialog.PrintDocument(updateDocument, "Print Report");
            }
        }
    }
}
