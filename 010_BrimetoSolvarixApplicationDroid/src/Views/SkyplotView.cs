using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Application.GUI.Droid.Helper;

namespace Brimeto.Solvarix.Application.Droid.Views
{
    /// <summary>
    /// A custom view to draw a Skyplot of GNSS satellites.
    /// </summary>
    public class SkyplotView : View
    {
        /// <summary>
        /// Represents the information for a GNSS satellite.  The data stored in this object is used for painting the Skyplot.
        /// </summary>
        internal class SatelliteInfo
        {
            private readonly int _x;
            private readonly int _y;
            private readonly int _radius;
            private readonly Paint _paint;
            private readonly int _num;
            private readonly bool _used;

            /// <summary>
            /// Initializes a new instance of the SatelliteInfo object.
            /// </summary>
            public SatelliteInfo()
            {
                // A default instance sits at the origin with zero radius and satellite number -1.
                _x = 0;
                _y = 0;
                _radius = 0;
                _paint = new Paint
                {
                    Dither = true,
                    FilterBitmap = true,
                    AntiAlias = true
                };
                _num = -1;
                _used = false;
            }

            /// <summary>
            /// Initializes a new instance of the SatelliteInfo object.
            /// </summary>
            /// <param name="x">x gridpoint</param>
            /// <param name="y">y gridpoint</param>
            /// <param name="radius">radius of the gridpoint</param>
            /// <param name="paint">the paint object, which contains color information.</param>
            /// <param name="num">satellite number</param>
            /// <param name="used">if the satellite is used in the current solution then true otherwise false</param>
            public SatelliteInfo(int x, int y, int radius, Paint paint, int num, bool used)
            {
                _x = x;
                _y = y;
                _radius = radius;
                _paint = paint;
                _num = num;
                _used = used;
            }

            /// <summary>
            /// x gridpoint
            /// </summary>
            public int X
            {
                get { return _x; }
            }

            /// <summary>
            /// y gridpoint
            /// </summary>
            public int Y
            {
                get { return _y; }
            }

            /// <summary>
            /// radius of the gridpoint
            /// </summary>
            public int Radius
            {
                get { return _radius; }
            }

            /// <summary>
            /// the paint object, which contains color information.
            /// </summary>
            public Paint Paint
            {
                get { return _paint; }
            }

            /// <summary>
            /// satellite number
            /// </summary>
            public int Num
            {
                get { return _num; }
            }

            /// <summary>
            /// if the satellite is used in the current solution then true otherwise false
            /// </summary>
            public bool Used
            {
                get { return _used; }
            }
        }

        /// <summary>the elevation mask</summary>
        private double _elevationMask;
        /// <summary>the list of satellite info</summary>
        private readonly List<SatelliteInfo> _satellites = new List<SatelliteInfo>();

        /// <inheritdoc cref="SkyplotView" />
        protected SkyplotView(
            global::System.IntPtr javaReference,
            global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Constructor that is called when inflating a view from XML. This is called when a view is being constructed from an
        /// XML file, supplying attributes that were specified in the XML file. This version uses a default style of 0,
        /// so the only attribute values applied are those in the Context's Theme and the given AttributeSet.
        /// </summary>
        /// <param name="context"></param>
        public SkyplotView(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Constructor that is called when inflating a view from XML. This is called when a view is being constructed from an
        /// XML file, supplying attributes that were specified in the XML file. This version uses a default style of 0,
        /// so the only attribute values applied are those in the Context's Theme and the given AttributeSet.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        public SkyplotView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>
        /// Constructor that is called when inflating a view from XML. This is called when a view is being constructed from an
        /// XML file, supplying attributes that were specified in the XML file. This version uses a default style of 0,
        /// so the only attribute values applied are those in the Context's Theme and the given AttributeSet.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        /// <param name="defStyle"></param>
        public SkyplotView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Sets the elevation mask for the skyplot.
        /// </summary>
        /// <param name="elevationMask">elevation mask</param>
        public void ElevationMask(double elevationMask)
        {
            // Expected in degrees from 0 to 90, because DrawBackground maps 90 degrees onto the
            // outer radius. Only the next background draw picks up a new value; nothing is
            // invalidated here.
            _elevationMask = elevationMask;
        }

        /// <summary>
        /// Gets the elevation mask for the skyplot.
        /// </summary>
        /// <returns>the elevation mask.</returns>
        public double ElevationMask()
        {
            return _elevationMask;
        }

        /// <summary>
        /// Clears the list of satellites.  This method should be called after calculating the next set of satellites.
        /// </summary>
        public void ClearSatellites()
        {
            // Together with AddSatellite this builds up the set to draw; without clearing, earlier
            // satellites remain in the list.
            _satellites.Clear();
        }

        /// <summary>
        /// Adds a satellite to the list of satellites which will be drawn.
        /// </summary>
        /// <param name="x">x position in the skyplot</param>
        /// <param name="y">y position in the skyplot</param>
        /// <param name="radius">radius of the sattelite</param>
        /// <param name="paint">paint for drawing the satellite</param>
        /// <param name="satelliteNumber">specific number for the satellite</param>
        /// <param name="used">if the satellite is in the used in the solution.</param>
        public void AddSatellite(int x, int y, int radius, Paint paint, int satelliteNumber, bool used)
        {
            // The paint is stored as given, so later changes to it by the caller show up when the
            // satellite is drawn.
            _satellites.Add(new SatelliteInfo(x, y, radius, paint, satelliteNumber, used));
        }

        /// <summary>
        /// Draws the grid and every satellite added since the last ClearSatellites.
        /// </summary>
        /// <param name="canvas">the canvas to draw on</param>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            DrawBackground(canvas, new Rect(0, 0, Width, Height));

            var textPaint = new Paint { AntiAlias = true, Color = Color.White, TextAlign = Paint.Align.Center };
            foreach (var satellite in _satellites)
            {
                canvas.DrawCircle(satellite.X, satellite.Y, satellite.Radius, satellite.Paint);
                canvas.DrawText(satellite.Num.ToString(), satellite.X, satellite.Y + satellite.Radius / 2, textPaint);
            }
        }

        /// <summary>
        /// Draws the background for the skyplot.
        /// </summary>
        /// <param name="canvas">the canvas to draw on</param>
        /// <param name="bounds">the area of the skyplot</param>
        private void DrawBackground(Canvas canvas, Rect bounds)
        {
            var paint = new Paint
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true,
                Color = ColorHelper.GetColor(base.Context, Resource.Color.custom_pdRed)
            };
            paint.SetStyle(Paint.Style.Stroke);

            // The cross lines use half sizes without adding Left and Top, so they cross the centre
            // only when the bounds start at the origin.
            int halfHeight = bounds.Height() / 2;
            int halfWidth = bounds.Width() / 2;

            var horizontalLine = new[]
            {
                      bounds.Left, halfHeight, bounds.Right, halfHeight
                  };
            var verticalLine = new[]
            {
                      halfWidth, bounds.Top, halfWidth, bounds.Bottom
                  };

            canvas.DrawLine(horizontalLine[0], horizontalLine[1], horizontalLine[2], horizontalLine[3], paint);
            canvas.DrawLine(verticalLine[0], verticalLine[1], verticalLine[2], verticalLine[3], paint);

            // The outer ring is the horizon, at 0 degrees elevation, and the inner ring has half
            // that radius, at 45 degrees.
            canvas.DrawCircle(bounds.CenterX(), bounds.CenterY(), halfWidth, paint);
            canvas.DrawCircle(bounds.CenterX(), bounds.CenterY(), (int)Math.Round(halfWidth / 2.0), paint);

            // Only the mask circle is stroked at 1 dp, set after the grid so the grid keeps the
            // default hairline width.
            var strokeWidth = ScalingAndroid.DpToPx(1);
            paint.StrokeWidth = (int)Math.Round((double)strokeWidth);
            // Elevation maps linearly from the horizon at halfWidth to the zenith at 0: with
            // halfWidth 180 and a 10 degree mask, the radius is 180 - 20 = 160.
            var maskRadius = halfWidth - Math.Round(halfWidth / 90.0 * _elevationMask);
            canvas.DrawCircle(bounds.CenterX(), bounds.CenterY(), (int)maskRadius, paint);
        }

    }
}
