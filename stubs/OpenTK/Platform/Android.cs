// Stand-in for OpenTK (graphics context and the Android game view): there is no EGL surface on this machine;
// the view takes the holder's surface callbacks from the host (SurfaceCreated/Changed/Destroyed) and then
// calls OnLoad/OnResize/OnUnload and runs its frame loop as the real view does, drawing nothing.
using System;
using System.Threading;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using OpenTK.Graphics;

namespace OpenTK.Graphics
{
	public enum GLVersion
	{
		ES1 = 1,
		ES2 = 2,
		ES3 = 3,
	}

	[Flags]
	public enum GraphicsContextFlags
	{
		Default = 0,
		Debug = 1,
		ForwardCompatible = 2,
		Embedded = 4,
	}

	public struct ColorFormat
	{
		/// <summary>
		/// Only the total bit count is kept here; OpenTK's ColorFormat also splits a bits-per-pixel
		/// value into red, green, blue and alpha components.
		/// </summary>
		public ColorFormat (int bpp) { BitsPerPixel = bpp; }
		public ColorFormat (int red, int green, int blue, int alpha) { BitsPerPixel = red + green + blue + alpha; }
		public int BitsPerPixel { get; }
	}

	public class GraphicsMode
	{
		public GraphicsMode () : this (new ColorFormat (32), 24, 8, 0) { }
		public GraphicsMode (ColorFormat color, int depth, int stencil, int samples) { ColorFormat = color; Depth = depth; Stencil = stencil; Samples = samples; }
		/// <summary>
		/// The accumulation format is ignored in this stub, whereas OpenTK's GraphicsMode keeps it
		/// as AccumulatorFormat.
		/// </summary>
		public GraphicsMode (ColorFormat color, int depth, int stencil, int samples, ColorFormat accum, int buffers, bool stereo) : this (color, depth, stencil, samples) { Buffers = buffers; Stereo = stereo; }
		public ColorFormat ColorFormat { get; }
		public int Depth { get; }
		public int Stencil { get; }
		public int Samples { get; }
		public int Buffers { get; protected set; } = 2;
		public bool Stereo { get; protected set; }
		public static GraphicsMode Default => new GraphicsMode ();
	}

	public interface IGraphicsContext : IDisposable
	{
		bool IsCurrent { get; }
		bool IsDisposed { get; }
		bool VSync { get; set; }
		void MakeCurrent (OpenTK.Platform.IWindowInfo window);
		void SwapBuffers ();
	}

	public class GraphicsContextException : Exception
	{
		public GraphicsContextException (string message) : base (message) { }
	}
}

namespace OpenTK.Platform
{
	public interface IWindowInfo : IDisposable
	{
	}
}

namespace OpenTK.Platform.Android
{
	public class AndroidGraphicsMode : GraphicsMode
	{
		public AndroidGraphicsMode (ColorFormat color, int depth, int stencil, int samples, int buffers, bool stereo) : base (color, depth, stencil, samples) { Buffers = buffers; Stereo = stereo; }
	}

	public sealed class AndroidWindow : IWindowInfo
	{
		public AndroidWindow (ISurfaceHolder holder) { Holder = holder; }
		public ISurfaceHolder Holder { get; }
		public void Dispose () { }
	}

	public class AndroidGraphicsContext : IGraphicsContext
	{
		/// <summary>
		/// The shared context and the flags are ignored and no EGL context is made, unlike OpenTK,
		/// which creates a native context from these arguments.
		/// </summary>
		public AndroidGraphicsContext (GraphicsMode mode, IWindowInfo window, IGraphicsContext sharedContext, GLVersion glesVersion, GraphicsContextFlags flags)
		{
			Mode = mode; Window = window; Version = glesVersion;
		}
		public GraphicsMode Mode { get; }
		public IWindowInfo Window { get; }
		public GLVersion Version { get; }
		public bool IsCurrent { get; private set; }
		public bool IsDisposed { get; private set; }
		public bool VSync { get; set; }
		public void MakeCurrent (IWindowInfo window) => IsCurrent = window != null;
		/// <summary>
		/// SwapBuffers does nothing in this stub, unlike OpenTK, which presents the drawn frame
		/// through EGL.
		/// </summary>
		public void SwapBuffers () { }
		public void Dispose () => IsDisposed = true;
	}

	[Register ("opentk_1_0/platform/android/AndroidGameView", DoNotGenerateAcw = true)]
	public class AndroidGameView : SurfaceView, ISurfaceHolderCallback
	{
		Timer loop;
		int width, height;
		bool loaded;

		public AndroidGameView (Context context) : base (context) { Holder.AddCallback (this); }
		public AndroidGameView (Context context, IAttributeSet attrs) : base (context, attrs) { Holder.AddCallback (this); }
		public AndroidGameView (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public GLVersion ContextRenderingApi { get; set; } = GLVersion.ES1;
		public GraphicsMode GraphicsMode { get; set; }
		public IGraphicsContext GraphicsContext { get; protected set; }
		public IWindowInfo WindowInfo { get; private set; }
		public bool AutoSetContextOnRenderFrame { get; set; } = true;
		public bool RenderOnUIThread { get; set; } = true;
		public bool AutoResize { get; set; } = true;
		public new int Width { get => width; set => width = value; }
		public new int Height { get => height; set => height = value; }
		public Size Size { get => new Size (width, height); set { width = value.Width; height = value.Height; } }
		public double RenderFrequency { get; private set; }
		public double UpdateFrequency { get; private set; }

		public event EventHandler<EventArgs> Load;
		public event EventHandler<EventArgs> Unload;
		public event EventHandler<EventArgs> Resize;
		public event EventHandler<EventArgs> ContextLost;
		public event EventHandler<EventArgs> ContextSet;
		public event EventHandler<FrameEventArgs> RenderFrame;
		public event EventHandler<FrameEventArgs> UpdateFrame;

		protected virtual void CreateFrameBuffer ()
		{
			WindowInfo = new AndroidWindow (Holder);
			GraphicsMode ??= new AndroidGraphicsMode (new ColorFormat (16), 0, 0, 0, 0, false);
			GraphicsContext = new AndroidGraphicsContext (GraphicsMode, WindowInfo, null, ContextRenderingApi, GraphicsContextFlags.Embedded);
			MakeCurrent ();
		}

		public void MakeCurrent () => GraphicsContext?.MakeCurrent (WindowInfo);
		public void SwapBuffers () => GraphicsContext?.SwapBuffers ();

		protected virtual void OnLoad (EventArgs e) => Load?.Invoke (this, e);
		protected virtual void OnUnload (EventArgs e) => Unload?.Invoke (this, e);
		protected virtual void OnResize (EventArgs e) => Resize?.Invoke (this, e);
		protected virtual void OnContextLost (EventArgs e) => ContextLost?.Invoke (this, e);
		protected virtual void OnContextSet (EventArgs e) => ContextSet?.Invoke (this, e);
		protected virtual void OnRenderFrame (FrameEventArgs e) => RenderFrame?.Invoke (this, e);
		protected virtual void OnUpdateFrame (FrameEventArgs e) => UpdateFrame?.Invoke (this, e);
		protected virtual void OnDisposed (EventArgs e) { }

		// The frame loop: update and render on the UI loop at the asked rate while the surface exists.
		public void Run () => Run (60.0);
		public void Run (double updatesPerSecond)
		{
			UpdateFrequency = RenderFrequency = updatesPerSecond;
			if (!loaded)
				return;
			var period = updatesPerSecond <= 0 ? 16 : (int) Math.Max (1, 1000 / updatesPerSecond);
			loop?.Dispose ();
			loop = new Timer (_ => global::Android.OS.Looper.MainLooper.RunAndWait (Frame), null, 0, period);
		}

		void Frame ()
		{
			if (!loaded) return;
			var e = new FrameEventArgs (1.0 / Math.Max (1, RenderFrequency));
			OnUpdateFrame (e);
			if (AutoSetContextOnRenderFrame) MakeCurrent ();
			OnRenderFrame (e);
		}

		public virtual void Pause () { loop?.Dispose (); loop = null; }
		public virtual void Resume () { if (loaded && loop == null && RenderFrequency > 0) Run (RenderFrequency); }
		public void Exit () => Pause ();

		public virtual void SurfaceCreated (ISurfaceHolder holder)
		{
			CreateFrameBuffer ();
			OnContextSet (EventArgs.Empty);
			loaded = true;
			OnLoad (EventArgs.Empty);
		}

		public virtual void SurfaceChanged (ISurfaceHolder holder, global::Android.Graphics.Format format, int w, int h)
		{
			width = w;
			height = h;
			OnResize (EventArgs.Empty);
		}

		public virtual void SurfaceDestroyed (ISurfaceHolder holder)
		{
			Pause ();
			loaded = false;
			OnUnload (EventArgs.Empty);
			GraphicsContext?.Dispose ();
			GraphicsContext = null;
			OnContextLost (EventArgs.Empty);
		}

		protected override void Dispose (bool disposing)
		{
			Pause ();
			GraphicsContext?.Dispose ();
			base.Dispose (disposing);
			OnDisposed (EventArgs.Empty);
		}
	}
}
