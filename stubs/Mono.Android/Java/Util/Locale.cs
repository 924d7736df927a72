// Stand-in for the Android platform API (Java.Util.Locale): a language and country, backed by CultureInfo.
using System;
using System.Globalization;
using Android.Runtime;

namespace Java.Util
{
	[Register ("java/util/Locale", DoNotGenerateAcw = true)]
	public sealed partial class Locale : global::Java.Lang.Object
	{
		public Locale (string language) : this (language, "") { }
		public Locale (string language, string country) { Language = (language ?? "").ToLowerInvariant (); Country = (country ?? "").ToUpperInvariant (); }
		public Locale (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string Language { get; }
		public string Country { get; }
		/// <summary>
		/// Java gives only the language name, but this returns the culture's full display name,
		/// which for a country locale names the region too.
		/// </summary>
		public string DisplayLanguage => Culture?.DisplayName ?? Language;
		public string DisplayName => Culture?.DisplayName ?? ToString ();
		CultureInfo Culture { get { try { return new CultureInfo (string.IsNullOrEmpty (Country) ? Language : Language + "-" + Country); } catch (CultureNotFoundException) { return null; } } }
		public string ToLanguageTag () => string.IsNullOrEmpty (Country) ? Language : Language + "-" + Country;

		public static Locale Default { get; set; } = FromCulture (CultureInfo.CurrentCulture);
		public static Locale English { get; } = new Locale ("en");
		public static Locale German { get; } = new Locale ("de");
		public static Locale Us { get; } = new Locale ("en", "US");
		public static Locale Uk { get; } = new Locale ("en", "GB");
		public static Locale Root { get; } = new Locale ("");
		public static Locale Chinese { get; } = new Locale ("zh");
		public static Locale Taiwan { get; } = new Locale ("zh", "TW");
		/// <summary>
		/// Only the first two parts are read, so zh-Hant-TW gives country HANT here, where Java
		/// reads script Hant and country TW.
		/// </summary>
		public static Locale ForLanguageTag (string tag) { var p = (tag ?? "").Split ('-', '_'); return new Locale (p [0], p.Length > 1 ? p [1] : ""); }
		static Locale FromCulture (CultureInfo c) => c == null || string.IsNullOrEmpty (c.Name) ? new Locale ("en", "US") : ForLanguageTag (c.Name);

		public override string ToString () => string.IsNullOrEmpty (Country) ? Language : Language + "_" + Country;
		public override bool Equals (object obj) => obj is Locale l && l.Language == Language && l.Country == Country;
		public override int GetHashCode () => ToString ().GetHashCode ();
	}
}
