/*
 * Diagnostic event data in two shapes: a battery status alone, or one or four millisecond timings
 * with a point count and message.
 */
using System;

namespace Brimeto.Solvarix.MapView.Droid
{
	public class MapViewDiagEventArgs : EventArgs
	{

		public int ms1;
		public int ms2;
		public int ms3;
		public int ms4;
		public int count;
		public string message = string.Empty;
		public bool batteryStatus;
		/// <summary>
		/// Stays true for the battery and single-timing constructors and is false only for the
		/// four-timing one; ms2 to ms4 stay 0 while it is true.
		/// </summary>
		public bool simple = true;
		public MapViewDiagEventArgs(bool batteryStatus)
		{
			this.batteryStatus = batteryStatus;
		}

		public MapViewDiagEventArgs(int milliseconds,int pointcount, string mess)
		{
			ms1 = milliseconds;
			count = pointcount;
			message = mess;
			simple = true;
		}
		public MapViewDiagEventArgs(int milli1,int milli2,int milli3,int milli4,int pointcount, string mess)
		{
			ms1 = milli1;
			ms2 = milli2;
			ms3 = milli3;
			ms4 = milli4;
			count = pointcount;
			message = mess;
			simple = false;
		}
	}
}
