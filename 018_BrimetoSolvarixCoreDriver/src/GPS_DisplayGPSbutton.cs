/*
 * The GPS control button display: it identifies itself by the gpscontrol ID and the GDU_GPSB
 * usage, and overrides the satellite-count handler, which receives the count and a recent-point
 * flag.
 */
using System.Timers;
using Android.Util;
using Parent = Brimeto.Solvarix.Core.Driver;

namespace Brimeto.Solvarix.Core.Driver {
  using Types = Brimeto.Solvarix.Core.Model.TypesAndEnums;

  public class GPS_DisplayGPSbutton : GPS_DisplayParent {
    public GPS_DisplayGPSbutton(GPS_DeviceParent gpsunit) : base(gpsunit) { }

    public override Types.GNSS_Display_ID MyID => Types.GNSS_Display_ID.gpscontrol;

    public override Types.GNSS_Display_usage Usage => Types.GNSS_Display_usage.GDU_GPSB;

    protected override void show_SatCount(int count, bool pointisrecent) { }
  }
}
