/*
 * Wraps one list reply as a read-only, enumerable snapshot with a count.
 */
using System.Collections;
using System.Collections.Generic;

namespace Brimeto.Connect.Client
{
    /// <summary>
    /// The items one list call of a Connect service returned.
    /// </summary>
    public interface IQueryResult<out T> : IEnumerable<T>
    {
        int Count { get; }
    }

    internal class QueryResult<T> : IQueryResult<T>
    {
        readonly List<T> items;

        public QueryResult(IEnumerable<T> items)
        {
            // The items are copied, so later changes to the source do not show through. A null
            // source gives an empty result with Count 0.
            this.items = items == null ? new List<T>() : new List<T>(items);
        }

        public int Count => items.Count;

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
