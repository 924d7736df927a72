// Stand-in for the Android platform API (Java.Lang.Object): the managed peer base. A peer made in managed code
// gets a new handle; one made by the (IntPtr, JniHandleOwnership) constructor takes the handle it is given.
// Either way it is registered, so GetObject finds it by handle.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public partial class Object : IJavaObject, IJavaPeerable, IDisposable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		IntPtr handle;

		public Object ()
		{
			SetHandle (PeerTable.NewHandle (this), JniHandleOwnership.TransferLocalRef);
		}

		public Class Class => Class.FromType (GetType ());

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle != IntPtr.Zero)
				SetHandle (handle, transfer);
		}

		public IntPtr Handle => handle;

		public JniObjectReference PeerReference => new JniObjectReference (handle, JniObjectReferenceType.Global);

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => GetType ();

		public int JniIdentityHashCode => handle.GetHashCode ();

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			if (value != IntPtr.Zero && (transfer & JniHandleOwnership.DoNotRegister) == 0)
				PeerTable.Set (value, this);
		}

		/// <summary>
		/// Every GetObject overload in this stub ignores the transfer argument, and this one also
		/// ignores jnienv. Mono.Android uses transfer to decide whether to delete or keep the
		/// reference it was passed.
		/// </summary>
		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> (T) PeerTable.GetObject (handle, typeof (T));

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> (T) PeerTable.GetObject (handle, typeof (T));

		public static Object GetObject (IntPtr handle, JniHandleOwnership transfer)
			=> (Object) PeerTable.GetObject (handle, typeof (Object));

		public static IJavaObject GetObject (IntPtr handle, JniHandleOwnership transfer, Type type)
			=> (IJavaObject) PeerTable.GetObject (handle, type);

		/// <summary>
		/// Dispose here only calls the empty Dispose(bool), so the handle stays registered in
		/// PeerTable and is never released, unlike Mono.Android, where Dispose disposes the peer
		/// and releases its JNI reference.
		/// </summary>
		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
		}

		/// <summary>
		/// MemberwiseClone copies the handle field, so the clone shares its original's handle and
		/// is not registered. Java's clone instead makes a new Java object, or throws for a class
		/// that is not Cloneable.
		/// </summary>
		public virtual Object Clone () => (Object) MemberwiseClone ();

		/// <summary>
		/// Equals compares only by reference here, unlike Mono.Android, which calls Java's equals
		/// on the peer.
		/// </summary>
		public virtual bool Equals (Object obj) => ReferenceEquals (this, obj);

		public static implicit operator Object (string value) => value == null ? null : new String (value);
		public static implicit operator Object (int value) => new Integer (value);
		public static implicit operator Object (long value) => new Long (value);
		public static implicit operator Object (bool value) => new Boolean (value);
		public static implicit operator Object (float value) => new Float (value);
		public static implicit operator Object (double value) => new Double (value);
		public static explicit operator string (Object value) => value?.ToString ();
		public static explicit operator int (Object value) => value is Number n ? n.IntValue () : throw new InvalidCastException ();
		public static explicit operator long (Object value) => value is Number n ? n.LongValue () : throw new InvalidCastException ();
		public static explicit operator float (Object value) => value is Number n ? n.FloatValue () : throw new InvalidCastException ();
		public static explicit operator double (Object value) => value is Number n ? n.DoubleValue () : throw new InvalidCastException ();
		public static explicit operator bool (Object value) => value is Boolean b ? b.BooleanValue () : throw new InvalidCastException ();
	}

	public interface ICharSequence : IJavaObject, IJavaPeerable, System.Collections.Generic.IEnumerable<char>
	{
		char CharAt (int index);
		int Length ();
		ICharSequence SubSequenceFormatted (int start, int end);
		string ToString ();
	}

	public interface IComparable : IJavaObject
	{
		int CompareTo (Object o);
	}

	public interface IRunnable : IJavaObject
	{
		void Run ();
	}

	public interface ICloneable : IJavaObject
	{
	}


	[Register ("java/lang/String", DoNotGenerateAcw = true)]
	public sealed class String : Object, ICharSequence
	{
		readonly string value;
		public String (string value) { this.value = value ?? ""; }
		public String (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { value = JNIEnv.GetString (handle, transfer) ?? ""; }
		public char CharAt (int index) => value [index];
		public int Length () => value.Length;
		public ICharSequence SubSequenceFormatted (int start, int end) => new String (value.Substring (start, end - start));
		public override string ToString () => value;
		public override bool Equals (object obj) => obj is String s && s.value == value;
		public override int GetHashCode () => value.GetHashCode ();
		public System.Collections.Generic.IEnumerator<char> GetEnumerator () => value.GetEnumerator ();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () => value.GetEnumerator ();
	}

	public abstract class Number : Object
	{
		protected Number () { }
		protected Number (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public abstract double DoubleValue ();
		public abstract float FloatValue ();
		public abstract int IntValue ();
		public abstract long LongValue ();
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed class Integer : Number, IComparable
	{
		readonly int value;
		public Integer (int value) { this.value = value; }
		/// <summary>
		/// A numeric peer built from a handle keeps value at 0 here, and Boolean keeps it at false.
		/// Mono.Android reads the value from the Java object through JNI.
		/// </summary>
		public Integer (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public override double DoubleValue () => value;
		public override float FloatValue () => value;
		public override int IntValue () => value;
		public override long LongValue () => value;
		public int CompareTo (Object o) => value.CompareTo (((Number) o).IntValue ());
		public static Integer ValueOf (int i) => new Integer (i);
		public static int ParseInt (string s) => int.Parse (s, System.Globalization.CultureInfo.InvariantCulture);
		public override string ToString () => value.ToString (System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals (object obj) => obj is Integer i && i.value == value;
		public override int GetHashCode () => value;
		public static explicit operator int (Integer value) => value.value;
	}

	[Register ("java/lang/Long", DoNotGenerateAcw = true)]
	public sealed class Long : Number
	{
		readonly long value;
		public Long (long value) { this.value = value; }
		public Long (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public override double DoubleValue () => value;
		public override float FloatValue () => value;
		public override int IntValue () => (int) value;
		public override long LongValue () => value;
		public override string ToString () => value.ToString (System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals (object obj) => obj is Long i && i.value == value;
		public override int GetHashCode () => value.GetHashCode ();
		public static explicit operator long (Long value) => value.value;
	}

	[Register ("java/lang/Float", DoNotGenerateAcw = true)]
	public sealed class Float : Number
	{
		readonly float value;
		public Float (float value) { this.value = value; }
		public Float (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public override double DoubleValue () => value;
		public override float FloatValue () => value;
		public override int IntValue () => (int) value;
		public override long LongValue () => (long) value;
		public override string ToString () => value.ToString (System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals (object obj) => obj is Float i && i.value == value;
		public override int GetHashCode () => value.GetHashCode ();
		public static explicit operator float (Float value) => value.value;
	}

	[Register ("java/lang/Double", DoNotGenerateAcw = true)]
	public sealed class Double : Number
	{
		readonly double value;
		public Double (double value) { this.value = value; }
		public Double (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public override double DoubleValue () => value;
		public override float FloatValue () => (float) value;
		public override int IntValue () => (int) value;
		public override long LongValue () => (long) value;
		public override string ToString () => value.ToString (System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals (object obj) => obj is Double i && i.value == value;
		public override int GetHashCode () => value.GetHashCode ();
		public static explicit operator double (Double value) => value.value;
	}

	[Register ("java/lang/Boolean", DoNotGenerateAcw = true)]
	public sealed class Boolean : Object
	{
		readonly bool value;
		public Boolean (bool value) { this.value = value; }
		public Boolean (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public bool BooleanValue () => value;
		public override string ToString () => value ? "true" : "false";
		public override bool Equals (object obj) => obj is Boolean i && i.value == value;
		public override int GetHashCode () => value.GetHashCode ();
		public static explicit operator bool (Boolean value) => value.value;
	}

	[Register ("java/lang/Class", DoNotGenerateAcw = true)]
	public sealed class Class : Object
	{
		public Class (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		internal Class (Type type) { Type = type; }
		internal Type Type { get; }
		/// <summary>
		/// Name and CanonicalName give the .NET type's full name, not a Java class name such as
		/// "java.lang.String" as in Mono.Android.
		/// </summary>
		public string Name => Type?.FullName;
		public string SimpleName => Type?.Name;
		public string CanonicalName => Type?.FullName;
		public static Class FromType (Type type) => new Class (type);
		/// <summary>
		/// An unknown name gives a Class whose Type is null, so Name is null. Java's Class.forName
		/// throws ClassNotFoundException instead.
		/// </summary>
		public static Class ForName (string name) => new Class (Type.GetType (name));
	}

	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public abstract class Enum : Object, IComparable
	{
		protected Enum (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public int CompareTo (Object o) => Ordinal ().CompareTo (((Enum) o).Ordinal ());
		public virtual string Name () => ToString ();
		/// <summary>
		/// Ordinal is fixed at 0 here, so CompareTo always returns 0. Mono.Android reads the
		/// ordinal from the Java enum.
		/// </summary>
		public virtual int Ordinal () => 0;
	}
}
