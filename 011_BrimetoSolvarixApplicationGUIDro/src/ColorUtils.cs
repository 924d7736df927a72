using Android.Graphics;

namespace Brimeto.Solvarix.Application.GUI.Droid
{
  public partial class ColorUtils
  {
    public partial struct HSV
    {
      public float H;
      public float S;
      public float V;

      public HSV(float h, float s, float v)
      {
        H = h;
        S = s;
        V = v;
      }
    }

    /// <summary>
    /// Converts an RGB color value to HSV. Conversion formula
    /// adapted from http://en.wikipedia.org/wiki/HSL_color_space.
    /// 
    /// Other converter forumula:
    /// https://en.wikipedia.org/wiki/HSL_and_HSV
    /// </summary>
    public static HSV ColorToHSV(Color color)
    {
      // Android's GetHue returns degrees (0-360), while ColorFromHSV requires a hue in 0..1, so
      // the hue is scaled down to that range here.
      return ColorToHSV(color.R, color.G, color.B, color.GetHue() / 360f);
    }
    /// <summary>
    /// Converts an RGB color value to HSV. Conversion formula
    /// adapted from http://en.wikipedia.org/wiki/HSL_color_space.
    /// 
    /// Other converter forumula:
    /// https://en.wikipedia.org/wiki/HSL_and_HSV
    /// </summary>
    public static HSV ColorToHSV(int r, int g, int b, float h)
    {
      var max = System.Math.Max(r, System.Math.Max(g, b));
      var min = System.Math.Min(r, System.Math.Min(g, b));
      // Black (max 0) gets saturation 0 instead of dividing by zero. Example: r=200,g=100,b=50
      // gives s=1-50/200=0.75 and v=200/255≈0.78.
      var s = max == 0 ? 0 : 1f - (1f * min / max);
      var v = max / 255f;

      return new ColorUtils.HSV(h, s, v);
    }
    public static Color ColorFromHSV(HSV hsv, int alpha = 255)
    {
      return ColorFromHSV(hsv.H, hsv.S, hsv.V, alpha);
    }

    /// <summary>
    /// For more details on the math see: https://en.wikipedia.org/wiki/HSL_and_HSV
    /// </summary>
    public static Color ColorFromHSV(float hue, float saturation, float value, int alpha = 255)
    {
      // All three components must lie in 0..1; anything outside throws before any conversion.
      if (hue < 0f || hue > 1f) { throw new System.ArgumentOutOfRangeException("hue"); }
      if (saturation < 0f || saturation > 1f) { throw new System.ArgumentOutOfRangeException("saturation"); }
      if (value < 0f || value > 1f) { throw new System.ArgumentOutOfRangeException("value"); }

      // With no saturation the hue has no effect, so every channel takes the same grey level.
      if (saturation.Equals(0f))
      {
        int v = (int)(value * 255f);
        return Color.Argb(alpha, v, v, v);
      }

      float c = hue * 6;
      // Hue 1.0 is the same colour as hue 0, so sector 6 folds back to sector 0 and the switch
      // stays within 0..5.
      if (c.Equals(6f)) { c = 0f; }

      // i is the sixty-degree sector and c-i the fraction within it. Example: hue 0.25 gives
      // c=1.5, i=1, fraction 0.5.
      int i = (int)System.Math.Floor(c);

      float p = value * (1f - saturation);         //value*(1-saturation)
      float q = value * (1f - saturation * (c - i));  //value*(1-saturation*(hf/60-i));
      float t = value * (1f - saturation * (1f - (c - i))); //value*(1 - saturation*(60 - hf/60 - i));

      float r, g, b;
      switch (i)
      {
        case 0:
          r = value;
          g = t;
          b = p;
          break;
        case 1:
          r = q;
          g = value;
          b = p;
          break;
        case 2:
          r = p;
          g = value;
          b = t;
          break;
        case 3:
          r = p;
          g = q;
          b = value;
          break;
        case 4:
          r = t;
          g = p;
          b = value;
          break;
        // Only sector 5 reaches the default branch, because c is below 6 after the fold.
        default:
          r = value;
          g = p;
          b = q;
          break;
      }
      // The clamp guards against float rounding pushing a channel just past 255 before it is
      // truncated to int.
      r *= 255f;
      if (r > 255f) r = 255f;
      g *= 255f;
      if (g > 255f) g = 255f;
      b *= 255f;
      if (b > 255f) b = 255f;

      return Color.Argb(alpha, (int)r, (int)g, (int)b);
    }
  }
}
