using System.Collections.Generic;

namespace Obvevan.Core
{
    internal static class Extension
    {
        internal static void AddRange<T>(IList<T> to, IEnumerable<T> from)
        {
            foreach (var item in from)
                to.Add(item);
        }
    }
}
