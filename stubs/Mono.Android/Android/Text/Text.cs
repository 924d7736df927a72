// Stand-in for the Android platform API (Android.Text): editable text, watchers, filters, input types, HTML.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Text
{
	public interface ITextWatcher : IJavaObject
	{
		void AfterTextChanged (IEditable s);
		void BeforeTextChanged (global::Java.Lang.ICharSequence s, int start, int count, int after);
		void OnTextChanged (global::Java.Lang.ICharSequence s, int start, int before, int count);
	}

	public interface ISpanned : global::Java.Lang.ICharSequence { }

	public interface IEditable : global::Java.Lang.ICharSequence
	{
		void Clear ();
		IEditable Append (string text);
	}

	public sealed class Editable : global::Java.Lang.Object, IEditable, ISpanned
	{
		string value;
		public Editable (string value) { this.value = value ?? ""; }
		public char CharAt (int index) => value [index];
		public int Length () => value.Length;
		public global::Java.Lang.ICharSequence SubSequenceFormatted (int start, int end) => new global::Java.Lang.String (value.Substring (start, end - start));
		public void Clear () => value = "";
		public IEditable Append (string text) { value += text; return this; }
		public override string ToString () => value;
		public IEnumerator<char> GetEnumerator () => value.GetEnumerator ();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () => value.GetEnumerator ();
		public static implicit operator string (Editable e) => e?.value;
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs (global::Java.Lang.ICharSequence text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs (IEditable editable) { Editable = editable; }
		public IEditable Editable { get; }
	}

	public interface IInputFilter : IJavaObject
	{
		global::Java.Lang.ICharSequence FilterFormatted (global::Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
	}

	[Register ("android/text/InputFilter$LengthFilter", DoNotGenerateAcw = true)]
	public partial class InputFilterLengthFilter : global::Java.Lang.Object, IInputFilter
	{
		public InputFilterLengthFilter (int max) { Max = max; }
		protected InputFilterLengthFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int Max { get; }
		public global::Java.Lang.ICharSequence FilterFormatted (global::Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			var keep = Max - (dest.Length () - (dend - dstart));
			if (keep <= 0) return new global::Java.Lang.String ("");
			if (keep >= end - start) return null;
			// Android also backs off one char when the cut would split a surrogate pair; this cuts
			// at start + keep regardless. Example: Max 5, dest "abc" with nothing replaced and
			// source "xyz" give keep 2 and "xy".
			return source.SubSequenceFormatted (start, start + keep);
		}
	}

	[Flags]
	public enum InputTypes
	{
		Null = 0,
		ClassText = 1,
		ClassNumber = 2,
		ClassPhone = 3,
		ClassDatetime = 4,
		TextFlagCapCharacters = 4096,
		TextFlagCapWords = 8192,
		TextFlagCapSentences = 16384,
		TextFlagAutoCorrect = 32768,
		TextFlagMultiLine = 131072,
		TextFlagNoSuggestions = 524288,
		TextVariationUri = 16,
		TextVariationEmailAddress = 32,
		TextVariationPassword = 128,
		TextVariationVisiblePassword = 144,
		NumberFlagSigned = 4096,
		NumberFlagDecimal = 8192,
		NumberVariationPassword = 16,
		DatetimeVariationDate = 16,
		DatetimeVariationTime = 32,
	}

	[Flags]
	public enum FromHtmlOptions
	{
		ModeLegacy = 0,
		ModeCompact = 63,
	}

	// HTML to text: tags are dropped, <br> and </p> become line breaks, entities are decoded.
	public static class Html
	{
		public static ISpanned FromHtml (string source) => FromHtml (source, FromHtmlOptions.ModeLegacy);
		/// <summary>
		/// flags is ignored and no spans are kept: every &lt;br&gt; and &lt;/p&gt; gives one
		/// newline, where Android's legacy mode puts blank lines between paragraphs.
		/// </summary>
		public static ISpanned FromHtml (string source, FromHtmlOptions flags)
		{
			var s = System.Text.RegularExpressions.Regex.Replace (source ?? "", @"<\s*br\s*/?>|</\s*p\s*>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			s = System.Text.RegularExpressions.Regex.Replace (s, "<[^>]*>", "");
			return new Editable (System.Net.WebUtility.HtmlDecode (s));
		}
		public static string ToHtml (ISpanned text) => System.Net.WebUtility.HtmlEncode (text?.ToString () ?? "").Replace ("\n", "<br>\n");
	}

	public static class TextUtils
	{
		public static bool IsEmpty (string str) => string.IsNullOrEmpty (str);
		public static bool IsEmpty (global::Java.Lang.ICharSequence str) => str == null || str.Length () == 0;
		public static string Join (string delimiter, IEnumerable<object> tokens) => string.Join (delimiter, tokens);

		public enum TruncateAt
		{
			Start = 0,
			Middle = 1,
			End = 2,
			Marquee = 3,
		}
	}

	[Register ("android/text/format/DateFormat", DoNotGenerateAcw = true)]
	public partial class DateFormat : global::Java.Lang.Object
	{
		/// <summary>
		/// Ignores context and reads only the current culture's short time pattern (no "t" means
		/// 24-hour); Android first checks the user's 24-hour setting.
		/// </summary>
		public static bool Is24HourFormat (global::Android.Content.Context context) => !System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains ("t");
	}
}

namespace Android.Text.Method
{
	public interface IKeyListener : IJavaObject { }
	public interface ITransformationMethod : IJavaObject { }
	public interface IMovementMethod : IJavaObject { }

	[Register ("android/text/method/DigitsKeyListener", DoNotGenerateAcw = true)]
	public partial class DigitsKeyListener : global::Java.Lang.Object, IKeyListener
	{
		DigitsKeyListener (string accepted) { Accepted = accepted; }
		protected DigitsKeyListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Accepted { get; }
		public static DigitsKeyListener GetInstance (string accepted) => new DigitsKeyListener (accepted);
		public static DigitsKeyListener GetInstance (bool sign, bool @decimal) => new DigitsKeyListener ("0123456789" + (sign ? "-+" : "") + (@decimal ? "." : ""));
		/// <summary>
		/// locale is ignored, so the decimal separator is always "."; Android takes digits and
		/// separators from the locale.
		/// </summary>
		public static DigitsKeyListener GetInstance (global::Java.Util.Locale locale, bool sign, bool @decimal) => GetInstance (sign, @decimal);
	}

	[Register ("android/text/method/PasswordTransformationMethod", DoNotGenerateAcw = true)]
	public partial class PasswordTransformationMethod : global::Java.Lang.Object, ITransformationMethod
	{
		public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod ();
	}

	[Register ("android/text/method/HideReturnsTransformationMethod", DoNotGenerateAcw = true)]
	public partial class HideReturnsTransformationMethod : global::Java.Lang.Object, ITransformationMethod
	{
		public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod ();
	}

	[Register ("android/text/method/LinkMovementMethod", DoNotGenerateAcw = true)]
	public partial class LinkMovementMethod : global::Java.Lang.Object, IMovementMethod
	{
		public static IMovementMethod Instance { get; } = new LinkMovementMethod ();
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction
	{
		ImeNull = 0,
		Unspecified = 0,
		None = 1,
		Go = 2,
		Search = 3,
		Send = 4,
		Next = 5,
		Done = 6,
		Previous = 7,
	}

	[Flags]
	public enum ImeFlags
	{
		NoExtractUi = 268435456,
		NoFullscreen = 33554432,
		NavigateNext = 134217728,
	}

	[Flags]
	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2,
	}

	[Flags]
	public enum ShowFlags
	{
		Implicit = 1,
		Forced = 2,
	}

	[Flags]
	public enum ShowSoftInputFlags
	{
		None = 0,
		Implicit = 1,
		Forced = 2,
	}

	// The soft keyboard: shown or hidden for a view; nothing else happens on this machine.
	[Register ("android/view/inputmethod/InputMethodManager", DoNotGenerateAcw = true)]
	public sealed partial class InputMethodManager : global::Java.Lang.Object
	{
		internal InputMethodManager () { }
		public InputMethodManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public bool IsShowing { get; private set; }
		public bool IsActive => IsShowing;
		public bool IsAcceptingText => IsShowing;
		public bool HideSoftInputFromWindow (global::Android.OS.IBinder windowToken, HideSoftInputFlags flags) { var was = IsShowing; IsShowing = false; return was; }
		/// <summary>
		/// Shows for any non-null view and ignores flags; Android shows only for the focused view
		/// that is taking input, and returns false otherwise.
		/// </summary>
		public bool ShowSoftInput (global::Android.Views.View view, ShowFlags flags) { IsShowing = view != null; return IsShowing; }
		public bool ShowSoftInput (global::Android.Views.View view, ShowSoftInputFlags flags) { IsShowing = view != null; return IsShowing; }
		public void ToggleSoftInput (ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsShowing = !IsShowing;
		public void RestartInput (global::Android.Views.View view) { }
	}
}
