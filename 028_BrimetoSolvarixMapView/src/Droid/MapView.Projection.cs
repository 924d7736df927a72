using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// The map's projection. Plane coordinates are spherical web-Mercator in kilometres (easting
    /// east of Greenwich, northing north of the equator), the unit the zoom scale table
    /// (_zoomLevelScales) is made for. The camera looks straight down from the height
    /// ElevProjection through a 45° field of view on (LonProjection, LatProjection), so one screen
    /// pixel covers 2 * ElevProjection * tan(22.5°) / Height plane units; the map turns by
    /// RotationAngle around the screen centre.
    /// </summary>
    public partial class MapView : AndroidGameView, IMapView
    {
        private const double MercatorLatitudeLimit = 85.05112878;
        private const double FieldOfViewDegrees = 45.0;
        private const double MercatorRadiusKm = 6378.137;

        /// <summary>WGS84 latitude and longitude (degrees) to the map plane.</summary>
        public PlaneCoordinate CalculateMercator(double latitude, double longitude)
        {
            double lat = Math.Max(-MercatorLatitudeLimit, Math.Min(MercatorLatitudeLimit, latitude)) * Math.PI / 180.0;
            double easting = MercatorRadiusKm * longitude * Math.PI / 180.0;
            double northing = MercatorRadiusKm * Math.Log(Math.Tan(Math.PI / 4.0 + lat / 2.0));
            return new PlaneCoordinate(easting, northing, 0.0);
        }

        /// <summary>A WGS84 coordinate to the map plane; the elevation is kept as the level.</summary>
        private PlaneCoordinate ConvertToPlaneCoordinate(Coordinate coordinate)
        {
            PlaneCoordinate plane = CalculateMercator(coordinate.Latitude, coordinate.Longitude);
            plane.level = coordinate.Elevation;
            return plane;
        }

        private List<PlaneCoordinate> ConvertToPlaneCoordinates(List<Coordinate> coordinates)
        {
            return coordinates.Select(ConvertToPlaneCoordinate).ToList();
        }

        /// <summary>A point of the map plane back to WGS84.</summary>
        private Coordinate PlaneCoordToMapCoord(PlaneCoordinate plane)
        {
            double longitude = plane.easting / MercatorRadiusKm * 180.0 / Math.PI;
            double latitude = Math.Atan(Math.Sinh(plane.northing / MercatorRadiusKm)) * 180.0 / Math.PI;
            return new Coordinate(latitude, longitude, plane.level);
        }

        /// <summary>
        /// The four corners of a box on the map plane in texture order: upper left, upper right,
        /// lower left, lower right. fromExtent takes the corners from the box's min/max extent,
        /// otherwise from its corner coordinates. Null when the box holds no valid extent.
        /// </summary>
        private PlaneCoordinate[] ConvertGeoCoordinateToMapCoordinate(GeographicBoundingBox box, bool fromExtent)
        {
            if (box == null)
                return null;

            Coordinate[] corners = fromExtent
                ? new[]
                {
                    new Coordinate(box.MaxLatitude, box.MinLongitude), new Coordinate(box.MaxLatitude, box.MaxLongitude),
                    new Coordinate(box.MinLatitude, box.MinLongitude), new Coordinate(box.MinLatitude, box.MaxLongitude)
                }
                : new[] { box.UpperLeft, box.UpperRight, box.LowerLeft, box.LowerRight };

            if (corners.Any(c => !c.IsValid()))
                return null;

            return corners.Select(ConvertToPlaneCoordinate).ToArray();
        }

        private PlaneCoordinate[] ProjectCoordinateArrayToPlane(GeographicBoundingBox box, bool fromExtent)
        {
            return ConvertGeoCoordinateToMapCoordinate(box, fromExtent);
        }

        /// <summary>Plane units covered by one screen pixel at the current camera height.</summary>
        private double PlaneUnitsPerPixel
        {
            get
            {
                int height = Height > 0 ? Height : 1;
                return 2.0 * ElevProjection * Math.Tan(FieldOfViewDegrees * Math.PI / 360.0) / height;
            }
        }

        /// <summary>A length in screen pixels as a length on the map plane.</summary>
        private float ConvertPixelToPlanarOffset(double pixels)
        {
            return (float)(pixels * PlaneUnitsPerPixel);
        }

        /// <summary>
        /// The map point under screen pixel (x, y) (origin top left, y down). withoutRotation
        /// ignores the map rotation (the axis-aligned screen box).
        /// </summary>
        public Coordinate ScreenPointToPMGeodeticCoordinate(int x, int y, bool withoutRotation)
        {
            double dx = (x - Width / 2.0) * PlaneUnitsPerPixel;
            double dy = -(y - Height / 2.0) * PlaneUnitsPerPixel;

            if (!withoutRotation && RotationAngle != 0f)
            {
                double angle = RotationAngle * Math.PI / 180.0;
                double rx = dx * Math.Cos(angle) - dy * Math.Sin(angle);
                double ry = dx * Math.Sin(angle) + dy * Math.Cos(angle);
                dx = rx;
                dy = ry;
            }

            return PlaneCoordToMapCoord(new PlaneCoordinate(LonProjection + dx, LatProjection + dy, 0.0));
        }

        /// <summary>
        /// The nearest zoom level of a camera height: the scale table halves the height at each
        /// level.
        /// </summary>
        private int LatitudeToZoomLevel(double elevation)
        {
            return (int)Math.Round(_minZoomLevel + Math.Log(_zoomLevelScales[_minZoomLevel] / elevation, 2.0));
        }

        /// <summary>The highest zoom level of the scale table at which the box fits on the screen.</summary>
        private int CalculateZoomLevel(GeographicBoundingBox box)
        {
            PlaneCoordinate min = CalculateMercator(box.MinLatitude, box.MinLongitude);
            PlaneCoordinate max = CalculateMercator(box.MaxLatitude, box.MaxLongitude);
            double width = Math.Abs(max.easting - min.easting);
            double height = Math.Abs(max.northing - min.northing);
            int screenWidth = Width > 0 ? Width : 1;
            int screenHeight = Height > 0 ? Height : 1;
            double unitsPerPixelPerHeight = 2.0 * Math.Tan(FieldOfViewDegrees * Math.PI / 360.0) / screenHeight;

            int zoom = _maxZoomLevel;
            while (zoom > _minZoomLevel)
            {
                double unitsPerPixel = _zoomLevelScales[zoom] * unitsPerPixelPerHeight;
                if (width <= unitsPerPixel * screenWidth && height <= unitsPerPixel * screenHeight)
                    break;
                zoom--;
            }
            return zoom;
        }

        /// <summary>Centres the map on the middle of the box.</summary>
        private void SetCenterLatitudeLongitude(GeographicBoundingBox box)
        {
            Center = new Coordinate((box.MinLatitude + box.MaxLatitude) / 2.0, (box.MinLongitude + box.MaxLongitude) / 2.0);
            PlaneCoordinate plane = ConvertToPlaneCoordinate(Center);
            lock (CameraLock)
            {
                LonProjection = (float)plane.easting;
                LatProjection = (float)plane.northing;
            }
        }
        /// <summary>
        /// Puts the camera over the start centre; with applyZoomScale the camera height of the
        /// current zoom level is set too.
        /// </summary>
        private void InitCenter(Coordinate center, bool applyZoomScale)
        {
            if (center != null && center.IsValid())
            {
                _defaultCenter = center;
                Center = center;
                PlaneCoordinate plane = ConvertToPlaneCoordinate(center);
                lock (CameraLock)
                {
                    LonProjection = (float)plane.easting;
                    LatProjection = (float)plane.northing;
                }
            }
            if (applyZoomScale)
                UpdateZoomScale();
        }
    }
}
