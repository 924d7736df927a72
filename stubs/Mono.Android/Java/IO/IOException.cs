// Stand-in for the Android platform API (Java.IO): exceptions and File.
using System;
using Android.Runtime;

namespace Java.IO
{
	[Register ("java/io/IOException", DoNotGenerateAcw = true)]
	public partial class IOException : global::Java.Lang.Exception
	{
		public IOException () { }
		public IOException (string message) : base (message) { }
		protected IOException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/io/FileNotFoundException", DoNotGenerateAcw = true)]
	public partial class FileNotFoundException : IOException
	{
		public FileNotFoundException () { }
		public FileNotFoundException (string message) : base (message) { }
		protected FileNotFoundException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	public interface ISerializable : IJavaObject
	{
	}

	public interface ICloseable : IJavaObject
	{
		void Close ();
	}

	[Register ("java/io/File", DoNotGenerateAcw = true)]
	public partial class File : global::Java.Lang.Object, ISerializable
	{
		readonly string path;
		public File (string pathname) { path = pathname; }
		public File (File parent, string child) { path = System.IO.Path.Combine (parent?.path ?? "", child); }
		public File (string parent, string child) { path = System.IO.Path.Combine (parent ?? "", child); }
		protected File (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string Path => path;
		public string AbsolutePath => System.IO.Path.GetFullPath (path);
		public string Name => System.IO.Path.GetFileName (path);
		public string Parent => System.IO.Path.GetDirectoryName (path);
		public File ParentFile => Parent == null ? null : new File (Parent);
		public bool IsDirectory => System.IO.Directory.Exists (path);
		public bool IsFile => System.IO.File.Exists (path);
		public bool Exists () => IsFile || IsDirectory;
		public long Length () => IsFile ? new System.IO.FileInfo (path).Length : 0;
		/// <summary>
		/// Always true here; Java returns false when the directory already exists or cannot be
		/// made.
		/// </summary>
		public bool Mkdirs () { System.IO.Directory.CreateDirectory (path); return true; }
		/// <summary>
		/// Creates missing parents too, unlike Java's mkdir, which fails without them.
		/// </summary>
		public bool Mkdir () { System.IO.Directory.CreateDirectory (path); return true; }
		public bool Delete ()
		{
			if (IsFile) { System.IO.File.Delete (path); return true; }
			// Throws for a non-empty directory, where Java returns false.
			if (IsDirectory) { System.IO.Directory.Delete (path); return true; }
			return false;
		}
		public bool CreateNewFile ()
		{
			if (Exists ()) return false;
			System.IO.File.WriteAllBytes (path, new byte [0]);
			return true;
		}
		public File [] ListFiles ()
		{
			if (!IsDirectory) return null;
			var l = new System.Collections.Generic.List<File> ();
			foreach (var e in System.IO.Directory.GetFileSystemEntries (path))
				l.Add (new File (e));
			return l.ToArray ();
		}
		public string [] List () => IsDirectory ? Array.ConvertAll (System.IO.Directory.GetFileSystemEntries (path), System.IO.Path.GetFileName) : null;
		/// <summary>
		/// Throws on failure and cannot move a directory, where Java returns false.
		/// </summary>
		public bool RenameTo (File dest) { System.IO.File.Move (path, dest.path); return true; }
		public long LastModified () => Exists () ? new DateTimeOffset (System.IO.File.GetLastWriteTimeUtc (path)).ToUnixTimeMilliseconds () : 0;
		public override string ToString () => path;
	}
}
