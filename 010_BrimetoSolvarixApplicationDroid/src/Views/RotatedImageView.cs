using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace Brimeto.Solvarix.Application.Droid.Views
{
    /// <summary>
    /// Represents a custom image view that can be rotated.
    /// </summary>
    public class RotatedImageView : ImageView
    {
        /// <summary>The thumbnail width</summary>
        private double _w;
        /// <summary>The thumbnail height</summary>
        private double _h;
        /// <summary>The matrix values</summary>
        private readonly float[] _values = new float[9];

        /// <summary>Initializes a new instance of the <see cref="RotatedImageView"/> class.</summary>
        /// <param name="javaReference">The JNI handle to the underlying Java instance.</param>
        /// <param name="transfer">Description of javaReference's ownership.</param>
        protected RotatedImageView(
            global::System.IntPtr javaReference,
            global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RotatedImageView"/> class.
        /// </summary>
        /// <param name="context">The view's running context.</param>
        public RotatedImageView(Context context) : base(context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RotatedImageView"/> class.
        /// </summary>
        /// <param name="context">The view's running context.</param>
        /// <param name="attrs">The view's attribute set.</param>
        public RotatedImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RotatedImageView"/> class.
        /// </summary>
        /// <param name="context">The view's running context.</param>
        /// <param name="attrs">The view's attribute set.</param>
        /// <param name="defStyleAttr">The view's style attribute.</param>
        public RotatedImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RotatedImageView"/> class.
        /// </summary>
        /// <param name="context">The view's running context.</param>
        /// <param name="attrs">The view's attribute set.</param>
        /// <param name="defStyleAttr">The view's style attribute.</param>
        /// <param name="defStyleRes">The view's style resource.</param>
        public RotatedImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>Checks for the drawable.</summary>
        /// <returns><c>true</c> if the drawable is valid; otherwise, <c>false</c>.</returns>
        private bool CheckForDrawable()
        {
            Drawable drawable = Drawable;
            if (drawable == null)
                return false;
            int intrinsicWidth = drawable.IntrinsicWidth;
            int intrinsicHeight = drawable.IntrinsicHeight;
            // Zero or negative intrinsic sizes, as with a plain colour drawable, would make the
            // aspect ratio in OnMeasure undefined, so the base behaviour is used instead.
            if (intrinsicWidth <= 0 || intrinsicHeight <= 0)
                return false;
            // Converts the view rotation from degrees to radians. The bounding box of the rotated
            // drawable is |cos|*h + |sin|*w tall and |sin|*h + |cos|*w wide; at 90 degrees a
            // 200x100 drawable gives a 100x200 box.
            double d = Rotation / 180f * Math.PI;
            _h = Math.Abs(Math.Cos(d)) * intrinsicHeight + Math.Abs(Math.Sin(d)) * intrinsicWidth;
            _w = Math.Abs(Math.Sin(d)) * intrinsicHeight + Math.Abs(Math.Cos(d)) * intrinsicWidth;
            return true;
        }

        /// <inheritdoc />
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (CheckForDrawable())
            {
                // Passing int.MaxValue as the default means an UNSPECIFIED spec yields
                // int.MaxValue, leaving MaxWidth or MaxHeight to cap the size.
                var width = GetDefaultSize(int.MaxValue, widthMeasureSpec);
                var height = GetDefaultSize(int.MaxValue, heightMeasureSpec);
                width = Math.Min(width, MaxWidth);
                height = Math.Min(height, MaxHeight);
                // Keeps the rotated aspect ratio: with a 1000x500 space and d = 2, the size
                // becomes 1000x500; with d = 0.5 it becomes 250x500.
                double d = _w / _h;
                int suggestedMinimumWidth = (int)Math.Min(width, height * d);
                int suggestedMinimumHeight = (int)Math.Min(height, width / d);
                SetMeasuredDimension(suggestedMinimumWidth, suggestedMinimumHeight);
            }
            else
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <inheritdoc />
        protected override void OnDraw(Canvas canvas)
        {
            if (CheckForDrawable())
            {
                int measuredWidth = MeasuredWidth;
                int measuredHeight = MeasuredHeight;
                // Takes the uniform scale that fits the rotated bounding box inside the measured
                // size.
                float scale = (float)Math.Min(measuredWidth / _w, measuredHeight / _h);
                ImageMatrix.GetValues(_values);
                // ImageMatrix already applies the image view's own scale, held in entries 0 and 4,
                // so ScaleX and ScaleY correct it to the wanted scale rather than multiply it.
                ScaleX = scale / _values[0];
                ScaleY = scale / _values[4];
            }
            base.OnDraw(canvas);
        }

        /// <inheritdoc cref="RotatedImageView" />
        public override float Rotation
        {
            set
            {
                // Rotating changes the bounding box and so the measured size, so a new layout pass
                // is requested.
                base.Rotation = value;
                RequestLayout();
            }
        }
    }
}
