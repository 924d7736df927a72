/*
 * Renders the current graphic focus of ISolvarix onto an IMapView as rings, labels, straight
 * lines, arrows, circle polylines and filled areas. One static instance, handed out by Instance,
 * holds four things: the map view, the ISolvarix service with its GraphicFocus, a cached
 * coordinate-system manager, and colours resolved once from an Android Context. A drawing pass
 * copies the focus elements and converts them to map coordinates through
 * DrawingHelper.GenerateRenderCoordinates. It then switches on FocusType, and each case reads the
 * elements by fixed position, checks their validity and colours them through GetCurrentFocusColor.
 * After a pass that reports success, the map view's focus1IsActive flag is flipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.Tools;
using coord = Brimeto.Solvarix.Core.Model.TypesAndEnums.coord;

namespace Brimeto.Solvarix.Application.Droid
{
    // Inside the namespace, so it wins over the namespace Brimeto.Solvarix.TypesAndEnums.
    using TypesAndEnums = Brimeto.Solvarix.Core.Model.TypesAndEnums;
    /// <summary>
    /// Draws the current graphic focus of ISolvarix onto an IMapView. One shared instance is kept in
    /// a static field; the focus type chooses how the focus elements are turned into markers,
    /// labels, lines, circles or filled areas.
    /// </summary>
    public class FocusDrawing
    {
        /// <summary>
        /// The map view that every drawing call goes to. Instance rebinds it, and ClearInstance
        /// sets it to null. While it is null, DrawGraphics and DrawFocusGraphic return without
        /// drawing.
        /// </summary>
        private IMapView _mapView;
        /// <summary>
        /// Resolved from DependencyManager by the constructor, and again each time Instance reuses
        /// an existing object. It supplies GraphicFocus and the stakeout unit suffix that
        /// _getDistanceString appends.
        /// </summary>
        private ISolvarix _solvarix;
        /// <summary>
        /// Reference to _solvarix.GraphicFocus, taken only in the constructor and in Instance. If
        /// ISolvarix later hands out a different focus object, drawing keeps using the old one
        /// until Instance runs again.
        /// </summary>
        private IFocus _focus;
        /// <summary>
        /// The shared instance. The public constructor also writes it, so creating an object
        /// directly replaces what Instance returns from then on.
        /// </summary>
        private static FocusDrawing _instance;
        /// <summary>
        /// The default focus colour. GetCurrentFocusColor falls back to it for negative or
        /// out-of-range indexes and for black entries. RADIAL uses it for every element when the
        /// colour map does not match the element count.
        /// </summary>
        private Color _focusColor;
        /// <summary>
        /// Stands in for Color.Blue when SetHighLightColor remaps colour-map entries.
        /// </summary>
        private Color _highLightColor;
        /// <summary>
        /// Stands in for Color.LightGreen. In BRIDGE, the third circle is drawn as an outline
        /// instead of a filled area when its colour resolves to this value or to _iv2FocusColor.
        /// </summary>
        private Color _iv1FocusColor;
        /// <summary>
        /// Stands in for Color.LightBlue, both in SetHighLightColor and in the BRIDGE outline test.
        /// </summary>
        private Color _iv2FocusColor;
        /// <summary>
        /// Stands in for Color.Gray in SetHighLightColor.
        /// </summary>
        private Color _gray;
        /// <summary>
        /// Readonly and set to true only in the constructor. So SetColors takes resource colours
        /// whenever a context is given, and every in-range colour lookup goes through
        /// SetHighLightColor.
        /// </summary>
        private readonly bool _onWhiteBackground;
        /// <summary>
        /// Width and height passed to DrawEllipse for the main point rings, set to 10 in the
        /// constructor.
        /// </summary>
        private readonly float _bigSymbolSize;
        /// <summary>
        /// Size for secondary markers, set to 7. PLANESLOPE draws it inside a big ring at its third
        /// point to form a double ring.
        /// </summary>
        private readonly float _smallSymbolSize;
        /// <summary>
        /// Cached once in the constructor. GetFocusDist reads its projectionreductionType for every
        /// stakeout circle.
        /// </summary>
        private readonly ICoordinateSystemManager _coordinateSystemManager;

        /// <summary>
        /// Returns the shared instance. If one already exists it is rebound to the given map view
        /// and re-reads ISolvarix and its GraphicFocus, so a new map view or focus is picked up. The
        /// context is only used when the first instance is created, so colours keep the values
        /// resolved at that time.
        /// </summary>
        public static FocusDrawing Instance(IMapView mapView, Context context)
        {
            if (_instance != null)
            {
                _instance._mapView = mapView;
                _instance._solvarix = DependencyManager.Get<ISolvarix>();
                _instance._focus = _instance._solvarix.GraphicFocus;
            }

            // On the first call the constructor has already stored itself in _instance, so this
            // assignment stores the same object again. A later call returns the rebound existing
            // object, and the context passed then is ignored.
            return _instance ?? (_instance = new FocusDrawing(mapView, context));
        }

        /// <summary>
        /// Clears the map view on the shared object before dropping the static reference. Any code
        /// still holding that object then gets early returns from DrawGraphics and
        /// DrawFocusGraphic. The next Instance call builds a fresh object and resolves colours
        /// again from the context it receives.
        /// </summary>
        public void ClearInstance()
        {
            if (_instance != null)
            {
                _instance._mapView = null;
            }

            _instance = null;
        }

        /// <summary>
        /// Registers itself as the shared instance first. It then resolves ISolvarix and
        /// ICoordinateSystemManager, takes the current GraphicFocus and resolves the colours.
        /// Symbol sizes and the white-background flag are readonly, so only this constructor sets
        /// them, and a rebind through Instance keeps them.
        /// </summary>
        public FocusDrawing(IMapView mapView, Context context)
        {
            _instance = this;

            // Must be set before SetColors runs, because SetColors reads it to choose between
            // resource colours and fixed colours.
            _onWhiteBackground = true;

            _bigSymbolSize = 10f;
            _smallSymbolSize = 7f;

            _mapView = mapView;

            _solvarix = DependencyManager.Get<ISolvarix>();

            // cache coordinate system manager
            _coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();

            // Depends on _solvarix being assigned a few lines above, since it reads GraphicFocus
            // from it.
            this._focus = this._solvarix.GraphicFocus;

            SetColors(context);//sets default values 
        }

        /// <summary>
        /// With a context, and with the white-background flag set, the five colours come from
        /// Android colour resources through ColorHelper, and the method returns early. Without a
        /// context it falls through to the fixed Android colours. Those are exactly the values
        /// SetHighLightColor looks for, so in that mode the remapping gives every colour back
        /// unchanged; for example, Color.Blue maps to _highLightColor, which is itself Color.Blue.
        /// </summary>
        private void SetColors(Context context)
        {
            if (context != null)
            {
                if (_onWhiteBackground)
                {
                    _focusColor = ColorHelper.GetColor(context, Resource.Color.kollector_su);
                    _highLightColor = ColorHelper.GetColor(context, Resource.Color.kollector_fg);
                    _iv1FocusColor = ColorHelper.GetColor(context, Resource.Color.MessageInfoColor);
                    _iv2FocusColor = ColorHelper.GetColor(context, Resource.Color.lightblue);
                    _gray = ColorHelper.GetColor(context, Resource.Color.Gray);
                    return;
                }
            }

            _focusColor = Color.Red;
            _highLightColor = Color.Blue;
            _iv1FocusColor = Color.LightGreen;
            _iv2FocusColor = Color.LightBlue;
            _gray = Color.Gray;
        }

        /// <summary>
        /// Translates the five fixed Android colours that a colour-map entry can convert to into
        /// their themed counterparts, and returns any other colour as it is. Example: an entry that
        /// converts to Color.Red becomes _focusColor, Color.Gray becomes _gray, and an arbitrary
        /// orange stays orange.
        /// </summary>
        private Color SetHighLightColor(Color currentColor)
        {
            if (currentColor == Color.Blue) return _highLightColor;
            if (currentColor == Color.Red) return _focusColor;
            if (currentColor == Color.LightBlue) return _iv2FocusColor;
            if (currentColor == Color.LightGreen) return _iv1FocusColor;
            if (currentColor == Color.Gray) return _gray;
            return currentColor;
        }

        /// <summary>
        /// Passes the radius, both points and the manager's projectionreductionType to
        /// tollim.ProjectionReduction and returns its result. If either point fails IsValid, the
        /// radius is returned unchanged. Both STAKEOUT circles call this with spCo10 and spCo12 as
        /// the point pair, whichever centre they are drawn around.
        /// </summary>
        private double GetFocusDist(double circleRadius, coord cirCenter, coord refPoint)
        {
            if (cirCenter.IsValid() && refPoint.IsValid())
            {
                return tollim.ProjectionReduction(_coordinateSystemManager.projectionreductionType, circleRadius, cirCenter, refPoint);
            }

            return circleRadius;
        }

        /// <summary>
        /// Formats a distance with SolvarixString.DisplayDistance in the distance unit of
        /// Model.Instance.UnitManager, then appends a space and the stakeout unit suffix. Example:
        /// 0.37 is formatted with two decimals and 12.4 with one, each followed by the suffix.
        /// BRIDGE uses it for the labels beside its fixed-size circles.
        /// </summary>
        private string _getDistanceString(double dist)
        {
            string resultString = string.Empty;

            int _decimals = 1;
            if (dist < 0.5) // we want to show n meter values for short distances
                _decimals = 2;

            SolvarixString.DisplayDistance(dist, ref resultString, Model.Instance.UnitManager.distanceunit,
                _decimals);

            resultString = resultString + " " + _solvarix.Stakeout.Stakeunitssuffix;

            return resultString;
        }

        /// <summary>
        /// Converts coords to WGS84 Coordinate values through the ISolvarix coordinate system
        /// reached via Model.Instance, turning the radian longitude and latitude into degrees. A
        /// null list gives an empty list. Invalid coords are dropped rather than kept as
        /// placeholders, so for input of five coords with the second invalid, the result has four
        /// entries and no longer lines up with the input by index.
        /// </summary>
        private List<Coordinate> _convertCoordToCoordinate(List<coord> coordPoints)
        {
            List<Coordinate> coordinates = new List<Coordinate>();
            if (coordPoints != null)
            {
                foreach (coord coordPoint in coordPoints)
                {
                    Coordinate item = new Coordinate();
                    if (coordPoint.IsValid())
                    {
                        TypesAndEnums.earthcoord earthcoord = Model.Instance.ApplicationManager.iSolvarix.CoordinateSystem.DeriveWGS84FromCoord(coordPoint);
                        item.Longitude = SolvarixUnits.RadiansToDegrees(earthcoord.lon);
                        item.Latitude = SolvarixUnits.RadiansToDegrees(earthcoord.lat);
                        coordinates.Add(item);
                    }
                }
            }

            return coordinates;
        }

        //The FocusDraw function controls the drawing of the focus cross and distances/bearings.
        public void DrawGraphics()
        {
            // Guard for the public entry point. DrawFocusGraphic checks these again, together with
            // _solvarix, because it is public as well.
            if (_mapView != null && _focus != null)
            {
                // Drawing depends on the state set by Instance or the constructor, so Instance
                // must have run with a live map view before this call.
                DrawFocusGraphic();
            }
        }

        /// <summary>
        /// Finds the colour for a focus element index in FocusColorMap and converts it to an
        /// Android colour through DrawingHelper. A missing DrawingHelper, a negative index or an
        /// index at or past the map's end gives _focusColor without remapping. Example: index 3
        /// with a two-entry map gives _focusColor, while index 1 whose entry converts to
        /// Color.LightGreen gives _iv1FocusColor.
        /// </summary>
        public Color GetCurrentFocusColor(int index)
        {
            Color result = _focusColor;

            if (DrawingHelper.Instance != null && index > -1)
            {
                if (index < _focus.FocusColorMap.Count)
                {
                    result = DrawingHelper.Instance.ConvertKolor2AndroidColor(_focus.FocusColorMap[index]);

                    // Only R, G and B are compared, so black with any alpha is treated as unset
                    // and replaced by _focusColor.
                    if (result.R == 0 && result.G == 0 && result.B == 0)
                        result = _focusColor;

                    // Runs after the black check, so a black entry becomes _focusColor and is then
                    // passed through the remapping too. A resource colour is left unchanged by
                    // that remapping unless it equals one of the five fixed colours.
                    if (_onWhiteBackground)
                    {
                        result = SetHighLightColor(result);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Main drawing pass. It returns at once when the map view, focus or ISolvarix is missing
        /// or the focus has no elements. Otherwise it copies the elements, and the case selected by
        /// FocusType converts them to render points and draws. success turns false on a
        /// render-count mismatch, on a GRAPHIC_LINEAR or FLOODLINE focus whose first element is
        /// missing or invalid, and for an unhandled type. An early break for a wrong element count
        /// leaves success true.
        /// </summary>
        public void DrawFocusGraphic()
        {
            if (_mapView == null)
                return;

            if (_focus == null)
                return;

            if (_solvarix == null)
                return;

            // Used both as the output list of GeneratePolyLineFromEllipse and
            // GeneratePolyLineFromCircle3Points and as a scratch list of line endpoints. The cases
            // that build two-point lines clear it first.
            List<Coordinate> marcCrossPoints = new List<Coordinate>();
            // Render points come back from GenerateRenderCoordinates in the same order as coords.
            // The cases read them by the element positions they expect, and most of them first
            // check that the count equals the element count.
            List<Coordinate> renderPoints = new List<Coordinate>(); //renderpoints bilden
            List<coord> coords = new List<coord>(); //renderpoints bilden
            Color aColor;
            float lineWidth = 1f;
            // Its only effect is to decide, after the switch, whether focus1IsActive is flipped.
            bool success = true;
            // Filled from _focus.CircRad and used only by the DESIGNCIRCLE_ALIGNMENT and
            // DESIGNCIRCLE_INTERSECTIONCIRCLE cases.
            double circrad = 0.0;

            // Stays -1 until a case sets it; GetCurrentFocusColor answers any negative index with
            // _focusColor.
            int index = -1;

            // An empty focus leaves before any drawing, so the map keeps its flag state and
            // nothing is rendered for the focus.
            if (_focus.FocusElements.Count <= 0)
                return;

            coords.Clear();
            renderPoints.Clear();

            // The copied list is what GenerateRenderCoordinates converts and what every case
            // indexes. Its order fixes the meaning of each position within a focus type.
            foreach (coord focelement in this._focus.FocusElements)
            {
                coords.Add(focelement);
            }
            TypesAndEnums.FOCUS focusType = this._focus.FocusType;
            // Shared slots reused by several cases. C# definite assignment requires each case to
            // set a slot before reading it, which is why PLANESLOPE gives every slot a value on
            // every count.
            coord spCo10;
            coord spCo11;
            coord spCo12;
            coord spCo13;
            coord spCo14;
            switch (focusType)
            {
                // Takes two to four elements. The first and second get big rings joined by a 3.0
                // line. The third gets a double ring and a 4.5 line to the first, and the fourth
                // gets a small marker and a 4.5 line to the third. Slots beyond the supplied
                // count, and all four slots for any other count, are set to NaN coords.
                case TypesAndEnums.FOCUS.PLANESLOPE:
                    switch (this._focus.FocusElements.Count)
                    {
                        case 2:
                            spCo11 = coords[0];
                            spCo12 = coords[1];
                            spCo13 = new coord(double.NaN, double.NaN, double.NaN);
                            spCo14 = new coord(double.NaN, double.NaN, double.NaN);
                            break;
                        case 3:
                            spCo11 = coords[0];
                            spCo12 = coords[1];
                            spCo13 = coords[2];
                            spCo14 = new coord(double.NaN, double.NaN, double.NaN);
                            break;
                        case 4:
                            spCo11 = coords[0];
                            spCo12 = coords[1];
                            spCo13 = coords[2];
                            spCo14 = coords[3];
                            break;
                        default:
                            spCo11 = new coord(double.NaN, double.NaN, double.NaN);
                            spCo12 = new coord(double.NaN, double.NaN, double.NaN);
                            spCo13 = new coord(double.NaN, double.NaN, double.NaN);
                            spCo14 = new coord(double.NaN, double.NaN, double.NaN);
                            break;
                    }
                    // renderPoints is indexed only inside checks on the matching slot, so a slot
                    // that was filled with NaN coords is not read from it.
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);

                    // index stays 0 throughout this case, so every element uses the colour of
                    // element 0. Each FocusTexts check tests the text index actually read.
                    index = 0;
                    if (spCo11.IsValid())
                    {
                        aColor = GetCurrentFocusColor(index);
                        // In this method, point rings are drawn with ALWAYS_OPAQUE and texts and
                        // lines with CURRENT_FOCUS. The BRIDGE circles are the exception: they use
                        // IV2.
                        _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[0], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < _focus.FocusTexts.Count)
                        {
                            _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[0], _focus.FocusTexts[0], aColor, 1f, false);
                        }
                    }
                    if (spCo12.IsValid())
                    {
                        aColor = GetCurrentFocusColor(index);
                        _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[1], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (1 < _focus.FocusTexts.Count)
                        {
                            _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[1], _focus.FocusTexts[1], aColor, 1f, false);
                        }
                    }
                    // The line needs both the source coords and their render points to be valid; a
                    // ring needs only the source coord.
                    if (spCo11.IsValid() && spCo12.IsValid() && renderPoints[0].IsValid() && renderPoints[1].IsValid())
                    {
                        aColor = GetCurrentFocusColor(index);
                        List<Coordinate> points = new List<Coordinate>()
                        {
                            renderPoints[0],
                            renderPoints[1]
                        };
                        _mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, points, 3.0f, aColor);
                    }
                    if (spCo13.IsValid())
                    {
                        aColor = GetCurrentFocusColor(index);
                        // Two concentric rings of sizes 10 and 7 set the third point apart from
                        // the single rings at the first two.
                        _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[2], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[2], _smallSymbolSize, _smallSymbolSize, 3.0f, aColor, false, 0);
                        if (2 < _focus.FocusTexts.Count)
                        {
                            _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[2], _focus.FocusTexts[2], aColor, 1f, false);
                        }
                        if (spCo11.IsValid() && renderPoints[0].IsValid())
                        {
                            aColor = GetCurrentFocusColor(index);
                            List<Coordinate> points = new List<Coordinate>()
                            {
                                renderPoints[0],
                                renderPoints[2]
                            };
                            // Drawn at width 4.5 rather than the 3.0 of the first-to-second line,
                            // so the two kinds of connection differ on the map.
                            _mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, points, 4.5f, aColor);
                        }
                    }
                    // Without a valid fourth element the case ends here, skipping both its marker
                    // and the third-to-fourth line.
                    if (!spCo14.IsValid())
                        break;
                    aColor = GetCurrentFocusColor(index);
                    _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[3], _smallSymbolSize, _smallSymbolSize, 3.0f, aColor, true, 0);
                    if (3 < _focus.FocusTexts.Count)
                    {
                        _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[3], _focus.FocusTexts[3], aColor, 1.0f, false);
                    }
                    // The closing line also requires a valid third coord and render point, since
                    // it starts at the third point.
                    if (!spCo13.IsValid() || !renderPoints[2].IsValid())
                        break;
                    aColor = GetCurrentFocusColor(index);
                    List<Coordinate> points1 = new List<Coordinate>()
                    {
                        renderPoints[2],
                        renderPoints[3]
                    };
                    _mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, points1, 4.5f, aColor);
                    break;
                // Needs exactly five elements. The first and third are centres with rings and
                // texts. The second and fourth give each circle's size as an x difference from its
                // centre, and the fifth is a small marker. Example: spCo10.x = 100.0 and spCo11.x
                // = 102.5 give 2.5, which GetFocusDist adjusts before the circle around spCo10 is
                // built.
                case TypesAndEnums.FOCUS.STAKEOUT:
                    if (this._focus.FocusElements.Count != 5)
                        break;
                    spCo10 = coords[0];
                    spCo11 = coords[1];
                    spCo12 = coords[2];
                    spCo13 = coords[3];
                    spCo14 = coords[4];
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    // A converter result of a different length would shift every position below,
                    // so the case stops and marks the pass unsuccessful.
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    // The first ring and circle are gated on element 0's render point, but the
                    // circle itself is built from the source coord spCo10.
                    if (renderPoints[0].IsValid())
                    {
                        index = 0;
                        if (spCo10.IsValid())
                        {
                            aColor = GetCurrentFocusColor(index);
                            _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                            if (index < _focus.FocusTexts.Count)
                            {
                                _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], _focus.FocusTexts[index], aColor, 1f, false);
                            }
                        }
                        if (spCo10.IsValid() && spCo11.IsValid())
                        {
                            double focusDist = spCo11.x - spCo10.x;
                            // The circle is coloured with the next index, so element 1's
                            // colour-map entry colours the circle around element 0, and likewise
                            // element 3's for the circle around element 2.
                            aColor = GetCurrentFocusColor(index + 1);
                            focusDist = this.GetFocusDist(focusDist, spCo10, spCo12);
                            // The circle polyline is drawn only when generation returns true;
                            // otherwise that circle is skipped and the rest of the case continues.
                            if (DrawingHelper.Instance.GeneratePolyLineFromEllipse(spCo10, focusDist, ref marcCrossPoints))
                            {
                                _mapView.DrawPolyline(SolvarixRenderType.CURRENT_FOCUS, marcCrossPoints, 3.0f, aColor, true, -1, true);
                            }
                        }
                    }
                    if (renderPoints[2].IsValid())
                    {
                        index = 2;
                        if (spCo12.IsValid())
                        {
                            aColor = GetCurrentFocusColor(index);
                            _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                            if (index < _focus.FocusTexts.Count)
                            {
                                _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], _focus.FocusTexts[index], aColor, 1f, false);
                            }
                        }
                        if (spCo12.IsValid() && spCo13.IsValid())
                        {
                            aColor = GetCurrentFocusColor(index + 1);
                            // Same derivation as the first circle: the fourth element's x minus
                            // the third's gives the size passed to GetFocusDist.
                            double focusDist = spCo13.x - spCo12.x;
                            focusDist = this.GetFocusDist(focusDist, spCo10, spCo12);
                            if (DrawingHelper.Instance.GeneratePolyLineFromEllipse(spCo12, focusDist, ref marcCrossPoints))
                            {
                                _mapView.DrawPolyline(SolvarixRenderType.CURRENT_FOCUS, marcCrossPoints, 3.0f, aColor, true, -1, true);
                            }
                        }
                    }
                    // The line joining the two centres uses colour 0 and needs both source coords
                    // and both render points valid.
                    if (spCo10.IsValid() && spCo12.IsValid() && renderPoints[0].IsValid() && renderPoints[2].IsValid())
                    {
                        aColor = GetCurrentFocusColor(0);
                        List<Coordinate> points = new List<Coordinate>()
                        {
                            renderPoints[0],
                            renderPoints[2]
                        };
                        _mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, points, 3.0f, aColor);
                    }

                    // The closing marker needs both the fifth source coord and its render point to
                    // be valid.
                    if (!spCo14.IsValid() || !renderPoints[4].IsValid())
                        break;
                    // The colour lookup runs even when HightLightMode then ends the case without
                    // drawing the marker.
                    index = 4;
                    aColor = GetCurrentFocusColor(index);
                    if (this._focus.HightLightMode)
                        break;
                    // skip additionally set mark, when highlightmode is set
                    _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _smallSymbolSize, _smallSymbolSize, 3.0f, aColor, true, 0);
                    break;
                // Exactly two elements. Each valid one gets a big ring and its text. When both are
                // valid, a line is drawn in colour 0.
                case TypesAndEnums.FOCUS.TWO_POINTS:
                    if (this._focus.FocusElements.Count != 2)
                        break;
                    spCo10 = coords[0];
                    spCo11 = coords[1];
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    if (spCo10.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo11.IsValid())
                    {
                        index = 1;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (!spCo10.IsValid() || !spCo11.IsValid())
                        break;
                    aColor = GetCurrentFocusColor(0);
                    // After the count check renderPoints holds exactly the two points, so it is
                    // passed straight as the line.
                    this._mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, renderPoints, 3.0f, aColor);
                    break;
                // Exactly three elements. The first two get rings and texts. The third gets only a
                // small marker in its own colour, without a text.
                case TypesAndEnums.FOCUS.THREE_POINTS:
                    if (this._focus.FocusElements.Count != 3)
                        break;
                    spCo10 = coords[0];
                    spCo11 = coords[1];
                    spCo12 = coords[2];
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    if (spCo10.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo11.IsValid())
                    {
                        index = 1;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo10.IsValid() && spCo11.IsValid())
                    {
                        aColor = GetCurrentFocusColor(0);
                        // The whole renderPoints list, three entries after the count check, is
                        // handed to DrawSingleLine.
                        this._mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, renderPoints, 3.0f, aColor);
                    }
                    if (!spCo12.IsValid())
                        break;
                    index = 2;
                    aColor = GetCurrentFocusColor(index);
                    this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _smallSymbolSize, _smallSymbolSize, 3.0f, aColor, true, 0);
                    break;
                // Element 0 is the hub. A 3.0 spoke runs from it to every other element, and then
                // every element gets a big ring, so the rings are drawn over the spoke ends. With
                // fewer than two elements the method returns rather than breaking, so
                // focus1IsActive is not flipped.
                case TypesAndEnums.FOCUS.RADIAL:
                    if (this._focus.FocusElements.Count < 2)
                        return;
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    // Per-element colours are used only when the colour map has exactly one entry
                    // per element. Example: four elements with four entries use
                    // GetCurrentFocusColor(j), while four elements with three entries draw
                    // everything in _focusColor.
                    bool colorPerElement = this._focus.FocusColorMap.Count == this._focus.FocusElements.Count;
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    for (int j = 1; j < this._focus.FocusElements.Count; j++)
                    {
                        aColor = colorPerElement ? GetCurrentFocusColor(j) : _focusColor;
                        if (j < renderPoints.Count)
                        {
                            List<Coordinate> points = new List<Coordinate>()
                            {
                                renderPoints[0],
                                renderPoints[j]
                            };
                            _mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, points, 3.0f, aColor);
                        }
                    }
                    for (int j = 0; j < this._focus.FocusElements.Count; j++)
                    {
                        if (j < renderPoints.Count)
                        {
                            aColor = colorPerElement ? GetCurrentFocusColor(j) : _focusColor;
                            _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[j], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        }
                    }
                    break;
                // Needs exactly eleven elements in fixed roles. The first and second form a 6.0
                // arrow, and the third and sixth are centres of fixed-size circles sized from the
                // fourth and seventh x differences. The ninth is the centre of a polyline circle
                // sized from the absolute x difference of the eleventh and tenth. The fifth and
                // eighth only gate their circles.
                case TypesAndEnums.FOCUS.BRIDGE:
                    if (this._focus.FocusElements.Count != 11)
                        break;
                    coord diaPoint1 = coords[0];
                    coord spCo2 = coords[1];
                    coord spCo3 = coords[2];
                    coord spCo4 = coords[3];
                    coord spCo5 = coords[4];
                    coord spCo6 = coords[5];
                    coord spCo7 = coords[6];
                    coord spCo8 = coords[7];
                    coord spCo9 = coords[8];
                    spCo10 = coords[9];
                    spCo11 = coords[10];
                    // The stakeout model's stakeout_showFineCircles setting is read on every pass
                    // and handed to GetFixedCircleRadius for both fixed-size circles.
                    bool IV2Mode = Model.Instance.StakeoutModel.stakeout_showFineCircles;
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    if (diaPoint1.IsValid() && spCo2.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        List<Coordinate> points = new List<Coordinate>()
                        {
                            renderPoints[index],
                            renderPoints[index + 1]
                        };
                        _mapView.DrawSingleLineWithArrow(points, 6.0f, aColor, true, false);
                    }
                    if (spCo3.IsValid() && spCo4.IsValid() && spCo5.IsValid())
                    {
                        index = 2;
                        aColor = GetCurrentFocusColor(index);
                        double focusDist = spCo4.x - spCo3.x;
                        // The first argument is true for this circle and false for the second. A
                        // result of -1 or less is treated as no circle, and then neither the
                        // circle nor its label is drawn.
                        int focusCircleRenderRadius = _mapView.GetFixedCircleRadius(true, focusDist, IV2Mode);
                        if (focusCircleRenderRadius > -1)
                        {
                            _mapView.DrawEllipse(SolvarixRenderType.IV2, renderPoints[index], focusCircleRenderRadius, focusCircleRenderRadius, 3f, aColor, false, 0);

                            // The drawn radius is converted back to a distance. The label shows
                            // that value rather than focusDist, so the text describes the circle
                            // that is actually on screen.
                            double circleRenderDist = _mapView.GetFixedCircleDistAsMeterValue(focusCircleRenderRadius, false);
                            if (circleRenderDist > -1)
                            {
                                // The label is placed with Coordinate.ProjectApprox at
                                // circleRenderDist from the circle's centre render point, so it
                                // sits at the circle's edge rather than on the centre ring.
                                Coordinate inspectorOffsetThousandMeters = Coordinate.ProjectApprox(renderPoints[index].Latitude, renderPoints[index].Longitude, 90, circleRenderDist);
                                string textToRender = _getDistanceString(circleRenderDist);
                                // set flag to show stake text
                                _mapView.RenderStakeoutText = true;
                                _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, inspectorOffsetThousandMeters, textToRender, aColor, 1f, false);
                                // Reset right after the single DrawText, so texts drawn later in
                                // this pass or in other cases do not carry the stake-text flag.
                                _mapView.RenderStakeoutText = false;
                            }
                        }
                    }
                    if (spCo6.IsValid() && spCo7.IsValid() && spCo8.IsValid())
                    {
                        // The second circle uses element 5's colour and centre, with its size from
                        // the seventh minus the sixth element's x.
                        index = 5;
                        aColor = GetCurrentFocusColor(index);
                        double focusDist = spCo7.x - spCo6.x;
                        int focusCircleRenderRadius = _mapView.GetFixedCircleRadius(false, focusDist, IV2Mode);
                        if (focusCircleRenderRadius > -1)
                        {
                            _mapView.DrawEllipse(SolvarixRenderType.IV2, renderPoints[index], focusCircleRenderRadius, focusCircleRenderRadius, 3f, aColor, false, 0);

                            double circleRenderDist = _mapView.GetFixedCircleDistAsMeterValue(focusCircleRenderRadius, false);
                            if (circleRenderDist > -1)
                            {
                                Coordinate inspectorOffsetThousandMeters = Coordinate.ProjectApprox(renderPoints[index].Latitude, renderPoints[index].Longitude, 90, circleRenderDist);
                                string textToRender = _getDistanceString(circleRenderDist);
                                // set flag to show stake text
                                _mapView.RenderStakeoutText = true;
                                _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, inspectorOffsetThousandMeters, textToRender, aColor, 1f, false);
                                _mapView.RenderStakeoutText = false;
                            }
                        }
                    }
                    if (!spCo9.IsValid() || !spCo10.IsValid() || !spCo11.IsValid())
                        break;
                    index = 8;
                    aColor = GetCurrentFocusColor(index);
                    // Math.Abs keeps the size positive whichever of the two x values is larger.
                    // Example: 10.0 and 7.5 in either order give 2.5.
                    double line3Diameter = Math.Abs(spCo11.x - spCo10.x);
                    if (!DrawingHelper.Instance.GeneratePolyLineFromEllipse(spCo9, line3Diameter, ref marcCrossPoints))
                        break;
                    // A circle whose colour resolved to one of the two themed colours is drawn as
                    // an outline. Any other colour gives a filled area around the ninth element.
                    if (aColor != _iv2FocusColor && aColor != _iv1FocusColor)
                    {
                        _mapView.DrawPolylineArea(SolvarixRenderType.CURRENT_FOCUS, marcCrossPoints, 3.0f, aColor, 50, -1, true);
                    }
                    else
                    {
                        _mapView.DrawPolyline(SolvarixRenderType.CURRENT_FOCUS, marcCrossPoints, 3.0f, aColor, true, -1, true);
                    }
                    break;
                // Reads up to twelve named positions plus an optional run from position 12 on.
                // Positions the list does not reach become coord.Invalid, so a short focus draws
                // fewer parts instead of failing on an index. Each part is gated on the named
                // coords it uses.
                case TypesAndEnums.FOCUS.TUNNEL_CENTERLINE: // Tunneling
                    coord TSFrontGunPositon = coords.Count > 0 ? coords[0] : coord.Invalid;
                    coord TSRightSide = coords.Count > 1 ? coords[1] : coord.Invalid;
                    coord TSLeftSide = coords.Count > 2 ? coords[2] : coord.Invalid;
                    coord rightIntersection = coords.Count > 3 ? coords[3] : coord.Invalid;
                    coord leftIntersection = coords.Count > 4 ? coords[4] : coord.Invalid;
                    coord designCenterLine = coords.Count > 5 ? coords[5] : coord.Invalid;
                    coord designCeiling = coords.Count > 6 ? coords[6] : coord.Invalid;
                    coord ceilingIntersection = coords.Count > 7 ? coords[7] : coord.Invalid;
                    coord designArch = coords.Count > 8 ? coords[8] : coord.Invalid;
                    coord leftCenter = coords.Count > 9 ? coords[9] : coord.Invalid;
                    coord rightCenter = coords.Count > 10 ? coords[10] : coord.Invalid;
                    coord stakeOutPoint = coords.Count > 11 ? coords[11] : coord.Invalid;
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);

                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    // Set on every pass from whether rightCenter is valid, so the flag follows the
                    // current focus rather than keeping an earlier value.
                    _mapView.StakeoutLineActivated = rightCenter.IsValid();
                    // Becomes true when the first or second point coincides with designCenterLine
                    // and the centre-line text was prefixed to that point's label. The design
                    // centre label is then left out so the same text is not drawn twice.
                    bool renderOverlappedCoordText = false;
                    if (TSFrontGunPositon.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < _focus.FocusTexts.Count)
                        {
                            string focusText = this._focus.FocusTexts[index];
                            if (TSFrontGunPositon.IdenticalCoord(designCenterLine) && this._focus.FocusTexts.Count > 5)
                            {
                                // Reads FocusTexts[5], so it is merged only when at least six
                                // texts exist.
                                focusText = this._focus.FocusTexts[5] + focusText;
                                renderOverlappedCoordText = true;
                            }
                            _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], focusText, aColor, 1f, false);
                        }
                    }
                    if (TSRightSide.IsValid())
                    {
                        index = 1;
                        aColor = GetCurrentFocusColor(index);
                        _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < _focus.FocusTexts.Count)
                        {
                            string focusText = this._focus.FocusTexts[index];
                            // The same merge as for the first point. With both points on the
                            // centre line, each label gets the prefix.
                            if (TSRightSide.IdenticalCoord(designCenterLine) && this._focus.FocusTexts.Count > 5)
                            {
                                focusText = this._focus.FocusTexts[5] + focusText;
                                renderOverlappedCoordText = true;
                            }
                            _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], focusText, aColor, 1f, false);
                        }
                    }
                    if (TSLeftSide.IsValid())
                    {
                        index = 2;
                        aColor = GetCurrentFocusColor(index);
                        _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < _focus.FocusTexts.Count)
                        {
                            _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], _focus.FocusTexts[index], aColor, 1f, false);
                        }
                    }
                    if (rightIntersection.IsValid() && leftIntersection.IsValid())
                    {
                        index = 3;
                        aColor = GetCurrentFocusColor(index);
                        List<Coordinate> points = new List<Coordinate>()
                        {
                            renderPoints[index],
                            renderPoints[index + 1]
                        };
                        // The element index is passed as an extra argument to this DrawSingleLine
                        // overload, unlike the plain lines in other cases.
                        _mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, points, 3.0f, aColor, index);
                    }
                    if (designCenterLine.IsValid())
                    {
                        index = 5;
                        aColor = GetCurrentFocusColor(index);
                        _mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _smallSymbolSize, _smallSymbolSize, 3.0f, aColor, true, 0);
                        // The centre-line text is drawn here only if no earlier label has already
                        // absorbed it.
                        if (!renderOverlappedCoordText && index < _focus.FocusTexts.Count)
                        {
                            _mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], _focus.FocusTexts[index], aColor, 1f, false);
                        }
                    }
                    if (designCeiling.IsValid() && ceilingIntersection.IsValid())
                    {
                        index = 6;
                        aColor = GetCurrentFocusColor(index);
                        List<Coordinate> points = new List<Coordinate>()
                        {
                            renderPoints[index],
                            renderPoints[index + 1]
                        };
                        _mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, points, 3.0f, aColor, index);
                    }
                    if (designArch.IsValid() && leftCenter.IsValid())
                    {
                        index = 8;
                        aColor = GetCurrentFocusColor(index);
                        List<Coordinate> points = new List<Coordinate>()
                        {
                            renderPoints[index],
                            renderPoints[index + 1]
                        };
                        _mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, points, 3.0f, aColor, index);
                    }
                    if (rightCenter.IsValid() && stakeOutPoint.IsValid())
                    {
                        index = 10;
                        aColor = GetCurrentFocusColor(index);
                        List<Coordinate> points = new List<Coordinate>()
                        {
                            renderPoints[index],
                            renderPoints[index + 1]
                        };
                        _mapView.DrawSingleLineWithArrow(points, 6.0f, aColor, true, false);
                    }
                    if (designCenterLine.IsValid() && stakeOutPoint.IsValid())
                    {
                        // The line from designCenterLine to stakeOutPoint uses index 3's colour,
                        // the entry belonging to rightIntersection, and is drawn at width 6.0.
                        aColor = GetCurrentFocusColor(3);
                        var points = new List<Coordinate>
                        {
                            renderPoints[5],
                            renderPoints[11]
                        };
                        _mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, points, 6.0f, aColor);
                    }
                    // Positions from 12 on form a filled marker whose point count is
                    // SublistMap[0]. Example: twenty render points with SublistMap[0] = 8 take
                    // points 12 to 19.
                    if (renderPoints.Count < 13)
                        break;
                    Color currentColor = GetCurrentFocusColor(12);
                    List<Coordinate> ivMarkerPoints;
                    // GetRange throws when the run extends past the end, and indexing an empty
                    // SublistMap throws as well. The bare catch turns either failure into null, so
                    // no marker is drawn and the pass still succeeds.
                    try
                    {
                        ivMarkerPoints = new List<Coordinate>(renderPoints.GetRange(12, _focus.SublistMap[0]));
                    }
                    catch
                    {
                        ivMarkerPoints = null;
                    }

                    if (ivMarkerPoints != null && (ivMarkerPoints.Count > 0))
                    {
                        _mapView.DrawPolylineArea(
                            SolvarixRenderType.CURRENT_FOCUS, ivMarkerPoints,
                            0.0f, currentColor, 40, -1, true);
                    }
                    break;
                // Cuts renderPoints into consecutive runs whose lengths come from SublistMap. Run
                // j uses colour j, and LineType[j] selects width 6.0 instead of 3.0. Example:
                // SublistMap {3, 5} draws render points 0 to 2 as one run and 3 to 7 as the next.
                case TypesAndEnums.FOCUS.GRAPHIC_LINEAR:
                    if (!coords.Any() || !coords[0].IsValid())
                    {
                        success = false;
                        break;
                    }
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);

                    int footprintIndex = 0, footprintSize = 0;
                    for (int j = 0; j < this._focus.SublistMap.Count; j++)
                    {
                        // The previous run's size is added before the new size is read, so
                        // footprintIndex always points at the start of run j. For the first run
                        // both values are zero.
                        footprintIndex += footprintSize;
                        footprintSize = this._focus.SublistMap[j];
                        float currentLinewidth = 3.0f;
                        if (this._focus.LineType[j])
                            currentLinewidth = 6.0f;

                        aColor = GetCurrentFocusColor(j);
                        List<Coordinate> points;

                        try
                        {
                            points = new List<Coordinate>(renderPoints.GetRange(footprintIndex, footprintSize));
                        }
                        catch
                        {
                            // A run reaching past renderPoints is skipped, and the runs after it
                            // are still tried with the running index advanced as usual.
                            continue;
                        }

                        // A closed run, whose first point equals its last, is filled. The first
                        // run is exempt and is always drawn as a polyline of the chosen width.
                        if ((j > 0) && ((points.Count > 0) && (points[0].Equals(points[points.Count - 1]))))
                        {
                            _mapView.DrawPolylineArea(SolvarixRenderType.CURRENT_FOCUS, points, 0.0f, aColor, 40, -1, true);
                        }
                        else
                        {
                            _mapView.DrawPolyline(SolvarixRenderType.CURRENT_FOCUS, points, currentLinewidth, aColor, false, -1, true);
                        }
                    }

                    break;
                // Needs more than two elements. Element 0 gets a ring and text, and elements 1 and
                // 2 are joined by a 3.0 line in colour 0 when both are valid.
                case TypesAndEnums.FOCUS.STATION_OFFSET:
                    if (this._focus.FocusElements.Count <= 2)
                        break;
                    spCo10 = coords[0];
                    spCo11 = coords[1];
                    spCo12 = coords[2];
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    if (spCo10.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index], aColor, 1f, false);
                        }
                    }
                    if (!spCo11.IsValid() || !spCo12.IsValid())
                        break;
                    // The scratch list is cleared before use, so the line contains only the two
                    // endpoints.
                    marcCrossPoints.Clear();
                    marcCrossPoints.Add(renderPoints[1]);
                    marcCrossPoints.Add(renderPoints[2]);
                    aColor = GetCurrentFocusColor(0);
                    this._mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, marcCrossPoints, 3.0f, aColor);
                    break;
                // Two or three elements select a short form: rings and texts at the first two and
                // a line between them. Exactly five elements select a full form with arrows, a
                // third ring and a separate line. Any other count draws nothing but leaves success
                // true.
                case TypesAndEnums.FOCUS.SINGLELINE_STATION:
                    if (this._focus.FocusElements.Count == 2 || this._focus.FocusElements.Count == 3)
                    {
                        spCo10 = coords[0];
                        spCo11 = coords[1];
                        DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                        if (renderPoints.Count != this._focus.FocusElements.Count)
                        {
                            success = false;
                            break;
                        }
                        if (spCo10.IsValid())
                        {
                            index = 0;
                            aColor = GetCurrentFocusColor(index);
                            this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                            if (index < this._focus.FocusTexts.Count)
                            {
                                this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                    aColor, 1f, false);
                            }
                        }
                        if (spCo11.IsValid())
                        {
                            index = 1;
                            aColor = GetCurrentFocusColor(index);
                            this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                            if (index < this._focus.FocusTexts.Count)
                            {
                                this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                    aColor, 1f, false);
                            }
                        }
                        if (!spCo10.IsValid() || !spCo11.IsValid())
                            break;
                        marcCrossPoints.Clear();
                        marcCrossPoints.Add(renderPoints[0]);
                        marcCrossPoints.Add(renderPoints[1]);
                        aColor = GetCurrentFocusColor(0);
                        this._mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, marcCrossPoints, 3.0f, aColor);
                        break;
                    }
                    if (this._focus.FocusElements.Count != 5)
                        break;
                    spCo10 = coords[0];
                    spCo11 = coords[1];
                    spCo12 = coords[2];
                    spCo13 = coords[3];
                    spCo14 = coords[4];
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    if (spCo10.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo11.IsValid())
                    {
                        index = 1;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo10.IsValid() && spCo11.IsValid())
                    {
                        marcCrossPoints.Clear();
                        marcCrossPoints.Add(renderPoints[0]);
                        marcCrossPoints.Add(renderPoints[1]);
                        aColor = GetCurrentFocusColor(0);
                        // The arrow runs from the first render point to the second and uses the
                        // same colour as the plain lines in this case.
                        this._mapView.DrawSingleLineWithArrow(marcCrossPoints, 3.0f, aColor, false, false);
                    }
                    // The second arrow additionally needs spCo12.IsNonZero, so a valid third point
                    // that is zero gets its ring but no arrow from the first point.
                    if (spCo10.IsValid() && spCo12.IsValid() && spCo12.IsNonZero())
                    {
                        marcCrossPoints.Clear();
                        marcCrossPoints.Add(renderPoints[0]);
                        marcCrossPoints.Add(renderPoints[2]);
                        aColor = GetCurrentFocusColor(0);
                        this._mapView.DrawSingleLineWithArrow(marcCrossPoints, 3.0f, aColor, false, false);
                    }
                    if (spCo12.IsValid())
                    {
                        index = 2;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    // The closing 3.0 line joins the fourth and fifth elements and needs both to
                    // be valid.
                    if (!spCo13.IsValid() || !spCo14.IsValid())
                        break;
                    List<Coordinate> linePoints = new List<Coordinate>()
                    {
                        renderPoints[3],
                        renderPoints[4]
                    };
                    aColor = GetCurrentFocusColor(0);
                    this._mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, linePoints, 3.0f, aColor);
                    break;
                // Needs more than two elements, though only the first is read. It gets a ring with
                // its text and a circle built from the focus's CircRad around it.
                case TypesAndEnums.FOCUS.DESIGNCIRCLE_ALIGNMENT:
                    if (this._focus.FocusElements.Count <= 2)
                        break;
                    circrad = this._focus.CircRad;
                    spCo10 = coords[0];

                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }

                    if (spCo10.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }

                    if (!spCo10.IsValid())
                        break;
                    aColor = GetCurrentFocusColor(0);
                    if (DrawingHelper.Instance.GeneratePolyLineFromEllipse(spCo10, circrad, ref marcCrossPoints))
                    {
                        this._mapView.DrawPolyline(SolvarixRenderType.CURRENT_FOCUS, marcCrossPoints, 3.0f, aColor, true, -1, true);
                    }
                    break;
                // Needs more than three elements. The first two get rings, texts and an arrow
                // between them. A circle of CircRad is built around the third element, which
                // itself gets no ring.
                case TypesAndEnums.FOCUS.DESIGNCIRCLE_INTERSECTIONCIRCLE:
                    if (this._focus.FocusElements.Count <= 3)
                        break;
                    circrad = this._focus.CircRad;
                    spCo10 = coords[0];
                    spCo11 = coords[1];
                    spCo12 = coords[2];
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    if (spCo10.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo11.IsValid())
                    {
                        index = 1;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo10.IsValid() && spCo11.IsValid())
                    {
                        marcCrossPoints.Clear();
                        marcCrossPoints.Add(renderPoints[0]);
                        marcCrossPoints.Add(renderPoints[1]);
                        aColor = GetCurrentFocusColor(0);
                        this._mapView.DrawSingleLineWithArrow(marcCrossPoints, 3.0f, aColor, false, false);
                    }
                    if (!spCo12.IsValid())
                        break;
                    aColor = GetCurrentFocusColor(0);
                    if (DrawingHelper.Instance.GeneratePolyLineFromEllipse(spCo12, circrad, ref marcCrossPoints))
                    {
                        this._mapView.DrawPolyline(SolvarixRenderType.CURRENT_FOCUS, marcCrossPoints, 3.0f, aColor, true, -1, true);
                    }
                    break;
                // Needs more than four elements. The first three get rings, texts and arrows from
                // first to second and second to third. When all three are valid, the whole coords
                // list goes to GeneratePolyLineFromCircle3Points to build the circle.
                case TypesAndEnums.FOCUS.DESIGNCIRCLE_VIA3POINTS:
                    if (this._focus.FocusElements.Count <= 4)
                        break;
                    spCo10 = coords[0];
                    spCo11 = coords[1];
                    spCo12 = coords[2];
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    if (spCo10.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo11.IsValid())
                    {
                        index = 1;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo10.IsValid() && spCo11.IsValid())
                    {
                        marcCrossPoints.Clear();
                        marcCrossPoints.Add(renderPoints[0]);
                        marcCrossPoints.Add(renderPoints[1]);
                        aColor = GetCurrentFocusColor(0);
                        this._mapView.DrawSingleLineWithArrow(marcCrossPoints, 3.0f, aColor, false, false);
                    }
                    if (spCo12.IsValid())
                    {
                        index = 2;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo11.IsValid() && spCo12.IsValid())
                    {
                        marcCrossPoints.Clear();
                        marcCrossPoints.Add(renderPoints[1]);
                        marcCrossPoints.Add(renderPoints[2]);
                        aColor = GetCurrentFocusColor(0);
                        this._mapView.DrawSingleLineWithArrow(marcCrossPoints, 3.0f, aColor, false, false);
                    }
                    if (!spCo10.IsValid() || !spCo11.IsValid() || !spCo12.IsValid())
                        break;
                    aColor = GetCurrentFocusColor(0);
                    if (DrawingHelper.Instance.GeneratePolyLineFromCircle3Points(coords, ref marcCrossPoints))
                    {
                        this._mapView.DrawPolyline(SolvarixRenderType.CURRENT_FOCUS, marcCrossPoints, 3.0f, aColor, true, -1, true);
                    }
                    break;
                // Every valid element gets a ring, plus a label when a text exists at its index.
                // index also advances past invalid elements, so it stays aligned with renderPoints
                // and FocusTexts. Arrows in colour 0 are then drawn for consecutive pairs whose
                // coords are both valid.
                case TypesAndEnums.FOCUS.POLYLINE:
                case TypesAndEnums.FOCUS.BSPLINE_CUSTOM_STATION:
                    if (coords.Count <= 0)
                        break;
                    index = 0;
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    foreach (coord spCo1 in coords)
                    {
                        if (spCo1.IsValid())
                        {
                            aColor = GetCurrentFocusColor(index);
                            this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                            if (index < this._focus.FocusTexts.Count)
                            {
                                this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                    aColor, 1f, false);
                            }
                        }
                        ++index;
                    }
                    for (int pointIndex = 1; pointIndex < coords.Count; pointIndex++)
                    {
                        spCo10 = coords[pointIndex - 1];
                        spCo11 = coords[pointIndex];
                        if (spCo10.IsValid() && spCo11.IsValid())
                        {
                            marcCrossPoints.Add(renderPoints[pointIndex - 1]);
                            marcCrossPoints.Add(renderPoints[pointIndex]);
                            aColor = GetCurrentFocusColor(0);
                            this._mapView.DrawSingleLineWithArrow(marcCrossPoints, 3.0f, aColor, false, false);
                        }
                    }
                    break;
                // Splits runs the same way as GRAPHIC_LINEAR, but it does not read LineType and
                // draws every open run at width 3.0. A closed run is filled even when it is the
                // first, with a different fill argument than the other cases.
                case TypesAndEnums.FOCUS.FLOODLINE:
                    if (!coords.Any() || !coords[0].IsValid())
                    {
                        success = false;
                        break;
                    }
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    int footprintSize1 = 0;
                    int footprintIndex1 = 0;
                    for (int j = 0; j < _focus.SublistMap.Count; j++)
                    {
                        footprintIndex1 += footprintSize1;
                        footprintSize1 = _focus.SublistMap[j];

                        aColor = GetCurrentFocusColor(j);
                        List<Coordinate> points;
                        try
                        {
                            points = new List<Coordinate>(renderPoints.GetRange(footprintIndex1, footprintSize1));
                        }
                        catch
                        {
                            continue;
                        }
                        // An empty run (size 0) passes GetRange and goes to DrawPolyline, which draws nothing.
                        if (points.Count > 0 && points[0].Equals(points[points.Count - 1]))
                        {
                            _mapView.DrawPolylineArea(SolvarixRenderType.CURRENT_FOCUS, points,
                                0.0f, aColor, 100, -1, true);

                        }
                        else
                        {
                            _mapView.DrawPolyline(SolvarixRenderType.CURRENT_FOCUS, points,
                                3.0f, aColor, false, -1, true);
                        }
                    }
                
                    break;
                // Both types need exactly two elements and mark each valid one with a ring and
                // text. Only CONSTRUCTION_LINE joins them, which is why FocusType is tested again
                // at the end.
                case TypesAndEnums.FOCUS.POINT_PAIR:
                case TypesAndEnums.FOCUS.CONSTRUCTION_LINE:
                    if (this._focus.FocusElements.Count != 2)
                        break;
                    var p1 = coords[0];
                    var p2 = coords[1];
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (renderPoints.Count != this._focus.FocusElements.Count)
                    {
                        success = false;
                        break;
                    }
                    if (p1.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (p2.IsValid())
                    {
                        index = 1;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (this._focus.FocusType != TypesAndEnums.FOCUS.CONSTRUCTION_LINE || !p1.IsValid() || !p2.IsValid())
                        break;
                    aColor = GetCurrentFocusColor(0);
                    this._mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, renderPoints, 3.0f, aColor);
                    break;
                // Elements 0 and 1 are the endpoints, and positions from 2 on are vertices of a
                // path between them. The path is drawn only when both endpoints and every vertex
                // are valid.
                case TypesAndEnums.FOCUS.CONSTRUCTION_POINT:
                    if (this._focus.FocusElements.Count <= 1)
                        break;
                    spCo10 = coords[0];
                    spCo11 = coords[1];
                    DrawingHelper.Instance.GenerateRenderCoordinates(coords, ref renderPoints, true);
                    if (spCo10.IsValid())
                    {
                        index = 0;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    if (spCo11.IsValid())
                    {
                        index = 1;
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize, 3.0f, aColor, false, 0);
                        if (index < this._focus.FocusTexts.Count)
                        {
                            this._mapView.DrawText(SolvarixRenderType.CURRENT_FOCUS, renderPoints[index], this._focus.FocusTexts[index],
                                aColor, 1f, false);
                        }
                    }
                    // Stays true when there are no vertices. It stops at the first invalid vertex,
                    // so its final value says whether all of them passed.
                    bool allVertsValid = true;
                    for (int vertexIndex = 2; vertexIndex < coords.Count; vertexIndex++)
                    {
                        allVertsValid = coords[vertexIndex].IsValid();
                        if (!allVertsValid)
                            break;
                    }
                    if (!spCo10.IsValid() || !spCo11.IsValid() || !allVertsValid)
                        break;
                    index = 2;
                    List<Coordinate> polylinePoints = new List<Coordinate>();
                    aColor = GetCurrentFocusColor(index);
                    // With no vertices the two endpoints are joined by a single line in colour 2.
                    if (coords.Count == 2)
                    {
                        this._mapView.DrawSingleLine(SolvarixRenderType.CURRENT_FOCUS, renderPoints, 3.0f, aColor);
                        break;
                    }
                    // The path is built as the first endpoint, the vertices in order, then the
                    // second endpoint, and each vertex gets a big ring. Example: five elements
                    // give points 0, 2, 3, 4, 1. Exactly three elements give 0, 2, 1.
                    for (int vertexIndex = 2; vertexIndex < coords.Count; vertexIndex++)
                    {
                        if (coords.Count == 3)
                        {
                            polylinePoints.Add(renderPoints[0]);
                            polylinePoints.Add(renderPoints[vertexIndex]);
                            polylinePoints.Add(renderPoints[1]);
                        }
                        else if (vertexIndex == 2)
                        {
                            polylinePoints.Add(renderPoints[0]);
                            polylinePoints.Add(renderPoints[vertexIndex]);
                        }
                        else if (vertexIndex == coords.Count - 1)
                        {
                            polylinePoints.Add(renderPoints[vertexIndex]);
                            polylinePoints.Add(renderPoints[1]);
                        }
                        else
                        {
                            polylinePoints.Add(renderPoints[vertexIndex]);
                        }
                        aColor = GetCurrentFocusColor(index);
                        this._mapView.DrawEllipse(SolvarixRenderType.ALWAYS_OPAQUE, renderPoints[index], _bigSymbolSize, _bigSymbolSize,
                            3.0f, aColor, false, 0);
                        // index moves in step with vertexIndex, starting at 2, so each ring lands
                        // on the vertex being added.
                        ++index;
                    }
                    // The polyline takes the colour of the last vertex, because aColor is
                    // overwritten on each loop turn.
                    this._mapView.DrawPolyline(SolvarixRenderType.CURRENT_FOCUS, polylinePoints, 3.0f, aColor, false, -1, true);
                    break;
                // An unhandled focus type draws nothing and leaves focus1IsActive unchanged.
                default:
                    success = false;
                    break;
            }
            if (success)
            {
                // The flag flips on every successful pass, so two successful passes restore its
                // value. A failed render-count check or an unhandled type leaves it as it was.
                this._mapView.focus1IsActive = !this._mapView.focus1IsActive;
            }
        }
    }
}
