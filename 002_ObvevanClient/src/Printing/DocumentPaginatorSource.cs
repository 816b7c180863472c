/*
 * Wraps an existing DocumentPaginator so code that needs an IDocumentPaginatorSource can use it;
 * the paginator is fixed at construction.
 */
using System.Windows.Documents;

namespace Obvevan.Client.Printing
{
    internal class DocumentPaginatorSource : IDocumentPaginatorSource
    {
        internal DocumentPaginatorSource(DocumentPaginator documentPaginator)
        {
            DocumentPaginator = documentPaginator;
        }

        public DocumentPaginator DocumentPaginator { get; private set; }
    }
}
