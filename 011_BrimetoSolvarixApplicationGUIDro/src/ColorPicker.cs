/*
 * Provides a tappable color swatch view for a color picker, along with a checkerboard drawable
 * sized to sit behind the swatch as a transparency backdrop. In OnSizeChanged,
 * ColorPickerPanelView takes its padded area, insets it by one pixel into colorRect, and sizes an
 * AlphaPatternDrawable to that rectangle with squares of 5 density-independent pixels. The
 * drawable paints its white-and-gray checkerboard once into a cached bitmap whenever its bounds
 * change, and Draw only copies that bitmap. On a tap, PanelClicked is raised with the panel's
 * current Color wrapped in a ColorChangedEventArgs.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Brimeto.Solvarix.Application.GUI.Droid {
    /// <summary>
    /// Paints a checkerboard of alternating white and light-gray squares, rectangleSize pixels
    /// wide, cached as a bitmap the size of Bounds.
    /// </summary>
    public class AlphaPatternDrawable : Drawable {
        int rectangleSize = 10;
        /// <summary>
        /// This default Paint is used only to copy the cached bitmap onto the canvas; the two
        /// colored paints fill the squares.
        /// </summary>
        readonly Paint paint = new Paint();
        readonly Paint paintWhite = new Paint();
        readonly Paint paintGray = new Paint();

        int numRectanglesHorizontal;
        int numRectanglesVertical;

        Bitmap bitmap;

        public AlphaPatternDrawable(int rectangleSize) {
            this.rectangleSize = rectangleSize;

            paintWhite.Color = Color.Argb(0xFF, 0xFF, 0xFF, 0xFF);
            paintGray.Color = Color.Argb(0xFF, 0xCB, 0xCB, 0xCB);

        }


        public override void Draw(Canvas canvas) {
            canvas.DrawBitmap(bitmap, null, Bounds, paint);
        }



        protected override void OnBoundsChange(Android.Graphics.Rect bounds) {
            base.OnBoundsChange(bounds);

            int height = Bounds.Height();
            int width = Bounds.Width();

            // Worked example: width 23 with rectangleSize 10 gives 2 here. GeneratePatternBitmap
            // then loops j over 0..2 inclusive, so three columns cover 0..30 and the part past 23
            // falls outside the bitmap.
            numRectanglesHorizontal = (int)System.Math.Ceiling((double)(width / rectangleSize));
            numRectanglesVertical = (int)System.Math.Ceiling((double)(height / rectangleSize));

            // The pattern is rebuilt on every bounds change, and calling SetBounds is what
            // triggers this, so Draw always copies a bitmap matching the current size.
            GeneratePatternBitmap();
        }

        // This method draws a pattern
        // of rectangles stacked next to
        // each other.
        void GeneratePatternBitmap() {
            // Bitmap.CreateBitmap rejects zero or negative sizes, so empty bounds leave the
            // previous bitmap, or none, in place.
            if (Bounds.Width() <= 0 || Bounds.Height() <= 0) {
                return;
            }

            bitmap = Bitmap.CreateBitmap(Bounds.Width(), Bounds.Height(), Bitmap.Config.Argb8888);
            using (Canvas canvas = new Canvas(bitmap)) {

                Rect r = new Rect();
                // Each row starts with the opposite color of the row above, and each square flips
                // color from its left neighbor, which produces the checkerboard.
                bool verticalStartWhite = true;
                for (int i = 0; i <= numRectanglesVertical; i++) {

                    bool isWhite = verticalStartWhite;
                    for (int j = 0; j <= numRectanglesHorizontal; j++) {

                        // Coordinates are relative to the bitmap, not to Bounds; Draw stretches
                        // the whole bitmap onto Bounds.
                        r.Top = i * rectangleSize;
                        r.Left = j * rectangleSize;
                        r.Bottom = r.Top + rectangleSize;
                        r.Right = r.Left + rectangleSize;

                        canvas.DrawRect(r, isWhite ? paintWhite : paintGray);

                        isWhite = !isWhite;
                    }

                    verticalStartWhite = !verticalStartWhite;

                }
            }
        }

        public override void SetAlpha(int alpha) {

        }

        public override void SetColorFilter(ColorFilter cf) {

        }

        public override int Opacity {
            get {
                return 0;
            }
        }
    }

    public class ColorChangedEventArgs : EventArgs {
        Color color;

        public Color Color {
            get {
                return color;
            }
            set {
                color = value;
            }
        }
    }


    public class ColorPickerPanelView : Android.Views.View {

        public event PanelClickedEventHandler PanelClicked;

        private const float PANEL_SPACING = 1f;

        /// <summary>
        /// Pixels per density-independent pixel; it stays 1 until Init reads the display metrics,
        /// and it scales the checkerboard square size.
        /// </summary>
        float density = 1f;

        private Paint borderPaint;
        private Paint colorPaint;

        private RectF drawingRect;
        private RectF colorRect;

        private AlphaPatternDrawable alphaPattern;

        private Android.Graphics.Color borderColor = Android.Graphics.Color.Argb(0xFF, 110, 110, 110);
        private Android.Graphics.Color color = Android.Graphics.Color.Argb(0xFF, 0, 0, 0);

        protected ColorPickerPanelView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) {
            Init();
        }

        public ColorPickerPanelView(Context context) : this(context, null) {

        }

        public ColorPickerPanelView(Context context, IAttributeSet attrs) : this(context, attrs, 0) {

        }

        public ColorPickerPanelView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            Init();
        }



        /**
	 * Gets the currently selected color.
	 * 
	 * @return The currently selected color.
	 */
        public Color Color {
            get {
                return color;
            }
            set {
                color = value;
                Invalidate();
            }
        }

        /**
         * Gets the color of the border surrounding the panel.
         * 
         * @return The color of the border surrounding the panel.
         */
        public Color BorderColor {
            get {
                return borderColor;
            }
            set {
                borderColor = value;
                Invalidate();
            }
        }


        private void Init() {
            borderPaint = new Paint();
            colorPaint = new Paint();

            // For example, a density of 2.0 makes the squares 10 pixels wide in SetUpColorRect.
            density = Context.Resources.DisplayMetrics.Density;

        }


        protected override void OnSizeChanged(int w, int h, int oldw, int oldh) {

            base.OnSizeChanged(w, h, oldw, oldh);

            // drawingRect is the view area inside the padding; SetUpColorRect reads it, so it has
            // to be assigned before that call.
            drawingRect = new RectF() {
                Left = PaddingLeft,
                Right = w - PaddingRight,
                Top = PaddingTop,
                Bottom = h - PaddingBottom
            };

            SetUpColorRect();
        }

        private void SetUpColorRect() {

            RectF r = this.drawingRect;

            // Shrinks the area by one pixel on each side: a 100 by 40 view without padding gives
            // colorRect from (1,1) to (99,39).
            float left = r.Left + 1;
            float top = r.Top + 1;
            float bottom = r.Bottom - 1;
            float right = r.Right - 1;

            alphaPattern = new AlphaPatternDrawable((int)(5 * density));

            colorRect = new RectF(left, top, right, bottom);

            // SetBounds triggers OnBoundsChange on the drawable, which builds the checkerboard
            // bitmap at this size.
            alphaPattern.SetBounds(
                (int)Math.Round(colorRect.Left),
                (int)Math.Round(colorRect.Top),
                (int)Math.Round(colorRect.Right),
                (int)Math.Round(colorRect.Bottom)
            );
        }

        public override bool OnTouchEvent(MotionEvent e) {

            // Down is accepted so that the Up of the same gesture arrives here; PanelClicked is
            // raised once per tap, on Up.
            switch (e.Action) {

                case MotionEventActions.Down:
                    base.OnTouchEvent(e);
                    return true;
                case MotionEventActions.Up:
                    if (PanelClicked != null) {
                        // Each tap gets a fresh args object carrying the current field value, with
                        // this panel as the sender.
                        PanelClicked(this, new ColorChangedEventArgs() { Color = this.color });
                    }
                    break;
            }

            // Up falls through to here as well, so the base View still handles the release after
            // PanelClicked has been raised.
            return base.OnTouchEvent(e);
        }

    }
}
