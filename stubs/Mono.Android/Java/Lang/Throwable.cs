// Stand-in for the Android platform API (Java.Lang.Throwable and the Java exceptions): managed exceptions that
// are also peers in the handle table.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public partial class Throwable : System.Exception, IJavaObject, IJavaPeerable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Throwable", typeof (Throwable));
		IntPtr handle;
		readonly string message;
		readonly Throwable cause;

		public Throwable () : this ((string) null) { }

		public Throwable (string message) : base (message)
		{
			this.message = message;
			SetHandle (PeerTable.NewHandle (this), JniHandleOwnership.TransferLocalRef);
		}

		public Throwable (string message, Throwable cause) : base (message, cause)
		{
			this.message = message;
			this.cause = cause;
			SetHandle (PeerTable.NewHandle (this), JniHandleOwnership.TransferLocalRef);
		}

		public Throwable (Throwable cause) : this (cause?.ToString (), cause) { }

		public Throwable (IntPtr javaReference, JniHandleOwnership transfer)
		{
			if (javaReference != IntPtr.Zero)
				SetHandle (javaReference, transfer);
		}

		public IntPtr Handle => handle;
		public JniObjectReference PeerReference => new JniObjectReference (handle, JniObjectReferenceType.Global);
		public virtual JniPeerMembers JniPeerMembers => _members;
		protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
		protected virtual Type ThresholdType => GetType ();

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			if (value != IntPtr.Zero)
				PeerTable.Set (value, this);
		}

		public virtual string LocalizedMessage => message ?? Message;
		public Throwable Cause => cause;
		public override string Message => message ?? base.Message;
		/// <summary>
		/// Only ToString is written to the .NET standard error stream, not the Java stack trace
		/// that Java's printStackTrace prints.
		/// </summary>
		public virtual void PrintStackTrace () => Console.Error.WriteLine (ToString ());

		/// <summary>
		/// A non-Throwable exception becomes a new Throwable holding only its message, so the
		/// original exception, its type and its stack are dropped. Mono.Android wraps the exception
		/// itself instead.
		/// </summary>
		public static Throwable FromException (System.Exception e) => e as Throwable ?? new Throwable (e?.Message);

		/// <summary>
		/// Dispose does nothing here, so the handle stays in PeerTable, unlike Mono.Android, which
		/// releases the peer's reference.
		/// </summary>
		public void Dispose () { }
	}

	[Register ("java/lang/Exception", DoNotGenerateAcw = true)]
	public partial class Exception : Throwable
	{
		public Exception () { }
		public Exception (string message) : base (message) { }
		public Exception (string message, Throwable cause) : base (message, cause) { }
		public Exception (Throwable cause) : base (cause) { }
		protected Exception (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/lang/RuntimeException", DoNotGenerateAcw = true)]
	public partial class RuntimeException : Exception
	{
		public RuntimeException () { }
		public RuntimeException (string message) : base (message) { }
		public RuntimeException (string message, Throwable cause) : base (message, cause) { }
		public RuntimeException (Throwable cause) : base (cause) { }
		protected RuntimeException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/lang/IllegalStateException", DoNotGenerateAcw = true)]
	public partial class IllegalStateException : RuntimeException
	{
		public IllegalStateException () { }
		public IllegalStateException (string message) : base (message) { }
		protected IllegalStateException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
	public partial class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException () { }
		public IllegalArgumentException (string message) : base (message) { }
		protected IllegalArgumentException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/lang/InterruptedException", DoNotGenerateAcw = true)]
	public partial class InterruptedException : Exception
	{
		public InterruptedException () { }
		public InterruptedException (string message) : base (message) { }
		protected InterruptedException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/lang/Error", DoNotGenerateAcw = true)]
	public partial class Error : Throwable
	{
		public Error () { }
		public Error (string message) : base (message) { }
		protected Error (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/lang/OutOfMemoryError", DoNotGenerateAcw = true)]
	public partial class OutOfMemoryError : Error
	{
		public OutOfMemoryError () { }
		public OutOfMemoryError (string message) : base (message) { }
		protected OutOfMemoryError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
