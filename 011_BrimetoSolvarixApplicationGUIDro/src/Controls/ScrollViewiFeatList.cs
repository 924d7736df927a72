/*
 * ScrollView whose measured height is capped at MaxHeight; -1, the default, means no cap.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Application.GUI.Droid.Controls
{
	public class ScrollViewiFeatList : ScrollView
	{
		private readonly IDiagnostics.IDiagnostics _diagnostics;
		public ScrollViewiFeatList(Context context) : base(context)
		{
			_diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
		}

		public ScrollViewiFeatList(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
		}

		public ScrollViewiFeatList(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			_diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
		}

		private int _maxHeight = -1;
		public int MaxHeight
		{
			get { return _maxHeight; }
			set { _maxHeight = value; }
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			try
			{
				// Example: if the parent offers 800 px and MaxHeight is 500, the spec becomes
				// AtMost 500 and the layout height is set to 500. With MaxHeight at -1, the
				// offered size is kept, but its mode is still replaced by AtMost.
				int heightMeasureSpecCustom = MeasureSpec.GetSize(heightMeasureSpec);
				if (_maxHeight != -1 && heightMeasureSpecCustom > _maxHeight)
					heightMeasureSpecCustom = _maxHeight;
				heightMeasureSpec = MeasureSpec.MakeMeasureSpec(heightMeasureSpecCustom, MeasureSpecMode.AtMost);
				LayoutParameters.Height = heightMeasureSpecCustom;
			}
			catch (Exception Exception)
			{
				// Failures are reported, not rethrown. base.OnMeasure then runs with whichever
				// spec was reached, so measurement still completes.
				_diagnostics.CommonDiagnostics(Exception);
			}
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}
	}
}
