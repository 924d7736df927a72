/*
 * Drawing entry points for points, text, bitmaps, ellipses and georeferenced images on the map,
 * plus factories that build named VBO objects carrying a SolvarixID. Each draw call first rejects
 * invalid input and, where needed, converts the geographic coordinate to a plane coordinate, then
 * hands the work to the OpenTK drawing routines or DrawText. Ellipses outside the SolvarixGraphic
 * layer go through a newly created graphic object that is filled by drawing and then added to its
 * layer. DrawImage stores opacity and, optionally, a transparent colour in instance fields before
 * calling AddImageTexture. The factories build SolvarixIDs from the GetGflag prefix plus an index.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.MapView.Rendering;
using Android.Graphics;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Color = Android.Graphics.Color;
using Point = System.Drawing.Point;

namespace Brimeto.Solvarix.MapView.Droid;

public partial class MapView : AndroidGameView, Interface.IMapView
{
    /// <summary>
    /// Draws nothing unless the coordinate is valid and the text is not empty. Only the layer may
    /// be rewritten before the call is forwarded to DrawText.
    /// </summary>
    public void DrawGraphicPointText(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicPoint, Coordinate pointCoordinate, string text, 
         Color textColor, float textSize, bool graphicElement)
    {
        if (pointCoordinate.IsValid() && text != string.Empty)
        {
            // Text for a point with graphic goes on the SolvarixGraphic layer, and text for a
            // temporary node marker goes on TemporaryGraphicText. All other layers pass through
            // unchanged.
            if (layer == SolvarixRenderType.PointWithGraphic)
            {
                layer = SolvarixRenderType.SolvarixGraphic;
            }

            if (layer == SolvarixRenderType.TemporaryNodeMarker)
            {
                layer = SolvarixRenderType.TemporaryGraphicText; 
            }

            DrawText(layer, pointCoordinate, text, textColor, textSize, graphicElement);
        }
    }

    /// <summary>
    /// Only the exact, case-sensitive file names listed below produce a drawing. Any other name, or
    /// an empty one, draws nothing and leaves vboGraphicPoint as it was.
    /// </summary>
    public void DrawGraphicPointBitmap(ref VBOGraphicObject vboGraphicPoint, Coordinate pointCoordinate, string BitmapSource)
    {
        if (pointCoordinate.IsValid() && BitmapSource != string.Empty)
        {
            var center = ConvertToPlaneCoordinate(pointCoordinate);
            // The plane coordinate is checked again because a valid geographic coordinate can
            // still convert to an invalid plane coordinate.
            if (center.IsValid())
            {
                var bitmapType = BitmapType.Undefined;
                switch (BitmapSource)
                {
                    case "takephoto.png":
                    {
                        bitmapType = BitmapType.Photo;
                        break;
                    }
                    case "takesketch.png":
                    {
                        bitmapType = BitmapType.Sketch;
                        break;
                    }
                    case "Stamp_Camera.png":
                    {
                        bitmapType = BitmapType.Stamp_Camera;
                        break;
                    }
                    case "Stamp_Exclamation.png":
                    {
                        bitmapType = BitmapType.Stamp_Exclamation;
                        break;
                    }
                    case "Stamp_GreenTick.png":
                    {
                        bitmapType = BitmapType.Stamp_GreenTick;
                        break;
                    }
                    case "Stamp_Question.png":
                    {
                        bitmapType = BitmapType.Stamp_Question;
                        break;
                    }
                    case "Stamp_RedCross.png":
                    {
                        bitmapType = BitmapType.Stamp_RedCross;
                        break;
                    }
                    default:
                    {
                        bitmapType = BitmapType.Undefined;
                        break;
                    }
                }

                // Undefined is reached only through the default branch, so an unrecognised file
                // name ends here without drawing.
                if (bitmapType != BitmapType.Undefined)
                {
                    DrawPointWithTextureOpenTK(ref vboGraphicPoint, center, bitmapType, aga);
                }
            }
        }
    }

    /// <summary>
    /// Width and height are treated as dp and converted to pixels before drawing. An invalid
    /// geographic or plane coordinate returns without drawing or adding anything.
    /// </summary>
    public void DrawEllipse(SolvarixRenderType layer, Coordinate pointCoordinate, float width, float height,
        float lineSize, Color ellipseColor, bool filled = false, int transparencyPercent = 0, int currentIndex = -1)
    {
        if (!pointCoordinate.IsValid())
        {
            return;
        }
        var center = ConvertToPlaneCoordinate(pointCoordinate);
        if (!center.IsValid())
        {
            return;
        }

        // SolvarixGraphic ellipses use the overload that takes no graphic object. Every other layer
        // gets a new graphic object named "EllipseMeterParameter", which is then added to the
        // layer.
        if (layer == SolvarixRenderType.SolvarixGraphic)
        {
            DrawEllipseOpenTK(layer, center, ConvertDpToPixel(width), ConvertDpToPixel(height), ellipseColor, lineSize, filled, transparencyPercent);
        }
        else
        {
            // The object is created with isGraphicElement true, so its ID uses the "G" prefix. For
            // example, currentIndex 3 gives "G3", and the default of -1 leaves the ID unset.
            var objectGraphic = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, "EllipseMeterParameter", true);
            DrawEllipseOpenTK(layer, ref objectGraphic, center, ConvertDpToPixel(width), ConvertDpToPixel(height), ellipseColor, lineSize,
                filled, transparencyPercent);
            // For marker and staked-point layers, the first drawn element also records the ellipse
            // centre and its size as offsets.
            if (layer == SolvarixRenderType.TemporaryNodeMarker || layer == SolvarixRenderType.StoredStakedPoints)
            {
                VBOObject vboEllipse = null;
                if (objectGraphic.vboGraphicElements.Count > 0)
                {
                    vboEllipse = objectGraphic.vboGraphicElements[0];
                }

                // If the drawing produced no element, the method returns here, before
                // AddObjectToLayer, so the object never reaches the layer.
                if (vboEllipse == null)
                {
                    return;
                }

                // The centroid is set to Invalid first and then filled from the converted centre.
                vboEllipse.centroidOriginal = PlaneCoordinate.Invalid;
                vboEllipse.centroidOriginal.Copyfrom(center);

                // The offsets hold the unconverted width and height truncated to int, not the
                // pixel sizes used for drawing. For example, a width of 12.7 gives the offset (12,
                // 0).
                vboEllipse.offsetPointList.Add(new Point((int)width, 0));
                vboEllipse.offsetPointList.Add(new Point(0, (int)height));
            }
            AddObjectToLayer(layer, objectGraphic);
        }
    }

    /// <summary>
    /// The int values are only cast to float, so despite their names they are still passed through
    /// ConvertDpToPixel by the float overload.
    /// </summary>
    public void DrawEllipse(SolvarixRenderType layer, Coordinate pointCoordinate, int pixelw, int pixelh, float lineSize, Color ellipseColor, bool filled = false, int transparencyPercent = 0, int currentIndex = -1)
    {
        DrawEllipse(layer, pointCoordinate, (float)pixelw, (float)pixelh, lineSize, ellipseColor, filled, transparencyPercent, currentIndex);
    }

    public void DrawImage(SolvarixRenderType layer, GeographicBoundingBox geoBB, AndroidImage img, bool useTransparentColor,
        Color transparentColor, float opacity)
    {
        // A missing image wrapper or bitmap, or a bounding box that cannot be converted, returns
        // before any image state is changed.
        if (img == null || img.Bmp == null)
        {
            return;
        }
        
        PlaneCoordinate[] bbPts = ConvertGeoCoordinateToMapCoordinate(geoBB, true);
        
        if (bbPts == null)
        {
            return;
        }

        // When useTransparentColor is false, _imageTransparentColor keeps whatever value it held
        // before. Opacity is always overwritten before AddImageTexture runs.
        if (useTransparentColor)
        {
            _imageTransparentColor = ConvertDroidColor(transparentColor);
        }
        _imageOpacity = opacity;
        AddImageTexture(img.Bmp, bbPts);
    }

    /// <summary>
    /// Any setting of 1 or less falls back to FontSizeBig. Larger values are truncated to whole dp
    /// before conversion, so 14.6 is converted as 14 dp.
    /// </summary>
    private int GetFontSize(float fontsizeinmycsetting)
    {
        var fontSize = _mapViewHelper.FontSizeBig;
        if (fontsizeinmycsetting > 1)
        {
            fontSize = MapViewHelper.DpToPx((int)fontsizeinmycsetting, _context);
        }
        return fontSize;
    }

    /// <summary>
    /// With empty text, the size stays at the 120 by 60 defaults. Otherwise the text is measured in
    /// bold sans-serif at the given size, and 10 dp of padding is added to both the width and the
    /// height.
    /// </summary>
    private void SetupTextPaint(string text, ref int fontSizeInput, bool nowrap, out int maxTextWidth, out int actualTextheight)
    {
        var rect = new Rect();
        const int lineWidth = 120;
        const int lineHeight = 60;
        maxTextWidth = lineWidth;
        actualTextheight = lineHeight;
        if (text != string.Empty)
        {
            var typeFace = Typeface.Create(Typeface.SansSerif, TypefaceStyle.Bold);
            _ = _mapViewHelper.TextPaint.SetTypeface(typeFace);
            _mapViewHelper.TextPaint.TextSize = fontSizeInput;
            _mapViewHelper.TextPaint.TextScaleX = 1;
            _mapViewHelper.TextPaint.GetTextBounds(text, 0, text.Length, rect);
            actualTextheight = rect.Height();
            actualTextheight = actualTextheight +  MapViewHelper.DpToPx(10, _context);
            maxTextWidth = rect.Width();
            maxTextWidth = maxTextWidth +  MapViewHelper.DpToPx(10, _context);
            // For nowrap, the height is raised in 3 dp steps until it exceeds the font size by at
            // least a fifth of that size (integer division). For example, with a font size of 50,
            // 3 px steps and a start of 45, the height goes 48, 51, 54, 57 and stops at 60,
            // because 60 - 50 = 10 is not below 50 / 5 = 10.
            if (nowrap)
            {
                while (actualTextheight - fontSizeInput < 0 ||
                    System.Math.Abs(actualTextheight - fontSizeInput) < fontSizeInput / 5)
                {
                    actualTextheight = actualTextheight + MapViewHelper.DpToPx(3, _context);
                }
            }
        }
    }

    /// <summary>
    /// Node objects always use the "N" prefix because GetGflag is called with false. An empty name
    /// leaves both Name and SolvarixID unset.
    /// </summary>
    public VBONodeObject CreateNewVBONodeObjectWithSolvarixID(int currentGfxIndex, string graphicName)
    {
        VBONodeObject vboNode = new VBONodeObject();
        if (graphicName != string.Empty)
        {
            vboNode.Name = graphicName;

            if (currentGfxIndex > -1)
            {
                // The SolvarixID is the flag letter followed by the index, so index 7 gives "N7".
                // The ID is set only when both a name and an index of 0 or more are given.
                // Otherwise it keeps its default.
                vboNode.SolvarixID = GetGflag(false) + currentGfxIndex;
            }
        }

        return vboNode;
    }

    /// <summary>
    /// This overload builds the point-with-graphic object from an explicit point list. The next
    /// overload uses a width and height instead. Both always use the "N" prefix.
    /// </summary>
    public VBOPointWithGraphicObject CreatePointWithGraphicObjectWithSolvarixID(int currentId, string graphicName, PlaneCoordinate centroid, List<Point> pointlist)
    {
        VBOPointWithGraphicObject pwGraphic = new VBOPointWithGraphicObject(centroid.easting,centroid.northing,centroid.level, pointlist);
        if (graphicName != string.Empty)
        {
            pwGraphic.Name = graphicName;
           if (currentId > -1)
           {
               pwGraphic.SolvarixID = GetGflag(false) + currentId;
           }
        }

        return pwGraphic;
    }

    public VBOPointWithGraphicObject CreatePointWithGraphicObjectWithSolvarixID(int currentId, string graphicName, PlaneCoordinate centroid, double width, double height)
    {
        VBOPointWithGraphicObject pwGraphic = new VBOPointWithGraphicObject(centroid.easting,centroid.northing,centroid.level, width, height);
        if (graphicName != string.Empty)
        {
            pwGraphic.Name = graphicName;
            if (currentId > -1)
            {
                pwGraphic.SolvarixID = GetGflag(false) + currentId;
            }
        }

        return pwGraphic;
    }

    /// <summary>
    /// Unlike the node and point factories, the prefix here follows isGraphicElement, giving "G"
    /// when it is true and "N" when it is false.
    /// </summary>
    public VBOBufferObject CreateNewVBOBufferObjectWithSolvarixID(int currentGfxIndex, string graphicName, bool isGraphicElement)
    {
        VBOBufferObject vboBuffer = new VBOBufferObject();
        if (graphicName != string.Empty)
        {
            vboBuffer.Name = graphicName;
            if (currentGfxIndex > -1)
            {
                vboBuffer.SolvarixID = GetGflag(isGraphicElement) + currentGfxIndex;
            }
        }

        return vboBuffer;
    }
    /// <summary>
    /// A non-empty name is required before the ID is considered, and an index of -1 or below leaves
    /// the ID unset even when a name is given.
    /// </summary>
    public VBOGraphicObject CreateNewVBOGraphicObjectWithSolvarixID(int currentGfxIndex, string graphicName, bool isGraphicElement)
    {
        VBOGraphicObject vboGraphic = new VBOGraphicObject();
        if (graphicName != string.Empty)
        {
            vboGraphic.Name = graphicName;
            if (currentGfxIndex > -1)
            {
                vboGraphic.SolvarixID = GetGflag(isGraphicElement) + currentGfxIndex;
            }
        }

        return vboGraphic;
    }

    /// <summary>
    /// If no graphic object exists yet, one is created and named after the element. A null element
    /// adds nothing, but _verticesChanged is still set to true.
    /// </summary>
    private void AddVboToItsLayer(ref VBOGraphicObject vboGraphic, VBOObject vbo)
    {
        VBOObject? vboElement = vbo;
        if (vboElement != null)
        {
            if (vboGraphic == null)
            {
                vboGraphic = new VBOGraphicObject();
                vboGraphic.Name = vbo.graphicElement;
            }

            // Elements are appended, so earlier elements keep their positions in
            // vboGraphicElements.
            vboGraphic.vboGraphicElements.Add(vboElement);
            _mapDiagnostics.MapDiagnostics("Add new graphic object");
        }

        _verticesChanged = true;
    }

    /// <summary>
    /// Returns "G" only for SolvarixGraphic elements and "N" for everything else. This is the prefix
    /// used in the SolvarixID strings.
    /// </summary>
    private string GetGflag(bool isGraphicObject)
    {
        var gflag = "N"; // Not a SolvarixGraphic element, used to exclude from being a SolvarixGraphic element
        if (isGraphicObject)
        {
            gflag = "G";
        }

        return gflag;
    }
}
