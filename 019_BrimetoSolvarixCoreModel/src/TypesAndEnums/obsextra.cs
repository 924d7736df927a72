namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
  public class obsextra
  {
    // results of Standdardiserung, applies to network only
    public double prismoffset;
    public double scale;
    public bool UseErrors;                                              // Use instrument errors - otherwise provide external errors
    public double constdistwt;                                          // Constant distance error component
    public double sqrtdistwt;                                           // Square root distance error component
    public double lineardistwt;                                         // linear distance error component
    public double sqrdistwt;                                            // Parts per million error
    public double angwt;                                                // custom angle weighting dm
    public double centwt;                                               // mm to metres
    public bool usenachbar;                                             // try nachbarschaftsmethode for initial results
    public double NachbarExponent;                                      // exponent for nachbar distance weighting
    public bool useorientlimit;                                         // test orientations
    public double orientlimit;
    public double temp;
    public double pres;
    public double mslht;
    public double radius;
    public bool curvature;
    public int weathermodel;
    public double CarrierWavelength;
    public double RefractionIndex;
    public double vax;
    public double vqx;
    public double vlx;
    public double vaf;
    public double vqf;
    public double vlf;
    public double levelconst;
    public double verlimit;
    public double testverlimit;
    public double colerror;
    public double indexcorr;
    public double EDMscale;

    public bool stationcall;                // Network calculation to establish stations - stn errors are allowed as a weight in the equations

    // 2011/01/12 (from old version)
    public double aveobs;                   // average of observation residuals
    public double caliblimit;               // calibration check limit
    public double gpssetoutlimit;
    public double orientcheckval;           // value used to decide good orientation
    public int checkvalorder;               //   % Order for classing obs as missing
    public bool orientfirstflag;            //   % True if you want to impose orientation limits before minimisation (and bad obs removal) (use with checkvalorder)
                                            //   % Otherwise set to 0.
                                            // 2011/01/12 (from old version)

    public short driverID_TS;           // This is used within the software to link to the correct type of instrument used in a jointed observation
    public short deviceEDM_TS;          // This is required for transferring to SP-AIM instruments
    public string deviceName_TS;

    public short driverID_GNSS;           // This is used within the software to link to the correct type of instrument used in a jointed observation
    public short deviceAntennaID_GNSS;          // This is required for transferring to SP-AIM instruments
    public string deviceName_GNSS;

    /// <summary>
    /// Returns false at the first field that differs, so the order of the checks does not change
    /// the result. Every public field is compared, and a field added to this class must be added
    /// here too, or two sets differing only in it will count as identical. A null other throws a
    /// NullReferenceException on the first access to other.aveobs.
    /// </summary>
    /// <summary>
    /// With usedefaults the scales start at 1 and the device names empty, so an unset record
    /// leaves distances unscaled; every other value starts at 0 or false either way.
    /// </summary>
    public obsextra(bool usedefaults)
    {
      if (usedefaults)
      {
        scale = 1.0;
        EDMscale = 1.0;
        deviceName_TS = "";
        deviceName_GNSS = "";
      }
    }

    public bool isidentical(obsextra other)
    {
      // Doubles are compared with Equals rather than ==. Equals treats NaN as equal to NaN, so two
      // sets that both hold NaN in a field still match, while == would report them as different.
      // Positive and negative zero also count as equal. There is no tolerance: 0.1 + 0.2 and 0.3
      // differ, so a value recomputed through a different arithmetic path will not match.
      if (!aveobs.Equals(other.aveobs))
        return false;
      if (!caliblimit.Equals(other.caliblimit))
        return false;
      if (!angwt.Equals(other.angwt))
        return false;
      if (!centwt.Equals(other.centwt))
        return false;
      // For an int, Equals gives the same result as ==.
      if (!checkvalorder.Equals(other.checkvalorder))
        return false;
      if (!colerror.Equals(other.colerror))
        return false;
      if (!constdistwt.Equals(other.constdistwt))
        return false;
      // Booleans, ints and shorts have no NaN case, so == gives the same result as Equals.
      if (curvature != other.curvature)
        return false;
      if (!EDMscale.Equals(other.EDMscale))
        return false;
      if (!gpssetoutlimit.Equals(other.gpssetoutlimit))
        return false;
      if (!indexcorr.Equals(other.indexcorr))
        return false;
      if (!levelconst.Equals(other.levelconst))
        return false;
      if (!lineardistwt.Equals(other.lineardistwt))
        return false;
      if (!mslht.Equals(other.mslht))
        return false;
      if (!NachbarExponent.Equals(other.NachbarExponent))
        return false;
      if (!orientcheckval.Equals(other.orientcheckval))
        return false;
      if (orientfirstflag != other.orientfirstflag)
        return false;
      if (!orientlimit.Equals(other.orientlimit))
        return false;
      if (!pres.Equals(other.pres))
        return false;
      if (!prismoffset.Equals(other.prismoffset))
        return false;
      if (!radius.Equals(other.radius))
        return false;
      if (!scale.Equals(other.scale))
        return false;
      if (!sqrdistwt.Equals(other.sqrdistwt))
        return false;
      if (!sqrtdistwt.Equals(other.sqrtdistwt))
        return false;
      if (stationcall != other.stationcall)
        return false;
      if (!temp.Equals(other.temp))
        return false;
      if (!testverlimit.Equals(other.testverlimit))
        return false;
      if (UseErrors != other.UseErrors)
        return false;
      if (usenachbar != other.usenachbar)
        return false;
      if (useorientlimit != other.useorientlimit)
        return false;
      if (!vaf.Equals(other.vaf))
        return false;
      if (!vax.Equals(other.vax))
        return false;
      if (!verlimit.Equals(other.verlimit))
        return false;
      if (!vlf.Equals(other.vlf))
        return false;
      if (!vlx.Equals(other.vlx))
        return false;
      if (!vqf.Equals(other.vqf))
        return false;
      if (!vqx.Equals(other.vqx))
        return false;
      if (weathermodel != other.weathermodel)
        return false;
      // Compared exactly like the other doubles. A wavelength or index that was recalculated
      // rather than copied may differ in the last bit and fail the match.
      if (!CarrierWavelength.Equals(other.CarrierWavelength))
        return false;
      if (!RefractionIndex.Equals(other.RefractionIndex))
        return false;
      if (driverID_TS != other.driverID_TS)
        return false;
      if (deviceEDM_TS != other.deviceEDM_TS)
        return false;
      // The string == operator compares by content, not by reference. Two null names match, but a
      // null name and an empty name do not.
      if (deviceName_TS != other.deviceName_TS)
        return false;

      // The GNSS device fields are checked in the same way as the total station fields above them.
      if (driverID_GNSS != other.driverID_GNSS)
        return false;
      if (deviceAntennaID_GNSS != other.deviceAntennaID_GNSS)
        return false;
      // Same string rule as deviceName_TS: a null name and an empty name do not match.
      if (deviceName_GNSS != other.deviceName_GNSS)
        return false;

      // Reached only when every field matched under the rules above.
      return true;
    }
  } // class
} // namespace
