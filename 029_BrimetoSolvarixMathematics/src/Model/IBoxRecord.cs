/*
 * Integer bounding box with left, bottom, right and top edges, built inverted, from explicit
 * edges, or by copying another box.
 */
using System;

namespace Brimeto.Solvarix.Mathematics.Model
{
    public class IBoxRecord
    {
        public Int32 Left { get; set; }
        public Int32 Bottom { get; set; }
        public Int32 Right { get; set; }
        public Int32 Top { get; set; }


		/// <summary>
		/// Inverted empty box: Left and Bottom start at Int32.MaxValue, and Right and Top at
		/// Int32.MinValue, so any real coordinate lies within each extreme; prime is never read.
		/// </summary>
		public IBoxRecord(Boolean prime)
		{
			Left = Int32.MaxValue;
			Top = Int32.MinValue;

			Bottom = Int32.MaxValue;
			Right = Int32.MinValue;
		}

		public IBoxRecord(Int32 l, Int32 b, Int32 r, Int32 t)
        { Left = l; Bottom = b; Right = r; Top = t; }


        public IBoxRecord(IBoxRecord ibox)
        {
            Left = ibox.Left;
            Top = ibox.Top;
            Right = ibox.Right;
            Bottom = ibox.Bottom;
        }

        public void CopyFrom(IBoxRecord ibox)
        {
            Left = ibox.Left;
            Top = ibox.Top;
            Right = ibox.Right;
            Bottom = ibox.Bottom;
        }
    }
}
