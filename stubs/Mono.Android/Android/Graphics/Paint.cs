// Stand-in for the Android platform API (Android.Graphics Paint, Path, Matrix, effects): they hold their settings.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Paint", DoNotGenerateAcw = true)]
	public partial class Paint : global::Java.Lang.Object
	{
		public Paint () { }
		/// <summary>
		/// Only the anti-alias bit becomes its property: Dither and FilterBitmap stay false
		/// whatever the flags say, and no setter writes back to Flags, while Android keeps all of
		/// these as bits of one flags value.
		/// </summary>
		public Paint (PaintFlags flags) { Flags = flags; AntiAlias = (flags & PaintFlags.AntiAlias) != 0; }
		/// <summary>
		/// The copy takes only colour, stroke width, text size, anti-alias and style; Android
		/// copies every setting, including typeface, alignment, caps, joins, flags and effects.
		/// </summary>
		public Paint (Paint paint) { Color = paint.Color; StrokeWidth = paint.StrokeWidth; TextSize = paint.TextSize; AntiAlias = paint.AntiAlias; style = paint.style; }
		protected Paint (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		Style style = Style.Fill;
		public PaintFlags Flags { get; set; }
		public Color Color { get; set; } = Color.Black;
		public int Alpha { get => Color.A; set => Color = new Color (Color.R, Color.G, Color.B, value); }
		public bool AntiAlias { get; set; }
		public bool Dither { get; set; }
		public bool FilterBitmap { get; set; }
		public float StrokeWidth { get; set; }
		public float StrokeMiter { get; set; } = 4f;
		public float TextSize { get; set; } = 12f;
		public Align TextAlign { get; set; } = Align.Left;
		public Typeface Typeface { get; set; }
		public bool FakeBoldText { get; set; }
		public bool SubpixelText { get; set; }
		public float TextScaleX { get; set; } = 1f;
		public Cap StrokeCap { get; set; } = Cap.Butt;
		public Join StrokeJoin { get; set; } = Join.Miter;
		public PathEffect PathEffect { get; private set; }
		public ColorFilter ColorFilter { get; private set; }
		public Shader Shader { get; private set; }

		public void SetStyle (Style style) => this.style = style;
		public Style GetStyle () => style;
		public void SetARGB (int a, int r, int g, int b) => Color = Color.Argb (a, r, g, b);
		public PathEffect SetPathEffect (PathEffect effect) => PathEffect = effect;
		public ColorFilter SetColorFilter (ColorFilter filter) => ColorFilter = filter;
		public Shader SetShader (Shader shader) => Shader = shader;
		public Typeface SetTypeface (Typeface typeface) => Typeface = typeface;
		/// <summary>
		/// Shadow layers and transfer modes are ignored and not stored, unlike Android.
		/// </summary>
		public void SetShadowLayer (float radius, float dx, float dy, Color shadowColor) { }
		public void SetXfermode (Xfermode xfermode) { }

		// Text is measured at 0.5 em a glyph, the height at one em.
		public float MeasureText (string text) => text == null ? 0 : text.Length * TextSize * 0.5f;
		/// <summary>
		/// A null bounds is skipped and any start and end are accepted, where Android throws for a
		/// null bounds or a range outside the text; the characters themselves never change the
		/// result.
		/// </summary>
		public void GetTextBounds (string text, int start, int end, Rect bounds) => bounds?.Set (0, (int) -TextSize, (int) Math.Ceiling ((end - start) * TextSize * 0.5f), 0);
		/// <summary>
		/// Ascent and descent are fixed fractions of TextSize, not the typeface's font metrics as
		/// on Android.
		/// </summary>
		public float Ascent () => -TextSize * 0.8f;
		public float Descent () => TextSize * 0.2f;

		public enum Style { Fill = 0, Stroke = 1, FillAndStroke = 2 }
		public enum Align { Left = 0, Center = 1, Right = 2 }
		public enum Join { Miter = 0, Round = 1, Bevel = 2 }
		public enum Cap { Butt = 0, Round = 1, Square = 2 }
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1,
		FilterBitmap = 2,
		Dither = 4,
		UnderlineText = 8,
		StrikeThruText = 16,
		FakeBoldText = 32,
	}

	[Register ("android/graphics/PathEffect", DoNotGenerateAcw = true)]
	public partial class PathEffect : global::Java.Lang.Object
	{
		public PathEffect () { }
		protected PathEffect (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/graphics/DashPathEffect", DoNotGenerateAcw = true)]
	public partial class DashPathEffect : PathEffect
	{
		public DashPathEffect (float [] intervals, float phase) { Intervals = intervals; Phase = phase; }
		protected DashPathEffect (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public float [] Intervals { get; }
		public float Phase { get; }
	}

	[Register ("android/graphics/ColorFilter", DoNotGenerateAcw = true)]
	public partial class ColorFilter : global::Java.Lang.Object
	{
		public ColorFilter () { }
		protected ColorFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/graphics/PorterDuffColorFilter", DoNotGenerateAcw = true)]
	public partial class PorterDuffColorFilter : ColorFilter
	{
		public PorterDuffColorFilter (Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }
		protected PorterDuffColorFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public Color Color { get; }
		public PorterDuff.Mode Mode { get; }
	}

	[Register ("android/graphics/Shader", DoNotGenerateAcw = true)]
	public partial class Shader : global::Java.Lang.Object
	{
		public Shader () { }
		protected Shader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/graphics/Xfermode", DoNotGenerateAcw = true)]
	public partial class Xfermode : global::Java.Lang.Object
	{
		public Xfermode () { }
		protected Xfermode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/graphics/PorterDuffXfermode", DoNotGenerateAcw = true)]
	public partial class PorterDuffXfermode : Xfermode
	{
		public PorterDuffXfermode (PorterDuff.Mode mode) { }
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3,
	}

	[Register ("android/graphics/Typeface", DoNotGenerateAcw = true)]
	public partial class Typeface : global::Java.Lang.Object
	{
		Typeface (string family, TypefaceStyle style) { Family = family; Style = style; }
		protected Typeface (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Family { get; }
		public TypefaceStyle Style { get; }
		public bool IsBold => (Style & TypefaceStyle.Bold) != 0;
		public bool IsItalic => (Style & TypefaceStyle.Italic) != 0;
		public static Typeface Default { get; } = new Typeface ("sans-serif", TypefaceStyle.Normal);
		public static Typeface DefaultBold { get; } = new Typeface ("sans-serif", TypefaceStyle.Bold);
		public static Typeface Monospace { get; } = new Typeface ("monospace", TypefaceStyle.Normal);
		public static Typeface SansSerif { get; } = new Typeface ("sans-serif", TypefaceStyle.Normal);
		public static Typeface Serif { get; } = new Typeface ("serif", TypefaceStyle.Normal);
		public static Typeface Create (string familyName, TypefaceStyle style) => new Typeface (familyName, style);
		public static Typeface Create (Typeface family, TypefaceStyle style) => new Typeface (family?.Family, style);
		/// <summary>
		/// No font file is read: any path gives a typeface named by that path, where Android fails
		/// when the font cannot be loaded.
		/// </summary>
		public static Typeface CreateFromAsset (global::Android.Content.Res.AssetManager mgr, string path) => new Typeface (path, TypefaceStyle.Normal);
		public static Typeface CreateFromFile (string path) => new Typeface (path, TypefaceStyle.Normal);
	}

	// A path keeps its points (the drawn outline is not rendered on this machine).
	[Register ("android/graphics/Path", DoNotGenerateAcw = true)]
	public partial class Path : global::Java.Lang.Object
	{
		readonly List<PointF> points = new List<PointF> ();
		public Path () { }
		public Path (Path src) { points.AddRange (src.points); }
		protected Path (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		FillType fillType = FillType.Winding;
		public FillType GetFillType () => fillType;
		public void SetFillType (FillType ft) => fillType = ft;
		public bool IsInverseFillType => fillType == FillType.InverseWinding || fillType == FillType.InverseEvenOdd;
		public bool IsEmpty => points.Count == 0;
		public void MoveTo (float x, float y) => points.Add (new PointF (x, y));
		public void LineTo (float x, float y) => points.Add (new PointF (x, y));
		/// <summary>
		/// Only end points are kept, so curve control points and, below, a circle's radius never
		/// reach ComputeBounds, whose Android counterpart covers control points and the whole
		/// circle.
		/// </summary>
		public void QuadTo (float x1, float y1, float x2, float y2) => points.Add (new PointF (x2, y2));
		public void CubicTo (float x1, float y1, float x2, float y2, float x3, float y3) => points.Add (new PointF (x3, y3));
		public void Close () { }
		public void Reset () => points.Clear ();
		public void Rewind () => points.Clear ();
		public void AddCircle (float x, float y, float radius, Direction dir) => points.Add (new PointF (x, y));
		public void AddRect (RectF rect, Direction dir) { points.Add (new PointF (rect.Left, rect.Top)); points.Add (new PointF (rect.Right, rect.Bottom)); }
		public void Offset (float dx, float dy) { foreach (var p in points) p.Offset (dx, dy); }
		public void ComputeBounds (RectF bounds, bool exact)
		{
			if (points.Count == 0) { bounds.SetEmpty (); return; }
			float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
			foreach (var p in points) { l = Math.Min (l, p.X); t = Math.Min (t, p.Y); r = Math.Max (r, p.X); b = Math.Max (b, p.Y); }
			bounds.Set (l, t, r, b);
		}

		public enum Direction { Cw = 0, Ccw = 1 }

		[Register ("android/graphics/Path$FillType", DoNotGenerateAcw = true)]
		public sealed class FillType : global::Java.Lang.Object
		{
			readonly string name;
			FillType (string name) { this.name = name; }
			public static FillType Winding { get; } = new FillType ("WINDING");
			public static FillType EvenOdd { get; } = new FillType ("EVEN_ODD");
			public static FillType InverseWinding { get; } = new FillType ("INVERSE_WINDING");
			public static FillType InverseEvenOdd { get; } = new FillType ("INVERSE_EVEN_ODD");
			public override string ToString () => name;
		}
	}

	// A 3x3 affine matrix, computed for real.
	[Register ("android/graphics/Matrix", DoNotGenerateAcw = true)]
	public partial class Matrix : global::Java.Lang.Object
	{
		float [] m = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
		public Matrix () { }
		public Matrix (Matrix src) { if (src != null) m = (float []) src.m.Clone (); }
		protected Matrix (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool IsIdentity => m [0] == 1 && m [1] == 0 && m [2] == 0 && m [3] == 0 && m [4] == 1 && m [5] == 0 && m [6] == 0 && m [7] == 0 && m [8] == 1;
		public void Reset () => m = new float [] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
		public void Set (Matrix src) => m = src == null ? new float [] { 1, 0, 0, 0, 1, 0, 0, 0, 1 } : (float []) src.m.Clone ();
		public void GetValues (float [] values) => Array.Copy (m, values, 9);
		public void SetValues (float [] values) => Array.Copy (values, m, 9);

		static float [] Mul (float [] a, float [] b)
		{
			var r = new float [9];
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					r [i * 3 + j] = a [i * 3] * b [j] + a [i * 3 + 1] * b [3 + j] + a [i * 3 + 2] * b [6 + j];
			return r;
		}

		static float [] Translation (float dx, float dy) => new float [] { 1, 0, dx, 0, 1, dy, 0, 0, 1 };
		static float [] Scaling (float sx, float sy, float px, float py) => new float [] { sx, 0, px - sx * px, 0, sy, py - sy * py, 0, 0, 1 };
		static float [] Rotation (float degrees, float px, float py)
		{
			var rad = degrees * Math.PI / 180.0;
			float c = (float) Math.Cos (rad), s = (float) Math.Sin (rad);
			return new float [] { c, -s, px - c * px + s * py, s, c, py - s * px - c * py, 0, 0, 1 };
		}

		public void SetTranslate (float dx, float dy) => m = Translation (dx, dy);
		public void SetScale (float sx, float sy) => m = Scaling (sx, sy, 0, 0);
		public void SetScale (float sx, float sy, float px, float py) => m = Scaling (sx, sy, px, py);
		public void SetRotate (float degrees) => m = Rotation (degrees, 0, 0);
		public void SetRotate (float degrees, float px, float py) => m = Rotation (degrees, px, py);
		public bool PostTranslate (float dx, float dy) { m = Mul (Translation (dx, dy), m); return true; }
		public bool PostScale (float sx, float sy) { m = Mul (Scaling (sx, sy, 0, 0), m); return true; }
		public bool PostScale (float sx, float sy, float px, float py) { m = Mul (Scaling (sx, sy, px, py), m); return true; }
		public bool PostRotate (float degrees) { m = Mul (Rotation (degrees, 0, 0), m); return true; }
		public bool PostRotate (float degrees, float px, float py) { m = Mul (Rotation (degrees, px, py), m); return true; }
		public bool PreTranslate (float dx, float dy) { m = Mul (m, Translation (dx, dy)); return true; }
		public bool PreScale (float sx, float sy) { m = Mul (m, Scaling (sx, sy, 0, 0)); return true; }
		public bool PreRotate (float degrees) { m = Mul (m, Rotation (degrees, 0, 0)); return true; }
		public bool PostConcat (Matrix other) { m = Mul (other.m, m); return true; }
		public bool PreConcat (Matrix other) { m = Mul (m, other.m); return true; }

		/// <summary>
		/// Only the first two rows are applied, with no division by the third, so perspective
		/// values set through SetValues are ignored here, unlike Android.
		/// </summary>
		public void MapPoints (float [] pts)
		{
			for (int i = 0; i + 1 < pts.Length; i += 2) {
				float x = pts [i], y = pts [i + 1];
				pts [i] = m [0] * x + m [1] * y + m [2];
				pts [i + 1] = m [3] * x + m [4] * y + m [5];
			}
		}

		/// <summary>
		/// True comes back for every matrix, where Android returns true only when the mapped
		/// rectangle is still axis-aligned, as after scaling and translation.
		/// </summary>
		public bool MapRect (RectF rect)
		{
			var p = new [] { rect.Left, rect.Top, rect.Right, rect.Top, rect.Left, rect.Bottom, rect.Right, rect.Bottom };
			MapPoints (p);
			rect.Set (Math.Min (Math.Min (p [0], p [2]), Math.Min (p [4], p [6])), Math.Min (Math.Min (p [1], p [3]), Math.Min (p [5], p [7])),
				Math.Max (Math.Max (p [0], p [2]), Math.Max (p [4], p [6])), Math.Max (Math.Max (p [1], p [3]), Math.Max (p [5], p [7])));
			return true;
		}

		public bool Invert (Matrix inverse)
		{
			var a = m;
			var det = a [0] * (a [4] * a [8] - a [5] * a [7]) - a [1] * (a [3] * a [8] - a [5] * a [6]) + a [2] * (a [3] * a [7] - a [4] * a [6]);
			if (det == 0)
				return false;
			var inv = new float [] {
				(a [4] * a [8] - a [5] * a [7]) / det, (a [2] * a [7] - a [1] * a [8]) / det, (a [1] * a [5] - a [2] * a [4]) / det,
				(a [5] * a [6] - a [3] * a [8]) / det, (a [0] * a [8] - a [2] * a [6]) / det, (a [2] * a [3] - a [0] * a [5]) / det,
				(a [3] * a [7] - a [4] * a [6]) / det, (a [1] * a [6] - a [0] * a [7]) / det, (a [0] * a [4] - a [1] * a [3]) / det,
			};
			if (inverse != null)
				inverse.m = inv;
			return true;
		}
	}
}
