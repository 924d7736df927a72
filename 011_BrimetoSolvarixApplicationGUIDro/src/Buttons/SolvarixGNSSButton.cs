/*
 * Draws a button with an optional numbered badge and, when switched on, a lower info row showing
 * the rover pole height and an RMS value. Callers change state through the Set and Stop methods,
 * which write into the nested BadgeContentGNSS holder and then call Invalidate. OnDraw reads that
 * holder back after refreshing its size-dependent values from the button's current Width and
 * Height. BadgeContentGNSS owns every paint, the antenna height bitmap and the layout numbers.
 * While the open modal is the GNSS calibration toolbox, the info row shows only the RMS part.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Application.GUI.Droid.Helper;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.GUI.Droid.Buttons
{
	public partial class SolvarixGNSSButton : SolvarixButton
    {
        /// <summary>
        /// Holds all badge state and drawing resources for this button. Each constructor creates
        /// one, so it is never null once OnDraw runs.
        /// </summary>
        protected readonly BadgeContentGNSS _badgeContentGNSS;

        /// <summary>
        /// Constructor the Xamarin.Android runtime uses when it wraps an existing Java view
        /// instance. It still has to build the badge holder, or OnDraw would dereference null.
        /// </summary>
        protected SolvarixGNSSButton(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _badgeContentGNSS = new BadgeContentGNSS(Context, Width, Height);
        }

        public SolvarixGNSSButton(Context context) : base(context)
        {
            _badgeContentGNSS = new BadgeContentGNSS(Context, Width, Height);
        }

        public SolvarixGNSSButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _badgeContentGNSS = new BadgeContentGNSS(Context, Width, Height);
        }

        public SolvarixGNSSButton(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            _badgeContentGNSS = new BadgeContentGNSS(Context, Width, Height);
        }

        /// <summary>
        /// Stores the count and requests a redraw. OnDraw shows the badge only for counts 0 to 98,
        /// so -1 (the default) hides it, and so does 99 or more.
        /// </summary>
        public virtual void SetBadgeCount(int count)
        {
            _badgeContentGNSS.BadgeCount = count;
            Invalidate();
        }

        /// <summary>
        /// Sets the badge count with the colour of its circle, drawn as an oval when oval is set.
        /// </summary>
        public virtual void SetBadgeContent(int count, Color color, bool oval)
        {
            // Colour and shape are stored before SetBadgeCount, so its single Invalidate redraws
            // with all three values applied together.
            _badgeContentGNSS.BadgeColor = color;
            _badgeContentGNSS.BadgeDrawOval = oval;
            SetBadgeCount(count);
        }

        public virtual void SetBadgeInfoContent(double rms)
        {
            // Turns the info row on. It stays on for later draws until StopBadgeInfoContent clears
            // the flag.
            _badgeContentGNSS.BadgeDrawGNSSInfo = true;
            var gnss = DependencyManager.Get<Core.Model.Interfaces.IGNSSDriverModel>();
            // The pole height is formatted once, in the distance unit current at this call. A
            // later unit change shows only after this method is called again.
            _badgeContentGNSS.AntennaHeight = SolvarixString.DisplayDistance(gnss.RoverPoleHeight, Core.Model.Model.Instance.UnitManager.distanceunit);
            var rmsString = string.Empty;
            // Values under 10 pass 3 as the last formatting argument and larger ones pass 2. For
            // example, 0.0123 uses 3 and 12.5 uses 2.
            if (rms < 10)
                SolvarixString.DisplayDistance(rms, ref rmsString, Core.Model.Model.Instance.UnitManager.distanceunit, 3);
            else
                SolvarixString.DisplayDistance(rms, ref rmsString, Core.Model.Model.Instance.UnitManager.distanceunit, 2);
            _badgeContentGNSS.RMS = rmsString;
            Invalidate();
        }

        public virtual void StopBadgeInfoContent()
        {
            _badgeContentGNSS.BadgeDrawGNSSInfo = false;
            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // Recomputed on every draw from the view's actual size, so the Width and Height passed
            // to the constructor do not stick.
            _badgeContentGNSS.CalculateDependentValues(Context, Width, Height);
            // Same range rule as SetBadgeCount. With the default transparent BadgeColor, a count
            // set without SetBadgeContent draws an invisible circle under visible text.
            if (_badgeContentGNSS.BadgeCount > -1 && _badgeContentGNSS.BadgeCount < 99)
            {
                Paint circlePaint = new Paint
                {
                    Color = _badgeContentGNSS.BadgeColor,
                    Dither = true,
                    FilterBitmap = true,
                    AntiAlias = true
                };
                if (_badgeContentGNSS.BadgeDrawOval)
                    canvas.DrawOval(_badgeContentGNSS.BadgeOval, circlePaint);
                else
                    canvas.DrawCircle(_badgeContentGNSS.BadgeGNSSCenterX, _badgeContentGNSS.BadgeGNSSCenterY, _badgeContentGNSS.BadgeRadius, circlePaint);
                
                // The text paint is centre-aligned, so x is the badge centre. Adding a third of
                // the text size to the centre y lowers the baseline so the digits sit roughly in
                // the middle of the circle.
                canvas.DrawText(_badgeContentGNSS.BadgeCount.ToString(), _badgeContentGNSS.BadgeGNSSCenterX,
                    _badgeContentGNSS.BadgeGNSSCenterY + _badgeContentGNSS.BadgeTextPaint.TextSize / 3f,
                    _badgeContentGNSS.BadgeTextPaint);
            }

            if (!_badgeContentGNSS.BadgeDrawGNSSInfo)
                return;

            // MBmodal is checked for null before its Toolboxtype is read. In calibration mode the
            // pole height is skipped, and the RMS group uses its own x position,
            // BadgeRMSCenterXCalib.
            if (Core.Model.Model.Instance.ApplicationManager.iSolvarix.MBmodal != null && Core.Model.Model.Instance.ApplicationManager.iSolvarix.MBmodal.Toolboxtype == Core.Model.TypesAndEnums.toolboxtypes.GNSScalibration)
            {
                // The RMS icon is a stroked outer ring and a filled inner dot, both centred
                // RMSIconOffset to the left of the RMS text. Raising y by a third of the text size
                // lines the icon up with the middle of the text.
                canvas.DrawCircle(_badgeContentGNSS.BadgeRMSCenterXCalib - _badgeContentGNSS.RMSIconOffset,
                _badgeContentGNSS.BadgeLowerCenterY - _badgeContentGNSS.BadgeAntennaHeightPaint.TextSize / 3f, _badgeContentGNSS.RMSIconOuterRadius, _badgeContentGNSS.RMSIconOuterPaint);
                canvas.DrawCircle(_badgeContentGNSS.BadgeRMSCenterXCalib - _badgeContentGNSS.RMSIconOffset,
                    _badgeContentGNSS.BadgeLowerCenterY - _badgeContentGNSS.BadgeAntennaHeightPaint.TextSize / 3f, _badgeContentGNSS.RMSIconInnerRadius, _badgeContentGNSS.RMSIconInnerPaint);
                canvas.DrawText(_badgeContentGNSS.RMS, _badgeContentGNSS.BadgeRMSCenterXCalib, _badgeContentGNSS.BadgeLowerCenterY, _badgeContentGNSS.BadgeRMSPaint);

                // Returning here keeps the normal-mode drawing below from running as well.
                return;
            }

            // The icon sits at the left edge, with its top one text height above the row's
            // baseline so it lines up with the pole height text.
            canvas.DrawBitmap(_badgeContentGNSS.AntennaHeightIcon, 0, _badgeContentGNSS.BadgeLowerCenterY - _badgeContentGNSS.BadgeAntennaHeightPaint.TextSize, new Paint
            {
                Dither = true,
                FilterBitmap = true,
                AntiAlias = true
            });
            // Moved right by AntennaHeightIconOffset so the centre-aligned text clears the icon.
            canvas.DrawText(_badgeContentGNSS.AntennaHeight,
                _badgeContentGNSS.BadgeAntennaHeightCenterX + _badgeContentGNSS.AntennaHeightIconOffset,
                _badgeContentGNSS.BadgeLowerCenterY, _badgeContentGNSS.BadgeAntennaHeightPaint);

            canvas.DrawCircle(_badgeContentGNSS.BadgeRMSCenterX - _badgeContentGNSS.RMSIconOffset,
                _badgeContentGNSS.BadgeLowerCenterY - _badgeContentGNSS.BadgeAntennaHeightPaint.TextSize / 3f, _badgeContentGNSS.RMSIconOuterRadius, _badgeContentGNSS.RMSIconOuterPaint);
            canvas.DrawCircle(_badgeContentGNSS.BadgeRMSCenterX - _badgeContentGNSS.RMSIconOffset,
                _badgeContentGNSS.BadgeLowerCenterY - _badgeContentGNSS.BadgeAntennaHeightPaint.TextSize / 3f, _badgeContentGNSS.RMSIconInnerRadius, _badgeContentGNSS.RMSIconInnerPaint);
            canvas.DrawText(_badgeContentGNSS.RMS, _badgeContentGNSS.BadgeRMSCenterX, _badgeContentGNSS.BadgeLowerCenterY, _badgeContentGNSS.BadgeRMSPaint);
        }

        protected internal partial class BadgeContentGNSS
        {
            private const int _BadgeCountNeedsRepositioning = 16;
            private const int AntennaHeightIconTextDistance = 11;
            private const double BadgeContentAreaFactor = 1.3;

            public int BadgeCount { get; set; }

            public Color BadgeColor { get; set; }

            public bool BadgeDrawOval { get; set; }

            public int BadgeGNSSCenterX { get; private set; }

            public int BadgeGNSSCenterY { get; private set; }

            public int BadgeRadius { get; private set; }

            public RectF BadgeOval { get; private set; }

            public Paint BadgeTextPaint { get; private set; }

            //antenna height and rms
            public bool BadgeDrawGNSSInfo { get; set; }

            public int BadgeLowerCenterY { get; private set; }

            public string AntennaHeight { get; set; }

            public int BadgeAntennaHeightCenterX { get; private set; }

            public Paint BadgeAntennaHeightPaint { get; private set; }

            public Bitmap AntennaHeightIcon { get; private set; }

            public Paint BadgeAntennaHeightIconPaint { get; private set; }

            public int AntennaHeightIconOffset { get; private set; }

            // antenna height and rms icon
            public string RMS { get; set; }

            public int BadgeRMSCenterX { get; private set; }

            public int BadgeRMSCenterXCalib { get; private set; }

            public Paint BadgeRMSPaint { get; private set; }

            public int RMSIconOffset { get; private set; }

            public int RMSIconOuterRadius { get; private set; }

            public int RMSIconInnerRadius { get; private set; }

            public Paint RMSIconOuterPaint { get; private set; }

            public Paint RMSIconInnerPaint { get; private set; }

            /// <summary>
            /// Sets defaults for every field that OnDraw reads, then derives the size-dependent
            /// values from the given button size.
            /// </summary>
            public BadgeContentGNSS(Context context, int buttonWidth, int buttonHeight)
            {
                // set default factors (until overwritten per CalculateDependentValues)
                BadgeCount = -1;
                // Transparent until SetBadgeContent supplies a colour.
                BadgeColor = Color.Transparent;
                BadgeDrawOval = false;
                BadgeGNSSCenterY = ScalingAndroid.DpToPx(17);
                BadgeRadius = ScalingAndroid.DpToPx(10);
                BadgeTextPaint = new Paint
                {
                    Color = ColorHelper.GetColor(context, Resource.Color.SolvarixTextColorLight),
                    FakeBoldText = true,
                    TextSize = ScalingAndroid.DpToPx(12),
                    TextAlign = Paint.Align.Center,
                    Dither = true,
                    FilterBitmap = true,
                    AntiAlias = true
                };

                BadgeDrawGNSSInfo = false;
                AntennaHeight =
                    string.Empty;
                BadgeAntennaHeightCenterX = ScalingAndroid.DpToPx(16);
                BadgeAntennaHeightPaint = new Paint
                {
                    Color = ColorHelper.GetColor(context, Resource.Color.SolvarixTextColor),
                    TextSize = ScalingAndroid.DpToPx(11),
                    TextAlign = Paint.Align.Center,
                    Dither = true,
                    FilterBitmap = true,
                    AntiAlias = true
                };
                // The decoded bitmap is replaced at once by the result of
                // ColoredImageFromResourceId, which gets the context and the decoded image.
                AntennaHeightIcon = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.GNP_AHeight);
                AntennaHeightIcon = ColoredImageFromResourceId(context, AntennaHeightIcon);
                AntennaHeightIconOffset = ScalingAndroid.DpToPx(10);
                RMS = string.Empty;
                BadgeRMSPaint = new Paint
                {
                    Color = ColorHelper.GetColor(context, Resource.Color.SolvarixTextColor),
                    TextSize = ScalingAndroid.DpToPx(11),
                    TextAlign = Paint.Align.Center,
                    Dither = true,
                    FilterBitmap = true,
                    AntiAlias = true
                };
                RMSIconOuterPaint = new Paint
                {
                    Color = ColorHelper.GetColor(context, Resource.Color.SolvarixTextColor),
                    Dither = true,
                    FilterBitmap = true,
                    AntiAlias = true
                };
                // Only the outer paint is stroked. The inner paint keeps Android's default fill
                // style, which gives the ring-and-dot RMS icon.
                RMSIconOuterPaint.SetStyle(Paint.Style.Stroke);
                RMSIconInnerPaint = new Paint
                {
                    Color = ColorHelper.GetColor(context, Resource.Color.SolvarixTextColor),
                    Dither = true,
                    FilterBitmap = true,
                    AntiAlias = true
                };
                RMSIconOffset = ScalingAndroid.DpToPx(20);
                RMSIconInnerRadius = ScalingAndroid.DpToPx(2);
                // The outer radius is always twice the inner one, e.g. an inner radius of
                // DpToPx(2) gives an outer radius of twice that value.
                RMSIconOuterRadius = RMSIconInnerRadius * 2;
                // Called after every default above is set, so any value it assigns replaces those
                // defaults.
                CalculateDependentValues(context, buttonWidth, buttonHeight);
            }
        }
    }
}
