// Stand-in for the Android platform API (Android.Hardware sensors): there are no sensors on this machine, so a
// registered listener hears nothing; the rotation and orientation math computes for real.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Hardware
{
	public enum SensorType
	{
		Accelerometer = 1, MagneticField = 2, Orientation = 3, Gyroscope = 4, Light = 5, Pressure = 6,
		Proximity = 8, Gravity = 9, LinearAcceleration = 10, RotationVector = 11, GameRotationVector = 15,
		GeomagneticRotationVector = 20, All = -1,
	}

	public enum SensorDelay
	{
		Fastest = 0,
		Game = 1,
		Ui = 2,
		Normal = 3,
	}

	public enum SensorStatus
	{
		NoContact = -1,
		Unreliable = 0,
		AccuracyLow = 1,
		AccuracyMedium = 2,
		AccuracyHigh = 3,
	}

	public enum Axis
	{
		X = 1,
		Y = 2,
		Z = 3,
		MinusX = 129,
		MinusY = 130,
		MinusZ = 131,
	}

	[Register ("android/hardware/Sensor", DoNotGenerateAcw = true)]
	public sealed partial class Sensor : global::Java.Lang.Object
	{
		public Sensor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public SensorType Type { get; private set; }
		public string Name { get; private set; }
	}

	[Register ("android/hardware/SensorEvent", DoNotGenerateAcw = true)]
	public partial class SensorEvent : global::Java.Lang.Object
	{
		protected SensorEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public SensorStatus Accuracy { get; set; }
		public Sensor Sensor { get; set; }
		public long Timestamp { get; set; }
		public IList<float> Values { get; set; } = new float [0];
	}

	public interface ISensorEventListener : IJavaObject
	{
		void OnAccuracyChanged (Sensor sensor, [GeneratedEnum] SensorStatus accuracy);
		void OnSensorChanged (SensorEvent e);
	}

	[Register ("android/hardware/SensorManager", DoNotGenerateAcw = true)]
	public partial class SensorManager : global::Java.Lang.Object
	{
		public const float GravityEarth = 9.80665f;
		internal SensorManager () { }
		protected SensorManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>
		/// Always null in this stub, which is what Android returns when the device lacks a sensor
		/// of that type.
		/// </summary>
		public Sensor GetDefaultSensor (SensorType type) => null;
		public IList<Sensor> GetSensorList (SensorType type) => new List<Sensor> ();
		/// <summary>
		/// True for any non-null sensor, but in this stub no event ever reaches the listener;
		/// Android calls OnSensorChanged with readings.
		/// </summary>
		public bool RegisterListener (ISensorEventListener listener, Sensor sensor, SensorDelay samplingPeriodUs) => sensor != null;
		public void UnregisterListener (ISensorEventListener listener) { }
		public void UnregisterListener (ISensorEventListener listener, Sensor sensor) { }

		// Rotation matrix from a rotation vector (x, y, z[, w]), as Android computes it.
		public static void GetRotationMatrixFromVector (float [] r, float [] rotationVector)
		{
			float q1 = rotationVector [0], q2 = rotationVector [1], q3 = rotationVector [2], q0;
			if (rotationVector.Length >= 4) q0 = rotationVector [3];
			else { q0 = 1 - q1 * q1 - q2 * q2 - q3 * q3; q0 = q0 > 0 ? (float) Math.Sqrt (q0) : 0; }
			float sq_q1 = 2 * q1 * q1, sq_q2 = 2 * q2 * q2, sq_q3 = 2 * q3 * q3;
			float q1_q2 = 2 * q1 * q2, q3_q0 = 2 * q3 * q0, q1_q3 = 2 * q1 * q3, q2_q0 = 2 * q2 * q0, q2_q3 = 2 * q2 * q3, q1_q0 = 2 * q1 * q0;
			if (r.Length == 9) {
				r [0] = 1 - sq_q2 - sq_q3; r [1] = q1_q2 - q3_q0; r [2] = q1_q3 + q2_q0;
				r [3] = q1_q2 + q3_q0; r [4] = 1 - sq_q1 - sq_q3; r [5] = q2_q3 - q1_q0;
				r [6] = q1_q3 - q2_q0; r [7] = q2_q3 + q1_q0; r [8] = 1 - sq_q1 - sq_q2;
			} else if (r.Length == 16) {
				r [0] = 1 - sq_q2 - sq_q3; r [1] = q1_q2 - q3_q0; r [2] = q1_q3 + q2_q0; r [3] = 0;
				r [4] = q1_q2 + q3_q0; r [5] = 1 - sq_q1 - sq_q3; r [6] = q2_q3 - q1_q0; r [7] = 0;
				r [8] = q1_q3 - q2_q0; r [9] = q2_q3 + q1_q0; r [10] = 1 - sq_q1 - sq_q2; r [11] = 0;
				r [12] = r [13] = r [14] = 0; r [15] = 1;
			}
		}

		public static float [] GetOrientation (float [] r, float [] values)
		{
			if (r.Length == 9) {
				values [0] = (float) Math.Atan2 (r [1], r [4]);
				values [1] = (float) Math.Asin (-r [7]);
				values [2] = (float) Math.Atan2 (-r [6], r [8]);
			} else {
				values [0] = (float) Math.Atan2 (r [1], r [5]);
				values [1] = (float) Math.Asin (-r [9]);
				values [2] = (float) Math.Atan2 (-r [8], r [10]);
			}
			return values;
		}

		public static bool RemapCoordinateSystem (float [] inR, Axis x, Axis y, float [] outR)
		{
			int X = (int) x, Y = (int) y;
			if ((X & 0x7C) != 0 || (Y & 0x7C) != 0) return false;
			if ((X & 0x3) == (Y & 0x3)) return false;
			int Z = X ^ Y;
			int xx = (X & 0x3) - 1, yy = (Y & 0x3) - 1, zz = (Z & 0x3) - 1;
			int axis_y = (zz + 1) % 3, axis_z = (zz + 2) % 3;
			if (((xx ^ axis_y) | (yy ^ axis_z)) != 0) Z ^= 0x80;
			bool sx = X >= 0x80, sy = Y >= 0x80, sz = Z >= 0x80;
			// There is no check here that inR and outR have the same length; Android returns false
			// when they differ.
			int rowLength = outR.Length == 16 ? 4 : 3;
			var tmp = new float [outR.Length];
			for (int j = 0; j < 3; j++) {
				int offset = j * rowLength;
				for (int i = 0; i < 3; i++) {
					if (xx == i) tmp [offset + i] = sx ? -inR [offset + 0] : inR [offset + 0];
					if (yy == i) tmp [offset + i] = sy ? -inR [offset + 1] : inR [offset + 1];
					if (zz == i) tmp [offset + i] = sz ? -inR [offset + 2] : inR [offset + 2];
				}
			}
			if (outR.Length == 16) { tmp [3] = tmp [7] = tmp [11] = tmp [12] = tmp [13] = tmp [14] = 0; tmp [15] = 1; }
			Array.Copy (tmp, outR, outR.Length);
			return true;
		}
	}

	// Earth's magnetic field by the World Magnetic Model would need its coefficient tables; this machine has
	// none, so the declination is computed from a tilted-dipole field (IGRF 2020 dipole terms).
	[Register ("android/hardware/GeomagneticField", DoNotGenerateAcw = true)]
	public partial class GeomagneticField : global::Java.Lang.Object
	{
		public GeomagneticField (float gdLatitudeDeg, float gdLongitudeDeg, float altitudeMeters, long timeMillis)
		{
			const double g10 = -29404.8, g11 = -1450.9, h11 = 4652.5;
			double lat = gdLatitudeDeg * Math.PI / 180, lon = gdLongitudeDeg * Math.PI / 180;
			double r = 6371200.0 / (6371200.0 + altitudeMeters), r3 = r * r * r;
			double cl = Math.Cos (lat), sl = Math.Sin (lat), cp = Math.Cos (lon), sp = Math.Sin (lon);
			// Field components (north X, east Y, down Z) of the n=1 spherical harmonics.
			double X = r3 * -(g10 * -cl + (g11 * cp + h11 * sp) * sl);
			double Y = r3 * (g11 * sp - h11 * cp);
			double Z = r3 * -2 * (g10 * sl + (g11 * cp + h11 * sp) * cl);
			X = -X;
			Declination = (float) (Math.Atan2 (Y, X) * 180 / Math.PI);
			Inclination = (float) (Math.Atan2 (Z, Math.Sqrt (X * X + Y * Y)) * 180 / Math.PI);
			FieldStrength = (float) Math.Sqrt (X * X + Y * Y + Z * Z);
			X_ = (float) X; Y_ = (float) Y; Z_ = (float) Z;
		}

		protected GeomagneticField (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		float X_, Y_, Z_;
		public float Declination { get; }
		public float Inclination { get; }
		public float FieldStrength { get; }
		public float X => X_;
		public float Y => Y_;
		public float Z => Z_;
		public float HorizontalStrength => (float) Math.Sqrt (X_ * X_ + Y_ * Y_);
	}
}
