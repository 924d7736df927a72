// Stand-in for the Android platform API (Java.Interop runtime): a reference to a Java object is a handle
// into the stand-in's handle table (PeerTable).
using System;

namespace Java.Interop
{
	public enum JniObjectReferenceType
	{
		Invalid = 0,
		Local = 1,
		Global = 2,
		WeakGlobal = 3,
	}

	public struct JniObjectReference : IEquatable<JniObjectReference>
	{
		public IntPtr Handle { get; }
		public JniObjectReferenceType Type { get; }
		public bool IsValid => Handle != IntPtr.Zero;

		public JniObjectReference (IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Invalid)
		{
			Handle = handle;
			Type = handle == IntPtr.Zero ? JniObjectReferenceType.Invalid : (type == JniObjectReferenceType.Invalid ? JniObjectReferenceType.Local : type);
		}

		/// <summary>
		/// Keeps the same handle and changes only the type, whereas Java.Interop asks JNI for a new
		/// reference with its own handle; here the copy compares equal to the original.
		/// </summary>
		public JniObjectReference NewGlobalRef () => new JniObjectReference (Handle, JniObjectReferenceType.Global);
		public JniObjectReference NewLocalRef () => new JniObjectReference (Handle, JniObjectReferenceType.Local);

		public bool Equals (JniObjectReference other) => Handle == other.Handle;
		public override bool Equals (object obj) => obj is JniObjectReference r && Equals (r);
		public override int GetHashCode () => Handle.GetHashCode ();
		public static bool operator == (JniObjectReference a, JniObjectReference b) => a.Handle == b.Handle;
		public static bool operator != (JniObjectReference a, JniObjectReference b) => a.Handle != b.Handle;
		public override string ToString () => "JniObjectReference(0x" + Handle.ToString ("x") + ")";
	}

	// One JNI argument: a primitive's bits, or the handle of an object.
	public struct JniArgumentValue
	{
		readonly long bits;

		public JniArgumentValue (bool value) { bits = value ? 1 : 0; }
		public JniArgumentValue (sbyte value) { bits = value; }
		public JniArgumentValue (char value) { bits = value; }
		public JniArgumentValue (short value) { bits = value; }
		public JniArgumentValue (int value) { bits = value; }
		public JniArgumentValue (long value) { bits = value; }
		public JniArgumentValue (float value) { bits = BitConverter.SingleToInt32Bits (value); }
		public JniArgumentValue (double value) { bits = BitConverter.DoubleToInt64Bits (value); }
		public JniArgumentValue (IntPtr value) { bits = (long) value; }
		public JniArgumentValue (JniObjectReference value) { bits = (long) value.Handle; }
		public JniArgumentValue (IJavaPeerable value) { bits = value == null ? 0 : (long) value.PeerReference.Handle; }

		public long Bits => bits;
		public override string ToString () => "JniArgumentValue(" + bits + ")";
	}
}
