/*
 * The skyplot display: it reports the skyplot ID and GDU_Sky usage to the base display class and
 * overrides the handler that receives a satellite list together with its satellite type.
 */
using System.Collections.Generic;
using Android.Graphics;
using Parent = Brimeto.Solvarix.Core.Driver;

namespace Brimeto.Solvarix.Core.Driver
{
	using Types = Brimeto.Solvarix.Core.Model.TypesAndEnums;

	public class GPS_DisplaySkyplot : GPS_DisplayParent
	{

		public override Types.GNSS_Display_ID MyID
		{
			get { return Types.GNSS_Display_ID.skyplot; }
		}

		public override Types.GNSS_Display_usage Usage
		{
			get { return Types.GNSS_Display_usage.GDU_Sky; }
		}

		public GPS_DisplaySkyplot(GPS_DeviceParent gpsunit) : base(gpsunit)
		{

		}

		protected override void show_Sats(List<Types.satrec> satlist, Types.sattype stype)
		{

		}
	}

}
