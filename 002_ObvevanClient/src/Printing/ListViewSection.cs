/*
 * Report section that lays out a list of items as ListView pages. Initialize takes the full source
 * list and resets the position. Each Render call then fills a new ListView from ItemIndex onward
 * until its measured height reaches the page height, trims any overflowing rows, and publishes the
 * result as CurrentPageDataSource and CurrentPageBody. ItemIndex advances across calls, and IsEof
 * is set after the last item. ShrinkControl and ShrinkData let a caller reduce the page
 * afterwards, by height or by dropping the last row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Obvevan.Client.Printing
{
    class ListViewSection : Section
    {
        /// <summary>
        /// Height of the list view after the last Render fitted it; ShrinkControl never shrinks the
        /// list below this height.
        /// </summary>
        private double listviewRealSize;
        private object parentDataContext;
        /// <summary>
        /// Set by Initialize; Render reads it, so Initialize must run first.
        /// </summary>
        private IList sourceView;

        public ListViewSection()
        {
        }
        public static DependencyProperty BodyProperty = DependencyProperty.Register("Body", typeof(ListView),typeof(ListViewSection),new PropertyMetadata());
        public ListView Body
        {
            get { return (ListView)GetValue(BodyProperty); }
            set { SetValue(BodyProperty, value); }
        }
        /// <summary>
        /// z.B "ListViewTextBody"
        /// </summary>
        public string StyleString { get; set; }


        /// <summary>
        /// Rect is a struct, so the margin subtraction below changes only this copy.
        /// </summary>
        internal override void Render(Rect size, int reportPageNumber)
        {

            ListView currentView = new ListView();
            // Any selection is cleared as soon as it happens, so no printed row is drawn as
            // selected.
            currentView.SelectionChanged+=new SelectionChangedEventHandler((sender, e) => ((ListView)sender).SelectedItem=null);
            size.Height = size.Height - (this.Margin.Bottom + this.Margin.Top);
            size.Width = size.Width - (this.Margin.Left + this.Margin.Right);

            BindingList<object> data = new BindingList<object>();
            BindingListCollectionView dataView = new BindingListCollectionView(data);

            // Rows are added to data, which backs both the collection view and the context whose
            // PageItems the list binds to.
            ReportDataContext dataContext = new ReportDataContext(parentDataContext, data);

            //get the style since no styles work if the object isn't show in listview and the window
            StylingControl stylingCntrl = new StylingControl();
              // StyleString must name a resource reachable from StylingControl; FindResource
              // throws if the key is not found.
              Style style = (Style)stylingCntrl.FindResource(StyleString);
            currentView.Style = style;

            currentView.DataContext = dataContext;
            var binding = new Binding("PageItems");
            binding.Source = dataContext;
            binding.Mode = BindingMode.OneWay;
            currentView.SetBinding(ListView.ItemsSourceProperty, binding);

            // The panel is a temporary host, so the list can be measured and arranged; it is
            // emptied at the end so the list has no parent when it is handed over as
            // CurrentPageBody.
            StackPanel stackPanel = new StackPanel();
            stackPanel.Children.Add(currentView);

            // With an empty source nothing is set, so CurrentPageBody and CurrentPageDataSource
            // keep whatever they held before.
            if (sourceView.Count > 0)
            {
                //Zum messen Minimumanzahl an Daten einfügen
                object item = sourceView[ItemIndex];
                data.Add(item);
                ItemIndex++;
                currentView.Measure(new Size());
                stackPanel.Arrange(new Rect());
               
                    int counter=20;
                    if (currentView.ActualHeight>0)
                        //*2 sicherheitsfaktor
                        counter = Convert.ToInt32(Math.Ceiling( size.Height / currentView.ActualHeight))*2;
                    var oldind = ItemIndex;
                    // The loop also stops at the end of the source, so ItemIndex never passes the
                    // last item here.
                    for (int i = 0; i < counter  && (i+oldind) < sourceView.Count; i++)
                    {
                        item = sourceView[ItemIndex];
                        data.Add(item);
                        ItemIndex++;
                    }
                    currentView.Measure(new Size());
                    stackPanel.Arrange(new Rect());
                
                

              
                //Einfüllen bis Seite voll ist
                while (currentView.ActualHeight < size.Height && ItemIndex < sourceView.Count)
                {

                    item = sourceView[ItemIndex];
                    data.Add(item);
                    ItemIndex++;
                    dataView.Refresh();
                    currentView.Measure(new Size());
                    stackPanel.Arrange(size);
                }
                //Auf jeden Fall einmal zu viel drin wenn ja wieder rausnehmen
                while (currentView.ActualHeight > size.Height && ItemIndex >= 0 && data.Count > 1)
                {
                   
                    data.RemoveAt(data.Count - 1);
                    ItemIndex--;
                    dataView.Refresh();
                    currentView.Measure(new Size());
                    stackPanel.Arrange(size);
                }
                stackPanel.Children.Clear();

                // ItemIndex past the last index means every item has been placed on some page.
                if (ItemIndex > sourceView.Count - 1)
                    IsEof = true;

                listviewRealSize = currentView.ActualHeight;
                CurrentPageDataSource = data;
                CurrentPageBody = currentView;
            
            }
       
        }

        internal override bool ShrinkControl(double minimumToReduce)
        {
            var control = CurrentPageBody as ListView;
            // Shrinks only if the new height stays above the fitted content height. Example: with
            // an actual height of 600 and content of 500, reducing by 80 sets 520 and returns
            // true; reducing by 100 returns false and leaves the list unchanged.
            if (control != null && listviewRealSize + minimumToReduce < control.ActualHeight)
            {
                control.Height = control.ActualHeight - (minimumToReduce);
                control.Measure(new Size(control.ActualWidth, control.Height));
                return true;
            }
            return false;
        }

        internal override void ShrinkData()
        {
            var data = CurrentPageDataSource as IList;
            if (data != null)
            {
                // Drops the page's last row and steps ItemIndex back, so the next page starts with
                // that row; since an item now remains, IsEof is cleared.
                data.RemoveAt(data.Count - 1);
                ItemIndex--;
                IsEof = false;
            }
        }

        internal override void Initialize(object mainSource, object parentData)
        {
            // Any source that is not an IList becomes null here.
            this.sourceView = mainSource as IList;
            parentDataContext = parentData;
            ItemIndex = 0;
            IsEof = false;
        }
    }
}
