// Stand-in for the Android platform API (Android.Opengl.GLUtils): loads a bitmap into the bound GL texture. No GL on
// this machine, so the upload does nothing.
using System;
using Android.Graphics;

namespace Android.Opengl
{
	public static class GLUtils
	{
		public static void TexImage2D (int target, int level, Bitmap bitmap, int border) { }
		public static void TexSubImage2D (int target, int level, int xoffset, int yoffset, Bitmap bitmap) { }
	}
}
