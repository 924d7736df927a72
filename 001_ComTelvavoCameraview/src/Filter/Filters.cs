/*
 * Exposes the Java enum com.telvavo.cameraview.filter.Filters to managed code as a class whose
 * values are live references to Java objects, not managed constants. Each static property reads
 * one Java static field through the shared _members table and wraps the returned local reference,
 * so every access crosses into Java. ValueOf and Values call the enum's static methods.
 * NewInstance asks a constant for a fresh filter object typed as IFilter, which links this enum to
 * the Filter interface.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filter;

/// <java-name>com/telvavo/cameraview/filter/Filters</java-name>
[global::Android.Runtime.RegisterAttribute("com/telvavo/cameraview/filter/Filters", DoNotGenerateAcw=true)]
public sealed class Filters : global::Java.Lang.Enum {

	/// <summary>
	/// Every constant property follows one pattern: the attribute names the Java field, and the
	/// getter looks it up by a key made of the field name, a dot, then the field's JNI type
	/// descriptor.
	/// </summary>
	[global::Android.Runtime.Register ("AUTO_FIX")]
	public static global::Com.Telvavo.Cameraview.Filter.Filters AutoFix {
		get {
			// In "AUTO_FIX.Lcom/telvavo/cameraview/filter/Filters;" the part before the dot
			// selects the field AUTO_FIX and the part after declares its type, so the descriptor
			// must match the Java class exactly. The value arrives as a local reference, and
			// TransferLocalRef hands it to GetObject, which takes over releasing it, so repeated
			// calls leave no references behind.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("AUTO_FIX.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("BLACK_AND_WHITE")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters BlackAndWhite {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("BLACK_AND_WHITE.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("BRIGHTNESS")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Brightness {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("BRIGHTNESS.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("CONTRAST")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Contrast {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("CONTRAST.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("CROSS_PROCESS")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters CrossProcess {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("CROSS_PROCESS.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("DOCUMENTARY")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Documentary {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("DOCUMENTARY.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("DUOTONE")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Duotone {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("DUOTONE.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("FILL_LIGHT")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters FillLight {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("FILL_LIGHT.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("GAMMA")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Gamma {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("GAMMA.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("GRAIN")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Grain {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("GRAIN.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("GRAYSCALE")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Grayscale {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("GRAYSCALE.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("HUE")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Hue {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("HUE.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("INVERT_COLORS")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters InvertColors {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("INVERT_COLORS.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("LOMOISH")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Lomoish {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("LOMOISH.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// None is read exactly like the other constants; nothing on the managed side treats it
	/// differently.
	/// </summary>
	[global::Android.Runtime.Register ("NONE")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters None {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("NONE.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("POSTERIZE")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Posterize {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("POSTERIZE.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("SATURATION")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Saturation {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("SATURATION.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("SEPIA")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Sepia {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("SEPIA.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("SHARPNESS")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Sharpness {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("SHARPNESS.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("TEMPERATURE")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Temperature {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("TEMPERATURE.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("TINT")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Tint {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("TINT.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("VIGNETTE")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters Vignette {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (_members.StaticFields.GetObjectValue ("VIGNETTE.Lcom/telvavo/cameraview/filter/Filters;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Handle of the Java class that _members resolved, read on each access rather than copied into
	/// a field.
	/// </summary>
	internal static IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		// Returns the shared lookup table, so instance-level lookups go through the same class
		// binding as the static members above.
		get { return _members; }
	}

	/// <summary>
	/// Both Threshold members report the Java class and the managed type bound in _members, keeping
	/// them consistent with every other lookup in this class.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Only wraps a Java reference that already exists and passes the ownership choice to the base;
	/// managed code cannot create a new constant, so instances only arise when a Java reference is
	/// wrapped, as the getters do.
	/// </summary>
	internal Filters (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	/// <summary>
	/// <para>Returns a new filter.</para>
	/// </summary>
	/// <returns>
	/// <para>a new filter.</para>
	/// </returns>
	/// <java-name>newInstance</java-name>
	[global::Android.Runtime.RegisterAttribute ("newInstance", "()Lcom/telvavo/cameraview/filter/Filter;", "")]
	public unsafe global::Com.Telvavo.Cameraview.Filter.IFilter? NewInstance ()
	{
		// The abstract-method invoke dispatches virtually on this constant, so the Java class of
		// that constant decides which filter object is built; the null argument pointer reflects
		// that newInstance takes no parameters. A zero handle from Java becomes a null result,
		// hence the nullable return type.
		return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (_members.InstanceMethods.InvokeAbstractObjectMethod ("newInstance.()Lcom/telvavo/cameraview/filter/Filter;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
	}

	/// <summary>
	/// <para>Returns the corresponding enum constant.</para>
	/// </summary>
	/// <java-name>valueOf</java-name>
	[global::Android.Runtime.RegisterAttribute ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/filter/Filters;", "")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters ValueOf (string name)
	{
		// Converts the name into a new local Java string reference, which the finally below must
		// release whether or not valueOf succeeds.
		IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
		try {
			// One-slot argument buffer on the stack holding the string handle; it lives only for
			// this call, so nothing has to free it.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_name);
			// Java's enum valueOf matches the name exactly, case included, and throws
			// IllegalArgumentException when nothing matches: "SEPIA" finds Sepia but "Sepia"
			// fails, and the finally still runs.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/filter/Filters;", __args);
			// The constant arrives as a local reference and is wrapped with ownership transferred,
			// as the property getters do.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.Filters> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Deletes only the argument string's reference; the result reference already belongs
			// to GetObject.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
		}
	}

	/// <summary>
	/// <para>Returns an array containing the constants of this enum type, in the order they are declared.</para>
	/// </summary>
	/// <java-name>values</java-name>
	[global::Android.Runtime.RegisterAttribute ("values", "()[Lcom/telvavo/cameraview/filter/Filters;", "")]
	public static unsafe global::Com.Telvavo.Cameraview.Filter.Filters[] Values ()
	{
		// Method keys use the name, a dot, then the JNI signature; "()[L...;" reads as no
		// parameters returning an array of Filters.
		const string __id = "values.()[Lcom/telvavo/cameraview/filter/Filters;";
		// Passing null for the arguments is how a parameterless static call is made through
		// StaticMethods.
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
		// GetArray copies the Java array into a new managed array, wrapping each element as
		// Filters, then releases the array's local reference; each call returns a fresh array, so
		// changing it does not affect Java.
		return (global::Com.Telvavo.Cameraview.Filter.Filters[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Filter.Filters));
	}

	/// <summary>
	/// Binds this type to the Java class com/telvavo/cameraview/filter/Filters. Every field,
	/// method and type lookup in this class goes through it, so the class path must match the Java
	/// name exactly or every member fails at first use.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filter/Filters", typeof (global::Com.Telvavo.Cameraview.Filter.Filters));
}
