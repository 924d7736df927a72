using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Android.Views.InputMethods;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    /// <summary>
    /// A touch based drawing component which interacts with 
    /// the android touch screen.
    /// </summary>
    public partial class Draw_SkView : View
    {
        //Used for touch processing
        private float StartX;
        private float StartY;
        private readonly Paint _paint = new Paint
        {
            Dither = true,
            FilterBitmap = true,
            AntiAlias = true
        }; //Defines draw parameters for the view.
        private Path _path = new Path(); //Defines a path to store the drawn image
        private bool _restorePending; //Set when restored line segments still have to be drawn
        #region Save Image Variables
        private LineSegmentList _lineSegmentList = new LineSegmentList();
        private bool _isCleared;
        private bool _isDrawn;
        private float _originalWidth;
        private float _originalHeight;


        public bool IsCleared
        {
            get
            {
                return _isCleared;
            }
            set
            {
                _isCleared = value;
            }
        }
        public bool IsDrawn
        {
            get
            {
                return _isDrawn;
            }
            set
            {
                _isDrawn = value;
            }
        }
        #endregion

        public Draw_SkView(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
            Initialize();
        }

        public Draw_SkView(Context context, IAttributeSet attrs, int defStyle) :
            base(context, attrs, defStyle)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes the draw parameters for the view.
        /// </summary>
        private void Initialize()
        {

            // Round joins keep corners smooth where the many short curves of a stroke meet.
            _paint.AntiAlias = true; //Creates lines without aliasing
            _paint.SetStyle(Paint.Style.Stroke); //Shape drawn is a line
            _paint.StrokeJoin = Paint.Join.Round; //Join the drawn points with a round shape
            _path = new Path();
            IsDrawn = false;
            IsCleared = false;
            SetBackgroundColor(Color.White); //Sets background to white
        }

        /// <summary>
        /// This method will clear the path of anything drawn
        /// on the view.
        /// 
        /// <para>Clear does NOT clear the background color.
        /// Use <see cref="Initialize"/></para>
        /// </summary>
        public void Clear()
        {
            // The old native path is released before being replaced, and the strokes are emptied
            // so a later save stores no segments.
            _path.Dispose();
            _lineSegmentList.Clear();
            _path = new Path();
            Invalidate();
            IsCleared = true;
            IsDrawn = false;
        }

        /// <summary>
        /// Overrides the the onTouch event.
        /// This method will process the user
        /// touch events and draw a line.
        /// </summary>
        /// <param name="e">The motion event of the touch screen</param>
        /// <returns></returns>
        public override bool OnTouchEvent(MotionEvent e)
        {
            float x1 = e.GetX();
            float y1 = e.GetY();

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    //Once user has started drawing, enable save and set canvas
                    //hasn't been cleared.
                    IsDrawn = true;
                    _path.MoveTo(x1, y1);
                    StartX = x1;
                    // Opens a new stroke; AddLineSegment always appends to the last stroke, so
                    // every later Move or Up segment belongs to this one until the next Down.
                    _lineSegmentList.Add(new List<Tuple<PointF, PointF>>());
                    IsCleared = false;
                    StartY = y1;
                    // A zero-length segment records the touch-down point, so a tap with no
                    // movement still leaves a stroke with one entry.
                    AddLineSegment(x1, y1, x1, y1);
                    return true;
                case MotionEventActions.Move:
                // Up is handled like Move so the last stretch up to the lift point is added to the
                // path and the recorded segments.
                case MotionEventActions.Up:
                    var historySize = e.HistorySize;
                    // Batched historical points come before the current one, so they are drawn
                    // first to keep the curve in touch order.
                    for (var i = 0; i < historySize; i++)
                    {
                        var historicalX = e.GetHistoricalX(i);
                        var historicalY = e.GetHistoricalY(i);
                        // Each curve ends at the midpoint between the previous and the current
                        // point and uses the previous point as control. Example: previous (10,20),
                        // current (30,40) gives the end point (20,30).
                        Dot(StartX, StartY, historicalX, historicalY, out float x2, out float y2);
                        _path.QuadTo(StartX, StartY, x2, y2);
                        AddLineSegment(StartX, StartY, x2, y2);
                        // The start moves to the raw point, not the midpoint, so it serves as the
                        // control point of the next curve.
                        StartX = historicalX;
                        StartY = historicalY;
                    }
                    Dot(StartX, StartY, x1, y1, out float x3, out float y3);
                    _path.QuadTo(StartX, StartY, x3, y3);
                    AddLineSegment(StartX, StartY, x3, y3);
                    StartX = x1;
                    StartY = y1;
                    break;
                // Returning false for other actions lets them go on to other handlers and skips
                // the redraw.
                default:
                    return false;
            }
            Invalidate(); // Will call the draw canvas method.
            return true;
        }

        /// <summary>
        /// Add the specified pair of points to the list of
        /// pairs of points that define the individual line segments
        /// of the signature.
        /// </summary>
        /// <param name="startX">Line beginning X coordinate</param>
        /// <param name="startY">Line beginning Y coordinate</param>
        /// <param name="endX">Line ending X coordinate</param>
        /// <param name="endY">Line ending Y coordinate</param>
        private void AddLineSegment(float startX, float startY, float endX, float endY)
        {
            // Needs at least one stroke in the list, so it must only be called after a Down has
            // added one.
            _lineSegmentList.Last().Add(Tuple.Create(new PointF(startX, startY), new PointF(endX, endY)));
        }

        /// <summary>
        /// Averages the previous X,Y coordinates with the current
        /// ones.
        /// </summary>
        /// <param name="x1">Previous X coordinates</param>
        /// <param name="y1">Previous Y coordinates</param>
        /// <param name="x2">Current X coordintes</param>
        /// <param name="y2">Current Y Coordinates</param>
        /// <param name="x3">Averaged X</param>
        /// <param name="y3">Averaged Y</param>
        private static void Dot(float x1, float y1, float x2, float y2, out float x3, out float y3)
        {
            x3 = (x1 + x2) / 2;
            y3 = (y1 + y2) / 2;
        }

        /// <summary>
        /// This method will draw a path on the canvas.
        /// Using the _path variable.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            // Restored segments are only rebuilt into the path at the first draw after a restore,
            // and the flag is cleared first so that happens once.
            if (_restorePending)
            {
                _restorePending = false;
                RebuildPath();
            }
            _paint.Color = Color.LightGray;
            _paint.StrokeWidth = 2;
            _paint.SetPathEffect(new DashPathEffect(new float[] { 10, 5 }, 0));
            _paint.SetPathEffect(null);
            //Detect whether the path is clear or not, if the 
            //path is clear, don't draw it.
            if (_path.IsEmpty)
                return;
            //Draw the path.
            _paint.Color = Color.Black;
            _paint.StrokeWidth = 10;
            canvas.DrawPath(_path, _paint);
        }

        /// <summary>
        /// Gets the bitmap image of the drawn on canvas.
        /// </summary>
        /// <returns></returns>
        public Bitmap GetDrawingImage()
        {
            // The bitmap has the view's current size; if the view has not been laid out yet its
            // width or height is zero and creating the bitmap fails.
            var b = Bitmap.CreateBitmap(Width, Height,
                  Bitmap.Config.Argb8888);
            //Draw a white background on the canvas.
            _paint.StrokeWidth = 10;
            _paint.Color = Color.Black;
            using (Canvas c1 = new Canvas(b))
            {
                // The white fill is needed because a new Argb8888 bitmap starts transparent.
                c1.DrawColor(Color.White);
                c1.DrawPath(_path, _paint);
            }
            return b;
        }

        /// <summary>
        /// <para>Save the instance state of the view,
        /// so the drawing can be restored when the view is
        /// recreated.</para>
        /// </summary>
        /// <param name="bundle"></param>
        public void SaveInstanceState(Bundle bundle)
        {
            bundle.PutBoolean("isCleared", IsCleared);
            // With no strokes only the cleared flag is stored; size, drawn state and segments are
            // skipped.
            if (_lineSegmentList.Count == 0)
                return;
            // The view's size at save time is stored with the segments, because the recreated view
            // may have a different size.
            bundle.PutFloat("width", Width);
            bundle.PutFloat("height", Height);
            bundle.PutBoolean("isDrawn", IsDrawn);
            _lineSegmentList.Write(bundle);
        }
        /// <summary>
        /// <para>Restore the instance state of the view
        /// from a previously saved state.</para>
        /// </summary>
        /// <param name="bundle"></param>
        public bool RestoreInstanceState(Bundle bundle)
        {
            if (bundle == null)
                return false;
            // A bundle without the cleared key holds no state from SaveInstanceState, so nothing
            // is restored.
            if (!bundle.ContainsKey("isCleared"))
                return false;
            bool imageClear = bundle.GetBoolean("isCleared");
            if (IsCleared != imageClear)
            {
                IsCleared = imageClear;
            }
            // A cleared drawing is restored as cleared only; stored segments are not read.
            if (IsCleared)
                return true;
            _originalWidth = bundle.GetFloat("width");
            _originalHeight = bundle.GetFloat("height");
            _isDrawn = bundle.GetBoolean("isDrawn");
            _lineSegmentList.Read(bundle);
            // The path is rebuilt at the next draw only when at least one stroke was read.
            _restorePending = _lineSegmentList.Count > 0;
            return true;
        }
    }
}
