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
		/// <summary>
		/// Stores each stroke as a bundle of its segments, as Read expects them.
		/// </summary>
		public void Write(Bundle bundle)
		{
			var lineSegments = new List<IParcelable>();
			foreach(var stroke in this)
			{
				Bundle segments = new Bundle();
				segments.PutInt("tupleCount", stroke.Count);
				for(int i = 0; i < stroke.Count; i++)
					segments.PutFloatArray(string.Format("tuple{0}", i), new float[] { stroke[i].Item1.X, stroke[i].Item1.Y, stroke[i].Item2.X, stroke[i].Item2.Y });
				lineSegments.Add(segments);
			}
			bundle.PutParcelableArrayList("lineSegments", lineSegments);
		}

		/// <summary>
		/// Rebuilds a path of the strokes recorded on a view of width by height, scaled to a view of
		/// newWidth by newHeight.
		/// </summary>
		public Path ToPath(float width, float height, float newWidth, float newHeight)
		{
			float sx = width > 0 ? newWidth / width : 1f;
			float sy = height > 0 ? newHeight / height : 1f;
			var path = new Path();
			foreach(var stroke in this)
			{
				if(stroke.Count == 0)
					continue;
				path.MoveTo(stroke[0].Item1.X * sx, stroke[0].Item1.Y * sy);
				foreach(var segment in stroke)
					path.LineTo(segment.Item2.X * sx, segment.Item2.Y * sy);
			}
			return path;
		}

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
					this[Count - 1].Add(Tuple.Create(p1, p2));
				}
			}
		}
	}
}
