/*
 * Recomputes the geographic corners of each raster in a collection, then has the map view draw the
 * collection. RasterRedrawJob holds the owning fragment and the collection.
 * UpdateRasterBoundsAndDraw converts each raster's grid extent into degree-based corners through
 * the fragment's coordinate system, draws, disposes the collection and clears the map's moved
 * flag. SolvarixPropertyFragment reapplies strings on every resume and pads views below the status
 * bar and action bar.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.MapView.Core;

namespace Brimeto.Solvarix.Application.Droid
{
    internal partial class MapViewFragment : SolvarixPropertyFragment
    {
        private sealed partial class RasterRedrawJob
        {
            // The fragment and the raster collection this redraw works on.
            internal MapViewFragment fragment;
            internal RasterCollection rcol;

            /// <summary>
            /// Both fields must be set before this call. An empty rasterlist skips the loop, but
            /// the collection is still drawn and disposed, and the moved flag is still cleared.
            /// </summary>
            internal void UpdateRasterBoundsAndDraw()
            {
                foreach (rastermap raster in rcol.rasterlist)
                {
                    // Corners follow the grid extent: left uses xorg, right uses xend, upper uses
                    // yend and lower uses yorg, all at the raster's own height.
                    earthcoord upperLeft = fragment._intaface.CoordinateSystem.DeriveWGS84FromCoord(
                        new coord(raster.xorg, raster.yend, raster.height));
                    earthcoord lowerLeft = fragment._intaface.CoordinateSystem.DeriveWGS84FromCoord(
                        new coord(raster.xorg, raster.yorg, raster.height));
                    earthcoord upperRight = fragment._intaface.CoordinateSystem.DeriveWGS84FromCoord(
                        new coord(raster.xend, raster.yend, raster.height));
                    earthcoord lowerRight = fragment._intaface.CoordinateSystem.DeriveWGS84FromCoord(
                        new coord(raster.xend, raster.yorg, raster.height));
                    // Latitude and longitude come back in radians and are stored in degrees, e.g.
                    // 0.5 rad becomes about 28.65°; altitude is copied unchanged.
                    raster.GeoBB.UpperLeft = new Coordinate(SolvarixUnits.RadiansToDegrees(upperLeft.lat),
                        SolvarixUnits.RadiansToDegrees(upperLeft.lon), upperLeft.alt);
                    raster.GeoBB.LowerLeft = new Coordinate(SolvarixUnits.RadiansToDegrees(lowerLeft.lat),
                        SolvarixUnits.RadiansToDegrees(lowerLeft.lon), lowerLeft.alt);
                    raster.GeoBB.UpperRight = new Coordinate(SolvarixUnits.RadiansToDegrees(upperRight.lat),
                        SolvarixUnits.RadiansToDegrees(upperRight.lon), upperRight.alt);
                    raster.GeoBB.LowerRight = new Coordinate(SolvarixUnits.RadiansToDegrees(lowerRight.lat),
                        SolvarixUnits.RadiansToDegrees(lowerRight.lon), lowerRight.alt);
                }
                rcol.Draw(_iMapView);
                // Runs straight after drawing, so this job's collection cannot be drawn or updated
                // again.
                rcol.Dispose();
                _iMapView.MapWasMovedBefore = false;
            }
        }

        public interface MainActivityCallback
        {
            bool GNSSAutoscroll { get; set; }
            void InvalidateOptionsMenu();
            void LeaveAfterThumbnail();
            bool PointNumberAndCode(bool storePoint, Brimeto.Solvarix.Core.Model.TypesAndEnums.PointNumberAlertID source,
                object data);
            void ShowPointSelectionBar(System.Collections.Generic.List<int> pointList);
            bool SnapCurrentPoint(int nodeIndex);
            void FinishSnapPoints();
            void ResetFlagOfContextMenu();
        }
    }
    public abstract class SolvarixPropertyFragment : AndroidX.Fragment.App.Fragment
    {
        public override void OnResume()
        {
            base.OnResume();
            // Runs after the base resume, so subclasses refresh their text each time the fragment
            // returns to the foreground.
            ReferenceStrings();
        }
        public abstract void ReferenceStrings();
        public abstract void BackToScreen();
        protected Android.Views.View SetStatusBarPadding(Android.Views.View view)
        {
            view.SetPadding(0, GetStatusBarHeight(), 0, 0);
            return view;
        }
        protected Android.Views.View StatusAndActionBarPadding(Android.Views.View view)
        {
            // Top padding is the status bar height plus the action bar height, e.g. 63 + 147 = 210
            // px; SetPadding also sets left, right and bottom to zero.
            int paddingTop = GetStatusBarHeight() + base.Activity.ActionBar.Height;
            view.SetPadding(0, paddingTop, 0, 0);
            return view;
        }
        protected int GetStatusBarHeight()
        {
            int result = 0;
            int resourceId = base.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            // GetIdentifier returns 0 when no such system dimension exists, so the height stays 0
            // and no padding is added.
            if (resourceId > 0)
            {
                result = base.Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }
    }
}
