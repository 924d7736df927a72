// Stand-in for the Android platform API (Java.Interop runtime): the member tables of bound classes. With no
// Java VM, calls into Java do nothing and return defaults (but those of the camera view library, CameraViewJava);
// constructors hand out a new handle; fields hold the values set on them.
using System;
using System.Collections.Generic;

namespace Java.Interop
{
	public sealed class JniType
	{
		public JniType (string name)
		{
			Name = name;
			// Every JniType gets a fresh handle here with no class lookup; Java.Interop finds the
			// Java class and throws when it does not exist.
			PeerReference = new JniObjectReference (PeerTable.NewHandle (this), JniObjectReferenceType.Global);
		}

		public string Name { get; }
		public JniObjectReference PeerReference { get; }
		public override string ToString () => Name;
	}

	public class JniPeerMembers
	{
		// A method of a bound library's Java side the stand-in carries (CameraViewJava).
		internal unsafe delegate void JavaVoidMethod (IJavaPeerable self, JniArgumentValue* parameters);

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
			: this (jniPeerTypeName, managedPeerType, false)
		{
		}

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType, bool isInterface)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			IsInterface = isInterface;
			JniPeerType = new JniType (jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			InstanceFields = new JniInstanceFields (this);
			StaticFields = new JniStaticFields (this);
		}

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public bool IsInterface { get; }
		public JniType JniPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniInstanceFields InstanceFields { get; }
		public JniStaticFields StaticFields { get; }

		public sealed class JniInstanceMethods
		{
			readonly JniPeerMembers members;
			internal JniInstanceMethods (JniPeerMembers members) { this.members = members; }

			public unsafe JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
				=> new JniObjectReference (PeerTable.NewHandle (new object ()), JniObjectReferenceType.Local);

			/// <summary>
			/// No Java constructor runs here; Java.Interop calls it on the instance begun by
			/// StartCreateInstance.
			/// </summary>
			public unsafe void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

			public unsafe void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				// An unknown member is skipped without error, where Java.Interop throws. A known
				// one runs the CameraViewJava delegate, keyed by type name, a dot and
				// encodedMember.
				if (CameraViewJava.Methods.TryGetValue (members.JniPeerTypeName + "." + encodedMember, out var method))
					method (self, parameters);
			}
			/// <summary>
			/// Unlike the virtual call, these two never consult CameraViewJava.
			/// </summary>
			public unsafe void InvokeNonvirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
			public unsafe void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }

			public unsafe JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe JniObjectReference InvokeNonvirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public unsafe bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe bool InvokeNonvirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public unsafe sbyte InvokeVirtualSByteMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe sbyte InvokeNonvirtualSByteMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe sbyte InvokeAbstractSByteMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public unsafe char InvokeVirtualCharMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe char InvokeNonvirtualCharMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe char InvokeAbstractCharMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public unsafe short InvokeVirtualInt16Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe short InvokeNonvirtualInt16Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe short InvokeAbstractInt16Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public unsafe int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe int InvokeNonvirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe int InvokeAbstractInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public unsafe long InvokeVirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe long InvokeNonvirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe long InvokeAbstractInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public unsafe float InvokeVirtualSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe float InvokeNonvirtualSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe float InvokeAbstractSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

			public unsafe double InvokeVirtualDoubleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe double InvokeNonvirtualDoubleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
			public unsafe double InvokeAbstractDoubleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
		}

		public sealed class JniStaticMethods
		{
			readonly JniPeerMembers members;
			internal JniStaticMethods (JniPeerMembers members) { this.members = members; }

			public unsafe void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) { }
			public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => default;
			public unsafe bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => default;
			public unsafe sbyte InvokeSByteMethod (string encodedMember, JniArgumentValue* parameters) => default;
			public unsafe char InvokeCharMethod (string encodedMember, JniArgumentValue* parameters) => default;
			public unsafe short InvokeInt16Method (string encodedMember, JniArgumentValue* parameters) => default;
			public unsafe int InvokeInt32Method (string encodedMember, JniArgumentValue* parameters) => default;
			public unsafe long InvokeInt64Method (string encodedMember, JniArgumentValue* parameters) => default;
			public unsafe float InvokeSingleMethod (string encodedMember, JniArgumentValue* parameters) => default;
			public unsafe double InvokeDoubleMethod (string encodedMember, JniArgumentValue* parameters) => default;
		}

		// Field values live here, per object and member name.
		static readonly Dictionary<(IntPtr, string), object> fields = new Dictionary<(IntPtr, string), object> ();

		/// <summary>
		/// A field that was never set reads as its type's default. So does one stored as another
		/// type: set an int, then read it with GetInt64Value, and the result is 0. Java.Interop
		/// reads the Java field and throws if it does not exist.
		/// </summary>
		static T Get<T> (IntPtr owner, string encodedMember)
		{
			lock (fields)
				return fields.TryGetValue ((owner, encodedMember), out var v) && v is T t ? t : default;
		}

		/// <summary>
		/// Entries are never removed here, not even when the owning object is disposed.
		/// </summary>
		static void Set (IntPtr owner, string encodedMember, object value)
		{
			lock (fields)
				fields [(owner, encodedMember)] = value;
		}

		public sealed class JniInstanceFields
		{
			readonly JniPeerMembers members;
			internal JniInstanceFields (JniPeerMembers members) { this.members = members; }

			static IntPtr Key (IJavaPeerable self) => self.PeerReference.Handle;

			public JniObjectReference GetObjectValue (string encodedMember, IJavaPeerable self) => new JniObjectReference (Get<IntPtr> (Key (self), encodedMember));
			public bool GetBooleanValue (string encodedMember, IJavaPeerable self) => Get<bool> (Key (self), encodedMember);
			public sbyte GetSByteValue (string encodedMember, IJavaPeerable self) => Get<sbyte> (Key (self), encodedMember);
			public char GetCharValue (string encodedMember, IJavaPeerable self) => Get<char> (Key (self), encodedMember);
			public short GetInt16Value (string encodedMember, IJavaPeerable self) => Get<short> (Key (self), encodedMember);
			public int GetInt32Value (string encodedMember, IJavaPeerable self) => Get<int> (Key (self), encodedMember);
			public long GetInt64Value (string encodedMember, IJavaPeerable self) => Get<long> (Key (self), encodedMember);
			public float GetSingleValue (string encodedMember, IJavaPeerable self) => Get<float> (Key (self), encodedMember);
			public double GetDoubleValue (string encodedMember, IJavaPeerable self) => Get<double> (Key (self), encodedMember);

			public void SetValue (string encodedMember, IJavaPeerable self, JniObjectReference value) => Set (Key (self), encodedMember, value.Handle);
			public void SetValue (string encodedMember, IJavaPeerable self, bool value) => Set (Key (self), encodedMember, value);
			public void SetValue (string encodedMember, IJavaPeerable self, sbyte value) => Set (Key (self), encodedMember, value);
			public void SetValue (string encodedMember, IJavaPeerable self, char value) => Set (Key (self), encodedMember, value);
			public void SetValue (string encodedMember, IJavaPeerable self, short value) => Set (Key (self), encodedMember, value);
			public void SetValue (string encodedMember, IJavaPeerable self, int value) => Set (Key (self), encodedMember, value);
			public void SetValue (string encodedMember, IJavaPeerable self, long value) => Set (Key (self), encodedMember, value);
			public void SetValue (string encodedMember, IJavaPeerable self, float value) => Set (Key (self), encodedMember, value);
			public void SetValue (string encodedMember, IJavaPeerable self, double value) => Set (Key (self), encodedMember, value);
		}

		public sealed class JniStaticFields
		{
			readonly JniPeerMembers members;
			internal JniStaticFields (JniPeerMembers members) { this.members = members; }

			/// <summary>
			/// Static fields are keyed by this JniPeerMembers' own JniType handle, so two
			/// JniPeerMembers made for one Java type name see separate static fields. In Java both
			/// would read the one class field.
			/// </summary>
			IntPtr Key => members.JniPeerType.PeerReference.Handle;

			public JniObjectReference GetObjectValue (string encodedMember) => new JniObjectReference (Get<IntPtr> (Key, encodedMember));
			public bool GetBooleanValue (string encodedMember) => Get<bool> (Key, encodedMember);
			public sbyte GetSByteValue (string encodedMember) => Get<sbyte> (Key, encodedMember);
			public char GetCharValue (string encodedMember) => Get<char> (Key, encodedMember);
			public short GetInt16Value (string encodedMember) => Get<short> (Key, encodedMember);
			public int GetInt32Value (string encodedMember) => Get<int> (Key, encodedMember);
			public long GetInt64Value (string encodedMember) => Get<long> (Key, encodedMember);
			public float GetSingleValue (string encodedMember) => Get<float> (Key, encodedMember);
			public double GetDoubleValue (string encodedMember) => Get<double> (Key, encodedMember);

			public void SetValue (string encodedMember, JniObjectReference value) => Set (Key, encodedMember, value.Handle);
			public void SetValue (string encodedMember, bool value) => Set (Key, encodedMember, value);
			public void SetValue (string encodedMember, sbyte value) => Set (Key, encodedMember, value);
			public void SetValue (string encodedMember, char value) => Set (Key, encodedMember, value);
			public void SetValue (string encodedMember, short value) => Set (Key, encodedMember, value);
			public void SetValue (string encodedMember, int value) => Set (Key, encodedMember, value);
			public void SetValue (string encodedMember, long value) => Set (Key, encodedMember, value);
			public void SetValue (string encodedMember, float value) => Set (Key, encodedMember, value);
			public void SetValue (string encodedMember, double value) => Set (Key, encodedMember, value);
		}
	}

	public static class JniEnvironment
	{
		public static class References
		{
			/// <summary>
			/// Only the variable is cleared here; Java.Interop also deletes the JNI reference it
			/// held.
			/// </summary>
			public static void Dispose (ref JniObjectReference reference) { reference = default; }
		}
	}
}
