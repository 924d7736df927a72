// Stand-in for the Android platform API (Android.Runtime.JNIEnv): with no Java VM, strings and arrays handed to
// "Java" are kept in the handle table and read back from it; method calls return defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
	public struct JValue
	{
		public static JValue Zero = default;
		readonly long bits;

		public JValue (bool value) { bits = value ? 1 : 0; }
		public JValue (sbyte value) { bits = value; }
		public JValue (char value) { bits = value; }
		public JValue (short value) { bits = value; }
		public JValue (int value) { bits = value; }
		public JValue (long value) { bits = value; }
		public JValue (float value) { bits = BitConverter.SingleToInt32Bits (value); }
		public JValue (double value) { bits = BitConverter.DoubleToInt64Bits (value); }
		public JValue (IntPtr value) { bits = (long) value; }
		public JValue (IJavaObject value) { bits = value == null ? 0 : (long) value.Handle; }
	}

	public static class JNIEnv
	{
		public static IntPtr Handle => IntPtr.Zero;

		public static IntPtr NewString (string text) => text == null ? IntPtr.Zero : PeerTable.NewHandle (text);
		public static IntPtr NewString (global::Java.Lang.ICharSequence text) => NewString (text?.ToString ());

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var v = PeerTable.Peek (value);
			return v == null ? null : v is string s ? s : v.ToString ();
		}

		public static void DeleteLocalRef (IntPtr jobject) { }
		public static void DeleteGlobalRef (IntPtr jobject) { }
		public static void DeleteWeakGlobalRef (IntPtr jobject) { }
		/// <summary>
		/// Returns the same handle, where JNI makes a new reference; the Delete*Ref calls above
		/// free nothing, so table entries are never released.
		/// </summary>
		public static IntPtr NewGlobalRef (IntPtr jobject) => jobject;
		public static IntPtr NewLocalRef (IntPtr jobject) => jobject;

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
		public static IntPtr ToJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			var v = PeerTable.Peek (jobject);
			return v == null ? IntPtr.Zero : PeerTable.NewHandle (v.GetType ());
		}

		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			var v = PeerTable.Peek (jobject);
			if (v == null)
				return null;
			var reg = (RegisterAttribute) Attribute.GetCustomAttribute (v.GetType (), typeof (RegisterAttribute));
			return reg != null ? reg.Name : v.GetType ().FullName;
		}

		/// <summary>
		/// Ignores clazz: any non-zero handle counts as an instance, where JNI checks the object's
		/// class.
		/// </summary>
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz) => obj != IntPtr.Zero;
		public static bool IsSameObject (IntPtr a, IntPtr b) => a == b;
		/// <summary>
		/// Each call adds a new table entry, so two lookups of one class give different handles,
		/// and it never fails where Xamarin.Android throws for an unknown class.
		/// </summary>
		public static IntPtr FindClass (string classname) => PeerTable.NewHandle (classname);
		public static IntPtr FindClass (Type type) => PeerTable.NewHandle (type);
		/// <summary>
		/// The class argument is ignored and the lookup never fails, where Xamarin.Android throws
		/// when no such method exists.
		/// </summary>
		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => PeerTable.NewHandle (name + signature);
		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) => PeerTable.NewHandle (name + signature);
		public static IntPtr GetFieldID (IntPtr kls, string name, string signature) => PeerTable.NewHandle (name + signature);
		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature) => PeerTable.NewHandle (name + signature);

		/// <summary>
		/// Returns a handle to a fresh empty object; the class, constructor and arguments are
		/// ignored, and FinishCreateInstance runs no constructor.
		/// </summary>
		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters) => PeerTable.NewHandle (new object ());
		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue [] constructorParameters) => PeerTable.NewHandle (new object ());
		public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, params JValue [] constructorParameters) => PeerTable.NewHandle (new object ());
		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters) { }
		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue [] constructorParameters) { }

		/// <summary>
		/// No Java code runs: this and the other Call* and Get*Field methods below do nothing and
		/// return zero, false or IntPtr.Zero.
		/// </summary>
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) { }
		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) { }
		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) { }
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => IntPtr.Zero;
		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) => IntPtr.Zero;
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => false;
		public static unsafe bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => false;
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => 0;
		public static unsafe int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;
		public static long CallLongMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => 0;
		public static float CallFloatMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => 0;
		public static unsafe float CallFloatMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;
		public static double CallDoubleMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => 0;
		public static void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms) { }
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms) => IntPtr.Zero;
		public static bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms) => false;
		public static int CallStaticIntMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms) => 0;
		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID) => IntPtr.Zero;
		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID) => IntPtr.Zero;

		// Arrays: a copy is kept under the handle, as Java keeps its own array.
		public static IntPtr NewArray<T> (T [] array) => array == null ? IntPtr.Zero : PeerTable.NewHandle (array.Clone ());
		public static IntPtr NewArray<T> (IList<T> array) => array == null ? IntPtr.Zero : PeerTable.NewHandle (new List<T> (array).ToArray ());
		public static IntPtr NewArray (Array value, Type elementType) => value == null ? IntPtr.Zero : PeerTable.NewHandle (value.Clone ());

		public static int GetArrayLength (IntPtr array_ptr) => PeerTable.Peek (array_ptr) is Array a ? a.Length : 0;

		public static T [] GetArray<T> (IntPtr array_ptr)
		{
			if (!(PeerTable.Peek (array_ptr) is Array a))
				return null;
			var r = new T [a.Length];
			for (int i = 0; i < a.Length; i++)
				r [i] = (T) a.GetValue (i);
			return r;
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (!(PeerTable.Peek (array_ptr) is Array a))
				return null;
			var r = Array.CreateInstance (element_type ?? a.GetType ().GetElementType (), a.Length);
			Array.Copy (a, r, a.Length);
			return r;
		}

		public static void CopyArray<T> (IntPtr src, T [] dest)
		{
			if (dest == null || !(PeerTable.Peek (src) is Array a))
				return;
			for (int i = 0; i < a.Length && i < dest.Length; i++)
				dest [i] = (T) a.GetValue (i);
		}

		public static void CopyArray<T> (T [] src, IntPtr dest)
		{
			if (src == null || !(PeerTable.Peek (dest) is Array a))
				return;
			for (int i = 0; i < a.Length && i < src.Length; i++)
				a.SetValue (src [i], i);
		}

		public static void CopyArray<T> (IntPtr src, IList<T> dest)
		{
			if (dest == null || !(PeerTable.Peek (src) is Array a))
				return;
			for (int i = 0; i < a.Length && i < dest.Count; i++)
				dest [i] = (T) a.GetValue (i);
		}

		public static void CopyArray<T> (IList<T> src, IntPtr dest)
		{
			if (src == null || !(PeerTable.Peek (dest) is Array a))
				return;
			for (int i = 0; i < a.Length && i < src.Count; i++)
				a.SetValue (src [i], i);
		}

		public static void CopyArray (IntPtr src, Array dest, Type elementType)
		{
			if (dest == null || !(PeerTable.Peek (src) is Array a))
				return;
			Array.Copy (a, dest, Math.Min (a.Length, dest.Length));
		}

		public static void CopyArray (Array src, Type elementType, IntPtr dest)
		{
			if (src == null || !(PeerTable.Peek (dest) is Array a))
				return;
			Array.Copy (src, a, Math.Min (a.Length, src.Length));
		}
	}
}
