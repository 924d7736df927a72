/*
 * Provides survey-computation helpers: least-squares weights, atmospheric scale factors for EDM
 * distances, wrappers around measurement correction, orientation statistics for reference
 * observations, target heights, and projection reductions of distances and areas. Both weight
 * methods read the shared static error model, so it must be set before they are called. The
 * observation methods load each observation's extra properties from the store, correct the raw
 * readings through ApplyMeasurementCorrections, and then combine the results with stored target
 * coordinates. The projection methods get the active coordinate system through DependencyManager
 * and leave the input unchanged when there is none.
 */
using System;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Tools;

public partial class tollim
{
	/// <summary>
	/// Shared, mutable error model read by GetLsqDistanceWeight and GetLsqAngleWeight; changing it
	/// changes every later weight.
	/// </summary>
	public static ObservationExtraPropertyModel ObservationExtraPropertyModel = ObservationExtraPropertyModel.Default;

	/// <summary>
	/// Weight is angle variance over distance variance, both squared standard errors. With
	/// UseErrors off, or a distance variance below 1E-10, the weight is 1.
	/// </summary>
	public static double GetLsqDistanceWeight(double horDist)
	{
		double tolerance = 1E-10;
		if (!ObservationExtraPropertyModel.UseErrors)
		{
			return 1.0;
		}
		// AngWt is taken in degrees and converted to radians before squaring, so the angle term is
		// in radians squared.
		double angleVariance = SolvarixMath.sqr(SolvarixUnits.DegreesToRadians(ObservationExtraPropertyModel.AngWt));
		// The distance error grows linearly with horDist: for example, const 0.002 and linear 1E-6
		// at 1000 give 0.003, squared, plus the squared centring error.
		double distanceVariance = SolvarixMath.sqr(ObservationExtraPropertyModel.ConstDistWt + ObservationExtraPropertyModel.LinearDistWt * horDist) + SolvarixMath.sqr(ObservationExtraPropertyModel.CentWt);
		if (Math.Abs(distanceVariance) < tolerance)
		{
			return 1.0;
		}
		return angleVariance / distanceVariance;
	}

	/// <summary>
	/// The result is angle variance over angle variance plus the centring error projected to an
	/// angle (CentWt/horDist) squared, so it lies between 0 and 1. With CentWt 0 it is exactly 1.
	/// </summary>
	public static double GetLsqAngleWeight(double horDist)
	{
		double tolerance = 1E-10;
		if (!ObservationExtraPropertyModel.UseErrors)
		{
			return 1.0;
		}
		// Guards the division by horDist squared on the next lines; near-zero distances get weight
		// 1.
		if (Math.Abs(horDist) < tolerance)
		{
			return 1.0;
		}
		double angleVariance = SolvarixMath.sqr(SolvarixUnits.DegreesToRadians(ObservationExtraPropertyModel.AngWt));
		double totalVariance = angleVariance + SolvarixMath.sqr(ObservationExtraPropertyModel.CentWt) / SolvarixMath.sqr(horDist);
		if (Math.Abs(totalVariance) < tolerance)
		{
			return 1.0;
		}
		return angleVariance / totalVariance;
	}

	private static double GetAtmosphericCorrection(ObservationExtraPropertyModel extra)
	{
		double reference = 255.0;
		double temperatureFactor = 0.001;
		double ppm = 1E-06;
		double pressureTerm = 79.146 * extra.Pres / (272.479 + extra.Temp);
		// The result is a product of two factors, each 1 plus a value scaled by 1E-06, from
		// pressure and temperature.
		return (1.0 + (reference - pressureTerm) * ppm) * (1.0 + temperatureFactor * SolvarixMath.sqr(extra.Temp) * ppm);
	}

	/// <summary>
	/// Picks a refractivity constant and a pressure factor per EDM type and returns a scale factor
	/// of 1 plus the correction in parts per million.
	/// </summary>
	private static double GetEdmAtmosphericCorrection(ObservationExtraPropertyModel extra, TotalStationEDMType edmType)
	{
		double humidity = 60.0;
		double expansion = 0.0036608581051398447;
		double refractivity;
		double pressureFactor;
		switch (edmType)
		{
		case TotalStationEDMType.AMRF_S6_Basic:
			refractivity = 281.8;
			pressureFactor = 0.29064594127806564;
			break;
		case TotalStationEDMType.AMRF_S6_Std:
			refractivity = 286.34;
			pressureFactor = 0.29525;
			break;
		case TotalStationEDMType.AMRF_S9_Std:
			refractivity = 283.05;
			pressureFactor = 0.29195065383666424;
			break;
		case TotalStationEDMType.AMRF_S9_Basic:
			refractivity = 286.27;
			pressureFactor = 0.2952677029360967;
			break;
		case TotalStationEDMType.AMRF_M3_Std:
			refractivity = 275.0;
			pressureFactor = 0.2918460399703923;
			break;
		case TotalStationEDMType.AMRF_M3_Basic:
			refractivity = 273.6;
			pressureFactor = 0.28966691339748335;
			break;
		case TotalStationEDMType.AMRF_M5_Std:
			refractivity = 278.8;
			pressureFactor = 0.2952677029360967;
			break;
		case TotalStationEDMType.AMRF_M5_Basic:
			refractivity = 275.0;
			pressureFactor = 0.29064594127806564;
			break;
		// This EDM type uses the carrier-wavelength formula instead of the fixed constant pairs.
		case TotalStationEDMType.Brimeto_S3_EDM:
			return GetCarrierWavelengthCorrection(extra.Pres, extra.Temp, extra.CarrierWavelength, extra.RefractionIndex);
		case TotalStationEDMType.Brimeto_S6_EDM:
		// Brimeto_S6_EDM and any unlisted type share the AMRF_S6_Basic constants.
		default:
			refractivity = 281.8;
			pressureFactor = 0.29064594127806564;
			break;
		}
		// Vapour pressure is derived from temperature only; humidity is fixed at 60 rather than
		// read from the model.
		double vapourPressure = Math.Pow(10.0, 0.7857 + 7.5 * extra.Temp / (extra.Temp + 237.3));
		double correction = refractivity - (pressureFactor * extra.Pres / (1.0 + expansion * extra.Temp) - 0.0004126 * humidity * vapourPressure / (1.0 + expansion * extra.Temp));
		return 1.0 + 1E-06 * correction;
	}

	/// <summary>
	/// Returns 1 plus the correction in parts per million, and falls back to 1.0 if anything in the
	/// calculation throws.
	/// </summary>
	private static double GetCarrierWavelengthCorrection(double pressure, double temperature, double carrierWavelength, double refractionIndex)
	{
		double result = default(double);
		try
		{
			double correction = refractionIndex - carrierWavelength * pressure / (273.16 + temperature);
			result = 1.0 + correction / 1E+06;
		}
		catch
		{
			result = 1.0;
		}
		return result;
	}

	public static bool CorrectMeasurement(ref ObservationExtraPropertyModel observationExtraPropertyModel, double dist, double hzAngle, double vAngle, double lrOff, double fbOff, out double d, out double hzAng, out double vAng, out double horizontalDist, out double dH)
	{
		// Passes the model and raw readings straight through; the bool result tells whether the
		// correction succeeded.
		return tollim.ApplyMeasurementCorrections(observationExtraPropertyModel, dist, hzAngle, vAngle, lrOff, fbOff, out d, out hzAng, out vAng, out horizontalDist, out dH);
	}

	public static bool CorrectMeasurementObs(ref IStore store, ref resobstype pr, out double d, out double hzAng, out double vAng, out double horizontalDist, out double dH)
	{
		// Starts from the default extra properties, then overwrites them with the observation's
		// stored extras found by obsextra_index.
		ObservationExtraPropertyModel observationExtraPropertyModel = ObservationExtraPropertyModel.Default;
		store.GetExtra(ref observationExtraPropertyModel, pr.obsextra_index);
		return tollim.ApplyMeasurementCorrections(observationExtraPropertyModel, pr.Dist, pr.Hz_Ang, pr.V_Ang, pr.lroffset, pr.fboffset, out d, out hzAng, out vAng, out horizontalDist, out dH);
	}

	/// <summary>
	/// Runs the correction with Scale forced to 1 and MslHt to 0, then puts the caller's values
	/// back. The success flag is discarded.
	/// </summary>
	public static void CorrectMeasurementWithoutScaling(ref ObservationExtraPropertyModel observationExtraPropertyModel, double dist, double hzAngle, double vAngle, double lrOff, double fbOff, out double d, out double hzAng, out double vAng, out double horizontalDist, out double dH)
	{
		double savedScale = observationExtraPropertyModel.Scale;
		observationExtraPropertyModel.Scale = 1.0;
		double savedMslHt = observationExtraPropertyModel.MslHt;
		observationExtraPropertyModel.MslHt = 0.0;
		tollim.ApplyMeasurementCorrections(observationExtraPropertyModel, dist, hzAngle, vAngle, lrOff, fbOff, out d, out hzAng, out vAng, out horizontalDist, out dH);
		observationExtraPropertyModel.Scale = savedScale;
		observationExtraPropertyModel.MslHt = savedMslHt;
	}

	/// <summary>
	/// Difference between the grid bearing from the station to the target and the corrected
	/// horizontal angle, wrapped into -180..180.
	/// </summary>
	private static bool GetRoCorrectionAngle(IStore store, out double angleDiff, ref resobstype obs, ref coord stationCoord, bool original)
	{
		angleDiff = 0.0;
		if (!obs.ValidRo(original))
		{
			return false;
		}
		if (!CorrectMeasurementObs(ref store, ref obs, out var _, out var hzAng, out var _, out var _, out var _))
		{
			return false;
		}
		coord target = new coord(0.0, 0.0, 0.0);
		if (!store.coordAtIndex(ref target, obs.target_number))
		{
			return false;
		}
		double bearing = SolvarixCogo.FindDegAngle(stationCoord.x, stationCoord.y, target.x, target.y);
		bearing = SolvarixMath.ConvertToBearing(bearing);
		angleDiff = bearing - hzAng;
		// Wraps the difference, for example 5 - 355 = -350 becomes 10, and 350 - 10 = 340 becomes
		// -20.
		if (angleDiff < -180.0)
		{
			angleDiff += 360.0;
		}
		if (angleDiff > 180.0)
		{
			angleDiff -= 360.0;
		}
		return true;
	}

	/// <summary>
	/// Averages the correction angles of every reference observation that yields one, and gives
	/// their population standard deviation.
	/// </summary>
	public static bool GetRoMeanCorrectionAngle(IStore store, out double mean, out double sd, resnode res, coord tc, bool originalData)
	{
		int count = 0;
		double sum = 0.0;
		double sumSquares = 0.0;
		bool useOriginal = false;
		bool found = false;
		mean = 0.0;
		sd = 0.0;
		// When originalData is false, original readings are used only if some valid, non-Hz-frozen
		// observation has flags equal to 4. When originalData is true, useOriginal stays false.
		if (!originalData)
		{
			for (int i = 0; i < res.resobs.Count; i++)
			{
				resobstype obs = res.resobs[i];
				if (obs.valid && !obs.Hz_Frozen && obs.flags == 4)
				{
					useOriginal = true;
					break;
				}
			}
		}
		for (int i = 0; i < res.resobs.Count; i++)
		{
			resobstype obs = res.resobs[i];
			if (GetRoCorrectionAngle(store, out double angle, ref obs, ref tc, useOriginal))
			{
				sum += angle;
				sumSquares += angle * angle;
				count++;
				found = true;
			}
		}
		// No usable observation leaves mean and sd at 0 and returns false.
		if (!found)
		{
			return false;
		}
		mean = sum / count;
		// Uses E[x²] minus mean squared. For angles 1 and 3 this is 5 - 4 = 1, so sd is 1.
		double variance = sumSquares / count - SolvarixMath.sqr(mean);
		// Rounding can make the variance slightly negative for equal angles, so it is clamped to
		// give sd 0.
		if (variance <= 0.0)
		{
			sd = 0.0;
		}
		else
		{
			sd = Math.Sqrt(variance);
		}
		return true;
	}

	/// <summary>
	/// Height at the instrument end, from the target's stored z, the corrected height difference dH
	/// and the staff and instrument heights. It returns 0 for a zero distance or when either the
	/// correction or the coordinate lookup fails.
	/// </summary>
	public static double GetVertDist(ref IStore store, ref resobstype resob, double theoht)
	{
		double distance = resob.Dist;
		if (distance == 0.0)
		{
			return 0.0;
		}
		if (!CorrectMeasurementObs(ref store, ref resob, out var _, out var _, out var _, out var _, out var dH))
		{
			return 0.0;
		}
		coord target = new coord(0.0, 0.0, 0.0);
		if (!store.coordAtIndex(ref target, resob.target_number))
		{
			return 0.0;
		}
		// For example, z 100, dH 2.5, staff height 1.5 and theoht 1.6 give 100 - 2.5 - 0.1 = 97.4.
		return target.z - dH + (resob.Staffht - theoht);
	}

	/// <summary>
	/// Multiplies hDist by a type-specific factor. ym is a cross offset in km and hell is a height
	/// in metres, converted to km first. Distances under 0.001, and unlisted types, come back
	/// unchanged.
	/// </summary>
	private static double internalProjectionReduction(ProjectionReductionType type, double hDist, double ym, double hell, double az)
	{
		if (Math.Abs(hDist) < 0.001)
		{
			return hDist;
		}
		double heightKm = hell / 1000.0;
		switch (type)
		{
		case ProjectionReductionType.Transverse:
			return hDist * 0.9996 * (1.0 - heightKm / 6383.0 + ym * ym / 81485378.0);
		case ProjectionReductionType.Oblique:
			return hDist * (1.0 + ym * ym / 81485378.0);
		case ProjectionReductionType.Cassini:
			return hDist * (1.0 + ym * ym * Math.Cos(az) / 81485378.0);
		default:
			return hDist;
		}
	}

	public static double ProjectionReduction(ProjectionReductionType type, double hDist, coord c1, coord c2)
	{
		if (Math.Abs(hDist) < 0.001)
		{
			return hDist;
		}
		// Without a coordinate system, the distance is returned unreduced.
		double ym = (c1.E + c2.E) / 2.0;
		double hell = (c1.L + c2.L) / 2.0;
		double az = SolvarixCogo.FindAngle(c1.y, c1.x, c2.y, c2.x);
		ICoordinateSystem coordinateSystem = DependencyManager.Get<ICoordinateSystemManager>().coordinateSystem;
		if (coordinateSystem == null)
		{
			return hDist;
		}
		// Turns the mean easting into a kilometre offset from the false easting, scaled by the
		// zone origin scale.
		ym = GetDistanceToCentralMeridianKm(ym, coordinateSystem.FalseEasting, coordinateSystem.ZoneOriginScale);
		return internalProjectionReduction(type, hDist, ym, hell, az);
	}

	/// <summary>
	/// Undoes internalProjectionReduction by dividing by the same factor. With equal inputs,
	/// forward then inverse gives back hDist, for example the Transverse case at ym 0 and hell 0
	/// divides by the 0.9996 it multiplied by.
	/// </summary>
	public static double ProjectionReductionInverse(ProjectionReductionType type, double hDist, double ym, double hell, double az)
	{
		if (Math.Abs(hDist) < 0.001)
		{
			return hDist;
		}
		double heightKm = hell / 1000.0;
		switch (type)
		{
		case ProjectionReductionType.Transverse:
			return hDist / 0.9996 / (1.0 - heightKm / 6383.0 + ym * ym / 81485378.0);
		case ProjectionReductionType.Oblique:
			return hDist / (1.0 + ym * ym / 81485378.0);
		case ProjectionReductionType.Cassini:
			return hDist / (1.0 + ym * ym * Math.Cos(az) / 81485378.0);
		default:
			return hDist;
		}
	}

	public static double ProjectionReductionInverse(ProjectionReductionType type, double hDist, coord c1, coord c2)
	{
		if (Math.Abs(hDist) < 0.001)
		{
			return hDist;
		}
		double ym = (c1.E + c2.E) / 2.0;
		double hell = (c1.L + c2.L) / 2.0;
		double az = SolvarixCogo.FindAngle(c1.y, c1.x, c2.y, c2.x);
		ICoordinateSystem coordinateSystem = DependencyManager.Get<ICoordinateSystemManager>().coordinateSystem;
		if (coordinateSystem == null)
		{
			return hDist;
		}
		ym = GetDistanceToCentralMeridianKm(ym, coordinateSystem.FalseEasting, coordinateSystem.ZoneOriginScale);
		return ProjectionReductionInverse(type, hDist, ym, hell, az);
	}

	/// <summary>
	/// For example, easting 600000, false easting 500000 and scale 1 give 100 km.
	/// </summary>
	public static double GetDistanceToCentralMeridianKm(double easting, double falseEasting, double scale)
	{
		return (easting - falseEasting) / 1000.0 / scale;
	}

	private static double GetDistanceToCentralMeridian(double easting, double falseEasting, double scale)
	{
		return (easting - falseEasting) / scale;
	}

	/// <summary>
	/// Divides the area by the square of the linear reduction factor at the centre point.
	/// Non-positive areas, invalid centres, a missing coordinate system or any exception while
	/// deriving WGS84 leave the area unchanged.
	/// </summary>
	public static double ProjectionAreaReduction(ProjectionReductionType type, double area, coord centerPoint)
	{
		if (area <= 0.0)
		{
			return area;
		}
		if (!centerPoint.IsValid())
		{
			return area;
		}
		ICoordinateSystemManager manager = DependencyManager.Get<ICoordinateSystemManager>();
		bool reduceHeight = manager.areaHeightReductionType != 0;
		bool reduceProjection = manager.projectionreductionType != 0;
		// With a fixed-height setting, the manager's height replaces the centre point's own height
		// before it is read.
		if (manager.areaHeightReductionType == AreaHeightReductionType.FixedHeight)
		{
			centerPoint.L = manager.areaReductionHeight;
		}
		double height = centerPoint.L;
		ICoordinateSystem coordinateSystem = manager.coordinateSystem;
		if (coordinateSystem == null)
		{
			return area;
		}
		double offsetSquared;
		earthcoord wgs84;
		try
		{
			double offset;
			// When projection reduction is off, the offset is 0, so only the height term applies.
			if (reduceProjection)
			{
				offset = GetDistanceToCentralMeridian(centerPoint.E, coordinateSystem.FalseEasting, coordinateSystem.ZoneOriginScale);
			}
			else
			{
				offset = 0.0;
			}
			offsetSquared = offset * offset;
			wgs84 = coordinateSystem.DeriveWGS84FromCoord(centerPoint);
		}
		catch (Exception)
		{
			return area;
		}
		double semiMajor = coordinateSystem.OurPreset.dRec.a;
		double semiMinor = coordinateSystem.OurPreset.dRec.b;
		double radius = GetEarthRadius(wgs84.lat, semiMajor, semiMinor);
		double radiusSquared = radius * radius;
		// When height reduction is off, the height term drops out, and with a zero offset Oblique
		// then leaves the area unchanged.
		if (!reduceHeight)
		{
			height = 0.0;
		}
		switch (type)
		{
		case ProjectionReductionType.Oblique:
			area /= Math.Pow(1.0 - height / radius + offsetSquared / (2.0 * radiusSquared), 2.0);
			break;
		// Transverse also divides by the squared zone origin scale. Any other type returns the
		// area unreduced.
		case ProjectionReductionType.Transverse:
			area /= Math.Pow(coordinateSystem.ZoneOriginScale, 2.0) * Math.Pow(1.0 - height / radius + offsetSquared / (2.0 * radiusSquared), 2.0);
			break;
		}
		return area;
	}

	/// <summary>
	/// The squared eccentricity comes from the axes as 1 - (b/a)². Latitude is passed to Math.Sin,
	/// so it is used as radians; at latitude 0 the result is the semi-minor axis.
	/// </summary>
	private static double GetEarthRadius(double latitude, double semiMajor, double semiMinor)
	{
		double eccentricitySquared = 1.0 - Math.Pow(semiMinor / semiMajor, 2.0);
		return semiMinor / (1.0 - eccentricitySquared * Math.Pow(Math.Sin(latitude), 2.0));
	}
}
