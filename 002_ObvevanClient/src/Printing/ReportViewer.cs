/*
 * Shows a Report's FixedDocument in a DocumentViewer. Assigning Report binds the viewer's Document
 * two-way to the report's Document, so each rebuild of the report shows up here, and hands the
 * viewer's DataContext to the report. Later DataContext changes on the viewer are copied to the
 * report as well. PrintDetails passes straight through to the report, which rebuilds its document
 * when it is set.
 */
namespace Obvevan.Client.Printing
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    internal class ReportViewer : DocumentViewer
    {
        public ReportViewer()
        {
        }

        public static readonly DependencyProperty ReportProperty =
          DependencyProperty.Register("Report", typeof(Report), typeof(ReportViewer), new UIPropertyMetadata(null, OnReportChanged));

      
        public Report Report
        {
            get
            {
                return (Report)GetValue(ReportProperty);
            }

            set
            {
                SetValue(ReportProperty, value);
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // 1. neuer datacontext kommt in die UI
            base.OnPropertyChanged(e);
            if (e.Property.Name == "DataContext")
            {
                if (Report != null)
                {
                    Report.DataContext = e.NewValue;
                }
            }
        }

        private static void OnReportChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var newReport = e.NewValue as Report;
            // Clearing Report returns early, so the earlier Document binding stays in place.
            if (newReport == null)
            { 
                return;
            }

            var viewer = obj as ReportViewer;
            viewer.SetNewReport(newReport);
        }

        // Hier wird der Report bzw das document in die UI DocumentViewer reingehängt.
        private void SetNewReport(FrameworkElement report)
        {      
            var b = new Binding("Document");
            b.Source = report;
            b.Mode = BindingMode.TwoWay;

            SetBinding(DocumentProperty, b);

            if (report != null)
                report.DataContext = this.DataContext;
        }

        public bool PrintDetails
        {
            get { return this.Report.PrintDetails; }
            set { Report.PrintDetails = value; }
        }
    }
}
