// Stand-in for the Android platform API (Android.Graphics.Color): a 32-bit ARGB value.
using System;
using System.Globalization;

namespace Android.Graphics
{
	public struct Color : IEquatable<Color>
	{
		int color;

		public Color (int argb) { color = argb; }
		public Color (byte r, byte g, byte b) : this (r, g, b, (byte) 255) { }
		public Color (byte r, byte g, byte b, byte a) { color = (a << 24) | (r << 16) | (g << 8) | b; }
		public Color (int r, int g, int b) : this (r, g, b, 255) { }
		public Color (int r, int g, int b, int a) { color = ((a & 255) << 24) | ((r & 255) << 16) | ((g & 255) << 8) | (b & 255); }

		public byte A { get => (byte) (color >> 24); set => color = (color & 0x00FFFFFF) | (value << 24); }
		public byte R { get => (byte) (color >> 16); set => color = (int) ((uint) color & 0xFF00FFFF) | (value << 16); }
		public byte G { get => (byte) (color >> 8); set => color = (int) ((uint) color & 0xFFFF00FF) | (value << 8); }
		public byte B { get => (byte) color; set => color = (int) ((uint) color & 0xFFFFFF00) | value; }

		public int ToArgb () => color;

		public float GetHue ()
		{
			float r = R / 255f, g = G / 255f, b = B / 255f;
			float max = Math.Max (r, Math.Max (g, b)), min = Math.Min (r, Math.Min (g, b));
			if (max == min) return 0f;
			float d = max - min, h;
			if (max == r) h = (g - b) / d;
			else if (max == g) h = 2f + (b - r) / d;
			else h = 4f + (r - g) / d;
			h *= 60f;
			return h < 0 ? h + 360f : h;
		}

		public float GetSaturation ()
		{
			float r = R / 255f, g = G / 255f, b = B / 255f;
			float max = Math.Max (r, Math.Max (g, b)), min = Math.Min (r, Math.Min (g, b));
			if (max == min) return 0f;
			var l = (max + min) / 2f;
			return l <= 0.5f ? (max - min) / (max + min) : (max - min) / (2f - max - min);
		}

		public float GetBrightness () => (Math.Max (R, Math.Max (G, B)) + Math.Min (R, Math.Min (G, B))) / 510f;

		public static Color Argb (int alpha, int red, int green, int blue) => new Color (red, green, blue, alpha);
		public static Color Rgb (int red, int green, int blue) => new Color (red, green, blue);
		public static int GetAlphaComponent (int color) => (color >> 24) & 255;
		public static int GetRedComponent (int color) => (color >> 16) & 255;
		public static int GetGreenComponent (int color) => (color >> 8) & 255;
		public static int GetBlueComponent (int color) => color & 255;

		// HSV (hue 0..360, saturation and value 0..1) to and from packed colours, as android.graphics.Color does.
		public static Color HSVToColor (float [] hsv) => HSVToColor (255, hsv);
		public static Color HSVToColor (int alpha, float [] hsv)
		{
			float h = ((hsv [0] % 360f) + 360f) % 360f, s = Math.Clamp (hsv [1], 0f, 1f), v = Math.Clamp (hsv [2], 0f, 1f);
			float c = v * s, x = c * (1 - Math.Abs ((h / 60f) % 2 - 1)), m = v - c;
			float r, g, b;
			switch ((int) (h / 60f)) {
			case 0: r = c; g = x; b = 0; break;
			case 1: r = x; g = c; b = 0; break;
			case 2: r = 0; g = c; b = x; break;
			case 3: r = 0; g = x; b = c; break;
			case 4: r = x; g = 0; b = c; break;
			default: r = c; g = 0; b = x; break;
			}
			return new Color ((int) Math.Round ((r + m) * 255), (int) Math.Round ((g + m) * 255), (int) Math.Round ((b + m) * 255), alpha);
		}
		public static void ColorToHSV (Color color, float [] hsv)
		{
			float r = color.R / 255f, g = color.G / 255f, b = color.B / 255f;
			float max = Math.Max (r, Math.Max (g, b)), min = Math.Min (r, Math.Min (g, b)), d = max - min;
			float h = 0;
			if (d > 0)
				h = max == r ? 60f * (((g - b) / d) % 6) : max == g ? 60f * ((b - r) / d + 2) : 60f * ((r - g) / d + 4);
			hsv [0] = h < 0 ? h + 360f : h;
			hsv [1] = max == 0 ? 0 : d / max;
			hsv [2] = max;
		}

		public static Color ParseColor (string colorString)
		{
			if (string.IsNullOrEmpty (colorString))
				throw new ArgumentException ("Unknown color");
			if (colorString [0] == '#') {
				// A bare '#', or a character after it that is not a hex digit, makes long.Parse
				// throw FormatException, not the ArgumentException used for a bad length.
				var v = long.Parse (colorString.Substring (1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				if (colorString.Length == 7)
					v |= 0xFF000000L;
				else if (colorString.Length != 9)
					throw new ArgumentException ("Unknown color");
				return new Color ((int) v);
			}
			// Any other string is matched, ignoring case, against this struct's static Color
			// properties, so the names that parse and their values follow the list below, not
			// Android's own table of colour names.
			var p = typeof (Color).GetProperty (colorString, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
			if (p == null || p.PropertyType != typeof (Color))
				throw new ArgumentException ("Unknown color");
			return (Color) p.GetValue (null);
		}

		public bool Equals (Color other) => color == other.color;
		public override bool Equals (object obj) => obj is Color c && c.color == color;
		public override int GetHashCode () => color;
		public static bool operator == (Color a, Color b) => a.color == b.color;
		public static bool operator != (Color a, Color b) => a.color != b.color;
		public static implicit operator int (Color c) => c.color;
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "Color [A={0}, R={1}, G={2}, B={3}]", A, R, G, B);

		public static Color Transparent => new Color (0x00FFFFFF);
		public static Color Black => new Color (unchecked ((int) 0xFF000000));
		public static Color White => new Color (unchecked ((int) 0xFFFFFFFF));
		public static Color Red => new Color (unchecked ((int) 0xFFFF0000));
		public static Color Green => new Color (unchecked ((int) 0xFF008000));
		public static Color Lime => new Color (unchecked ((int) 0xFF00FF00));
		public static Color Blue => new Color (unchecked ((int) 0xFF0000FF));
		public static Color Yellow => new Color (unchecked ((int) 0xFFFFFF00));
		public static Color Orange => new Color (unchecked ((int) 0xFFFFA500));
		public static Color Gray => new Color (unchecked ((int) 0xFF808080));
		public static Color DarkGray => new Color (unchecked ((int) 0xFFA9A9A9));
		public static Color LightGray => new Color (unchecked ((int) 0xFFD3D3D3));
		public static Color LightBlue => new Color (unchecked ((int) 0xFFADD8E6));
		public static Color LightGreen => new Color (unchecked ((int) 0xFF90EE90));
		public static Color DarkGreen => new Color (unchecked ((int) 0xFF006400));
		public static Color DarkRed => new Color (unchecked ((int) 0xFF8B0000));
		public static Color DarkBlue => new Color (unchecked ((int) 0xFF00008B));
		public static Color Cyan => new Color (unchecked ((int) 0xFF00FFFF));
		public static Color Magenta => new Color (unchecked ((int) 0xFFFF00FF));
		public static Color Purple => new Color (unchecked ((int) 0xFF800080));
		public static Color Brown => new Color (unchecked ((int) 0xFFA52A2A));
		public static Color Pink => new Color (unchecked ((int) 0xFFFFC0CB));
		public static Color Silver => new Color (unchecked ((int) 0xFFC0C0C0));
		public static Color Gold => new Color (unchecked ((int) 0xFFFFD700));
		public static Color DarkOrange => new Color (unchecked ((int) 0xFFFF8C00));
		public static Color OrangeRed => new Color (unchecked ((int) 0xFFFF4500));
		public static Color Navy => new Color (unchecked ((int) 0xFF000080));
		public static Color DimGray => new Color (unchecked ((int) 0xFF696969));
		public static Color WhiteSmoke => new Color (unchecked ((int) 0xFFF5F5F5));
		public static Color DeepSkyBlue => new Color (unchecked ((int) 0xFF00BFFF));
		public static Color Violet => new Color (unchecked ((int) 0xFFEE82EE));
	}
}
