/*
 * Exposes the public instance fields of the Java VideoResult.Stub object to C# as read-write
 * properties, one property per field, covering encoding settings, the output target, location,
 * limits, rotation, size, a snapshot flag and an end-reason code. Every accessor goes through the
 * shared _members table. Getters fetch the field by name and JNI type descriptor, wrapping object
 * values in managed peers and returning primitives directly. Setters for object fields turn the
 * managed value into a temporary local reference, store it and release it. Nothing is cached on
 * the managed side, so each read sees the current Java field and each write reaches Java at once.
 */
using System;
using Android.Runtime;
using Java.Interop;
namespace Com.Telvavo.Cameraview;

public partial class VideoResult {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/VideoResult$Stub", DoNotGenerateAcw=true)]
	public partial class Stub : global::Java.Lang.Object {

		/// <summary>
		/// The single member table for the nested Java class, keyed by its JNI class name. It holds
		/// the class reference and caches the field IDs that the accessors below look up. Every
		/// property here therefore depends on this initializer having run and on that Java class
		/// being loadable.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/VideoResult$Stub", typeof (Stub));
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='audio']"
		[Register ("audio")]
		public global::Com.Telvavo.Cameraview.Controls.Audio? Audio {
			// Reads the Java field again on every call, so two reads can return different objects
			// if Java code changed the field in between.
			get {
				// The lookup key is the field name, a dot, and then the JNI type descriptor. The
				// descriptor must match the declared type of the Java field exactly, or the field
				// lookup fails at run time.
				const string __id = "audio.Lcom/telvavo/cameraview/controls/Audio;";
				// Returns a local JNI reference to the stored object, which the next line takes
				// over.
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// TransferLocalRef hands that local reference to GetObject, which releases it
				// after finding or creating the managed peer. A Java null gives a null result,
				// which matches the nullable property type.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Writes the Java field directly. No Java method runs, so nothing on the Java side
			// observes the assignment.
			set {
				const string __id = "audio.Lcom/telvavo/cameraview/controls/Audio;";
				// Creates a new local reference to the Java object behind value, so that SetValue
				// can be given a raw handle.
				var native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					// JniObjectReference only wraps the raw handle for this call, and native_value
					// still owns the reference.
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					// Deleting the reference in finally frees it even if SetValue throws. Local
					// references are a limited per-thread resource, so leaking one per assignment
					// inside a loop could exhaust them. The Java field keeps its own reference to
					// the object, so deleting this one does not clear the stored value.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='audioBitRate']"
		[Register ("audioBitRate")]
		public int AudioBitRate {
			get {
				// "I" is the JNI descriptor for a Java int. A primitive field needs no reference
				// handling, so its value is returned as read.
				const string __id = "audioBitRate.I";
				// A Java int field that was never assigned reads as 0, the Java default.
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "audioBitRate.I";
				// Stored without any range check. For example, a negative bit rate is written to
				// Java unchanged.
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='audioCodec']"
		[Register ("audioCodec")]
		public global::Com.Telvavo.Cameraview.Controls.AudioCodec? AudioCodec {
			get {
				// Uses the same read and write pattern as Audio; only the key and the wrapped type
				// differ.
				const string __id = "audioCodec.Lcom/telvavo/cameraview/controls/AudioCodec;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "audioCodec.Lcom/telvavo/cameraview/controls/AudioCodec;";
				var native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='endReason']"
		[Register ("endReason")]
		public int EndReason {
			// Returns the raw int code from the Java field, with no mapping to a named value.
			get {
				const string __id = "endReason.I";
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "endReason.I";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='facing']"
		[Register ("facing")]
		public global::Com.Telvavo.Cameraview.Controls.Facing? Facing {
			get {
				const string __id = "facing.Lcom/telvavo/cameraview/controls/Facing;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "facing.Lcom/telvavo/cameraview/controls/Facing;";
				var native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='file']"
		[Register ("file")]
		public global::Java.IO.File? File {
			// Holds a java.io.File wrapper. File and FileDescriptor are separate fields, and
			// nothing here keeps them consistent with each other.
			get {
				const string __id = "file.Ljava/io/File;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "file.Ljava/io/File;";
				var native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='fileDescriptor']"
		[Register ("fileDescriptor")]
		public global::Java.IO.FileDescriptor? FileDescriptor {
			get {
				const string __id = "fileDescriptor.Ljava/io/FileDescriptor;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Java.IO.FileDescriptor> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "fileDescriptor.Ljava/io/FileDescriptor;";
				var native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='isSnapshot']"
		[Register ("isSnapshot")]
		public bool IsSnapshot {
			get {
				// "Z" is the JNI descriptor for boolean, read here as a C# bool.
				const string __id = "isSnapshot.Z";
				return _members.InstanceFields.GetBooleanValue (__id, this);
			}
			set {
				const string __id = "isSnapshot.Z";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='location']"
		[Register ("location")]
		public global::Android.Locations.Location? Location {
			get {
				// The descriptor names an Android platform type, so the value is wrapped as
				// Android.Locations.Location.
				const string __id = "location.Landroid/location/Location;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "location.Landroid/location/Location;";
				var native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='maxDuration']"
		[Register ("maxDuration")]
		public int MaxDuration {
			get {
				const string __id = "maxDuration.I";
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "maxDuration.I";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='maxSize']"
		[Register ("maxSize")]
		public long MaxSize {
			get {
				// "J" is the JNI descriptor for a 64-bit Java long. That is why this field uses
				// the Int64 accessor while the other numeric fields use Int32.
				const string __id = "maxSize.J";
				return _members.InstanceFields.GetInt64Value (__id, this);
			}
			set {
				const string __id = "maxSize.J";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='rotation']"
		[Register ("rotation")]
		public int Rotation {
			get {
				// Returned exactly as stored, with no normalisation to a range. A stored 450 stays
				// 450, not 90.
				const string __id = "rotation.I";
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "rotation.I";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='size']"
		[Register ("size")]
		public global::Com.Telvavo.Cameraview.Size.Size? Size {
			get {
				// The descriptor points at the library's own Size class, so the result wraps as
				// that type rather than an Android size type.
				const string __id = "size.Lcom/telvavo/cameraview/size/Size;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "size.Lcom/telvavo/cameraview/size/Size;";
				var native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='videoBitRate']"
		[Register ("videoBitRate")]
		public int VideoBitRate {
			get {
				// "I" descriptor, like the other int fields.
				const string __id = "videoBitRate.I";
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "videoBitRate.I";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='videoCodec']"
		[Register ("videoCodec")]
		public global::Com.Telvavo.Cameraview.Controls.VideoCodec? VideoCodec {
			get {
				const string __id = "videoCodec.Lcom/telvavo/cameraview/controls/VideoCodec;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "videoCodec.Lcom/telvavo/cameraview/controls/VideoCodec;";
				var native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult.Stub']/field[@name='videoFrameRate']"
		[Register ("videoFrameRate")]
		public int VideoFrameRate {
			get {
				// Same int pattern as AudioBitRate: the field is read per call and reads as 0 if
				// never assigned.
				const string __id = "videoFrameRate.I";
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "videoFrameRate.I";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		/// <summary>
		/// Handle of this nested Java class, not of the outer VideoResult. The new modifier hides
		/// any same-named static inherited from the base type.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2213:Disposed field is never assigned", Justification = "Suppresses annotation warnings.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the Java.Interop runtime this class's member table, used for JNI lookups made
			// on an instance of Stub.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Same handle as class_ref. Java.Lang.Object uses it together with ThresholdType to
			// tell whether an instance is exactly this type or a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type tied to the member table, compared against an instance's runtime
			// type.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument says whether the wrapper takes over
		/// javaReference (TransferLocalRef makes it release a local reference) or leaves it with
		/// the caller (DoNotTransfer).
		/// </summary>
		protected Stub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
