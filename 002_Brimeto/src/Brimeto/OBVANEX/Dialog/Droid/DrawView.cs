/*
 * Captures a line drawn by touch, smoothing it into quadratic curves for display while recording
 * each stroke as a list of start/end point pairs. OnTouchEvent starts a new stroke on Down and
 * extends both the path and the latest stroke on Move and Up, and OnDraw paints a dashed grey
 * guide line followed by the black path. The recorded strokes, view size and flags are written to
 * and read from a Bundle, and a restore sets a flag that rebuilds the path on the next draw. Clear
 * drops both the path and the strokes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Color = Android.Graphics.Color;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    /// <summary>
    /// The DrawView has been adapted from https://developer.xamarin.com/recipes/android/other_ux/pen_and_ink/sketch/
    /// Tool is used to affix a valid line of symmetry by allowing the driver to draw a line their machine should take during piling operations.
    /// </summary>
    public partial class DrawView : View
    {
        #region Member Variables

        /// <summary>
        /// One paint is shared by the guide line and the ink, so OnDraw resets its color, width and
        /// dash effect before each use.
        /// </summary>
        private readonly Paint _paint = new Paint
        {
            Dither = true,
            FilterBitmap = true,
            AntiAlias = true
        };
        private Path _path = new Path();
        /// <summary>
        /// Gains one stroke per touch-down, and each stroke gains one segment per smoothed step.
        /// </summary>
        private LineSegmentList _currentDrawnStrokes = new LineSegmentList();

        /// <summary>
        /// Last raw touch position, used as the control point of the next curve.
        /// </summary>
        private float _previousX, _previousY;
        private float _previousWidth, _previousHeight;
        /// <summary>
        /// Set by RestoreInstanceState and consumed once by the next OnDraw.
        /// </summary>
        private bool _restorePending;

        #endregion

        #region Properties

        public bool IsCleared { get; set; }

        public bool IsDrawn { get; set; }

        #endregion

        #region Constructors

        public DrawView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public DrawView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        #endregion

        #region Event Methods

        private void Init()
        {
            _paint.AntiAlias = true;

            // When the view is initiated, blank out any markings and deactivate "Active" state
            IsDrawn = false;
            IsCleared = false;

            // Initial state of drawing will be blank
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.StrokeJoin = Paint.Join.Round;
            _path = new Path();

            SetBackgroundColor(Color.White);
        }

        /// <inheritdoc />
        public void Clear()
        {
            // Invalidate only schedules a redraw, so the later OnDraw sees the fresh empty path
            // and returns before drawing ink.
            _path.Dispose();
            Invalidate();
            _path = new Path();

            IsDrawn = false;

            // Clearing the list of line segments clears all the strokes.
            _currentDrawnStrokes.Clear();

            IsCleared = true;
        }

        /// <summary>
        /// Handles touching the DrawView
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool OnTouchEvent(MotionEvent e)
        {
            var x = e.GetX();
            var y = e.GetY();

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    IsDrawn = true;

                    // A new stroke must exist before Update, because Update appends to the last
                    // stroke.
                    _currentDrawnStrokes.Add(new System.Collections.Generic.List<Tuple<PointF, PointF>>());

                    // A zero-length segment ensures that a tap with no movement is still recorded.
                    Update(x, y, x, y);

                    _previousX = x;
                    _previousY = y;

                    IsCleared = false;

                    _path.MoveTo(x, y);

                    return true;

                case MotionEventActions.Move:
                case MotionEventActions.Up:

                    var historySize = e.HistorySize;
                    float stopX, stopY;

                    // Move events can batch several earlier samples, and walking them keeps the
                    // curve from skipping points.
                    for (var i = 0; i < historySize; i++)
                    {
                        var historicX = e.GetHistoricalX(i);
                        var historicY = e.GetHistoricalY(i);

                        // The curve ends at the midpoint and bends toward the previous raw point:
                        // previous (10,20) and sample (30,40) give an end of (20,30) with control
                        // (10,20).
                        MidPoint(_previousX, _previousY, historicX, historicY, out stopX, out stopY);

                        _path.QuadTo(_previousX, _previousY, stopX, stopY);

                        Update(_previousX, _previousY, stopX, stopY);

                        _previousX = historicX;
                        _previousY = historicY;
                    }

                    MidPoint(_previousX, _previousY, x, y, out stopX, out stopY);

                    _path.QuadTo(_previousX, _previousY, stopX, stopY);

                    Update(_previousX, _previousY, stopX, stopY);

                    _previousX = x;
                    _previousY = y;

                    break;
                default:
                    // Other actions, such as a cancel, are not consumed and trigger no redraw.
                    return false;
            }

            Invalidate();

            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add a new line segment to be drawn in the DrawView
        /// </summary>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        private void Update(float startX, float startY, float endX, float endY)
        {
            // Last() needs at least one stroke, which a Down event adds first.
            _currentDrawnStrokes.Last().Add(Tuple.Create(new PointF(startX, startY), new PointF(endX, endY)));
        }

        private static void MidPoint(float x1, float y1, float x2, float y2, out float midPointX, out float midPointY)
        {
            midPointX = (x1 + x2) / 2;
            midPointY = (y1 + y2) / 2;
        }

        #endregion

        /// <inheritdoc />
        protected override void OnDraw(Canvas canvas)
        {
            if (_restorePending)
            {
                _restorePending = false;
                RestorePathFromStrokes();
            }

            _paint.Color = Color.LightGray;
            _paint.StrokeWidth = 2;

            _paint.SetPathEffect(new DashPathEffect(new float[2] {10, 5 }, 0));

            // The guide spans 10% to 90% of the width at 70% of the height. For a 1000×500 view it
            // runs from x=100 to x=900 at y=350.
            var left = (float)(Width * 0.1);

            // Dashed guide line across the canvas
            var middle = (float)(Height * 0.7);
            canvas.DrawLine(left, middle, Width - left, middle, _paint);

            // The dash effect is removed so that the ink path draws as a solid line.
            _paint.SetPathEffect(null);

            if (_path.IsEmpty) return;

            _paint.Color = Color.Black;
            _paint.StrokeWidth = 10;

            canvas.DrawPath(_path, _paint);
        }

        public void SaveInstanceState(Bundle bundle)
        {
            bundle.PutBoolean("isCleared", IsCleared);

            // When there are no strokes, only the cleared flag is saved.
            if (_currentDrawnStrokes.Count == 0)
                return;

            bundle.PutFloat("width", Width);
            bundle.PutFloat("height", Height);
            bundle.PutBoolean("isDrawn", IsDrawn);
            _currentDrawnStrokes.Write(bundle);
        }

        public bool RestoreInstanceState(Bundle bundle)
        {
            if (bundle == null || !bundle.ContainsKey("isCleared"))
                return false;

            IsCleared = bundle.GetBoolean("isCleared");
            // A cleared view restores as empty and ignores any stroke keys.
            if (IsCleared)
                return true;

            _previousWidth = bundle.GetFloat("width");
            _previousHeight = bundle.GetFloat("height");

            IsDrawn = bundle.GetBoolean("isDrawn");
            _currentDrawnStrokes.Read(bundle);
            // The path rebuild waits for the next OnDraw and is skipped when no strokes were read.
            _restorePending = _currentDrawnStrokes.Count > 0;
            return true;
        }
    }
}
