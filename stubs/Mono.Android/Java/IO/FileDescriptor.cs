// Stand-in for the Android platform API (Java.IO.FileDescriptor).
using System;
using Android.Runtime;

namespace Java.IO
{
	[Register ("java/io/FileDescriptor", DoNotGenerateAcw = true)]
	public sealed partial class FileDescriptor : global::Java.Lang.Object
	{
		public FileDescriptor () { }
		public FileDescriptor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		/// <summary>
		/// Always false here; in Java an open descriptor is valid.
		/// </summary>
		public bool Valid () => false;
		public void Sync () { }
	}
}
