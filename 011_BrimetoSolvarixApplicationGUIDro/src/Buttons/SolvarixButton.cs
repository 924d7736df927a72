/*
 * Android button that can run an asynchronous click handler while it disables itself, and can
 * paint a triangular badge over its face. Assigning ClickAndWait hooks the Click event to
 * OnClickHandler, which leads to OnClickAndWait. That method disables the button on the main
 * thread, awaits the handler, and then re-enables the button on the main thread, even if the
 * handler threw. When LongClickBadge is true, OnDraw asks the nested BadgeContentLongClick for the
 * current colour and corner points and fills that shape.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Xamarin.Essentials;
// ReSharper disable PossibleInvalidOperationException
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Application.GUI.Droid.Helper;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.GUI.Droid.Buttons
{
	public partial class SolvarixButton : Button
	{
		#region Fields

		private M_buttonbarfunc _buttonFunction;

		protected readonly BadgeContentLongClick _badgeContentLongClick;
		private bool _latched;
		private bool _longClickBadge;

		#endregion

		#region Constructor

		protected SolvarixButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Latched = false;
			LongClickBadge = false;
			// The badge geometry computed here uses Height as it is at construction time. OnDraw
			// recomputes it from the current Height on every draw, so the drawn badge follows the
			// laid-out size.
			_badgeContentLongClick = new BadgeContentLongClick(Context, Height);
		}

		public SolvarixButton(Context context) : base(context)
		{
			Latched = false;
			LongClickBadge = false;
			_badgeContentLongClick = new BadgeContentLongClick(Context, Height);
		}

		public SolvarixButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Latched = false;
			LongClickBadge = false;
			_badgeContentLongClick = new BadgeContentLongClick(Context, Height);
		}

		public SolvarixButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Latched = false;
			LongClickBadge = false;
			_badgeContentLongClick = new BadgeContentLongClick(Context, Height);
		}

		#endregion

		public bool Latched
		{
			get { return _latched; }
			set { _latched = value; }
		}

		public bool LongClickBadge
		{
			get { return _longClickBadge; }
			set { _longClickBadge = value; }
		}

		public M_buttonbarfunc ButtonFunction
		{
			get { return _buttonFunction; }
			set { _buttonFunction = value; }
		}

		private AsyncEvent<EventArgs> _clickAndWait;

		public AsyncEvent<EventArgs> ClickAndWait
		{
			get { return _clickAndWait; }
			set
			{
				// Removing the handler before adding it keeps exactly one OnClickHandler
				// subscription, however often a non-null value is assigned. Assigning null
				// detaches it, so plain clicks no longer start the disable-await-enable cycle.
				if (value == null)
					Click -= OnClickHandler;
				else
				{
					Click -= OnClickHandler;
					Click += OnClickHandler;
				}
				_clickAndWait = value;
			}
		}

		private void OnClickHandler(object sender, EventArgs e)
		{
			OnClickAndWait(e);
		}

		/// <summary>
		/// This is async void because a Click event drives it and nothing awaits it, so any
		/// exception from the handler has to be caught inside.
		/// </summary>
		protected async void OnClickAndWait(EventArgs eventArgs)
		{
			if (ClickAndWait == null)
				return;
			Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(OnClickingAndWaitStart);
			try
			{
				// If ClickAndWait became null after the check above, task is null and awaiting it
				// throws. The catch absorbs that, so the button is still re-enabled.
				Task task = ClickAndWait?.InvokeAsync(this, eventArgs);
				await task; //Do not use ConfigureAwait(false) as completion must be executed on the UI thread.
			}
			catch
			{
				//swallow all exceptions to ensure the button is enabled again
			}
			// This runs after success or failure alike; without it, a throwing handler would leave
			// the button disabled for good.
			Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(OnClickingAndWaitCompleted);
		}

		private void OnClickingAndWaitStart()
		{
			Enabled = false;
		}

		private void OnClickingAndWaitCompleted()
		{
			Enabled = true;
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);
			if (!LongClickBadge)
				return;
			_badgeContentLongClick.CalculateDependentValues(Context, Height);

			Paint paint = new Paint {Color = _badgeContentLongClick.BadgeColor, StrokeWidth = ScalingAndroid.DpToPx(1), Dither = true, FilterBitmap = true, AntiAlias = true};
			paint.SetStyle(Paint.Style.FillAndStroke);
			// Shifts the canvas by the horizontal scroll offset, so the badge stays at the same
			// place on the visible button when its content is scrolled.
			canvas.Translate((float) ScrollX, 0);
			Path path = new Path();
			path.SetFillType(Path.FillType.EvenOdd);
			// The closed path through points A, B and C forms a triangle, which is filled with the
			// badge colour using the even-odd rule.
			path.MoveTo(_badgeContentLongClick.BadgePointA.X, _badgeContentLongClick.BadgePointA.Y);
			path.LineTo(_badgeContentLongClick.BadgePointA.X, _badgeContentLongClick.BadgePointA.Y);
			path.LineTo(_badgeContentLongClick.BadgePointB.X, _badgeContentLongClick.BadgePointB.Y);
			path.LineTo(_badgeContentLongClick.BadgePointC.X, _badgeContentLongClick.BadgePointC.Y);
			path.Close();
			paint.AntiAlias = true;
			canvas.DrawPath(path, paint);
		}

		protected internal partial class BadgeContentLongClick
		{
			private Color _badgeColor;
			private Point _badgePointA;
			private Point _badgePointB;
			private Point _badgePointC;

			public Color BadgeColor
			{
				get { return _badgeColor; }
				set { _badgeColor = value; }
			}

			public Point BadgePointA
			{
				get { return _badgePointA; }
				set { _badgePointA = value; }
			}

			public Point BadgePointB
			{
				get { return _badgePointB; }
				set { _badgePointB = value; }
			}

			public Point BadgePointC
			{
				get { return _badgePointC; }
				set { _badgePointC = value; }
			}

			public BadgeContentLongClick(Context context, int buttonHeight)
			{
				// The colour is read once from resources; only the points are recalculated on
				// later draws.
				BadgeColor = ColorHelper.GetColor(context, Resource.Color.BrimetoGray);
				CalculateDependentValues(context, buttonHeight);
			}
		}
	}
}
