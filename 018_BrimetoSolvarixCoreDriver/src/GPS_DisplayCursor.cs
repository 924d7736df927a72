/*
 * A map-cursor display: position updates, with or without tilt, reach DrawCursorChanged only while
 * ShowOnMap is true. Fix-quality and RMS updates are stored in fields, then SetCursorMode is
 * called so that subclasses can choose the cursor look from the latest values.
 */
using Android.Content;
using Android.Graphics;
using Parent = Brimeto.Solvarix.Core.Driver;

namespace Brimeto.Solvarix.Core.Driver
{
	using Types = Brimeto.Solvarix.Core.Model.TypesAndEnums;

	/// <summary>
	/// This Class is intended to display the receiver's position by moving
	/// the map cursor.
	/// </summary>
	public class GPS_DisplayCursor : Parent.GPS_DisplayParent
	{
		public override Types.GNSS_Display_ID MyID
		{
			get { return Types.GNSS_Display_ID.cursor; }
		}

		public override Types.GNSS_Display_usage Usage
		{
			get { return Types.GNSS_Display_usage.GDU_Map; }
		}

		protected bool cursorgoing = false;
		protected bool avecursorgoing = false;

		public GPS_DisplayCursor(GPS_DeviceParent gpsunit) : base(gpsunit)
		{
		}

		/// <summary>
		/// Setting this false makes both position handlers skip drawing. Fix-quality and RMS
		/// updates are still stored.
		/// </summary>
		public bool ShowOnMap
		{
			get { return show_on_map; }
			set { show_on_map = value; }
		}

		/// <summary>
		/// Without tilt data, tilt is switched off and the along, cross, pitch and roll values are
		/// passed as zeros.
		/// </summary>
		protected override void show_Position(Types.coord newposition, bool pointisrecent)
		{
			if (show_on_map)
				this.DrawCursorChanged(newposition, pointisrecent, false, 0, 0, 0, 0);
		}

		/// <summary>
		/// AlongCross and PitchRoll must each hold at least two elements. Only indices 0 and 1 are
		/// read.
		/// </summary>
		protected override void show_PositionTilt(Types.coord newposition, bool pointisrecent, int[] AlongCross, float[] PitchRoll)
		{
			if (show_on_map)
				this.DrawCursorChanged(newposition, pointisrecent, true, AlongCross[0], AlongCross[1], PitchRoll[0], PitchRoll[1]);
		}

		/// <summary>
		/// Holds GPS until the first show_FixType call replaces it.
		/// </summary>
		Storage.Core.Types.GpsQuality fixq = Storage.Core.Types.GpsQuality.GPS;

		/// <summary>
		/// Starts at 999 and holds that value until the first RMS update arrives.
		/// </summary>
		double currfixRMS = 999;

		bool show_on_map = true;

		protected override void show_FixType(Storage.Core.Types.GpsQuality fixqual, int fixtype)
		{
			fixq = fixqual;

			this.SetCursorMode();
		}

		/// <summary>
		/// Only the 2D RMS is kept for the cursor mode. The 1D and 3D values are discarded.
		/// </summary>
		protected override void show_CombinedRMS(double RMS1D, double RMS2D, double RMS3D)
		{
			currfixRMS = RMS2D;

			this.SetCursorMode();
		}

		protected virtual void SetCursorMode()
		{
		}

		public void DrawCursorChanged(Types.coord c, bool pointisrecent, bool useTilt, int along, int cross, float pitch, float roll)
		{
		}

		protected bool scrollmap(int x, int y, bool pointisrecent)
		{
			return false;
		}
	}
}
