/*
 * Draws an HSV colour picker: a square filled with the current hue, and a hue bar along the right
 * edge with a tracker on each. The colour lives in the hue, sat, val and alpha fields.
 * OnSizeChanged lays out the two panels from the view size, OnDraw paints them from the fields,
 * and OnTouchEvent passes each Down or Move through MoveTrackerIfNeeded, which rewrites the fields
 * from the touch position. Every change, whether from a touch or from setting Color, redraws the
 * view and raises ColorChanged.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Brimeto.Solvarix.Application.GUI.Droid {
    /// <summary>
    /// Saturation/value square with a hue bar to its right. Touching or dragging in either panel
    /// picks a colour and reports it through ColorChanged.
    /// </summary>
    public class ColorPickerView : Android.Views.View {

        public event EventHandler<ColorChangedEventArgs> ColorChanged;

        /// <summary>
        /// Both sizes are in density-independent units and are multiplied by density wherever they
        /// are used.
        /// </summary>
        private const float HUE_PANEL_WIDTH = 30f;
        private const float PANEL_SPACING = 10f;

        /// <summary>
        /// Stays 1 until Init reads the display metrics.
        /// </summary>
        float density = 1f;

        /// <summary>
        /// Until Color is set, the picked colour is opaque black (value 0).
        /// </summary>
        private int alpha = 0xFF;
        private float hue = 360f;
        private float sat = 0f;
        private float val = 0f;

        private Paint satValPaint;
        private Paint huePaint;
        private Paint trackerPaint;

        private RectF drawingRect;
        private RectF satValRect;
        private RectF hueRect;

        /// <summary>
        /// Android calls this constructor when it recreates the managed wrapper, so it needs Init
        /// too.
        /// </summary>
        protected ColorPickerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
            Init();
        }

        public ColorPickerView(Context context) : this(context, null) {

        }

        public ColorPickerView(Context context, IAttributeSet attrs) : this(context, attrs, 0) {

        }

        public ColorPickerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            Init();
        }

        private void Init() {
            // With a density of 2, for example, the hue bar is 60 pixels wide and the gap is 20.
            density = Context.Resources.DisplayMetrics.Density;
            satValPaint = new Paint();
            huePaint = new Paint();
            trackerPaint = new Paint();
        }

        /// <summary>
        /// The colour now picked. Setting it moves the trackers to it and reports it through
        /// ColorChanged, as a pick does.
        /// </summary>
        public Color Color {
            get {
                // HSV carries no alpha, so alpha is kept separately and added back here.
                return Color.HSVToColor(alpha, new float[] { hue, sat, val });
            }
            set {
                float[] hsv = new float[3];
                Color.ColorToHSV(value, hsv);
                // Alpha comes from the colour itself, because ColorToHSV drops it.
                alpha = value.A;
                hue = hsv[0];
                sat = hsv[1];
                val = hsv[2];
                Invalidate();
                // The event is raised even when the new colour equals the old one.
                ColorChanged?.Invoke(this, new ColorChangedEventArgs() { Color = value });
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh) {
            base.OnSizeChanged(w, h, oldw, oldh);

            drawingRect = new RectF() {
                Left = PaddingLeft,
                Right = w - PaddingRight,
                Top = PaddingTop,
                Bottom = h - PaddingBottom
            };

            // The square takes the height of the view; the hue bar the rest of the width.
            float panelSide = drawingRect.Height();
            float hueWidth = HUE_PANEL_WIDTH * density;
            // The square is shrunk when it would overlap the hue bar. Example at density 2 with no
            // padding: a 250×200 view leaves 250-60-20 = 170, so the square is 170 wide; in a
            // 400×200 view it stays 200.
            if (panelSide > drawingRect.Width() - hueWidth - PANEL_SPACING * density)
                panelSide = drawingRect.Width() - hueWidth - PANEL_SPACING * density;

            satValRect = new RectF(drawingRect.Left, drawingRect.Top, drawingRect.Left + panelSide, drawingRect.Top + panelSide);
            // The hue bar always spans the full padded height, even when the square has been
            // shrunk.
            hueRect = new RectF(drawingRect.Right - hueWidth, drawingRect.Top, drawingRect.Right, drawingRect.Bottom);
        }

        protected override void OnDraw(Canvas canvas) {
            // Before the first layout the rectangles do not exist yet, so nothing is drawn.
            if (satValRect == null || hueRect == null)
                return;

            // The square is filled with the hue at full saturation and full value.
            satValPaint.Color = Color.HSVToColor(new float[] { hue, 1f, 1f });
            canvas.DrawRect(satValRect, satValPaint);

            // Hue bar: 360 at the top down to 0 at the bottom.
            float step = hueRect.Height() / 360f;
            // The bar is drawn as 360 strips, one per degree; a bar 180 high gives strips 0.5
            // wide. The step check skips drawing when the height is zero.
            for (int i = 0; i < 360 && step > 0; i++) {
                huePaint.Color = Color.HSVToColor(new float[] { 360f - i, 1f, 1f });
                canvas.DrawRect(new RectF(hueRect.Left, hueRect.Top + i * step, hueRect.Right, hueRect.Top + (i + 1) * step), huePaint);
            }

            trackerPaint.Color = Color.White;
            // Saturation runs left to right and value runs from 1 at the top to 0 at the bottom.
            // For example, sat 0.5 and val 0.25 in a 200 square put the tracker at 100, 150.
            canvas.DrawCircle(satValRect.Left + sat * satValRect.Width(), satValRect.Top + (1f - val) * satValRect.Height(), 6f * density, trackerPaint);
            // Hue 90 on a bar 200 high sits at (360-90)×200/360 = 150 below the top.
            float hueY = hueRect.Top + (360f - hue) * hueRect.Height() / 360f;
            canvas.DrawRect(new RectF(hueRect.Left, hueY - 2f * density, hueRect.Right, hueY + 2f * density), trackerPaint);
        }

        public override bool OnTouchEvent(MotionEvent e) {
            bool update = false;

            // Only Down and Move change the colour; Up and all other actions go to the base view.
            switch (e.Action) {
                case MotionEventActions.Down:
                case MotionEventActions.Move:
                    update = MoveTrackerIfNeeded(e.GetX(), e.GetY());
                    break;
            }

            // Returning true consumes the event. A Down outside both panels goes to the base view,
            // and if the base view does not consume it, the rest of that gesture is not delivered
            // here.
            if (update) {
                ColorChanged?.Invoke(this, new ColorChangedEventArgs() { Color = this.Color });
                Invalidate();
                return true;
            }

            return base.OnTouchEvent(e);
        }

        private bool MoveTrackerIfNeeded(float x, float y) {
            // The square is tested first; the layout keeps the two panels apart.
            if (satValRect != null && satValRect.Contains(x, y)) {
                // Clamping keeps the result between 0 and 1 when the touch lands exactly on an
                // edge of the rectangle.
                sat = Math.Clamp((x - satValRect.Left) / satValRect.Width(), 0f, 1f);
                val = 1f - Math.Clamp((y - satValRect.Top) / satValRect.Height(), 0f, 1f);
                return true;
            }

            if (hueRect != null && hueRect.Contains(x, y)) {
                // A touch a quarter of the way down the bar gives hue 360 - 0.25×360 = 270.
                hue = 360f - Math.Clamp((y - hueRect.Top) / hueRect.Height(), 0f, 1f) * 360f;
                return true;
            }

            // Touches in the gap or below the square pick nothing and are passed to the base view.
            return false;
        }
    }
}
