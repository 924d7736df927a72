/*
 * Orders elements by page number and then by rank within a page, both ascending, for use wherever
 * an IComparer of Element is accepted.
 */
using System.Collections.Generic;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public class IncreasingElementPageClass : IComparer<Element>
    {
        public int Compare(Element x, Element y)
        {
            int result = x.PageNumber.CompareTo(y.PageNumber);
            if (result != 0)
            {
                return result;
            }
            return x.Rank.CompareTo(y.Rank);
        }
    }
}
