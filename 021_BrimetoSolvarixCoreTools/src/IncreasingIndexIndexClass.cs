/*
 * Orders IndexIndexClass pairs by ascending value alone, so pairs with the same value compare as 0
 * whatever their index.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Tools
{
    public class IncreasingIndexIndexClass : IComparer<IndexIndexClass>
    {
        public int Compare(IndexIndexClass x, IndexIndexClass y)
        {
            try
            {
                int result = 0;
                // For int values exactly one test holds; for example, 3 against 7 sets -1.
                if (x.value > y.value)
                {
                    result = 1;
                }
                if (x.value == y.value)
                {
                    result = 0;
                }
                if (x.value < y.value)
                {
                    result = -1;
                }
                return result;
            }
            catch
            {
                // Only a null argument reaches here, via the field access, and it is reported as
                // -1.
                return -1;
            }
        }
    }
}
