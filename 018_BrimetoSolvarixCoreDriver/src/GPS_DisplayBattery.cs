/*
 * A display tied to a GPS device that reports itself to the base display class with the battery ID
 * and Battery usage, and takes battery condition as a percentage.
 */
using Android.OS;
using Parent = Brimeto.Solvarix.Core.Driver;

namespace Brimeto.Solvarix.Core.Driver
{
	using Types = Brimeto.Solvarix.Core.Model.TypesAndEnums;

	public class GPS_DisplayBattery : GPS_DisplayParent
	{

		public override Types.GNSS_Display_ID MyID
		{
			get { return Types.GNSS_Display_ID.battery; }
		}

		public override Types.GNSS_Display_usage Usage
		{
			get { return Types.GNSS_Display_usage.Battery; }
		}

		public GPS_DisplayBattery(GPS_DeviceParent gpsunit) : base(gpsunit)
		{

		}

		protected override void show_BatteryCondition(int percentage)
		{
		}
	}
}
