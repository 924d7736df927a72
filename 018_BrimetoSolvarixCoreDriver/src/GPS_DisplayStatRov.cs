/*
 * The static/roving display: it identifies itself with the statrov ID and StatRov usage and
 * overrides the handler that is told whether the receiver is roving.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Parent = Brimeto.Solvarix.Core.Driver;

namespace Brimeto.Solvarix.Core.Driver
{
	using Types = Brimeto.Solvarix.Core.Model.TypesAndEnums;

	public class GPS_DisplayStatRov : GPS_DisplayParent
	{

		public override Types.GNSS_Display_ID MyID
		{
			get { return Types.GNSS_Display_ID.statrov; }
		}

		public override Types.GNSS_Display_usage Usage
		{
			get { return Types.GNSS_Display_usage.StatRov; }
		}

		public GPS_DisplayStatRov(GPS_DeviceParent gpsunit) : base(gpsunit)
		{

		}

		protected override void show_StaticRoving(Boolean isroving)
		{
		}
	}
}
