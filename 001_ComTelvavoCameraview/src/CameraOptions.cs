/*
 * Exposes the Java class com/telvavo/cameraview/CameraOptions to .NET through JNI. Protected
 * properties read and write its Java instance fields directly by field name and JNI type code.
 * Public properties and methods call its Java getters nonvirtually and wrap the returned java.util
 * collections as managed collections. Every member resolves its field or method through one static
 * JniPeerMembers table, _members, bound to the Java class name. The class is abstract, so the
 * CameraOptionsInvoker subclass gives the runtime a concrete type for wrapping a Java object that
 * already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/CameraOptions", DoNotGenerateAcw=true)]
	public abstract class CameraOptions : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='autoFocusSupported']"
		[Register ("autoFocusSupported")]
		protected bool AutoFocusSupported {
			get {
				// The key joins the Java field name and its JNI type code with a dot, and "Z" is
				// the code for a Java boolean. If the Java field is renamed or retyped without
				// changing this string, the lookup fails at run time, not at compile time.
				return _members.InstanceFields.GetBooleanValue ("autoFocusSupported.Z", this);
			}
			set {
				// Writes straight into the Java field. Any logic the Java class keeps in its own
				// setters or constructor is skipped, so the value can disagree with other fields.
				_members.InstanceFields.SetValue ("autoFocusSupported.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='exposureCorrectionMaxValue']"
		[Register ("exposureCorrectionMaxValue")]
		protected float ExposureCorrectionMaxValue {
			get {
				// "F" is the JNI code for a Java float, and GetSingleValue returns it as a C#
				// float. The value is read as stored, with no check against
				// ExposureCorrectionMinValue.
				return _members.InstanceFields.GetSingleValue ("exposureCorrectionMaxValue.F", this);
			}
			set {
				// Stores the raw float. Nothing here keeps the maximum at or above the minimum
				// field; that rule, if needed, belongs to the caller.
				_members.InstanceFields.SetValue ("exposureCorrectionMaxValue.F", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='exposureCorrectionMinValue']"
		[Register ("exposureCorrectionMinValue")]
		protected float ExposureCorrectionMinValue {
			get {
				// Reads the lower bound of the same float pair as ExposureCorrectionMaxValue,
				// using the same "name.F" key form.
				return _members.InstanceFields.GetSingleValue ("exposureCorrectionMinValue.F", this);
			}
			set {
				// As with the maximum, no range or order check is made before the write.
				_members.InstanceFields.SetValue ("exposureCorrectionMinValue.F", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='exposureCorrectionSupported']"
		[Register ("exposureCorrectionSupported")]
		protected bool ExposureCorrectionSupported {
			get {
				// Same boolean field access as AutoFocusSupported, keyed with the "Z" type code.
				return _members.InstanceFields.GetBooleanValue ("exposureCorrectionSupported.Z", this);
			}
			set {
				// Overwrites the flag in place. The public IsExposureCorrectionSupported getter
				// goes through the Java method rather than through this field.
				_members.InstanceFields.SetValue ("exposureCorrectionSupported.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='previewFrameRateMaxValue']"
		[Register ("previewFrameRateMaxValue")]
		protected float PreviewFrameRateMaxValue {
			get {
				// Float read keyed with the JNI float code "F", the upper bound of a min/max pair
				// with PreviewFrameRateMinValue.
				return _members.InstanceFields.GetSingleValue ("previewFrameRateMaxValue.F", this);
			}
			set {
				// Raw write into the Java field, with no comparison against the minimum.
				_members.InstanceFields.SetValue ("previewFrameRateMaxValue.F", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='previewFrameRateMinValue']"
		[Register ("previewFrameRateMinValue")]
		protected float PreviewFrameRateMinValue {
			get {
				// Lower bound of the preview frame-rate pair; the public
				// GetPreviewFrameRateMinValue goes through the Java getter instead.
				return _members.InstanceFields.GetSingleValue ("previewFrameRateMinValue.F", this);
			}
			set {
				// Raw write, unchecked against PreviewFrameRateMaxValue.
				_members.InstanceFields.SetValue ("previewFrameRateMinValue.F", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedFacing']"
		[Register ("supportedFacing")]
		protected global::System.Collections.ICollection SupportedFacing {
			get {
				// The key's type part "Ljava/util/Set;" must match the field's declared Java type
				// exactly. GetObjectValue returns a local JNI reference to whatever Set the field
				// holds.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedFacing.Ljava/util/Set;", this);
				// TransferLocalRef hands the local reference to the returned wrapper, which then
				// owns it, so it must not be deleted here. The result is the non-generic
				// ICollection because the element type is not fixed on this side.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Converts the managed collection into a local JNI reference that can be passed to
				// Java.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					// The Java field keeps its own reference to the Set once assigned, so the
					// local reference is no longer needed after this call.
					_members.InstanceFields.SetValue ("supportedFacing.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Deleting in finally frees the local reference whether or not SetValue
					// throws. Without it, repeated sets would pile up local references in the
					// current JNI frame.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedFlash']"
		[Register ("supportedFlash")]
		protected global::System.Collections.ICollection SupportedFlash {
			get {
				// Same Set-typed field read as SupportedFacing; the key's "Ljava/util/Set;" part
				// has to match the Java declaration.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedFlash.Ljava/util/Set;", this);
				// Ownership of the local reference passes to the wrapper through TransferLocalRef.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Local reference made only for the duration of this write.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("supportedFlash.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Released in finally so a failing write does not leak it.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedFrameProcessingFormats']"
		[Register ("supportedFrameProcessingFormats")]
		protected global::System.Collections.ICollection SupportedFrameProcessingFormats {
			get {
				// Set-typed field read; the public GetSupportedFrameProcessingFormats returns the
				// same data typed as Integer through the Java getter.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedFrameProcessingFormats.Ljava/util/Set;", this);
				// Wrapper takes ownership of the local reference.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Temporary local reference for the write.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("supportedFrameProcessingFormats.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Freed on every path through the try.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedHdr']"
		[Register ("supportedHdr")]
		protected global::System.Collections.ICollection SupportedHdr {
			get {
				// Set-typed field read using the "name.Ljava/util/Set;" key form.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedHdr.Ljava/util/Set;", this);
				// Ownership moves to the returned wrapper.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Temporary local reference for the write.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("supportedHdr.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Freed on every path.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedPictureAspectRatio']"
		[Register ("supportedPictureAspectRatio")]
		protected global::System.Collections.ICollection SupportedPictureAspectRatio {
			get {
				// Field read of the picture aspect-ratio Set. It is separate from the public
				// SupportedPictureAspectRatios property, which calls a Java getter returning
				// java.util.Collection.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedPictureAspectRatio.Ljava/util/Set;", this);
				// Ownership moves to the returned wrapper.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Temporary local reference for the write.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("supportedPictureAspectRatio.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Freed on every path.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedPictureFormats']"
		[Register ("supportedPictureFormats")]
		protected global::System.Collections.ICollection SupportedPictureFormats {
			get {
				// Set-typed field read keyed by field name and Set signature.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedPictureFormats.Ljava/util/Set;", this);
				// Ownership moves to the returned wrapper.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Temporary local reference for the write.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("supportedPictureFormats.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Freed on every path.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedPictureSizes']"
		[Register ("supportedPictureSizes")]
		protected global::System.Collections.ICollection SupportedPictureSizes {
			get {
				// Set-typed field read; the public GetSupportedPictureSizes returns the same data
				// typed as Size.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedPictureSizes.Ljava/util/Set;", this);
				// Ownership moves to the returned wrapper.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Temporary local reference for the write.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("supportedPictureSizes.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Freed on every path.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedVideoAspectRatio']"
		[Register ("supportedVideoAspectRatio")]
		protected global::System.Collections.ICollection SupportedVideoAspectRatio {
			get {
				// Video counterpart of SupportedPictureAspectRatio, read with the same Set key
				// form.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedVideoAspectRatio.Ljava/util/Set;", this);
				// Ownership moves to the returned wrapper.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Temporary local reference for the write.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("supportedVideoAspectRatio.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Freed on every path.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedVideoSizes']"
		[Register ("supportedVideoSizes")]
		protected global::System.Collections.ICollection SupportedVideoSizes {
			get {
				// Set-typed field read for video sizes.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedVideoSizes.Ljava/util/Set;", this);
				// Ownership moves to the returned wrapper.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Temporary local reference for the write.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("supportedVideoSizes.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Freed on every path.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='supportedWhiteBalance']"
		[Register ("supportedWhiteBalance")]
		protected global::System.Collections.ICollection SupportedWhiteBalance {
			get {
				// Set-typed field read for white balance values.
				var __ret = _members.InstanceFields.GetObjectValue ("supportedWhiteBalance.Ljava/util/Set;", this);
				// Ownership moves to the returned wrapper.
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Temporary local reference for the write.
				var __v = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("supportedWhiteBalance.Ljava/util/Set;", this, new JniObjectReference (__v));
				} finally {
					// Freed on every path.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/field[@name='zoomSupported']"
		[Register ("zoomSupported")]
		protected bool ZoomSupported {
			get {
				// Boolean field read using the "Z" type code, like the other Supported flags.
				return _members.InstanceFields.GetBooleanValue ("zoomSupported.Z", this);
			}
			set {
				// Raw write; the public IsZoomSupported reads through the Java method instead.
				_members.InstanceFields.SetValue ("zoomSupported.Z", this, value);
			}
		}

		/// <summary>
		/// Returns the JNI handle of the Java class itself. The new modifier hides a member of the
		/// same name in the base type.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The handle comes from the shared _members table, so it refers to
				// com/telvavo/cameraview/CameraOptions.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Explicit initialization is more debuggable than embedded initialization.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns this class's own member table, so field and method lookups resolve against
			// CameraOptions rather than the base Java.Lang.Object.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// The Java class handle the runtime compares against when binding this peer.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type registered in _members, which here is CameraOptions itself.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument tells the base constructor whether
		/// it takes over the given reference or must leave it alone.
		/// </summary>
		protected CameraOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/constructor[@name='CameraOptions' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		protected unsafe CameraOptions () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so a non-zero Handle at this point means a Java
			// object was already attached. In that case a second Java instance is not created.
			if (Handle != IntPtr.Zero)
				return;

			// Passes the runtime type of this, so a managed subclass can be matched to its own
			// Java type instead of the abstract base.
			JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// Binds the new local reference to this peer and takes ownership of it. This must
			// happen before the constructor call below, which needs a live handle.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor on the object started above. The three steps
			// only work in this order: start, bind, finish.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='isAutoFocusSupported' and count(parameter)=0]"
		public unsafe bool IsAutoFocusSupported {
			[Register ("isAutoFocusSupported", "()Z", "")]
			get {
				// The id is "javaName.signature"; "()Z" means no parameters and a boolean return,
				// and it must match the Java method exactly.
				const string __id = "isAutoFocusSupported.()Z";
				try {
					// The nonvirtual call always runs the CameraOptions implementation, even when
					// the object is a Java subclass that overrides it.
					return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='isExposureCorrectionSupported' and count(parameter)=0]"
		public unsafe bool IsExposureCorrectionSupported {
			[Register ("isExposureCorrectionSupported", "()Z", "")]
			get {
				// "()Z": no parameters, boolean return.
				const string __id = "isExposureCorrectionSupported.()Z";
				try {
					// Nonvirtual call, so Java subclass overrides are not used.
					return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='isZoomSupported' and count(parameter)=0]"
		public unsafe bool IsZoomSupported {
			[Register ("isZoomSupported", "()Z", "")]
			get {
				// "()Z": no parameters, boolean return.
				const string __id = "isZoomSupported.()Z";
				try {
					// Nonvirtual call, so Java subclass overrides are not used.
					return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedPictureAspectRatios' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Size.AspectRatio> SupportedPictureAspectRatios {
			[Register ("getSupportedPictureAspectRatios", "()Ljava/util/Collection;", "")]
			get {
				// The Java getter returns java.util.Collection, not the Set stored in the
				// SupportedPictureAspectRatio field.
				const string __id = "getSupportedPictureAspectRatios.()Ljava/util/Collection;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives the returned reference to a typed JavaCollection,
					// whose elements come back as AspectRatio peers.
					return global::Android.Runtime.JavaCollection<global::Com.Telvavo.Cameraview.Size.AspectRatio>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedVideoAspectRatios' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Size.AspectRatio> SupportedVideoAspectRatios {
			[Register ("getSupportedVideoAspectRatios", "()Ljava/util/Collection;", "")]
			get {
				// Video variant of the aspect-ratio getter, with the same Collection return
				// signature.
				const string __id = "getSupportedVideoAspectRatios.()Ljava/util/Collection;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// The typed wrapper owns the local reference from here on.
					return global::Android.Runtime.JavaCollection<global::Com.Telvavo.Cameraview.Size.AspectRatio>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getExposureCorrectionMaxValue' and count(parameter)=0]"
		[Register ("getExposureCorrectionMaxValue", "()F", "")]
		public unsafe float GetExposureCorrectionMaxValue ()
		{
			// "()F": no parameters, float return.
			const string __id = "getExposureCorrectionMaxValue.()F";
			try {
				// Value comes from the Java method, which may differ from the protected field if a
				// subclass changed either one.
				return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getExposureCorrectionMinValue' and count(parameter)=0]"
		[Register ("getExposureCorrectionMinValue", "()F", "")]
		public unsafe float GetExposureCorrectionMinValue ()
		{
			// "()F": no parameters, float return.
			const string __id = "getExposureCorrectionMinValue.()F";
			try {
				// Nonvirtual float call on this instance.
				return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getPreviewFrameRateMaxValue' and count(parameter)=0]"
		[Register ("getPreviewFrameRateMaxValue", "()F", "")]
		public unsafe float GetPreviewFrameRateMaxValue ()
		{
			// "()F": no parameters, float return.
			const string __id = "getPreviewFrameRateMaxValue.()F";
			try {
				// Nonvirtual float call on this instance.
				return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getPreviewFrameRateMinValue' and count(parameter)=0]"
		[Register ("getPreviewFrameRateMinValue", "()F", "")]
		public unsafe float GetPreviewFrameRateMinValue ()
		{
			// "()F": no parameters, float return.
			const string __id = "getPreviewFrameRateMinValue.()F";
			try {
				// Nonvirtual float call on this instance.
				return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedControls' and count(parameter)=1 and parameter[1][@type='java.lang.Class&lt;T&gt;'] and parameter[1][@jniType='java/lang/Class&lt;T&gt;']]"
		[Register ("getSupportedControls", "(Ljava/lang/Class;)Ljava/util/Collection;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.telvavo.cameraview.controls.Control"})]
		public unsafe global::System.Collections.ICollection GetSupportedControls (global::Java.Lang.Class controlClass)
		{
			// The Java parameter is a Class; T is bound to Control only on the Java side, so
			// nothing here checks that controlClass is a Control class.
			const string __id = "getSupportedControls.(Ljava/lang/Class;)Ljava/util/Collection;";
			try {
				// One argument slot on the stack, which avoids a heap allocation for a
				// single-argument call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null controlClass is passed as a null Java reference; what the Java method
				// then does is decided on the Java side.
				__args [0] = new JniArgumentValue (controlClass == null ? IntPtr.Zero : ((global::Java.Lang.Object) controlClass).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The non-generic JavaCollection is used because the element type depends on the
				// class argument and cannot be fixed here.
				return global::Android.Runtime.JavaCollection.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the raw handle went into the argument slot, so this keeps controlClass
				// reachable, and its Java object alive, until the call returns.
				global::System.GC.KeepAlive (controlClass);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedFacing' and count(parameter)=0]"
		[Register ("getSupportedFacing", "()Ljava/util/Collection;", "")]
		public unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Controls.Facing> GetSupportedFacing ()
		{
			// Returns java.util.Collection through the Java getter, not the protected
			// SupportedFacing Set field.
			const string __id = "getSupportedFacing.()Ljava/util/Collection;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Elements are exposed as Facing peers through the typed wrapper, which owns the
				// reference.
				return global::Android.Runtime.JavaCollection<global::Com.Telvavo.Cameraview.Controls.Facing>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedFlash' and count(parameter)=0]"
		[Register ("getSupportedFlash", "()Ljava/util/Collection;", "")]
		public unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Controls.Flash> GetSupportedFlash ()
		{
			// Collection-returning getter with no parameters.
			const string __id = "getSupportedFlash.()Ljava/util/Collection;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Elements are exposed as Flash peers.
				return global::Android.Runtime.JavaCollection<global::Com.Telvavo.Cameraview.Controls.Flash>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedFrameProcessingFormats' and count(parameter)=0]"
		[Register ("getSupportedFrameProcessingFormats", "()Ljava/util/Collection;", "")]
		public unsafe global::System.Collections.Generic.ICollection<global::Java.Lang.Integer> GetSupportedFrameProcessingFormats ()
		{
			// Collection-returning getter with no parameters.
			const string __id = "getSupportedFrameProcessingFormats.()Ljava/util/Collection;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Elements are boxed Java Integer objects, not C# ints, so callers must unbox each
				// one.
				return global::Android.Runtime.JavaCollection<global::Java.Lang.Integer>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedHdr' and count(parameter)=0]"
		[Register ("getSupportedHdr", "()Ljava/util/Collection;", "")]
		public unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Controls.Hdr> GetSupportedHdr ()
		{
			// Collection-returning getter with no parameters.
			const string __id = "getSupportedHdr.()Ljava/util/Collection;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Elements are exposed as Hdr peers.
				return global::Android.Runtime.JavaCollection<global::Com.Telvavo.Cameraview.Controls.Hdr>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedPictureFormats' and count(parameter)=0]"
		[Register ("getSupportedPictureFormats", "()Ljava/util/Collection;", "")]
		public unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Controls.PictureFormat> GetSupportedPictureFormats ()
		{
			// Collection-returning getter with no parameters.
			const string __id = "getSupportedPictureFormats.()Ljava/util/Collection;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Elements are exposed as PictureFormat peers.
				return global::Android.Runtime.JavaCollection<global::Com.Telvavo.Cameraview.Controls.PictureFormat>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedPictureSizes' and count(parameter)=0]"
		[Register ("getSupportedPictureSizes", "()Ljava/util/Collection;", "")]
		public unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Size.Size> GetSupportedPictureSizes ()
		{
			// Collection-returning getter with no parameters.
			const string __id = "getSupportedPictureSizes.()Ljava/util/Collection;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Elements are exposed as Size peers; the video variant below uses the same
				// element type.
				return global::Android.Runtime.JavaCollection<global::Com.Telvavo.Cameraview.Size.Size>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedVideoSizes' and count(parameter)=0]"
		[Register ("getSupportedVideoSizes", "()Ljava/util/Collection;", "")]
		public unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Size.Size> GetSupportedVideoSizes ()
		{
			// Collection-returning getter with no parameters.
			const string __id = "getSupportedVideoSizes.()Ljava/util/Collection;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Elements are exposed as Size peers.
				return global::Android.Runtime.JavaCollection<global::Com.Telvavo.Cameraview.Size.Size>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='getSupportedWhiteBalance' and count(parameter)=0]"
		[Register ("getSupportedWhiteBalance", "()Ljava/util/Collection;", "")]
		public unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> GetSupportedWhiteBalance ()
		{
			// Collection-returning getter with no parameters.
			const string __id = "getSupportedWhiteBalance.()Ljava/util/Collection;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Elements are exposed as WhiteBalance peers.
				return global::Android.Runtime.JavaCollection<global::Com.Telvavo.Cameraview.Controls.WhiteBalance>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='supports' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.controls.Control']]"
		[Register ("supports", "(Lcom/telvavo/cameraview/controls/Control;)Z", "")]
		public unsafe bool Supports (global::Com.Telvavo.Cameraview.Controls.IControl control)
		{
			// The parameter type in the signature is what tells this overload apart from the
			// GestureAction one on the Java side.
			const string __id = "supports.(Lcom/telvavo/cameraview/controls/Control;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast requires the IControl implementation to be a Java.Lang.Object, or it
				// throws InvalidCastException. A null control is sent as a null reference.
				__args [0] = new JniArgumentValue ((control == null) ? IntPtr.Zero : ((global::Java.Lang.Object) control).Handle);
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
			} finally {
				// Keeps the argument reachable until Java has finished with its handle.
				global::System.GC.KeepAlive (control);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraOptions']/method[@name='supports' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.gesture.GestureAction']]"
		[Register ("supports", "(Lcom/telvavo/cameraview/gesture/GestureAction;)Z", "")]
		public unsafe bool Supports (global::Com.Telvavo.Cameraview.Gesture.GestureAction action)
		{
			// Same Java method name as the Control overload; the GestureAction parameter type in
			// the signature selects this one.
			const string __id = "supports.(Lcom/telvavo/cameraview/gesture/GestureAction;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null action becomes a null Java reference; otherwise its handle is passed.
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
			} finally {
				// Keeps the argument reachable until the call returns.
				global::System.GC.KeepAlive (action);
			}
		}

		/// <summary>
		/// A single table shared by all members above. It resolves each "name.signature" key
		/// against this Java class, so the class name string must match the Java package path
		/// exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/CameraOptions", typeof (CameraOptions));
	}

	/// <summary>
	/// Registered to the same Java class as CameraOptions. It is a concrete type, so an abstract
	/// CameraOptions object coming from Java can still get a managed wrapper. DoNotGenerateAcw
	/// means no Java-side wrapper class is produced for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/CameraOptions", DoNotGenerateAcw=true)]
	internal class CameraOptionsInvoker : CameraOptions {

		/// <summary>
		/// Only wraps an existing handle. It does not create a Java object, so it depends on one
		/// already existing.
		/// </summary>
		public CameraOptionsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Explicit initialization is more debuggable than embedded initialization.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Points lookups at a separate table whose managed type is the invoker. The inherited
			// members still resolve against the same Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Reports CameraOptionsInvoker as the managed type, while ThresholdClass stays the
			// inherited CameraOptions class handle.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Same Java class name as the base table, but paired with the invoker's managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/CameraOptions", typeof (CameraOptionsInvoker));
	}
}
