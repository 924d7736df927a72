// Stand-in for the Android platform API (Android.Opengl): no GL on this machine.
using System;
using Android.Runtime;

namespace Android.Opengl
{
	[Register ("android/opengl/EGLObjectHandle", DoNotGenerateAcw = true)]
	public abstract partial class EGLObjectHandle : global::Java.Lang.Object
	{
		protected EGLObjectHandle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public long NativeHandle => 0;
	}

	[Register ("android/opengl/EGLContext", DoNotGenerateAcw = true)]
	public partial class EGLContext : EGLObjectHandle
	{
		protected EGLContext (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	public static class EGL14
	{
		/// <summary>
		/// Null here; Android gives EGL_NO_CONTEXT, not null, when none is current.
		/// </summary>
		public static EGLContext EglGetCurrentContext () => null;
		public static EGLContext EglNoContext => null;
	}
}
