using System;
using System.Collections;
using System.Collections.Generic;

using Android.Graphics;
using Android.OS;

namespace Brimeto.OBVANEX.Dialog.Droid
{
	/// <summary>
	/// Each inner list is one stroke of the sketch, and each tuple in it is one segment from its
	/// first point to its second.
	/// </summary>
	public class LineSegmentList : List<List<Tuple<PointF, PointF>>>
	{
		public void Read(Bundle bundle)
		{
			// Any earlier content is dropped, so a missing array leaves the list empty.
			Clear();

			IList lineSegments = bundle.GetParcelableArrayList("lineSegments");
			if(null == lineSegments)
				return;

			foreach(Bundle segments in lineSegments)
			{
				int tupleCount = segments.GetInt("tupleCount");
				for(int i = 0; i < tupleCount; i++)
				{
					float[] values = segments.GetFloatArray(string.Format("tuple{0}", i));
					// A stroke is added only when its bundle holds at least one tuple, so empty
					// strokes are never restored.
					if(0 == i)
						Add(new List<Tuple<PointF, PointF>>());

					PointF p1 = new PointF(values[0], values[1]);
					PointF p2 = new PointF(values[2], values[3]);
					Last().Add(Tuple.Create(p1, p2));
				}
			}
		}
	}
}
