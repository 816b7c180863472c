/*
 * Carries what a report header, page header or footer template binds to: the report's inherited
 * DataContext, the items shown, the page number, first and last page flags, and header text.
 */
namespace Obvevan.Client.Printing
{
    using System.Collections;

    internal class ReportDataContext 
    {
        internal ReportDataContext(object parentDataContext, int pageNumber,  IList items)
        {
            PageNumber = pageNumber;
            ParentDataContext = parentDataContext;
            PageItems = items;
        }

        /// <summary>
        /// PageNumber stays 0 with this overload. ReportSection sets it afterwards for page headers
        /// and footers, but not for the report header.
        /// </summary>
        internal ReportDataContext(object parentDataContext, IList items)
        {
            ParentDataContext = parentDataContext;
            PageItems = items;
        }

        public object ParentDataContext { get; set; }

        public IList PageItems { get; set; }

        public bool IsFirstPage { get; set; }

        public bool IsLastPage { get; set; }

        public int PageNumber { get; set; }

        public string HeaderText { get; set; }
    }
}
