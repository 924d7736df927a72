/*
 * Returns the magnetic declination in degrees for a coordinate, using Android's GeomagneticField.
 * That class takes the coordinate as floats and the time as Unix milliseconds.
 */
using System;
using Android.Hardware;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
	  public class GeomagneticField_Android : IGeomagneticField
	  {



			public double GetDeclination(EarthCoordinateModel earthCoordinateModel, Int64? milliSeconds = null)
			{
				  // With no time given, the declination is computed for the current moment.
				  if (!milliSeconds.HasValue)
				  {
						milliSeconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				  }
				  var lat = Convert.ToSingle(earthCoordinateModel.Latitude);
				  var lon = Convert.ToSingle(earthCoordinateModel.Longitude);
				  var alt = Convert.ToSingle(earthCoordinateModel.Altitude);
				  using var geomagneticFieldDeclination = new GeomagneticField(lat, lon, alt, milliSeconds.Value);
				  return geomagneticFieldDeclination.Declination;
			}
	  }
}
