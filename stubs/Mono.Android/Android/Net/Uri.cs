// Stand-in for the Android platform API (Android.Net.Uri): a parsed URI.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Net
{
	[Register ("android/net/Uri", DoNotGenerateAcw = true)]
	public abstract partial class Uri : global::Java.Lang.Object
	{
		protected Uri () { }
		protected Uri (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public abstract string Scheme { get; }
		public abstract string Path { get; }
		public abstract string Host { get; }
		public abstract string Query { get; }
		public abstract string Fragment { get; }
		public abstract int Port { get; }
		public abstract string LastPathSegment { get; }
		public abstract IList<string> PathSegments { get; }
		public abstract string GetQueryParameter (string key);

		public static Uri Parse (string uriString) => new StringUri (uriString ?? throw new global::Java.Lang.NullPointerException ("uriString"));
		public static Uri FromFile (global::Java.IO.File file) => new StringUri ("file://" + file.AbsolutePath);
		public static Uri Empty { get; } = new StringUri ("");
		public static Uri FromParts (string scheme, string ssp, string fragment) => new StringUri (scheme + ":" + Encode (ssp) + (fragment == null ? "" : "#" + Encode (fragment)));
		/// <summary>
		/// A null argument gives an empty string here, whereas Android's encode and decode return
		/// null.
		/// </summary>
		public static string Encode (string s) => System.Uri.EscapeDataString (s ?? "");
		public static string Decode (string s) => System.Uri.UnescapeDataString (s ?? "");

		sealed class StringUri : Uri
		{
			readonly string text;
			readonly System.Uri uri;
			public StringUri (string text) { this.text = text; System.Uri.TryCreate (text, UriKind.Absolute, out uri); }
			public override string Scheme => uri?.Scheme ?? (text.Contains (":") ? text.Substring (0, text.IndexOf (':')) : null);
			public override string Path => uri != null ? System.Uri.UnescapeDataString (uri.AbsolutePath) : text;
			public override string Host => uri?.Host;
			public override string Query => uri == null || uri.Query.Length == 0 ? null : System.Uri.UnescapeDataString (uri.Query.Substring (1));
			/// <summary>
			/// The fragment comes back still percent-encoded, unlike Android, whose getFragment
			/// decodes it as Query does here.
			/// </summary>
			public override string Fragment => uri == null || uri.Fragment.Length == 0 ? null : uri.Fragment.Substring (1);
			/// <summary>
			/// A port written out but equal to the scheme's default, such as :80 on http, reads as
			/// -1 here; Android reports the 80.
			/// </summary>
			public override int Port => uri == null || uri.IsDefaultPort ? -1 : uri.Port;
			public override IList<string> PathSegments => Path.Split (new [] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			public override string LastPathSegment { get { var s = PathSegments; return s.Count == 0 ? null : s [s.Count - 1]; } }
			public override string GetQueryParameter (string key)
			{
				if (uri == null || uri.Query.Length < 2) return null;
				foreach (var part in uri.Query.Substring (1).Split ('&')) {
					var i = part.IndexOf ('=');
					var k = System.Uri.UnescapeDataString (i < 0 ? part : part.Substring (0, i));
					if (k == key) return i < 0 ? "" : System.Uri.UnescapeDataString (part.Substring (i + 1).Replace ('+', ' '));
				}
				return null;
			}
			public override string ToString () => text;
			public override bool Equals (object obj) => obj is StringUri u && u.text == text;
			public override int GetHashCode () => text.GetHashCode ();
		}
	}
}

namespace Java.Lang
{
	[Register ("java/lang/NullPointerException", DoNotGenerateAcw = true)]
	public partial class NullPointerException : RuntimeException
	{
		public NullPointerException () { }
		public NullPointerException (string message) : base (message) { }
		protected NullPointerException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
