using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;
using Android.Opengl;
using Android.OS;
using Android.Runtime;
using Android.Util;
using OpenTK;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.MapCache;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        #region Private methods

        /// <summary>
        ///  Add copyright. Can be invisible
        /// </summary>
        private void UpdateCopyright()
        {
            if (m_dcLegendObjects == null || _context == null || m_dcLegendObjects.ContainsKey("copyrightText"))
            {
                return;
            }

            if (m_bFireUpdateCopyright || CurrentLayer == null || Height <= 0)
            {
                return;
            }

            if (_mapViewHelper == null)
            {
                _mapViewHelper = new MapViewHelper(_context);
            }

            _mapViewHelper.CopyrightTextScale = 0.75;

            VBOGraphicObject vboCopyright = new VBOGraphicObject() {Name = "2DText"};

            //compute endpoint
            var y = Height - m_iBottomBarHeight - MapViewHelper.DpToPx(4, Context);
            //copyright text
            var color = ColorHelper.GetColor(_context, Resource.Color.SolvarixTextColorDark);

            // Dark plain text is the default; up to MaxTileZoom the text switches to the light
            // colour with borders. For example, with MaxTileZoom 18, tile zoom 15 gives light
            // bordered text and 19 gives dark plain text.
            DrawingTextStyles textStyle = DrawingTextStyles.None;
            if (TileZoomLevel <= MaxTileZoom)
            {
                color = ColorHelper.GetColor(_context, Resource.Color.SolvarixTextColorLight);
                textStyle = DrawingTextStyles.Borders;
            }

            var iImageResourceId = -1;
            if (m_iBuffers != null && m_iBuffers.Length > 0)
            {
                iImageResourceId = (int) m_iBuffers[0];
            }

            BuildText(ref vboCopyright, iImageResourceId, CurrentLayer.Copyright, _mapViewHelper.CopyrightTextPosX, y, Width, _mapViewHelper.CopyrightTextPosHeight, color, _mapViewHelper.FontSizeSmall, textStyle, false, isCopyright: true, textScale: _mapViewHelper.CopyrightTextScale);

            if (vboCopyright.vboGraphicElements.Count > 0)
            {
                ((VBOTextObject) vboCopyright.vboGraphicElements[0]).textValue = string.Empty;
            }

            AddLegendElement(SolvarixRenderType.LegendText, vboCopyright, "copyrightText");
        }

        /// <summary>
        ///  Update the copyright
        /// </summary>
        private void UpdateCopyrightThreadSafe(SolvarixRenderType type)
        {
            Dictionary<string, VBOGraphicObject> dictLegendObj = GetSolvarixGraphicElementList(type, false);
            if (dictLegendObj.ContainsKey("copyrightText"))
            {
                VBOGraphicObject vboCopyright = dictLegendObj["copyrightText"];
                // A null entry or a missing layer leaves the entry untouched and only requests a
                // redraw.
                if (vboCopyright == null || CurrentLayer == null)
                {
                    Render = true;
                    return;
                }

                if (m_bFireUpdateCopyright)
                {
                    lock (dictLegendObj)
                    {
                        foreach (VBOObject obj in vboCopyright.vboGraphicElements)
                        {
                            DeleteGraphicObject(obj, true, false);
                        }

                        dictLegendObj.Remove("copyrightText");
                    }

                    Render = true;
                    return;
                }

                if (_context == null)
                {
                    return;
                }

                if (_mapViewHelper == null)
                {
                    _mapViewHelper = new MapViewHelper(_context);
                }

                // An entry with no elements cannot be rewritten. The key is removed first, because
                // otherwise UpdateCopyright would see it and return without building anything.
                if (vboCopyright.vboGraphicElements.Count == 0)
                {
                    dictLegendObj.Remove("copyrightText");
                    UpdateCopyright();
                    Render = true;
                    return;
                }

                lock (dictLegendObj)
                {
                    //compute endpoint
                    var y = Height - m_iBottomBarHeight - MapViewHelper.DpToPx(4, Context);
                    //copyright text
                    var color = ColorHelper.GetColor(_context, Resource.Color.SolvarixTextColorDark);

                    var textStyle = DrawingTextStyles.None;
                    if (TileZoomLevel <= MaxTileZoom)
                    {
                        color = ColorHelper.GetColor(_context, Resource.Color.SolvarixTextColorLight);
                        textStyle = DrawingTextStyles.Borders;
                    }

                    int iImageResourceId = -1;
                    // The existing texture id is reused so StoreText draws into the same texture
                    // instead of needing a new one.
                    if (vboCopyright.vboGraphicElements.Count > 0)
                    {
                        iImageResourceId = (int) vboCopyright.vboGraphicElements[0].TextureId;
                    }

                    StoreText(ref vboCopyright, iImageResourceId, CurrentLayer.Copyright, _mapViewHelper.CopyrightTextPosX, y, Width, _mapViewHelper.CopyrightTextPosHeight, color, _mapViewHelper.FontSizeSmall, textStyle, false, true, _mapViewHelper.CopyrightTextScale);
                }
            }
            else
            {
                // When there is no entry yet, the full creation path is used, with all of its
                // guards.
                UpdateCopyright();
            }

            Render = true;
        }

        /// <summary>
        /// Returns {VAO, vertex buffer, next buffer}. The pools of 12 buffer names and 12 VAO names
        /// are generated only once, on the first call, and later calls reuse the same GL names.
        /// Because of this, iBufferIndex + 1 must stay below 12 and iBufferIndexVAO below 12.
        /// </summary>
        private uint[] InitBuffers(int iBufferIndex, int iBufferIndexVAO)
        {
            var iSelectedBuffers = new uint[3];

            if (m_iBuffersId == null)
            {
                m_iBuffersId = new uint[12];
                GL.GenBuffers(m_iBuffersId.Length, m_iBuffersId);
                CheckMapGLError();
            }

            if (m_iBuffersVAO == null)
            {
                m_iBuffersVAO = new uint[12];
                GL.GenVertexArrays(m_iBuffersVAO.Length, m_iBuffersVAO);
                CheckMapGLError();
            }

            iSelectedBuffers[0] = m_iBuffersVAO[iBufferIndexVAO];
            iSelectedBuffers[1] = m_iBuffersId[iBufferIndex];
            iSelectedBuffers[2] = m_iBuffersId[iBufferIndex + 1];
            return iSelectedBuffers;
        }

        /// <summary>
        ///  Display mapScaleRects
        /// </summary>
        /// <param name="iStepTextPos"></param>
        private void InitLegendRects(int iStepTextPos)
        {
            if (Height <= 0)
            {
                return;
            }

            VBOGraphicObject vboMapScaleRects = default(VBOGraphicObject);
            VBOGraphicObject vboMapScaleLineStrip = default(VBOGraphicObject);

            int iIndex = 0, iIndexVAO = 0;
            var endX = 0;
            var endY = Height - _mapViewHelper.ScaleBarOffset.Y - _mapViewHelper.LineHeight / 2 - _mapViewHelper.LineHeight / 4 - m_iBottomBarHeight;

            // The bar is split into 2, 3 or 4 equal parts depending on its length. For example,
            // 200 px gives 2 parts of 100, 300 px gives 3 parts of 100, and 600 px gives 4 parts
            // of 150.
            var iNbRects = 2;
            var iRectSizePx2 = iStepTextPos / 2;
            if (iStepTextPos >= 250)
            {
                if (iStepTextPos >= 500)
                {
                    iRectSizePx2 = iStepTextPos / 4;
                    iNbRects = 4;
                }
                else
                {
                    iRectSizePx2 = iStepTextPos / 3;
                    iNbRects = 3;
                }
            }

            StartLegend();
            vboMapScaleRects = new VBOGraphicObject();
            vboMapScaleRects.Name = "LegendRects";

            // Each rectangle uses VAO i and buffer pair 2i/2i+1. With 4 rectangles that covers
            // buffers 0–7 and VAOs 0–3, so the outline that follows gets buffers 8–9 and VAO 4.
            for (int iNbRectsBorder = 1; iNbRectsBorder <= iNbRects; iNbRectsBorder++)
            {
                DrawAlternatingRowRectangle(vboMapScaleRects, InitBuffers(iIndex, iIndexVAO), iNbRectsBorder, endX + _mapViewHelper.ScaleBarOffset.X, endY, iRectSizePx2, _mapViewHelper.LineHeight / 2);
                endX += iRectSizePx2;
                iIndex += 2;
                iIndexVAO++;
            }

            AddLegendElement(SolvarixRenderType.LegendMapScale, vboMapScaleRects, "LegendRects");

            vboMapScaleLineStrip = new VBOGraphicObject();
            vboMapScaleLineStrip.Name = "LegendLineStrip";
            // The unfilled outline spans the whole iStepTextPos width at half the line height,
            // framing the alternating rectangles drawn above.
            DrawRectangleVBO(ref vboMapScaleLineStrip, InitBuffers(iIndex, iIndexVAO), _mapViewHelper.ScaleBarOffset.X, endY, iStepTextPos, _mapViewHelper.LineHeight / 2f, ColorHelper.GetColor(_context, Resource.Color.SolvarixTextColorDark), 1f, filled: false);
            AddLegendElement(SolvarixRenderType.LegendMapScale, vboMapScaleLineStrip, "LegendLineStrip");
        }

        /// <summary>
        ///  Build a string + unit to fit real backround avaibale space
        /// </summary>
        /// <param name="dbPixelWidth"></param>
        /// <returns></returns>
        private string BuildDistanceValueString(double dbPixelWidth)
        {
            // The input is a distance in meters. Imperial formatting is handed to UnitFormatter
            // entirely; metric formatting picks the unit by size.
            string sLegend = string.Empty;
            if (Brimeto.Solvarix.MapView.Core.UnitFormatter.ImperialUnits)
            {
                sLegend = Brimeto.Solvarix.MapView.Core.UnitFormatter.DistanceStringImperial((float)dbPixelWidth);
                return sLegend;
            }

            // Metric examples traced through the branches below: 3000 gives "3 km", 250 gives "250
            // m", 5 gives "5.0 m", 0.25 gives "25.0 cm" and 0.005 gives "5.0 mm". The invariant
            // culture keeps '.' as the decimal separator whatever the device locale.
            if (dbPixelWidth >= 1000.0)
            {
                dbPixelWidth = dbPixelWidth / 1000.0;
                sLegend = dbPixelWidth.ToString("F0", System.Globalization.NumberFormatInfo.InvariantInfo) + " km";
            }
            else if (dbPixelWidth >= 10.0)
            {
                sLegend = dbPixelWidth.ToString("F0", System.Globalization.NumberFormatInfo.InvariantInfo) + " m";
            }
            else if (dbPixelWidth >= 1.0)
            {
                sLegend = dbPixelWidth.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo) + " m";
            }
            else if (dbPixelWidth >= 0.01)
            {
                dbPixelWidth = dbPixelWidth * 100.0;
                sLegend = dbPixelWidth.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo) + " cm";
            }
            else
            {
                dbPixelWidth = dbPixelWidth * 1000.0;
                sLegend = dbPixelWidth.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo) + " mm";
            }

            return sLegend;
        }

        /// <summary>
        /// Compute map scrool bar size
        /// </summary>
        private void UpdateMapScale()
        {
            // The first computation, flagged by m_bComputeCenter, measures from the default center
            // rather than the screen. The tile-X difference between the center and the projected
            // point is converted to pixels with 256 px per tile and divided by the same 1000
            // passed to Project.
            if (m_bComputeCenter)
            {
                var location = Brimeto.Solvarix.MapView.Core.Coordinate.Project(_defaultCenter.Latitude, _defaultCenter.Longitude, 90, 1000);
                var x1 = Descriptor.LongitudeToTileX(Zoom, _defaultCenter.Longitude);
                var x2 = Math.Abs(Descriptor.LongitudeToTileX(Zoom, location.Longitude) - x1);

                PixelsPerMeter = x2 * 256 / 1000;
            }
            else
            {
                // On later calls, the geodetic positions of the top-left and bottom-right screen
                // corners form a bounding box, and the screen width divided by its width in meters
                // gives PixelsPerMeter.
                var geoBoundingBox = new Brimeto.Solvarix.MapView.Core.GeographicBoundingBox();
                var pos = ScreenPointToPMGeodeticCoordinate(0, 0, true);
                geoBoundingBox.MinLatitude = pos.Latitude;
                geoBoundingBox.MinLongitude = pos.Longitude;

                pos = ScreenPointToPMGeodeticCoordinate(Width, Height, true);
                geoBoundingBox.MaxLatitude = pos.Latitude;
                geoBoundingBox.MaxLongitude = pos.Longitude;

                PixelsPerMeter = Width / geoBoundingBox.WidthMeters;
            }

            // The target bar length is 200 dp in pixels. SelectLimit's result is treated as a
            // distance in meters: it is later formatted as the label and here multiplied by
            // PixelsPerMeter to get a pixel width. For example, 500 at 0.4 px/m gives a 200 px
            // bar.
            m_dPixelsWithoutUnits = SelectLimit(MapViewHelper.DpToPx(50, _context) * 4);
            var viewBarWidthMeters = m_dPixelsWithoutUnits * PixelsPerMeter;

            var viewBarRectWidth = (int) viewBarWidthMeters;

            // Widths of 80 px or less, or 1000 px or more, rebuild nothing, so whatever legend was
            // built before stays on screen.
            if (viewBarRectWidth > 80 && viewBarRectWidth < 1000)
            {
                InitLegendRects(viewBarRectWidth);
                BuildLegend(viewBarRectWidth);
            }

            // Clearing the flag here makes every later call use the screen bounding box.
            m_bComputeCenter = false;
            CheckMapGLError();
        }

        /// <summary>
        ///  Build legend text 
        /// </summary>
        /// <param name="iStepTextPos"></param>
        private void BuildLegend(int iStepTextPos)
        {
            // The label is formatted from the same distance in meters that produced the bar width,
            // so the text always matches the bar that was drawn.
            var mapScaleText = BuildDistanceValueString(m_dPixelsWithoutUnits);

            bool hadLegend = false;
            lock (m_dcLegendObjects)
            {
                hadLegend = m_dcLegendObjects.ContainsKey("mapScaleText");
            }

            VBOGraphicObject vboLegendText;
            var endY = Height - _mapViewHelper.ScaleBarOffset.Y - _mapViewHelper.LineHeight - m_iBottomBarHeight;

            var color = ColorHelper.GetColor(_context, Resource.Color.SolvarixTextColorDark);
            DrawingTextStyles textStyle = DrawingTextStyles.None;
            if (!m_bFireUpdateCopyright && TileZoomLevel <= MaxTileZoom)
            {
                color = ColorHelper.GetColor(_context, Resource.Color.SolvarixTextColorLight);
                textStyle = DrawingTextStyles.Borders;
            }

            int iImageResourceId = -1;
            if (m_iBuffers != null && m_iBuffers.Length > 1)
            {
                iImageResourceId = (int)m_iBuffers[1];
            }

            // An existing label is rewritten in place: StoreText redraws its text, and its quad is
            // moved to follow the new bar end. Otherwise a new label is built and registered.
            if (hadLegend)
            {
                lock (m_dcLegendObjects)
                {
                    // The label sits just right of the bar end, half a line height past it, 7 dp
                    // above the text baseline, in a box of 50 × 22 dp.
                    var x = _mapViewHelper.ScaleBarOffset.X + iStepTextPos + _mapViewHelper.LineHeight / 2;
                    var y = endY - MapViewHelper.DpToPx(7, _context);
                    var width = MapViewHelper.DpToPx(50, _context);
                    var height = MapViewHelper.DpToPx(22, _context);

                    vboLegendText = m_dcLegendObjects["mapScaleText"];
                    StoreText(ref vboLegendText, iImageResourceId, mapScaleText, x, y, width, height, color, _mapViewHelper.FontSizeSmall, textStyle, false, true, 1);

                    // Four vertices (x, y, z) in the order bottom-left, bottom-right, top-left,
                    // top-right of the label box. The 12 floats take 48 bytes and overwrite the
                    // start of the first element's vertex buffer.
                    float[] f = new float[]{
                        x, y, 0, x + width, y, 0, x, y + height, 0, x + width, y + height, 0
                    };

                    GL.BindBuffer(BufferTarget.ArrayBuffer, vboLegendText.vboGraphicElements[0].VertexId);
                    CheckMapGLError();
                    GL.BufferSubData<float>(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(f.Length * 4), f);
                    CheckMapGLError();
                    // Unbinding afterwards keeps later GL calls from writing into the label's
                    // buffer by accident.
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    CheckMapGLError();
                }
            }
            else
            {
                vboLegendText = new VBOGraphicObject();
                vboLegendText.Name = "2DText";
                // This uses the same position and size as the in-place path above, so a rebuilt
                // label and an updated label land in the same spot.
                BuildText(ref vboLegendText, iImageResourceId, mapScaleText, _mapViewHelper.ScaleBarOffset.X + iStepTextPos + _mapViewHelper.LineHeight / 2, endY - MapViewHelper.DpToPx(7, _context), MapViewHelper.DpToPx(50, _context), MapViewHelper.DpToPx(22, _context), color, _mapViewHelper.FontSizeSmall, textStyle, false, isCopyright: true, textScale: 1);
                AddLegendElement(SolvarixRenderType.LegendText, vboLegendText, "mapScaleText");
            }
        }

        #endregion
    }
}
