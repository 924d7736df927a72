using System;
using System.Drawing;
using System.Numerics;

using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Opengl;
using Android.Util;
using Android.Views;
using OpenTK;
using OpenTK.Graphics;

#if __IOS__
#elif __ANDROID__
using OpenTK.Graphics.ES30;
#endif

using Rectangle = System.Drawing.Rectangle;
using System.Runtime.CompilerServices;

using Brimeto.Solvarix.Core;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.MapCache;
using Brimeto.Solvarix.MapView.Droid.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;

using DateTime = System.DateTime;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.MapView.Droid
{
	public partial class MapView : OpenTK.Platform.Android.AndroidGameView, IMapView
	{
		#region Events

		public event EventHandler<SolvarixRenderEventArgs> OnStartHighlightingGraphics;

		public event EventHandler<SolvarixRenderEventArgs> OnSolvarixFocusRender;

		public event EventHandler<SolvarixRenderEventArgs> OnSolvarixRasterBackground;

		public event EventHandler<SolvarixRenderEventArgs> OnSolvarixConstructionRender;

		public event EventHandler<SolvarixRenderEventArgs> OnSolvarixStakeoutPointRender;

		public event EventHandler<MapECompassEventArgs> OnECompassAccess;

		#endregion Events
	}
}
