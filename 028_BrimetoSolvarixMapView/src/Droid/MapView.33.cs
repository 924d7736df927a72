using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// The map's projection. Plane coordinates are web-Mercator normalised to one world: easting
    /// 0..1 from 180°W eastwards, northing 0..1 from the south edge (85.05°S) northwards. The
    /// camera looks straight down from the height ElevProjection through a 45° field of view on
    /// (LonProjection, LatProjection), so one screen pixel covers
    /// 2 * ElevProjection * tan(22.5°) / Height plane units; the map turns by RotationAngle around
    /// the screen centre.
    /// </summary>
    public partial class MapView : AndroidGameView, IMapView
    {
        private const double MercatorLatitudeLimit = 85.05112878;
        private const double FieldOfViewDegrees = 45.0;
        private const int MinTableZoom = 1;
        private const int MaxTableZoom = 24;

        /// <summary>WGS84 latitude and longitude (degrees) to the map plane.</summary>
        public PlaneCoordinate CalculateMercator(double latitude, double longitude)
        {
            double lat = Math.Max(-MercatorLatitudeLimit, Math.Min(MercatorLatitudeLimit, latitude)) * Math.PI / 180.0;
            double easting = (longitude + 180.0) / 360.0;
            double northing = 0.5 + Math.Log(Math.Tan(Math.PI / 4.0 + lat / 2.0)) / (2.0 * Math.PI);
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
            double longitude = plane.easting * 360.0 - 180.0;
            double latitude = Math.Atan(Math.Sinh(2.0 * Math.PI * (plane.northing - 0.5))) * 180.0 / Math.PI;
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
        private double ConvertPixelToPlanarOffset(double pixels)
        {
            return pixels * PlaneUnitsPerPixel;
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
        /// The camera height at which one 256 pixel tile of the zoom level fills 256 screen
        /// pixels.
        /// </summary>
        private double ZoomLevelToElevation(double zoomLevel)
        {
            int height = Height > 0 ? Height : 256;
            double planeHeight = height / (256.0 * Math.Pow(2.0, zoomLevel));
            return planeHeight / (2.0 * Math.Tan(FieldOfViewDegrees * Math.PI / 360.0));
        }

        /// <summary>The (fractional) zoom level of a camera height; the inverse of ZoomLevelToElevation.</summary>
        private double LatitudeToZoomLevel(double elevation)
        {
            int height = Height > 0 ? Height : 256;
            double planeHeight = 2.0 * elevation * Math.Tan(FieldOfViewDegrees * Math.PI / 360.0);
            return Math.Log(height / (256.0 * planeHeight), 2.0);
        }

        /// <summary>
        /// Fills the zoom level to camera height table (ja) and its lowest (jb) and highest (jc)
        /// zoom level.
        /// </summary>
        private void FillZoomScaleTable()
        {
            ja.Clear();
            for (int zoom = MinTableZoom; zoom <= MaxTableZoom; zoom++)
                ja[zoom] = ZoomLevelToElevation(zoom);
            jb = MinTableZoom;
            jc = MaxTableZoom;
        }

        /// <summary>The highest whole zoom level at which the box fits on the screen.</summary>
        private int CalculateZoomLevel(GeographicBoundingBox box)
        {
            PlaneCoordinate min = CalculateMercator(box.MinLatitude, box.MinLongitude);
            PlaneCoordinate max = CalculateMercator(box.MaxLatitude, box.MaxLongitude);
            double width = Math.Abs(max.easting - min.easting);
            double height = Math.Abs(max.northing - min.northing);
            int screenWidth = Width > 0 ? Width : 256;
            int screenHeight = Height > 0 ? Height : 256;

            int zoom = MaxTableZoom;
            while (zoom > MinTableZoom && (width * 256.0 * Math.Pow(2.0, zoom) > screenWidth || height * 256.0 * Math.Pow(2.0, zoom) > screenHeight))
                zoom--;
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
        /// Sets up the zoom table and puts the camera over the start centre; with applyZoomScale
        /// the camera height of the current zoom level is set too.
        /// </summary>
        private void InitCenter(Coordinate center, bool applyZoomScale)
        {
            FillZoomScaleTable();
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
