// Stand-in for the Android platform API (Android.Runtime): the binding attributes, kept as plain attributes.
using System;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
		DoNotRegister = 16,
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Interface | AttributeTargets.Field | AttributeTargets.Enum | AttributeTargets.Struct, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) { Name = name; }
		public RegisterAttribute (string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
		public int ApiSince { get; set; }
	}

	[AttributeUsage (AttributeTargets.ReturnValue | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.All)]
	public sealed class PreserveAttribute : Attribute
	{
		public bool AllMembers;
		public bool Conditional;
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
	public sealed class IntDefinitionAttribute : Attribute
	{
		public IntDefinitionAttribute (string constantMember) { ConstantMember = constantMember; }
		public string ConstantMember { get; }
		public string JniField { get; set; }
	}

	public interface IJavaObject : IDisposable, global::Java.Interop.IJavaPeerable
	{
		IntPtr Handle { get; }
	}

	public class XAPeerMembers : global::Java.Interop.JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType) { }
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType, bool isInterface) : base (jniPeerTypeName, managedPeerType, isInterface) { }
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// Returns the delegate unchanged; Xamarin.Android wraps it so that managed exceptions are
		/// caught before control goes back to Java.
		/// </summary>
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}

	public static class Extensions
	{
		public static TResult JavaCast<TResult> (this IJavaObject instance) where TResult : class, IJavaObject
		{
			if (instance == null)
				return null;
			if (instance is TResult r)
				return r;
			return (TResult) global::Java.Interop.PeerTable.GetObject (instance.Handle, typeof (TResult));
		}
	}

	public class RaiseThrowableEventArgs : EventArgs
	{
		public RaiseThrowableEventArgs (Exception e) { Exception = e; }
		public bool Handled { get; set; }
		public Exception Exception { get; }
	}

	public static class AndroidEnvironment
	{
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		public static void RaiseThrowable (global::Java.Lang.Throwable throwable)
		{
			// Throws a managed exception here; Xamarin.Android instead sets it as the pending Java
			// exception and returns.
			throw throwable;
		}

		internal static bool Raise (Exception e)
		{
			var args = new RaiseThrowableEventArgs (e);
			UnhandledExceptionRaiser?.Invoke (null, args);
			return args.Handled;
		}
	}
}
