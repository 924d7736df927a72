/*
 * Holds an integer axis-aligned rectangle as left, bottom, right and top edges, with an inverted
 * starting form and a field-by-field copy.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct iboxrec
    {
        public int left;
        public int bottom;
        public int right;
        public int top;

        /// <summary>
        /// Starts each minimum edge at int.MaxValue and each maximum edge at int.MinValue, so left
        /// &gt; right and bottom &gt; top.
        /// </summary>
        public iboxrec(bool prime)
        {
            left = int.MaxValue;
            right = int.MinValue;
            bottom = int.MaxValue;
            top = int.MinValue;
        }

        public iboxrec(int l, int b, int r, int t)
        {
            left = l;
            bottom = b;
            right = r;
            top = t;
        }

        public void CopyFrom(iboxrec ibox)
        {
            left = ibox.left;
            bottom = ibox.bottom;
            right = ibox.right;
            top = ibox.top;
        }
    }
}
