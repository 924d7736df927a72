// Stand-in for the Android platform API (Android.OS.Bundle): typed values by key.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/BaseBundle", DoNotGenerateAcw = true)]
	public partial class BaseBundle : global::Java.Lang.Object
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public BaseBundle () { }
		protected BaseBundle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		T Get<T> (string key, T defaultValue) => key != null && values.TryGetValue (key, out var v) && v is T t ? t : defaultValue;

		public int Size () => values.Count;
		public bool IsEmpty => values.Count == 0;
		public ICollection<string> KeySet () => new List<string> (values.Keys);
		public bool ContainsKey (string key) => key != null && values.ContainsKey (key);
		public void Remove (string key) { if (key != null) values.Remove (key); }
		public void Clear () => values.Clear ();
		/// <summary>
		/// Arrays, lists, char, short, sbyte and other stored values reach the last arm and give
		/// null though the key is present; Android's get returns the stored value.
		/// </summary>
		public global::Java.Lang.Object Get (string key) => Get<object> (key, null) switch { null => null, global::Java.Lang.Object o => o, string s => new global::Java.Lang.String (s), int i => new global::Java.Lang.Integer (i), long l => new global::Java.Lang.Long (l), bool b => new global::Java.Lang.Boolean (b), float f => new global::Java.Lang.Float (f), double d => new global::Java.Lang.Double (d), _ => null };

		/// <summary>
		/// Each Put indexes the dictionary directly, so a null key throws ArgumentNullException
		/// here, while Android's Bundle accepts null as a key.
		/// </summary>
		public void PutString (string key, string value) => values [key] = value;
		public void PutInt (string key, int value) => values [key] = value;
		public void PutLong (string key, long value) => values [key] = value;
		public void PutBoolean (string key, bool value) => values [key] = value;
		public void PutDouble (string key, double value) => values [key] = value;
		public void PutFloat (string key, float value) => values [key] = value;
		public void PutStringArray (string key, string [] value) => values [key] = value;
		public void PutIntArray (string key, int [] value) => values [key] = value;
		public void PutLongArray (string key, long [] value) => values [key] = value;
		public void PutDoubleArray (string key, double [] value) => values [key] = value;
		public void PutBooleanArray (string key, bool [] value) => values [key] = value;

		public string GetString (string key) => Get<string> (key, null);
		public string GetString (string key, string defaultValue) => Get (key, defaultValue);
		public int GetInt (string key) => Get (key, 0);
		public int GetInt (string key, int defaultValue) => Get (key, defaultValue);
		public long GetLong (string key) => Get (key, 0L);
		public long GetLong (string key, long defaultValue) => Get (key, defaultValue);
		public bool GetBoolean (string key) => Get (key, false);
		public bool GetBoolean (string key, bool defaultValue) => Get (key, defaultValue);
		public double GetDouble (string key) => Get (key, 0d);
		public double GetDouble (string key, double defaultValue) => Get (key, defaultValue);
		public string [] GetStringArray (string key) => Get<string []> (key, null);
		public int [] GetIntArray (string key) => Get<int []> (key, null);
		public long [] GetLongArray (string key) => Get<long []> (key, null);
		public double [] GetDoubleArray (string key) => Get<double []> (key, null);
		public bool [] GetBooleanArray (string key) => Get<bool []> (key, null);

		internal T GetValue<T> (string key, T defaultValue) => Get (key, defaultValue);
	}

	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed partial class Bundle : BaseBundle, IParcelable
	{
		public Bundle () { }
		public Bundle (Bundle b) { if (b != null) foreach (var kv in b.values) values [kv.Key] = kv.Value; }
		public Bundle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public void PutAll (Bundle b) { if (b != null) foreach (var kv in b.values) values [kv.Key] = kv.Value; }
		public void PutBundle (string key, Bundle value) => values [key] = value;
		public void PutParcelable (string key, IParcelable value) => values [key] = value;
		public void PutParcelableArrayList (string key, IList<IParcelable> value) => values [key] = value;
		public void PutSerializable (string key, global::Java.IO.ISerializable value) => values [key] = value;
		public void PutFloatArray (string key, float [] value) => values [key] = value;
		public void PutStringArrayList (string key, IList<string> value) => values [key] = value;
		public void PutIntegerArrayList (string key, IList<global::Java.Lang.Integer> value) => values [key] = value;
		/// <summary>
		/// Only the text is kept, so any styling spans are lost and GetCharSequence returns a plain
		/// string.
		/// </summary>
		public void PutCharSequence (string key, global::Java.Lang.ICharSequence value) => values [key] = value?.ToString ();
		public void PutByteArray (string key, byte [] value) => values [key] = value;
		public void PutChar (string key, char value) => values [key] = value;
		public void PutShort (string key, short value) => values [key] = value;
		public void PutByte (string key, sbyte value) => values [key] = value;

		public Bundle GetBundle (string key) => GetValue<Bundle> (key, null);
		public float GetFloat (string key) => GetValue (key, 0f);
		public float GetFloat (string key, float defaultValue) => GetValue (key, defaultValue);
		public float [] GetFloatArray (string key) => GetValue<float []> (key, null);
		public byte [] GetByteArray (string key) => GetValue<byte []> (key, null);
		public char GetChar (string key) => GetValue (key, '\0');
		public short GetShort (string key) => GetValue (key, (short) 0);
		public sbyte GetByte (string key) => GetValue (key, (sbyte) 0);
		public global::Java.Lang.Object GetParcelable (string key) => GetValue<object> (key, null) as global::Java.Lang.Object;
		public T GetParcelable<T> (string key) where T : class => GetValue<object> (key, null) as T;
		public IList<T> GetParcelableArrayList<T> (string key) where T : class => GetValue<object> (key, null) is System.Collections.IEnumerable e ? Cast<T> (e) : null;
		public System.Collections.IList GetParcelableArrayList (string key) => GetValue<object> (key, null) as System.Collections.IList;
		public global::Java.IO.ISerializable GetSerializable (string key) => GetValue<global::Java.IO.ISerializable> (key, null);
		public IList<string> GetStringArrayList (string key) => GetValue<IList<string>> (key, null);
		public IList<global::Java.Lang.Integer> GetIntegerArrayList (string key) => GetValue<IList<global::Java.Lang.Integer>> (key, null);
		public string GetCharSequence (string key) => GetValue<string> (key, null);

		static IList<T> Cast<T> (System.Collections.IEnumerable e) where T : class
		{
			var l = new List<T> ();
			foreach (var i in e) l.Add (i as T);
			return l;
		}

		public int DescribeContents () => 0;
		/// <summary>
		/// Writes a reference to this same bundle, so a reader gets this instance, with changes
		/// made after writing, not the copy Android unmarshals.
		/// </summary>
		public void WriteToParcel (Parcel dest, ParcelableWriteFlags flags) => dest.WriteBundle (this);
	}

	public enum ParcelableWriteFlags
	{
		None = 0,
		ReturnValue = 1,
	}

	public interface IParcelable : IJavaObject
	{
		int DescribeContents ();
		void WriteToParcel (Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
	}

	public interface IParcelableCreator : IJavaObject
	{
		global::Java.Lang.Object CreateFromParcel (Parcel source);
		global::Java.Lang.Object [] NewArray (int size);
	}

	// A parcel is a queue of values: written in order, read back in the same order.
	[Register ("android/os/Parcel", DoNotGenerateAcw = true)]
	public sealed class Parcel : global::Java.Lang.Object
	{
		readonly List<object> items = new List<object> ();
		int position;

		public Parcel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		Parcel () { }

		public static Parcel Obtain () => new Parcel ();
		public void Recycle () { items.Clear (); position = 0; }
		/// <summary>
		/// Positions count written items, not bytes as on Android, so offsets taken from real
		/// parcels or computed from value sizes do not line up here.
		/// </summary>
		public int DataPosition () => position;
		public void SetDataPosition (int pos) => position = pos;

		T Read<T> () => position < items.Count && items [position] is T t ? (T) items [position++] : ReadDefault<T> ();
		T ReadDefault<T> () { if (position < items.Count) position++; return default; }

		public void WriteString (string val) => items.Add (val);
		public void WriteInt (int val) => items.Add (val);
		public void WriteLong (long val) => items.Add (val);
		public void WriteFloat (float val) => items.Add (val);
		public void WriteDouble (double val) => items.Add (val);
		public void WriteByte (sbyte val) => items.Add (val);
		public void WriteBundle (Bundle val) => items.Add (val);
		public void WriteStringArray (string [] val) => items.Add (val);
		/// <summary>
		/// Stores the object itself without calling its WriteToParcel, so ReadParcelable returns
		/// that same instance, not one rebuilt through its creator.
		/// </summary>
		public void WriteParcelable (IParcelable p, ParcelableWriteFlags flags) => items.Add (p);
		public void WriteValue (global::Java.Lang.Object v) => items.Add (v);
		public string ReadString () => Read<string> ();
		public int ReadInt () => Read<int> ();
		public long ReadLong () => Read<long> ();
		public float ReadFloat () => Read<float> ();
		public double ReadDouble () => Read<double> ();
		public sbyte ReadByte () => Read<sbyte> ();
		public Bundle ReadBundle () => Read<Bundle> ();
		public string [] CreateStringArray () => Read<string []> ();
		public global::Java.Lang.Object ReadParcelable (global::Java.Lang.ClassLoader loader) => Read<global::Java.Lang.Object> ();
		public global::Java.Lang.Object ReadValue (global::Java.Lang.ClassLoader loader) => Read<global::Java.Lang.Object> ();
	}
}

namespace Java.Lang
{
	[Register ("java/lang/ClassLoader", DoNotGenerateAcw = true)]
	public abstract class ClassLoader : Object
	{
		protected ClassLoader () { }
		protected ClassLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
