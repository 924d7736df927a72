using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Kolor = System.Drawing.Color;
using SolvarixUnits = Brimeto.Solvarix.Mathematics.SolvarixUnits;

namespace Brimeto.Solvarix.Application.Droid
{
    public class DrawingHelper
    {
        readonly IDiagnostics.IDiagnostics _diagnostics;
        readonly ISolvarix _solvarix;
        static DrawingHelper _instance;

        public DrawingHelper()
        {
            // Each constructor call overwrites the static instance, so the most recently created
            // helper is the one Instance returns.
            _instance = this;
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _solvarix = DependencyManager.Get<ISolvarix>();
        }

        /// <summary>
        /// Not thread-safe: two threads can each create an instance, and every new DrawingHelper
        /// replaces the shared instance.
        /// </summary>
        public static DrawingHelper Instance => _instance ?? (_instance = new DrawingHelper());


        public List<coord> FillSavedCoordinatesList(List<coord> pointArrayList)
        {
            var validCoords = new List<coord>();
            if (pointArrayList != null && pointArrayList.Count > 0)
            {
                validCoords.AddRange(pointArrayList.Cast<coord>().Where(s => s.IsValid()));
            }

            return validCoords;
        }

        public List<coord> FillSavedCoordinatesList(List<CoordinateModel> pointArrayList)
        {
            if (pointArrayList == null || !pointArrayList.Any())
            {
                return new List<coord>();
            }

            return pointArrayList.Select(s => new coord(s.X, s.Y, s.Z, s.Type))
                .Where(s => s.IsValid())
                .ToList();
        }

        public bool GenerateRenderCoordinates(List<coord> pointList, ref List<Coordinate> mapPointList, bool copyAllPoints = false)
        {
            return GenerateRenderCoordinates(pointList, ref mapPointList, out _, copyAllPoints);
        }

        /// <summary>
        /// Generate the rendering coordinates in map format (lat, lon, elevation) with access to the result from the coordinate conversion
        /// </summary>
        /// <param name="pointList">input point list</param>
        /// <param name="mapPointList">output list will be cleared and filled with the lat/lon coordinates</param>
        /// <param name="errorCode">this is the resulting error code of the coordinate transforamtion</param>
        public bool GenerateRenderCoordinates(List<coord> pointList, ref List<Coordinate> mapPointList, out geoErrorCode errorCode, bool copyAllPoints = false)
        {
            errorCode = geoErrorCode.OK;
            //make sure we stand on a clean canvas.
            if (pointList == null || mapPointList == null) return false;
            // The output is cleared before the empty-input check, so an empty pointList still
            // leaves mapPointList empty.
            mapPointList.Clear();

            // Returns false for an empty input list, even though the output has already been
            // cleared.
            if (pointList.Count <= 0) return false;

            foreach (var item in pointList)
            {

                var isCopy = true;

                // With copyAllPoints, invalid coords are passed on as well, but the conversion
                // then returns (0, 0, 0) for them.
                if (!copyAllPoints)
                {
                    isCopy = item.IsValid();
                }

                if (!isCopy)
                {
                    continue;
                }
                {
                    //we need to transform the coordinates with keeping the calibration in mind! This is an important parameter and does not necessarily used to determine the exact position
                    //in a graphical object. We still need to show where to gather the measurements.
                    mapPointList.Add(CalculateWGS84PositionKeepCalibration(item, out var savedErrorCode));

                    // Only the most recent non-OK code survives; earlier errors in the same list
                    // are overwritten, and a later OK never resets it.
                    if (savedErrorCode != geoErrorCode.OK)
                    {
                        errorCode = savedErrorCode;
                    }
                }
            }


            // True only when at least one point was added.
            return mapPointList.Count > 0;
        }

        public bool GetRenderCoordinates(List<earthcoord> pointList, ref List<Coordinate> mapPointList)
        {
            //no need to convert the coordinate. They are already in WGS84 format
            if (pointList == null || pointList.Count <= 0) return false;
            if (mapPointList == null) return false;

            mapPointList.Clear();
            // earthcoord values are passed through without converting radians to degrees, unlike
            // CalculateWGS84PositionKeepCalibration.
            mapPointList.AddRange(pointList.Select(earthCoord => new Coordinate(earthCoord.lat, earthCoord.lon, earthCoord.alt)));
            return mapPointList.Count > 0;
        }


        /// <summary>
        /// Generate the rendering coordinates in map format (lat, lon, elevation)
        /// But: this function is appending the points to the previous ones keeping the last of them!
        /// </summary>
        /// <param name="pointList">input point list</param>
        /// <param name="mapPointList">output list the lat/lon coordinates are appended to</param>
        public bool AddRenderCoordinates(List<earthcoord> pointList, ref List<Coordinate> mapPointList)
        {
            if (pointList == null || pointList.Count <= 0) return false;
            if (mapPointList == null) return false;

            // Only the first new point can equal the current last point; when the list is empty,
            // (0, 0, 0) is used for the comparison, so a point at 0/0 is also dropped.
            var oldPoint = mapPointList.Count > 0 ? mapPointList.Last() : new Coordinate(0, 0, 0);
            // Every incoming point equal to that old last point is skipped, not just the first
            // one, so repeats within pointList are removed as well.
            mapPointList.AddRange(pointList.Select(s => new Coordinate(s.lat, s.lon, s.alt)).Where(x => !oldPoint.IsEqual(x)));
            return mapPointList.Count > 0;
        }

        /// <summary>
        /// Generate the rendering coordinates in map format (coord format)
        /// </summary>
        /// <param name="pointList">List of Coordinates in map view format</param>
        /// <param name="mapPointList">out param with the converted list</param>
        bool CopyRenderCoordinates(List<Coordinate> pointList, ref List<earthcoord> mapPointList)
        {
            if (pointList == null || pointList.Count <= 0) return false;
            if (mapPointList == null) return false;

            mapPointList.Clear();
            mapPointList.AddRange(pointList.Select(coord => new earthcoord(coord.Latitude, coord.Longitude, coord.Elevation)));
            return mapPointList.Count > 0;
        }

        /// <summary>
        /// Generate the rendering coordinates in map format (coord format) from saved graphics coordinates.
        /// This function makes the coordinates ready for rendering
        /// </summary>
        /// <param name="pointList">saved graphics point list</param>
        /// <param name="mapPointList">output list will be cleared and filled with the lat/lon coordinates</param>
        /// <param name="copyAllPoints">Copy the coordinate even the have invalid types e.g. captured points</param>
        public bool FillSavedGraphicMapCoordinates(List<coord> pointList, ref List<earthcoord> mapPointList, bool copyAllPoints = false)
        {
            if (pointList == null || pointList.Count <= 0) return false;
            if (mapPointList == null) return false;

            var renderCoordinates = new List<Coordinate>();
            if (GenerateRenderCoordinates(pointList, ref renderCoordinates, copyAllPoints))
            {
                return CopyRenderCoordinates(renderCoordinates, ref mapPointList);
            }

            return false;
        }

        /// <summary>
        /// This function converts the nodes of graphical objects into a coordinate list suitable for rendering.
        /// The position is taken from the coordinate of each node.
        /// </summary>
        /// <param name="store"></param>
        /// <param name="nodeList"></param>
        /// <param name="MapPointList"></param>
        /// <returns></returns>
        public bool ConvertPointsToMapPoints(IStore store, List<int> nodeList, ref List<Coordinate> MapPointList)
        {
            if (store == null)
            {
                return false;
            }
            if (MapPointList == null)
                return false;
            if (nodeList == null)
                return false;
            if (nodeList.Count <= 0)
                return false;

            //our starting point is a clean canvas!
            MapPointList.Clear();

            foreach (var item in nodeList)
            {
                // Every id is read as a FREE node; a null node or a negative status marks an entry
                // to skip.
                var node = (freenode)store.NODE_GetData(item, PointType.FreeNode);
                if (node == null || node.status < 0)
                {
                    continue;
                }

                //We can use the coordinate.
                coord pointCoordinate = node.c;
                if (pointCoordinate.IsValid())
                {
                    //we need to transform the coordinates with keeping the calibration in mind! This is an important parameter and does not necessarily used to determine the exact position
                    //in a graphical object. We still need to show where to gather the measurements.
                    Coordinate coordinate = CalculateWGS84PositionKeepCalibration(node.c);
                    // A conversion that failed gives (0, 0, 0), and such points are left out here,
                    // unlike in GenerateRenderCoordinates.
                    if (coordinate.IsValid())
                    {
                        MapPointList.Add(coordinate);
                    }
                }
            }

            return MapPointList.Count > 0;
        }

        /// <summary>
        /// this function is a central part of the transform/calibration related pipe. It will be used in an several calls. Please make sure that any changes have an
        /// impact in all uses!
        /// IMPORTANT: In this function the calibration will be used instead of the tranformation! So inside a freenode the coordinate is overwritten with the coordinate that we can get
        /// from the localization. this is not a problem, because the parameters that we calculated are valid. The user still can read the projected values because this part
        /// is handled different when reading coordinates (point description or point pick).
        /// NOTE: This works only for points actually.
        /// </summary>
        /// <param name="pointCoord"></param>
        /// <returns></returns>
        public Coordinate CalculateWGS84PositionKeepCalibration(coord pointCoord)
        {
            return CalculateWGS84PositionKeepCalibration(pointCoord, out _);
        }

        public Coordinate CalculateWGS84PositionKeepCalibration(coord pointCoord, out geoErrorCode errorCode)
        {
            errorCode = geoErrorCode.OK;
            var transformedCoordinates = new Coordinate(0, 0, 0);

            // An invalid input never reaches the coordinate system and gives Coordinate(0, 0, 0)
            // with errorCode still OK.
            if (!pointCoord.IsValid()) return transformedCoordinates;

            // This uses the calibration rather than the plain transformation, so the drawn
            // positions match where measurements were taken.
            var result = _solvarix.CoordinateSystem.DeriveWGS84FromCoordKeepCalibration(pointCoord, out errorCode, true);
            // A result of exactly 0/0 is taken as a failed conversion, and the zero Coordinate is
            // returned instead of a position at the origin.
            if (result.lat.Equals(0) && result.lon.Equals(0))
                return transformedCoordinates;

            // The library result is in radians, while the map Coordinate holds degrees; elevation
            // is passed through unchanged.
            transformedCoordinates.Latitude = SolvarixUnits.RadiansToDegrees(result.lat);
            transformedCoordinates.Longitude = SolvarixUnits.RadiansToDegrees(result.lon);
            transformedCoordinates.Elevation = result.alt;

            return transformedCoordinates;
        }

        /// <summary>
        /// Returns a flag whether a point exists at the given list index
        /// </summary>
        /// <param name="savedMapCoords"></param>
        /// <param name="index"></param>
        /// <param name="nodeCoord"></param>
        /// <returns></returns>
        public bool ExistsReferenzCoordinateInGraphicObject(List<coord> savedMapCoords, int index, coord nodeCoord)
        {
            var identical = false;

            if (savedMapCoords == null) return false;

            // A negative index is not rejected here and would throw in the indexer; an index past
            // the end gives false.
            if (index < savedMapCoords.Count)
            {
                var savedMapCoord = savedMapCoords[index];
                identical = nodeCoord.IdenticalCoord(savedMapCoord);
            }

            return identical;
        }

        /// <summary>
        /// Generates points around a circle from the centre
        /// based on radius in current model coordinates
        /// </summary>
        /// <param name="centre"></param>
        /// <param name="radius"></param>
        /// <param name="renderPoints"></param>
        public bool GeneratePolyLineFromCircleCentreRad(coord centre, double radius, ref List<Coordinate> renderPoints)
        {
            if (renderPoints == null)
                return false;
            renderPoints.Clear();

            var points = new List<coord>();
            // A zero or negative radius gives an empty list and false.
            if (radius > 0.0)
            {
                if (Circle(centre, radius, ref points))
                {
                    GenerateRenderCoordinates(points, ref renderPoints, false);
                }
            }

            return renderPoints.Count > 0;
        }

        /// <summary>
        /// Generates points around a circle from the centre
        /// based on radius in current model coordinates
        /// </summary>
        /// <param name="centre"></param>
        /// <param name="radius"></param>
        /// <param name="mapPoints"></param>
        public bool GeneratePolyLineFromCircleCentreRad(coord centre, double radius, ref List<earthcoord> mapPoints)
        {
            if (mapPoints == null)
                return false;
            {
                mapPoints.Clear();
                var renderCoordinates = new List<Coordinate>();

                if (GeneratePolyLineFromCircleCentreRad(centre, radius, ref renderCoordinates))
                {
                    // The boolean result is ignored; success is decided from mapPoints.Count.
                    CopyRenderCoordinates(renderCoordinates, ref mapPoints);
                }
                return mapPoints.Count > 0;
            }
        }

        /// <summary>
        /// Generates points around a circle
        /// based on supplied 3 points
        /// </summary>
        /// <param name="pointList"></param>
        /// <param name="renderPoints"></param>
        public bool GeneratePolyLineFromCircle3Points(List<coord> pointList, ref List<Coordinate> renderPoints)
        {
            if (renderPoints == null)
                return false;
            renderPoints.Clear();


            // pointList is not checked for null before Count is read; only the first three points
            // are used.
            if (pointList.Count > 2)
            {
                var points = new List<coord>();
                if (Circle3Points(pointList, ref points))
                {
                    GenerateRenderCoordinates(points, ref renderPoints, false);
                }
            }

            return renderPoints.Count > 0;
        }

        /// <summary>
        /// Generates points around a circle
        /// based on supplied 3 points
        /// </summary>
        /// <param name="pointList"></param>
        /// <param name="mapPoints"></param>
        public bool GeneratePolyLineFromCircle3Points(List<coord> pointList, ref List<earthcoord> mapPoints)
        {
            if (mapPoints == null)
                return false;
            {
                mapPoints.Clear();
                var renderCoordinates = new List<Coordinate>();

                if (GeneratePolyLineFromCircle3Points(pointList, ref renderCoordinates))
                {
                    CopyRenderCoordinates(renderCoordinates, ref mapPoints);
                }
                return mapPoints.Count > 0;
            }
        }

        /// <summary>
        /// Generates 180 points around an ellipse radius X = radius, radius y = radius, with a clockwise rotation from the centre
        /// based on radius in current model coordinates
        /// </summary>
        /// <param name="centre"></param>
        /// <param name="radius"></param>
        /// <param name="renderPoints"></param>
        public bool GeneratePolyLineFromEllipse(coord centre, double radius, ref List<Coordinate> renderPoints)
        {
            return GeneratePolyLineFromEllipse(centre, radius, radius, ref renderPoints);
        }

        /// <summary>
        /// Generates 180 points around an ellipse radius X = width, radius y = height, with a clockwise rotation from the centre
        /// based on radius in current model coordinates
        /// </summary>
        /// <param name="centre"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="renderPoints"></param>
        public bool GeneratePolyLineFromEllipse(coord centre, double width, double height, ref List<Coordinate> renderPoints)
        {
            // renderPoints is not checked for null here; GenerateRenderCoordinates returns false
            // on a null list and renderPoints.Count would then throw.
            var points = new List<coord>();
            // Exactly 180 points; i stops at 179, so the last point sits 2° before the first and
            // the ring is not closed by a repeated point.
            for (var i = 0; i < 180; i++)
            {
                var rot = (2.0 * Math.PI * i) / 180.0;
                // Step is 2π/180 (2°); adding π starts at angle π, so i = 0 gives (centre.x,
                // centre.y - height), the point below the centre.
                var examplePoint = new coord(
                    (width * Math.Sin(rot + Math.PI)) + centre.x,
                    (height * Math.Cos(rot + Math.PI)) + centre.y,
                    centre.z);
                points.Add(examplePoint);
            }

            // The ellipse is built in model coordinates and only then projected, so width and
            // height are model units, not degrees.
            GenerateRenderCoordinates(points, ref renderPoints, false);
            return renderPoints.Count > 0;
        }

        /// <summary>
        /// Convert solvarix colors to Android colors
        /// </summary>
        /// <param name="cKolor"></param>
        public Color ConvertKolor2AndroidColor(Kolor cKolor)
        {
            // ToArgb packs alpha, red, green and blue into one int, which is the layout that
            // Android Color expects.
            return new Color(cKolor.ToArgb());
        }

        public Color ConvertColorToAndroidColor(System.Drawing.Color color)
        {
            return new Color(color.ToArgb());
        }

        #region ----------------------------------( Private methods )----------------------------------

        /// <summary>
        /// Based on 3 points this function tries to create an arc
        /// </summary>
        /// <param name="circle"></param>
        /// <param name="m"></param>
        private bool Arc3Pts(ref ArcRecordModel circle, List<CoordinateModel> m)
        {
            // circle is always reset, so a failed call never leaves an arc from an earlier call.
            circle = new ArcRecordModel();
            //needs at least 3 points
            if (m == null || m.Count < 3) return false;

            //make the arc
            circle = Trigonometry.Arc3PtsToCircular(m[0], m[1], m[2]);
            return true;
        }

        /// <summary>
        /// Returns the points that delineate the circle.
        /// For a degenerate arc the three given points are returned.
        /// The result variable will be cleared for you.!
        /// </summary>
        /// <param name="pointList">List of points</param>
        /// <param name="pts">points that delineate the circle</param>
        bool Circle3Points(List<coord> pointList, ref List<coord> pts)
        {
            pts.Clear();
            var lArc = new ArcRecordModel();

            // Arc3Pts needs at least three points, so shorter lists give false with pts empty.
            var arcExists = Arc3Pts(ref lArc, Parser.Parse(pointList));
            if (!arcExists)
            {
                return false;
            }

            // Collinear or coincident points form no circle, so the three input points are drawn
            // as they are.
            if (lArc.Degenerate)
            {
                pts.Add(pointList[0]);
                pts.Add(pointList[1]);
                pts.Add(pointList[2]);
            }
            else
            {
                // The segment length depends on the pixel size, the scale factor and the element
                // size held by the store manager, so the number of circle points changes with the
                // zoom scale.
                double elementSize = Trigonometry.elementsize(Model.Instance.StoreManager.arcpixelsize,
                    Model.Instance.StoreManager.scalefactor, Model.Instance.StoreManager.arcelementsize);
                var lineCoordinates = new List<CoordinateModel>();
                Trigonometry.PolyCircle(lArc.Coordinate0, lArc.Radius, ref lineCoordinates, elementSize);
                // pts is replaced with a new list, so the caller's ref variable now refers to the
                // new list and not to the one cleared above.
                pts = Parser.Parse(lineCoordinates);
            }

            return true;
        }

        /// <summary>
        /// Returns the points that delineate the circle.
        /// The result variable will be cleared for you.!
        /// </summary>
        /// <param name="centre">Position of centre</param>
        /// <param name="radius">Radius of circle</param>
        /// <param name="points">points that delineate the circle</param>
        bool Circle(coord centre, double radius, ref List<coord> points)
        {
            points.Clear();

            if (radius <= 0.0)
            {
                return false;
            }

            double elementSize = Trigonometry.elementsize(Model.Instance.StoreManager.arcpixelsize,
                Model.Instance.StoreManager.scalefactor, Model.Instance.StoreManager.arcelementsize);
            var lineCoordinates = new List<CoordinateModel>();
            Trigonometry.PolyCircle(Parser.Parse(centre), radius, ref lineCoordinates, elementSize);
            // Assigning to the ref parameter replaces the caller's list; the cleared list is
            // dropped.
            points = Parser.Parse(lineCoordinates);

            return true;
        }

        #endregion
    }
}
