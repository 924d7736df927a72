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
using Brimeto.Solvarix.Core.Base.Interface;
using Brimeto.Solvarix.Core.Base.Utils;
using Brimeto.Solvarix.Core.Base.Model;
using Brimeto.Solvarix.Core.Base.Writer;
using Brimeto.Solvarix.Core.Base.ZoomLevel;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Diagnostics;
using Brimeto.Solvarix.MapCache;
using Brimeto.Solvarix.MapView.Droid.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Pen;
using Brimeto.Solvarix.MapView.Droid.Core.VBO;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.MapView.Droid.Renderer;
using Brimeto.Solvarix.Model;
using Brimeto.Solvarix.Tools.Services;
using Brimeto.Solvarix.Tools.Services.Interface;
using Brimeto.Solvarix.Utils.Services.Interface;
using Brimeto.Solvarix.Utils.Model;
using Brimeto.Solvarix.Utils.Utils;
using Brimeto.Solvarix.Utils.Utils.Interface;

using DateTime = System.DateTime;
using Point = Brimeto.Solvarix.Core.Base.Geom.Point;
using Xamarin.Essentials;
using Brimeto.Solvarix.Core.Base.Renderer;
using Brimeto.Solvarix.Utils.PCM.Interface;
using Brimeto.Solvarix.MapView.Droid.Core.Snapping;
using Brimeto.Solvarix.Core.Base.Snapping;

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
