using System;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Core.Tools;

public partial class tollim
{
	/// <summary>
	/// Corrects one total-station measurement (slope distance, horizontal direction and zenith
	/// angle in degrees, target offsets left/right and front/back). d is the corrected slope
	/// distance, hzAng and vAng the corrected angles, horizontalDist the horizontal distance (with scale and
	/// sea-level reduction) and dH the height difference from instrument to target.
	/// </summary>
	private static bool ApplyMeasurementCorrections(ObservationExtraPropertyModel extra, double dist, double hzAngle, double vAngle, double lrOff, double fbOff, out double d, out double hzAng, out double vAng, out double horizontalDist, out double dH)
	{
		d = 0.0;
		horizontalDist = 0.0;
		dH = 0.0;
		vAng = vAngle + extra.IndexCorr;
		double sinV = SolvarixMath.sin_degree(vAng);
		hzAng = hzAngle;
		if (Math.Abs(sinV) > 1E-10)
		{
			hzAng += extra.ColError / sinV;
		}
		if (dist < 0.0)
		{
			return false;
		}
		if (dist == 0.0)
		{
			hzAng = NormaliseDegrees(hzAng);
			return true;
		}
		// Weather model 0 leaves the distance as the instrument gave it, 1 applies the general
		// formula, any other the coefficients of the EDM of the total station.
		double atmospheric = 1.0;
		if (extra.WeatherModel == 1)
		{
			atmospheric = GetAtmosphericCorrection(extra);
		}
		else if (extra.WeatherModel != 0)
		{
			atmospheric = GetEdmAtmosphericCorrection(extra, (TotalStationEDMType)extra.DeviceEdmTs);
		}
		d = (dist + extra.PrismOffset) * extra.EdmScale * atmospheric;
		double horDist = d * sinV;
		dH = d * SolvarixMath.cos_degree(vAng);
		if (extra.Curvature && extra.Radius > 0.0)
		{
			// Earth curvature and refraction (coefficient 0.13).
			dH += (1.0 - 0.13) * horDist * horDist / (2.0 * extra.Radius);
		}
		// The target offsets: front/back along the line of sight, left/right across it.
		if (fbOff != 0.0 || lrOff != 0.0)
		{
			double along = horDist + fbOff;
			hzAng += Math.Atan2(lrOff, along) * 180.0 / Math.PI;
			horDist = Math.Sqrt(along * along + lrOff * lrOff);
		}
		hzAng = NormaliseDegrees(hzAng);
		if (extra.Radius > 0.0)
		{
			horDist *= extra.Radius / (extra.Radius + extra.MslHt);
		}
		horizontalDist = horDist * extra.Scale;
		return true;
	}

	private static double NormaliseDegrees(double angle)
	{
		while (angle >= 360.0)
			angle -= 360.0;
		while (angle < 0.0)
			angle += 360.0;
		return angle;
	}
}
