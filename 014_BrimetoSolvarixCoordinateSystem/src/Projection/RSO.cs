/*
 * Projects geodetic coordinates onto an oblique Mercator grid and back, and gives the point scale
 * factor there. The public entry points, transform and GetlocalScale, copy the ellipsoid's a, e
 * and e² from _dRec into the shared _csib on every call and then run SetupObliqueMercator, which
 * fills _omproj with the derived constants B, A, E, g0, l0, uc and ac. ForwardCalcs, InverseCalcs
 * and ScaleFactorCalcs only read those constants, so setup has to succeed before any of them runs.
 * GeodeticToGrid, GridToGeodetic and LocalScaleFactor move values between earthcoord/coord and the
 * geogrec/planrec records the calculations use.
 */
using System;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.CoordinateSystem;

namespace Brimeto.Solvarix.CoordinateSystem.Projection;
public partial class RSO : projection
{
	/// <summary>
	/// Angle constants in radians and iteration limits, held as instance fields.
	/// </summary>
	public double QUARTERPI = 0.7853981633974483;

	public double HALFPI = 1.5707963267948966;

	public double TWOPI = 6.283185307179586;

	/// <summary>
	/// Radian tolerance for two things: latitude convergence in InverseCalcs and its test for |u|
	/// being 1 at a pole.
	/// </summary>
	public double CSIB_EPSILON = 1e-10;

	/// <summary>
	/// When the latitude loop reaches this many passes without converging, InverseCalcs returns
	/// false.
	/// </summary>
	public int CSIB_MAX_ITERATIONS = 10;

	public RSO()
	{
		ID = ProjectionType.PT_HOT_OBL_MERC;
		EsriName = "Hotine_Oblique_Mercator";
		FalseNorthingUsed = true;
		distortfactorUsed = true;
	}

	/// <summary>
	/// Follows the oblique Mercator forward steps: ts from latitude, q = E/ts^B, then s and tq as
	/// half the difference and half the sum of q and 1/q. It rotates the longitude difference into
	/// u (across the line) and uCoord (along it), then optionally shifts and rotates them to
	/// easting/northing. Always returns true.
	/// </summary>
	private bool ForwardCalcs(ref CSIB_DataStruct csib, ref OM_PRJ_DataStruct om_proj, ref geogrec geog, ref planrec plan)
	{
		double easting;
		double northing;
		// At ±90° ts is 0, so q becomes infinite and the grid values come out non-finite.
		double ts = Math.Tan(QUARTERPI - geog.latitude / 2.0) / Math.Pow((1.0 - csib.e * Math.Sin(geog.latitude)) / (1.0 + csib.e * Math.Sin(geog.latitude)), csib.e / 2.0);
		double q = om_proj.E / Math.Pow(ts, om_proj.B);
		double s = (q - 1.0 / q) / 2.0;
		double tq = (q + 1.0 / q) / 2.0;
		// A single ±2π shift brings dlon into [-π, π] when the input lies within 3π of l0. For
		// example, l0 = -3.0 and longitude = 3.0 give 6.0, which becomes -0.283.
		double dlon = geog.longitude - om_proj.l0;
		if (dlon > Math.PI)
		{
			dlon -= TWOPI;
		}
		else if (dlon < -Math.PI)
		{
			dlon += TWOPI;
		}
		double v = Math.Sin(om_proj.B * dlon);
		double u = (-v * Math.Cos(om_proj.g0) + s * Math.Sin(om_proj.g0)) / tq;
		double vCoord = om_proj.A * Math.Log((1.0 - u) / (1.0 + u)) / (2.0 * om_proj.B);
		double uCoord = om_proj.A * Math.Atan((s * Math.Cos(om_proj.g0) + v * Math.Sin(om_proj.g0)) / Math.Cos(om_proj.B * dlon)) / om_proj.B;
		// When the azimuth's cosine is negative, both axes flip sign. InverseCalcs undoes this
		// after removing the rotation and the uc shift, the reverse of the order used here.
		if (Math.Cos(om_proj.ac) < 0.0)
		{
			uCoord = -uCoord;
			vCoord = -vCoord;
		}
		// With origin 1, uCoord is measured from the projection centre by removing uc, which
		// SetupObliqueMercator computes.
		if (om_proj.origin == 1)
		{
			uCoord -= om_proj.uc;
		}
		// Rectification rotates (v, u) by the azimuth ac, or by g0 when format is 1. Otherwise raw
		// v and u become easting and northing.
		if (om_proj.rectify == 1)
		{
			if (om_proj.format != 1)
			{
				easting = vCoord * Math.Cos(om_proj.ac) + uCoord * Math.Sin(om_proj.ac);
				northing = uCoord * Math.Cos(om_proj.ac) - vCoord * Math.Sin(om_proj.ac);
			}
			else
			{
				easting = vCoord * Math.Cos(om_proj.g0) + uCoord * Math.Sin(om_proj.g0);
				northing = uCoord * Math.Cos(om_proj.g0) - vCoord * Math.Sin(om_proj.g0);
			}
		}
		else
		{
			easting = vCoord;
			northing = uCoord;
		}
		// Height and elevation, along with their validity flags, pass through unchanged.
		plan.northing = northing;
		plan.easting = easting;
		plan.height = geog.height;
		plan.height_is_valid = geog.height_is_valid;
		plan.elevation = geog.elevation;
		plan.elevation_is_valid = geog.elevation_is_valid;
		return true;
	}

	/// <summary>
	/// Inverts ForwardCalcs step by step in reverse order. If latitude does not converge, it
	/// returns false and leaves geog untouched.
	/// </summary>
	private bool InverseCalcs(ref CSIB_DataStruct csib, ref OM_PRJ_DataStruct om_proj, ref geogrec geog, ref planrec plan)
	{
		double easting = plan.easting;
		double northing = plan.northing;
		double latitude = 0.0;
		double longitude = 0.0;
		double uCoord;
		double vCoord;
		if (om_proj.rectify == 1)
		{
			if (om_proj.format != 1)
			{
				uCoord = northing * Math.Cos(om_proj.ac) + easting * Math.Sin(om_proj.ac);
				vCoord = easting * Math.Cos(om_proj.ac) - northing * Math.Sin(om_proj.ac);
			}
			else
			{
				uCoord = northing * Math.Cos(om_proj.g0) + easting * Math.Sin(om_proj.g0);
				vCoord = easting * Math.Cos(om_proj.g0) - northing * Math.Sin(om_proj.g0);
			}
		}
		else
		{
			uCoord = northing;
			vCoord = easting;
		}
		if (om_proj.origin == 1)
		{
			uCoord += om_proj.uc;
		}
		if (Math.Cos(om_proj.ac) < 0.0)
		{
			uCoord = -uCoord;
			vCoord = -vCoord;
		}
		// Exponentiating inverts the logarithm in ForwardCalcs' vCoord, which recovers q.
		double q = Math.Exp(-om_proj.B * vCoord / om_proj.A);
		double s = (q - 1.0 / q) / 2.0;
		double tq = (q + 1.0 / q) / 2.0;
		double v = Math.Sin(om_proj.B * uCoord / om_proj.A);
		double u = (v * Math.Cos(om_proj.g0) + s * Math.Sin(om_proj.g0)) / tq;
		// With |u| at 1 the point is a pole, so latitude is set directly to ±π/2 and longitude to
		// l0; this avoids dividing by 1 - u below.
		if (Math.Abs(Math.Abs(u) - 1.0) < CSIB_EPSILON)
		{
			latitude = (u < 0.0) ? (0.0 - HALFPI) : HALFPI;
			longitude = om_proj.l0;
		}
		else
		{
			double ts = Math.Pow(om_proj.E / SolvarixMath.sqrt((1.0 + u) / (1.0 - u)), 1.0 / om_proj.B);
			// The spherical latitude is the starting guess, and the loop then applies the
			// eccentricity factor until two successive values differ by less than CSIB_EPSILON.
			// With e = 0 that factor is 1, so the first pass matches the guess and the loop breaks
			// at once.
			double previous = HALFPI - 2.0 * Math.Atan(ts);
			int iterations = 0;
			while (iterations < CSIB_MAX_ITERATIONS)
			{
				latitude = HALFPI - 2.0 * Math.Atan(ts * Math.Pow((1.0 - csib.e * Math.Sin(previous)) / (1.0 + csib.e * Math.Sin(previous)), csib.e / 2.0));
				if (Math.Abs(previous - latitude) < CSIB_EPSILON)
				{
					break;
				}
				previous = latitude;
				iterations++;
			}
			// A break always happens with iterations below the limit, so reaching the limit means
			// there was no convergence.
			if (iterations == CSIB_MAX_ITERATIONS)
			{
				return false;
			}
			longitude = om_proj.l0 - Math.Atan((s * Math.Cos(om_proj.g0) - v * Math.Sin(om_proj.g0)) / Math.Cos(om_proj.B * uCoord / om_proj.A)) / om_proj.B;
		}
		geog.latitude = latitude;
		geog.longitude = longitude;
		geog.height = plan.height;
		geog.height_is_valid = plan.height_is_valid;
		geog.elevation = plan.elevation;
		geog.elevation_is_valid = plan.elevation_is_valid;
		return true;
	}

	/// <summary>
	/// Constants of the oblique Mercator from the centre of the projection (central_lat,
	/// central_lon), the scale there and the azimuth of the initial line (om_proj.angle); false
	/// when the ellipsoid or the azimuth gives no projection.
	/// </summary>
	private bool SetupObliqueMercator(ref CSIB_DataStruct csib, ref OM_PRJ_DataStruct om_proj)
	{
		// Rejects a non-positive semi-major axis and any eccentricity outside [0, 1).
		if (csib.a <= 0.0 || csib.e < 0.0 || csib.e >= 1.0)
		{
			return false;
		}
		double e2 = csib.e * csib.e;
		// A scale factor of zero or less is treated as 1.
		double k0 = csib.scale_factor > 0.0 ? csib.scale_factor : 1.0;
		double sinLat = Math.Sin(csib.central_lat);
		double cosLat = Math.Cos(csib.central_lat);
		om_proj.B = SolvarixMath.sqrt(1.0 + e2 * Math.Pow(cosLat, 4.0) / (1.0 - e2));
		om_proj.A = csib.a * om_proj.B * k0 * SolvarixMath.sqrt(1.0 - e2) / (1.0 - e2 * sinLat * sinLat);
		double t0 = Math.Tan(QUARTERPI - csib.central_lat / 2.0) / Math.Pow((1.0 - csib.e * sinLat) / (1.0 + csib.e * sinLat), csib.e / 2.0);
		double d = om_proj.B * SolvarixMath.sqrt(1.0 - e2) / (cosLat * SolvarixMath.sqrt(1.0 - e2 * sinLat * sinLat));
		// Clamping d to at least 1 keeps sqrt(d² - 1) real here and in uc. Worked case with e = 0
		// and central latitude 0: B = 1, A = a·k0, t0 = 1, d = 1, f = 1, E = 1, g = 0, l0 =
		// central_lon and uc = 0.
		if (d < 1.0)
		{
			d = 1.0;
		}
		// f takes the sign of the central latitude, and so does uc.
		double f = d + SolvarixMath.sqrt(d * d - 1.0) * (csib.central_lat < 0.0 ? -1.0 : 1.0);
		om_proj.E = f * Math.Pow(t0, om_proj.B);
		double g = (f - 1.0 / f) / 2.0;
		om_proj.ac = om_proj.angle;
		double sinG0 = Math.Sin(om_proj.ac) / d;
		if (Math.Abs(sinG0) > 1.0)
		{
			return false;
		}
		om_proj.g0 = Math.Asin(sinG0);
		// l0 is the reference longitude that ForwardCalcs and ScaleFactorCalcs subtract from each
		// input longitude.
		om_proj.l0 = csib.central_lon - Math.Asin(g * Math.Tan(om_proj.g0)) / om_proj.B;
		om_proj.uc = om_proj.A / om_proj.B * Math.Atan(SolvarixMath.sqrt(d * d - 1.0) / Math.Cos(om_proj.ac)) * (csib.central_lat < 0.0 ? -1.0 : 1.0);
		return true;
	}

	/// <summary>
	/// Repeats the forward steps as far as uCoord, then sets k = A·cos(B·u/A)·sqrt(1 - e²sin²φ) /
	/// (a·cos φ·cos(B·dlon)). It uses csib.e2 and csib.a, which the callers copy from _dRec. At
	/// ±90° cos φ is 0 in the denominator.
	/// </summary>
	private bool ScaleFactorCalcs(ref CSIB_DataStruct csib, ref OM_PRJ_DataStruct om_proj, ref geogrec geog, ref double kfactor)
	{
		double ts = Math.Tan(QUARTERPI - geog.latitude / 2.0) / Math.Pow((1.0 - csib.e * Math.Sin(geog.latitude)) / (1.0 + csib.e * Math.Sin(geog.latitude)), csib.e / 2.0);
		double q = om_proj.E / Math.Pow(ts, om_proj.B);
		double s = (q - 1.0 / q) / 2.0;
		double dlon = geog.longitude - om_proj.l0;
		if (dlon > Math.PI)
		{
			dlon -= TWOPI;
		}
		else if (dlon < -Math.PI)
		{
			dlon += TWOPI;
		}
		double v = Math.Sin(om_proj.B * dlon);
		double uCoord = om_proj.A * Math.Atan((s * Math.Cos(om_proj.g0) + v * Math.Sin(om_proj.g0)) / Math.Cos(om_proj.B * dlon)) / om_proj.B;
		if (Math.Cos(om_proj.ac) < 0.0)
		{
			uCoord = -uCoord;
		}
		kfactor = om_proj.A * Math.Cos(om_proj.B * uCoord / om_proj.A) * SolvarixMath.sqrt(1.0 - csib.e2 * Math.Sin(geog.latitude) * Math.Sin(geog.latitude)) / (csib.a * Math.Cos(geog.latitude) * Math.Cos(om_proj.B * dlon));
		return true;
	}

	private bool GeodeticToGrid(ref CSIB_DataStruct csib, ref OM_PRJ_DataStruct om_proj, ref earthcoord lla, ref coord xyz)
	{
		// The height is marked valid and the elevation invalid; easting goes to x, northing to y
		// and height to z.
		planrec plan = default(planrec);
		geogrec geog = default(geogrec);
		geog.latitude = lla.lat;
		geog.longitude = lla.lon;
		geog.height = lla.alt;
		geog.height_is_valid = true;
		geog.elevation = 0.0;
		geog.elevation_is_valid = false;
		bool result = ForwardCalcs(ref csib, ref om_proj, ref geog, ref plan);
		xyz.x = plan.easting;
		xyz.y = plan.northing;
		xyz.z = plan.height;
		return result;
	}

	private bool GridToGeodetic(ref CSIB_DataStruct csib, ref OM_PRJ_DataStruct om_proj, ref earthcoord lla, ref coord xyz)
	{
		// If InverseCalcs fails, geog keeps its default values, so lla receives zeros along with
		// the false result.
		planrec plan = default(planrec);
		geogrec geog = default(geogrec);
		plan.easting = xyz.x;
		plan.northing = xyz.y;
		plan.height = xyz.z;
		plan.height_is_valid = true;
		plan.elevation = 0.0;
		plan.elevation_is_valid = false;
		bool result = InverseCalcs(ref csib, ref om_proj, ref geog, ref plan);
		lla.lat = geog.latitude;
		lla.lon = geog.longitude;
		lla.alt = geog.height;
		return result;
	}

	private bool LocalScaleFactor(ref CSIB_DataStruct csib, ref OM_PRJ_DataStruct om_proj, ref earthcoord lla, ref double kfactor)
	{
		geogrec geog = default(geogrec);
		geog.latitude = lla.lat;
		geog.longitude = lla.lon;
		geog.height = lla.alt;
		geog.height_is_valid = true;
		geog.elevation = 0.0;
		geog.elevation_is_valid = false;
		return ScaleFactorCalcs(ref csib, ref om_proj, ref geog, ref kfactor);
	}

	public override double GetlocalScale(gpsnode gref)
	{
		// kfactor stays 1.0 when SetupObliqueMercator returns false.
		double kfactor = 1.0;
		// Only the ellipsoid is refreshed here. The central latitude, central longitude, scale
		// factor and angle are whatever _csib and _omproj already hold.
		_csib.a = _dRec.a;
		_csib.e = _dRec.e;
		_csib.e2 = _dRec.e_squared;
		if (SetupObliqueMercator(ref _csib, ref _omproj))
		{
			LocalScaleFactor(ref _csib, ref _omproj, ref gref.grec.newobs, ref kfactor);
		}
		return kfactor;
	}

	/// <summary>
	/// Projects gref.grec.newobs into gref.grec.newc and then applies AddMapOffset. When setup
	/// fails it returns false before writing newc.
	/// </summary>
	public override bool transform(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo)
	{
		_csib.a = _dRec.a;
		_csib.e = _dRec.e;
		_csib.e2 = _dRec.e_squared;
		if (!SetupObliqueMercator(ref _csib, ref _omproj))
		{
			return false;
		}
		GeodeticToGrid(ref _csib, ref _omproj, ref gref.grec.newobs, ref gref.grec.newc);
		AddMapOffset(ref gref, true);
		return true;
	}
}
