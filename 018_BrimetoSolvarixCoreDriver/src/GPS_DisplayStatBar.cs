/*
 * A status-bar display for RMS, fix quality and DOP. Its layout is held in display_mode, which
 * starts at two lines and can be changed through Mode or by act_on_config. Each status handler
 * reads that mode before acting.
 */
using Brimeto.Solvarix.Interfaces;
using Parent = Brimeto.Solvarix.Core.Driver;

namespace Brimeto.Solvarix.Core.Driver
{
	using Types = Brimeto.Solvarix.Core.Model.TypesAndEnums;

	/// <summary>
	/// This Class is intended to display miscelaneous GPS status
	/// information - current focus is on RMS, quality and DOP
	/// </summary>
	public class GPS_DisplayStatBar : GPS_DisplayParent
	{
		public GPS_DisplayStatBar(GPS_DeviceParent gpsunit) : base(gpsunit)
		{

		}

		Types.GNSS_Display_config display_mode = Types.GNSS_Display_config.GDC_2Line;

		public Types.GNSS_Display_config Mode
		{
			get { return display_mode; }
			set { display_mode = value; }
		}

		public override Types.GNSS_Display_ID MyID
		{
			get { return Types.GNSS_Display_ID.statusbar; }
		}

		public override Types.GNSS_Display_usage Usage
		{
			get { return Types.GNSS_Display_usage.GDU_StatusBox; }
		}

		/// <summary>
		/// The mode is read once into a local so that the whole switch works on one value. In
		/// 2-line mode only a VDOP sets updatetype; in 3-line mode only an HDOP does. Any other
		/// mode leaves it false.
		/// </summary>
		protected override void show_DOP(double dopval, Types.gpsdoptype doptype)
		{
			Types.GNSS_Display_config display_mode_local = display_mode;

			bool updatetype = false;
			switch (display_mode_local)
			{
				case Types.GNSS_Display_config.GDC_2Line:
					updatetype = (doptype == Types.gpsdoptype.vdop);
					break;
				case Types.GNSS_Display_config.GDC_3Line:
					updatetype = (doptype == Types.gpsdoptype.hdop);
					break;
				default:

					break;
			}
		}

		protected override void show_CombinedRMS(double RMS1D, double RMS2D, double RMS3D)
		{
			Types.GNSS_Display_config display_mode_local = display_mode;
		}

		protected override void show_FixType(Storage.Core.Types.GpsQuality fixqual, int fixtype)
		{
			Types.GNSS_Display_config display_mode_local = display_mode;
		}

		/// <summary>
		/// Only configs that lie between GDC_1Line and GDC_4Line in enum order are taken. Any other
		/// config leaves the current mode unchanged. The Mode setter makes no such check.
		/// </summary>
		protected override void act_on_config(Types.GNSS_Display_config conf)
		{
			if (conf >= Types.GNSS_Display_config.GDC_1Line && conf <= Brimeto.Solvarix.Core.Model.TypesAndEnums.GNSS_Display_config.GDC_4Line)
				display_mode = conf;
		}
	}
}
