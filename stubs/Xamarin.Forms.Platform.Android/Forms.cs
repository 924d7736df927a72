// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): Forms.Init gives
// Forms the platform services its pages and bindings use. Main-thread work and timers run on the
// app's UI loop (the Android stand-in's main looper); named font sizes are Android's defaults in
// dp; no native views are made, so a view's native size is nothing.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static bool IsInitialized { get; private set; }

		public static Context Context { get; private set; }

		public static void Init (Context activity, Bundle bundle)
		{
			Context = activity;
			if (IsInitialized)
				return;
			Device.PlatformServices = new AndroidPlatformServices ();
			IsInitialized = true;
		}

		sealed class AndroidPlatformServices : IPlatformServices
		{
			static readonly HttpClient http = new HttpClient ();

			public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

			/// <summary>
			/// Always Light in this stub, while Xamarin.Forms on Android reads night mode from the
			/// current configuration.
			/// </summary>
			public OSAppTheme RequestedTheme => OSAppTheme.Light;

			public string RuntimePlatform => Device.Android;

			public void BeginInvokeOnMainThread (Action action) => new Handler (Looper.MainLooper).Post (action);

			public Ticker CreateTicker () => new LoopTicker ();

			public Assembly[] GetAssemblies () => AppDomain.CurrentDomain.GetAssemblies ();

			public string GetHash (string input) => GetMD5Hash (input);

			public string GetMD5Hash (string input)
			{
				using (var md5 = MD5.Create ())
					return string.Concat (md5.ComputeHash (Encoding.UTF8.GetBytes (input)).Select (b => b.ToString ("x2")));
			}

			public Color GetNamedColor (string name) => Color.Default;

			public double GetNamedSize (NamedSize size, Type targetElementType, bool useOldSizes)
			{
				switch (size) {
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 14;
				case NamedSize.Medium: return 17;
				case NamedSize.Large: return 22;
				case NamedSize.Body: return 16;
				case NamedSize.Caption: return 12;
				case NamedSize.Header: return 96;
				case NamedSize.Subtitle: return 16;
				case NamedSize.Title: return 24;
				default: return 14;
				}
			}

			public SizeRequest GetNativeSize (VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest (new Size (0, 0));

			public Task<Stream> GetStreamAsync (Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync (uri);

			public IIsolatedStorageFile GetUserStoreForApplication () => throw new NotSupportedException ("No isolated storage on this platform stand-in.");

			/// <summary>
			/// Does nothing here, unlike Xamarin.Forms, which starts an activity to open the URI.
			/// </summary>
			public void OpenUriAction (Uri uri) { }

			public void QuitApplication () { }

			public void StartTimer (TimeSpan interval, Func<bool> callback)
			{
				var handler = new Handler (Looper.MainLooper);
				void Tick ()
				{
					if (callback ())
						handler.PostDelayed (Tick, (long) interval.TotalMilliseconds);
				}
				handler.PostDelayed (Tick, (long) interval.TotalMilliseconds);
			}
		}

		sealed class LoopTicker : Ticker
		{
			Timer timer;

			protected override void EnableTimer () => timer = new Timer (_ => Device.BeginInvokeOnMainThread (() => SendSignals ()), null, 16, 16);

			protected override void DisableTimer ()
			{
				timer?.Dispose ();
				timer = null;
			}
		}
	}
}
