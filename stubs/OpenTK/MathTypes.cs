// Stand-in for OpenTK (math types): vectors, 4x4 matrices in OpenTK's row-vector convention, colours and
// MathHelper, all computed for real.
using System;

namespace OpenTK
{
	public static class MathHelper
	{
		public const float Pi = 3.14159265358979323846f;
		public const float TwoPi = 2 * Pi;
		public const float PiOver2 = Pi / 2;
		public const float PiOver4 = Pi / 4;
		public static float DegreesToRadians (float degrees) => degrees * (Pi / 180f);
		public static double DegreesToRadians (double degrees) => degrees * (Math.PI / 180.0);
		public static float RadiansToDegrees (float radians) => radians * (180f / Pi);
		public static double RadiansToDegrees (double radians) => radians * (180.0 / Math.PI);
		public static float Clamp (float n, float min, float max) => Math.Max (Math.Min (n, max), min);
		public static double Clamp (double n, double min, double max) => Math.Max (Math.Min (n, max), min);
		public static int Clamp (int n, int min, int max) => Math.Max (Math.Min (n, max), min);
	}

	[Serializable]
	public struct Vector2 : IEquatable<Vector2>
	{
		public float X, Y;
		public Vector2 (float x, float y) { X = x; Y = y; }
		public float Length => (float) Math.Sqrt (X * X + Y * Y);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.X + b.X, a.Y + b.Y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.X - b.X, a.Y - b.Y);
		public static Vector2 operator * (Vector2 a, float s) => new Vector2 (a.X * s, a.Y * s);
		public bool Equals (Vector2 o) => X == o.X && Y == o.Y;
		public override bool Equals (object obj) => obj is Vector2 v && Equals (v);
		public override int GetHashCode () => X.GetHashCode () ^ Y.GetHashCode ();
		public override string ToString () => $"({X}, {Y})";
	}

	[Serializable]
	public struct Vector3 : IEquatable<Vector3>
	{
		public float X, Y, Z;
		public Vector3 (float x, float y, float z) { X = x; Y = y; Z = z; }
		public Vector3 (Vector4 v) { X = v.X; Y = v.Y; Z = v.Z; }
		public static readonly Vector3 Zero = new Vector3 (0, 0, 0);
		public static readonly Vector3 UnitX = new Vector3 (1, 0, 0);
		public static readonly Vector3 UnitY = new Vector3 (0, 1, 0);
		public static readonly Vector3 UnitZ = new Vector3 (0, 0, 1);
		public float Length => (float) Math.Sqrt (X * X + Y * Y + Z * Z);
		public float LengthSquared => X * X + Y * Y + Z * Z;
		/// <summary>
		/// A zero-length vector is left as it is, where OpenTK divides by the zero length and gets
		/// NaN components. The static Normalize below shares this rule.
		/// </summary>
		public void Normalize () { var l = Length; if (l > 0) { X /= l; Y /= l; Z /= l; } }
		public static Vector3 Normalize (Vector3 v) { v.Normalize (); return v; }
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		public static float Dot (Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		public static Vector3 Transform (Vector3 v, Matrix4 m) { var r = Vector4.Transform (new Vector4 (v, 1), m); return new Vector3 (r.X, r.Y, r.Z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.X, -a.Y, -a.Z);
		public static Vector3 operator * (Vector3 a, float s) => new Vector3 (a.X * s, a.Y * s, a.Z * s);
		public static Vector3 operator * (float s, Vector3 a) => a * s;
		public static Vector3 operator / (Vector3 a, float s) => new Vector3 (a.X / s, a.Y / s, a.Z / s);
		public static bool operator == (Vector3 a, Vector3 b) => a.Equals (b);
		public static bool operator != (Vector3 a, Vector3 b) => !a.Equals (b);
		public bool Equals (Vector3 o) => X == o.X && Y == o.Y && Z == o.Z;
		public override bool Equals (object obj) => obj is Vector3 v && Equals (v);
		public override int GetHashCode () => X.GetHashCode () ^ Y.GetHashCode () ^ Z.GetHashCode ();
		public override string ToString () => $"({X}, {Y}, {Z})";
	}

	[Serializable]
	public struct Vector4 : IEquatable<Vector4>
	{
		public float X, Y, Z, W;
		public Vector4 (float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
		public Vector4 (Vector3 v, float w) { X = v.X; Y = v.Y; Z = v.Z; W = w; }
		public static readonly Vector4 Zero = new Vector4 (0, 0, 0, 0);
		public static readonly Vector4 UnitX = new Vector4 (1, 0, 0, 0);
		public static readonly Vector4 UnitY = new Vector4 (0, 1, 0, 0);
		public static readonly Vector4 UnitZ = new Vector4 (0, 0, 1, 0);
		public static readonly Vector4 UnitW = new Vector4 (0, 0, 0, 1);
		public Vector3 Xyz { get => new Vector3 (X, Y, Z); set { X = value.X; Y = value.Y; Z = value.Z; } }
		public float Length => (float) Math.Sqrt (X * X + Y * Y + Z * Z + W * W);
		public static float Dot (Vector4 a, Vector4 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z + a.W * b.W;
		// Row vector times matrix.
		public static Vector4 Transform (Vector4 v, Matrix4 m) => new Vector4 (
			v.X * m.Row0.X + v.Y * m.Row1.X + v.Z * m.Row2.X + v.W * m.Row3.X,
			v.X * m.Row0.Y + v.Y * m.Row1.Y + v.Z * m.Row2.Y + v.W * m.Row3.Y,
			v.X * m.Row0.Z + v.Y * m.Row1.Z + v.Z * m.Row2.Z + v.W * m.Row3.Z,
			v.X * m.Row0.W + v.Y * m.Row1.W + v.Z * m.Row2.W + v.W * m.Row3.W);
		public static Vector4 operator + (Vector4 a, Vector4 b) => new Vector4 (a.X + b.X, a.Y + b.Y, a.Z + b.Z, a.W + b.W);
		public static Vector4 operator - (Vector4 a, Vector4 b) => new Vector4 (a.X - b.X, a.Y - b.Y, a.Z - b.Z, a.W - b.W);
		public static Vector4 operator * (Vector4 a, float s) => new Vector4 (a.X * s, a.Y * s, a.Z * s, a.W * s);
		public static Vector4 operator * (Vector4 v, Matrix4 m) => Transform (v, m);
		public static bool operator == (Vector4 a, Vector4 b) => a.Equals (b);
		public static bool operator != (Vector4 a, Vector4 b) => !a.Equals (b);
		public bool Equals (Vector4 o) => X == o.X && Y == o.Y && Z == o.Z && W == o.W;
		public override bool Equals (object obj) => obj is Vector4 v && Equals (v);
		public override int GetHashCode () => X.GetHashCode () ^ Y.GetHashCode () ^ Z.GetHashCode () ^ W.GetHashCode ();
		public override string ToString () => $"({X}, {Y}, {Z}, {W})";
	}

	[Serializable]
	public struct Matrix4 : IEquatable<Matrix4>
	{
		public Vector4 Row0, Row1, Row2, Row3;

		public Matrix4 (Vector4 row0, Vector4 row1, Vector4 row2, Vector4 row3) { Row0 = row0; Row1 = row1; Row2 = row2; Row3 = row3; }
		public Matrix4 (float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23, float m30, float m31, float m32, float m33)
		{
			Row0 = new Vector4 (m00, m01, m02, m03); Row1 = new Vector4 (m10, m11, m12, m13);
			Row2 = new Vector4 (m20, m21, m22, m23); Row3 = new Vector4 (m30, m31, m32, m33);
		}

		public static readonly Matrix4 Identity = new Matrix4 (Vector4.UnitX, Vector4.UnitY, Vector4.UnitZ, Vector4.UnitW);
		public static readonly Matrix4 Zero = new Matrix4 (Vector4.Zero, Vector4.Zero, Vector4.Zero, Vector4.Zero);

		public float M11 { get => Row0.X; set => Row0.X = value; }
		public float M12 { get => Row0.Y; set => Row0.Y = value; }
		public float M13 { get => Row0.Z; set => Row0.Z = value; }
		public float M14 { get => Row0.W; set => Row0.W = value; }
		public float M21 { get => Row1.X; set => Row1.X = value; }
		public float M22 { get => Row1.Y; set => Row1.Y = value; }
		public float M23 { get => Row1.Z; set => Row1.Z = value; }
		public float M24 { get => Row1.W; set => Row1.W = value; }
		public float M31 { get => Row2.X; set => Row2.X = value; }
		public float M32 { get => Row2.Y; set => Row2.Y = value; }
		public float M33 { get => Row2.Z; set => Row2.Z = value; }
		public float M34 { get => Row2.W; set => Row2.W = value; }
		public float M41 { get => Row3.X; set => Row3.X = value; }
		public float M42 { get => Row3.Y; set => Row3.Y = value; }
		public float M43 { get => Row3.Z; set => Row3.Z = value; }
		public float M44 { get => Row3.W; set => Row3.W = value; }
		public Vector4 Column0 => new Vector4 (Row0.X, Row1.X, Row2.X, Row3.X);
		public Vector4 Column1 => new Vector4 (Row0.Y, Row1.Y, Row2.Y, Row3.Y);
		public Vector4 Column2 => new Vector4 (Row0.Z, Row1.Z, Row2.Z, Row3.Z);
		public Vector4 Column3 => new Vector4 (Row0.W, Row1.W, Row2.W, Row3.W);

		float [] ToArray () => new [] { Row0.X, Row0.Y, Row0.Z, Row0.W, Row1.X, Row1.Y, Row1.Z, Row1.W, Row2.X, Row2.Y, Row2.Z, Row2.W, Row3.X, Row3.Y, Row3.Z, Row3.W };
		static Matrix4 FromArray (float [] m) => new Matrix4 (m [0], m [1], m [2], m [3], m [4], m [5], m [6], m [7], m [8], m [9], m [10], m [11], m [12], m [13], m [14], m [15]);

		public static Matrix4 CreateTranslation (float x, float y, float z) { var r = Identity; r.Row3 = new Vector4 (x, y, z, 1); return r; }
		public static Matrix4 CreateTranslation (Vector3 v) => CreateTranslation (v.X, v.Y, v.Z);
		public static Matrix4 CreateScale (float scale) => CreateScale (scale, scale, scale);
		public static Matrix4 CreateScale (float x, float y, float z) { var r = Identity; r.Row0.X = x; r.Row1.Y = y; r.Row2.Z = z; return r; }
		public static Matrix4 CreateScale (Vector3 s) => CreateScale (s.X, s.Y, s.Z);
		[Obsolete] public static Matrix4 Scale (float scale) => CreateScale (scale);
		[Obsolete] public static Matrix4 Scale (float x, float y, float z) => CreateScale (x, y, z);
		[Obsolete] public static Matrix4 Scale (Vector3 scale) => CreateScale (scale);

		public static Matrix4 CreateRotationX (float angle)
		{
			float c = (float) Math.Cos (angle), s = (float) Math.Sin (angle);
			var r = Identity; r.Row1.Y = c; r.Row1.Z = s; r.Row2.Y = -s; r.Row2.Z = c; return r;
		}

		public static Matrix4 CreateRotationY (float angle)
		{
			float c = (float) Math.Cos (angle), s = (float) Math.Sin (angle);
			var r = Identity; r.Row0.X = c; r.Row0.Z = -s; r.Row2.X = s; r.Row2.Z = c; return r;
		}

		public static Matrix4 CreateRotationZ (float angle)
		{
			float c = (float) Math.Cos (angle), s = (float) Math.Sin (angle);
			var r = Identity; r.Row0.X = c; r.Row0.Y = s; r.Row1.X = -s; r.Row1.Y = c; return r;
		}

		public static Matrix4 CreateOrthographicOffCenter (float left, float right, float bottom, float top, float zNear, float zFar)
		{
			var r = Identity;
			float invRL = 1.0f / (right - left), invTB = 1.0f / (top - bottom), invFN = 1.0f / (zFar - zNear);
			r.Row0.X = 2 * invRL; r.Row1.Y = 2 * invTB; r.Row2.Z = -2 * invFN;
			r.Row3.X = -(right + left) * invRL; r.Row3.Y = -(top + bottom) * invTB; r.Row3.Z = -(zFar + zNear) * invFN;
			return r;
		}

		public static Matrix4 CreateOrthographic (float width, float height, float zNear, float zFar) => CreateOrthographicOffCenter (-width / 2, width / 2, -height / 2, height / 2, zNear, zFar);

		public static Matrix4 CreatePerspectiveOffCenter (float left, float right, float bottom, float top, float zNear, float zFar)
		{
			if (zNear <= 0) throw new ArgumentOutOfRangeException (nameof (zNear));
			if (zFar <= 0) throw new ArgumentOutOfRangeException (nameof (zFar));
			if (zNear >= zFar) throw new ArgumentOutOfRangeException (nameof (zNear));
			float x = 2 * zNear / (right - left), y = 2 * zNear / (top - bottom);
			float a = (right + left) / (right - left), b = (top + bottom) / (top - bottom);
			float c = -(zFar + zNear) / (zFar - zNear), d = -(2 * zFar * zNear) / (zFar - zNear);
			return new Matrix4 (x, 0, 0, 0, 0, y, 0, 0, a, b, c, -1, 0, 0, d, 0);
		}

		public static Matrix4 CreatePerspectiveFieldOfView (float fovy, float aspect, float zNear, float zFar)
		{
			if (fovy <= 0 || fovy > Math.PI) throw new ArgumentOutOfRangeException (nameof (fovy));
			if (aspect <= 0) throw new ArgumentOutOfRangeException (nameof (aspect));
			float yMax = zNear * (float) Math.Tan (0.5f * fovy), yMin = -yMax;
			return CreatePerspectiveOffCenter (yMin * aspect, yMax * aspect, yMin, yMax, zNear, zFar);
		}

		public static Matrix4 LookAt (Vector3 eye, Vector3 target, Vector3 up)
		{
			var z = Vector3.Normalize (eye - target);
			// If up points along the view direction, the cross product is zero. Under the
			// zero-length rule in Normalize, that axis stays zero here instead of becoming
			// OpenTK's NaNs.
			var x = Vector3.Normalize (Vector3.Cross (up, z));
			var y = Vector3.Normalize (Vector3.Cross (z, x));
			var rot = new Matrix4 (x.X, y.X, z.X, 0, x.Y, y.Y, z.Y, 0, x.Z, y.Z, z.Z, 0, 0, 0, 0, 1);
			return Mult (CreateTranslation (-eye), rot);
		}

		public static Matrix4 LookAt (float eyeX, float eyeY, float eyeZ, float targetX, float targetY, float targetZ, float upX, float upY, float upZ)
			=> LookAt (new Vector3 (eyeX, eyeY, eyeZ), new Vector3 (targetX, targetY, targetZ), new Vector3 (upX, upY, upZ));

		public static Matrix4 Mult (Matrix4 left, Matrix4 right)
		{
			float [] a = left.ToArray (), b = right.ToArray (), r = new float [16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					r [i * 4 + j] = a [i * 4] * b [j] + a [i * 4 + 1] * b [4 + j] + a [i * 4 + 2] * b [8 + j] + a [i * 4 + 3] * b [12 + j];
			return FromArray (r);
		}

		public static void Mult (ref Matrix4 left, ref Matrix4 right, out Matrix4 result) => result = Mult (left, right);
		public static Matrix4 Multiply (Matrix4 left, Matrix4 right) => Mult (left, right);
		public static Matrix4 operator * (Matrix4 left, Matrix4 right) => Mult (left, right);

		public static Matrix4 Transpose (Matrix4 m) => new Matrix4 (m.Column0, m.Column1, m.Column2, m.Column3);
		public void Transpose () => this = Transpose (this);

		public static Matrix4 Invert (Matrix4 mat)
		{
			var m = mat.ToArray ();
			var inv = new float [16];
			inv [0] = m [5] * m [10] * m [15] - m [5] * m [11] * m [14] - m [9] * m [6] * m [15] + m [9] * m [7] * m [14] + m [13] * m [6] * m [11] - m [13] * m [7] * m [10];
			inv [4] = -m [4] * m [10] * m [15] + m [4] * m [11] * m [14] + m [8] * m [6] * m [15] - m [8] * m [7] * m [14] - m [12] * m [6] * m [11] + m [12] * m [7] * m [10];
			inv [8] = m [4] * m [9] * m [15] - m [4] * m [11] * m [13] - m [8] * m [5] * m [15] + m [8] * m [7] * m [13] + m [12] * m [5] * m [11] - m [12] * m [7] * m [9];
			inv [12] = -m [4] * m [9] * m [14] + m [4] * m [10] * m [13] + m [8] * m [5] * m [14] - m [8] * m [6] * m [13] - m [12] * m [5] * m [10] + m [12] * m [6] * m [9];
			inv [1] = -m [1] * m [10] * m [15] + m [1] * m [11] * m [14] + m [9] * m [2] * m [15] - m [9] * m [3] * m [14] - m [13] * m [2] * m [11] + m [13] * m [3] * m [10];
			inv [5] = m [0] * m [10] * m [15] - m [0] * m [11] * m [14] - m [8] * m [2] * m [15] + m [8] * m [3] * m [14] + m [12] * m [2] * m [11] - m [12] * m [3] * m [10];
			inv [9] = -m [0] * m [9] * m [15] + m [0] * m [11] * m [13] + m [8] * m [1] * m [15] - m [8] * m [3] * m [13] - m [12] * m [1] * m [11] + m [12] * m [3] * m [9];
			inv [13] = m [0] * m [9] * m [14] - m [0] * m [10] * m [13] - m [8] * m [1] * m [14] + m [8] * m [2] * m [13] + m [12] * m [1] * m [10] - m [12] * m [2] * m [9];
			inv [2] = m [1] * m [6] * m [15] - m [1] * m [7] * m [14] - m [5] * m [2] * m [15] + m [5] * m [3] * m [14] + m [13] * m [2] * m [7] - m [13] * m [3] * m [6];
			inv [6] = -m [0] * m [6] * m [15] + m [0] * m [7] * m [14] + m [4] * m [2] * m [15] - m [4] * m [3] * m [14] - m [12] * m [2] * m [7] + m [12] * m [3] * m [6];
			inv [10] = m [0] * m [5] * m [15] - m [0] * m [7] * m [13] - m [4] * m [1] * m [15] + m [4] * m [3] * m [13] + m [12] * m [1] * m [7] - m [12] * m [3] * m [5];
			inv [14] = -m [0] * m [5] * m [14] + m [0] * m [6] * m [13] + m [4] * m [1] * m [14] - m [4] * m [2] * m [13] - m [12] * m [1] * m [6] + m [12] * m [2] * m [5];
			inv [3] = -m [1] * m [6] * m [11] + m [1] * m [7] * m [10] + m [5] * m [2] * m [11] - m [5] * m [3] * m [10] - m [9] * m [2] * m [7] + m [9] * m [3] * m [6];
			inv [7] = m [0] * m [6] * m [11] - m [0] * m [7] * m [10] - m [4] * m [2] * m [11] + m [4] * m [3] * m [10] + m [8] * m [2] * m [7] - m [8] * m [3] * m [6];
			inv [11] = -m [0] * m [5] * m [11] + m [0] * m [7] * m [9] + m [4] * m [1] * m [11] - m [4] * m [3] * m [9] - m [8] * m [1] * m [7] + m [8] * m [3] * m [5];
			inv [15] = m [0] * m [5] * m [10] - m [0] * m [6] * m [9] - m [4] * m [1] * m [10] + m [4] * m [2] * m [9] + m [8] * m [1] * m [6] - m [8] * m [2] * m [5];
			var det = m [0] * inv [0] + m [1] * inv [4] + m [2] * inv [8] + m [3] * inv [12];
			if (det == 0)
				throw new InvalidOperationException ("Matrix is singular and cannot be inverted.");
			for (int i = 0; i < 16; i++) inv [i] /= det;
			return FromArray (inv);
		}

		public void Invert () => this = Invert (this);
		public float Determinant { get { var m = ToArray (); return m [0] * (m [5] * (m [10] * m [15] - m [11] * m [14]) - m [6] * (m [9] * m [15] - m [11] * m [13]) + m [7] * (m [9] * m [14] - m [10] * m [13])) - m [1] * (m [4] * (m [10] * m [15] - m [11] * m [14]) - m [6] * (m [8] * m [15] - m [11] * m [12]) + m [7] * (m [8] * m [14] - m [10] * m [12])) + m [2] * (m [4] * (m [9] * m [15] - m [11] * m [13]) - m [5] * (m [8] * m [15] - m [11] * m [12]) + m [7] * (m [8] * m [13] - m [9] * m [12])) - m [3] * (m [4] * (m [9] * m [14] - m [10] * m [13]) - m [5] * (m [8] * m [14] - m [10] * m [12]) + m [6] * (m [8] * m [13] - m [9] * m [12])); } }

		public static bool operator == (Matrix4 a, Matrix4 b) => a.Equals (b);
		public static bool operator != (Matrix4 a, Matrix4 b) => !a.Equals (b);
		public bool Equals (Matrix4 o) => Row0 == o.Row0 && Row1 == o.Row1 && Row2 == o.Row2 && Row3 == o.Row3;
		public override bool Equals (object obj) => obj is Matrix4 m && Equals (m);
		public override int GetHashCode () => Row0.GetHashCode () ^ Row1.GetHashCode () ^ Row2.GetHashCode () ^ Row3.GetHashCode ();
		public override string ToString () => $"{Row0}\n{Row1}\n{Row2}\n{Row3}";
	}

	public struct Point
	{
		public int X, Y;
		public Point (int x, int y) { X = x; Y = y; }
	}

	public struct Size
	{
		public int Width, Height;
		public Size (int width, int height) { Width = width; Height = height; }
	}

	public class FrameEventArgs : EventArgs
	{
		public FrameEventArgs () { }
		public FrameEventArgs (double elapsed) { Time = elapsed; }
		public double Time { get; internal set; }
	}
}

namespace OpenTK.Graphics
{
	[Serializable]
	public struct Color4 : IEquatable<Color4>
	{
		public float R, G, B, A;
		public Color4 (float r, float g, float b, float a) { R = r; G = g; B = b; A = a; }
		public Color4 (byte r, byte g, byte b, byte a) { R = r / 255f; G = g / 255f; B = b / 255f; A = a / 255f; }
		public int ToArgb () => ((int) (A * 255) << 24) | ((int) (R * 255) << 16) | ((int) (G * 255) << 8) | (int) (B * 255);
		public static Color4 Transparent => new Color4 (1f, 1f, 1f, 0f);
		public static Color4 Black => new Color4 (0f, 0f, 0f, 1f);
		public static Color4 White => new Color4 (1f, 1f, 1f, 1f);
		public static Color4 Red => new Color4 (1f, 0f, 0f, 1f);
		public static Color4 Green => new Color4 (0f, 128 / 255f, 0f, 1f);
		public static Color4 Blue => new Color4 (0f, 0f, 1f, 1f);
		public static Color4 Yellow => new Color4 (1f, 1f, 0f, 1f);
		public static bool operator == (Color4 a, Color4 b) => a.Equals (b);
		public static bool operator != (Color4 a, Color4 b) => !a.Equals (b);
		public bool Equals (Color4 o) => R == o.R && G == o.G && B == o.B && A == o.A;
		public override bool Equals (object obj) => obj is Color4 c && Equals (c);
		public override int GetHashCode () => ToArgb ();
		public override string ToString () => $"{{(R, G, B, A) = ({R}, {G}, {B}, {A})}}";
	}
}
