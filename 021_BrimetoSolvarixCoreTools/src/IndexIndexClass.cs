/*
 * Pairs an int value with an index, sorted by value through IncreasingIndexIndexClass.
 */
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Tools
{
    public class IndexIndexClass
    {
        public int value = -1;
        public int index = -1;
        public IndexIndexClass(int value, int i)
        {
            this.value = value;
            index = i;
        }

    }
}
