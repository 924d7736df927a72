// Stand-in for Brimeto.GeodeticXWrapper.GeodeticX, the SWIG module class of the native geodetic engine:
// creates transformers from CSIB/RFTIB blocks and converts WGS 1984 geographic <-> cartesian coordinates.
using System;
using Brimeto.CsdManagementWrapper;

namespace Brimeto.GeodeticXWrapper
{
    public class GeodeticX
    {
        /// <summary>Folder of the geoid and grid files; the coordinate system database looks there as well.</summary>
        public static geoErrorCode geoSetGeodataPath(string geodataPath)
        {
            if (string.IsNullOrEmpty(geodataPath))
            {
                return geoErrorCode.Error;
            }
            CsdManagement.GeodataPath = geodataPath;
            return geoErrorCode.Success;
        }

        public static geoErrorCode geoCreateTransformer(GEOCsibBlobContainer csib, PointerPointer_IGeodeticXTransformer transformer)
        {
            var record = csib == null ? null : CoordinateSystemRecord.FromCsib(csib.Data);
            if (record == null)
            {
                return geoErrorCode.Error;
            }
            var created = GeodeticXTransformer.Create(record, CsdManagement.GeodataPath);
            if (created == null)
            {
                return geoErrorCode.Error;
            }
            transformer.Value = created;
            return geoErrorCode.Success;
        }

        public static geoErrorCode geoCreateRFTransformer(GEORftibBlobContainer rftib, PointerPointer_IGeodeticXRFTransformer transformer)
        {
            var created = rftib == null ? null : GeodeticXRFTransformer.Create(rftib.Data);
            if (created == null)
            {
                return geoErrorCode.Error;
            }
            transformer.Value = created;
            return geoErrorCode.Success;
        }

        /// <summary>WGS 1984 latitude/longitude (radians) and ellipsoidal height to earth-centred X, Y, Z.</summary>
        public static geoErrorCode geoGeographicToCartesian(double latitude, double longitude, double height, out double x, out double y, out double z)
        {
            Ellipsoid.Wgs84.ToCartesian(latitude, longitude, height, out x, out y, out z);
            return double.IsNaN(x + y + z) ? geoErrorCode.Error : geoErrorCode.Success;
        }

        /// <summary>Earth-centred X, Y, Z to WGS 1984 latitude/longitude (radians) and ellipsoidal height.</summary>
        public static geoErrorCode geoCartesianToGeographic(double x, double y, double z, out double latitude, out double longitude, out double height)
        {
            Ellipsoid.Wgs84.ToGeographic(x, y, z, out latitude, out longitude, out height);
            return double.IsNaN(latitude + longitude + height) ? geoErrorCode.Error : geoErrorCode.Success;
        }
    }
}
