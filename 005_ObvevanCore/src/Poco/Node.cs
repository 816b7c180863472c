using System;
using System.Collections.Generic;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// A value with child nodes; ChildNodes is null for a leaf.
    /// </summary>
    [Serializable]
    public class Node<T>
    {
        public T Value { get; set; }

        public List<Node<T>> ChildNodes { get; set; }
    }
}
