// Stand-in for the Android platform API (Java.Net): a TCP socket and addresses over the machine's own network
// stack (System.Net.Sockets), with Java's exceptions.
using System;
using System.IO;
using Android.Runtime;

namespace Java.Net
{
	[Register ("java/net/InetAddress", DoNotGenerateAcw = true)]
	public partial class InetAddress : global::Java.Lang.Object
	{
		internal readonly System.Net.IPAddress address;
		internal InetAddress (System.Net.IPAddress address) { this.address = address; }
		protected InetAddress (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string HostAddress => address?.ToString ();
		/// <summary>
		/// HostName gives the textual address, with no reverse lookup and no memory of the name
		/// passed to GetByName, unlike Java.
		/// </summary>
		public string HostName => address?.ToString ();
		public byte [] GetAddress () => address?.GetAddressBytes ();
		public bool IsLoopbackAddress => address != null && System.Net.IPAddress.IsLoopback (address);

		public static InetAddress GetByAddress (byte [] addr)
		{
			if (addr == null || (addr.Length != 4 && addr.Length != 16))
				throw new UnknownHostException ("addr is of illegal length");
			return new InetAddress (new System.Net.IPAddress (addr));
		}

		public static InetAddress GetByName (string host)
		{
			if (string.IsNullOrEmpty (host))
				return new InetAddress (System.Net.IPAddress.Loopback);
			if (System.Net.IPAddress.TryParse (host, out var ip))
				return new InetAddress (ip);
			try {
				return new InetAddress (System.Net.Dns.GetHostAddresses (host) [0]);
			} catch (Exception e) {
				throw new UnknownHostException (host + ": " + e.Message);
			}
		}

		public static InetAddress LocalHost => new InetAddress (System.Net.IPAddress.Loopback);
		public override string ToString () => "/" + HostAddress;
	}

	[Register ("java/net/Socket", DoNotGenerateAcw = true)]
	public partial class Socket : global::Java.Lang.Object
	{
		System.Net.Sockets.TcpClient client;
		int timeout;

		public Socket () { }
		public Socket (InetAddress address, int port) => Connect (address, port, 0);
		public Socket (string host, int port) => Connect (InetAddress.GetByName (host), port, 0);
		protected Socket (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		void Connect (InetAddress address, int port, int timeoutMs)
		{
			if (address == null)
				throw new global::Java.Lang.IllegalArgumentException ("address");
			client = new System.Net.Sockets.TcpClient (address.address.AddressFamily);
			try {
				var connect = client.ConnectAsync (address.address, port);
				if (timeoutMs > 0 ? !connect.Wait (timeoutMs) : !Wait (connect))
					throw new SocketTimeoutException ("failed to connect to " + address + " (port " + port + ") after " + timeoutMs + "ms");
			} catch (AggregateException e) {
				client.Dispose ();
				client = null;
				throw new ConnectException ("failed to connect to " + address + " (port " + port + "): " + e.InnerException?.Message);
			}
			InetAddress = address;
			Port = port;
		}

		static bool Wait (System.Threading.Tasks.Task t) { t.Wait (); return true; }

		public void Connect (InetSocketAddress endpoint) => Connect (endpoint.Address, endpoint.Port, 0);
		public void Connect (InetSocketAddress endpoint, int timeout) => Connect (endpoint.Address, endpoint.Port, timeout);

		public InetAddress InetAddress { get; private set; }
		public int Port { get; private set; }
		public bool IsConnected => client != null && client.Connected;
		public bool IsClosed { get; private set; }
		public int SoTimeout {
			get => timeout;
			set { timeout = value; if (client != null) client.ReceiveTimeout = value; }
		}
		public bool TcpNoDelay { get => client?.NoDelay ?? false; set { if (client != null) client.NoDelay = value; } }
		/// <summary>
		/// KeepAlive is only stored and never applied to the TCP connection, unlike Java, which
		/// sets SO_KEEPALIVE.
		/// </summary>
		public bool KeepAlive { get; set; }

		public Stream InputStream => client == null ? throw new SocketException ("Socket is not connected") : new TimeoutStream (client.GetStream ());
		public Stream OutputStream => client == null ? throw new SocketException ("Socket is not connected") : client.GetStream ();

		public void ShutdownInput () => client?.Client.Shutdown (System.Net.Sockets.SocketShutdown.Receive);
		public void ShutdownOutput () => client?.Client.Shutdown (System.Net.Sockets.SocketShutdown.Send);
		/// <summary>
		/// IsInputShutdown is never set, so it stays false even after ShutdownInput, unlike Java.
		/// </summary>
		public bool IsInputShutdown { get; private set; }

		public void Close ()
		{
			IsClosed = true;
			client?.Close ();
		}

		// A read that times out throws SocketTimeoutException, as Java does.
		sealed class TimeoutStream : Stream
		{
			readonly Stream inner;
			public TimeoutStream (Stream inner) { this.inner = inner; }
			public override int Read (byte [] buffer, int offset, int count)
			{
				try {
					var n = inner.Read (buffer, offset, count);
					// At the end of the stream this read returns -1, Java's convention.
					// Mono.Android's stream wrapper returns 0 there, as .NET streams do, so a loop
					// that reads until it gets 0 never sees the end here.
					return n == 0 ? -1 : n;
				} catch (IOException e) when (e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.TimedOut) {
					throw new SocketTimeoutException ("Read timed out");
				}
			}
			public override void Write (byte [] buffer, int offset, int count) => inner.Write (buffer, offset, count);
			public override void Flush () => inner.Flush ();
			public override bool CanRead => true;
			public override bool CanWrite => true;
			public override bool CanSeek => false;
			public override long Length => throw new NotSupportedException ();
			public override long Position { get => throw new NotSupportedException (); set => throw new NotSupportedException (); }
			public override long Seek (long offset, SeekOrigin origin) => throw new NotSupportedException ();
			public override void SetLength (long value) => throw new NotSupportedException ();
		}
	}

	[Register ("java/net/InetSocketAddress", DoNotGenerateAcw = true)]
	public partial class InetSocketAddress : global::Java.Lang.Object
	{
		public InetSocketAddress (InetAddress addr, int port) { Address = addr; Port = port; }
		public InetSocketAddress (string hostname, int port) : this (InetAddress.GetByName (hostname), port) { }
		protected InetSocketAddress (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public InetAddress Address { get; }
		public int Port { get; }
	}

	[Register ("java/net/SocketException", DoNotGenerateAcw = true)]
	public partial class SocketException : global::Java.IO.IOException
	{
		public SocketException () { }
		public SocketException (string message) : base (message) { }
		protected SocketException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/net/ConnectException", DoNotGenerateAcw = true)]
	public partial class ConnectException : SocketException
	{
		public ConnectException () { }
		public ConnectException (string message) : base (message) { }
		protected ConnectException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/net/UnknownHostException", DoNotGenerateAcw = true)]
	public partial class UnknownHostException : global::Java.IO.IOException
	{
		public UnknownHostException () { }
		public UnknownHostException (string message) : base (message) { }
		protected UnknownHostException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/net/SocketTimeoutException", DoNotGenerateAcw = true)]
	public partial class SocketTimeoutException : global::Java.IO.InterruptedIOException
	{
		public SocketTimeoutException () { }
		public SocketTimeoutException (string message) : base (message) { }
		protected SocketTimeoutException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}

namespace Java.IO
{
	[Register ("java/io/InterruptedIOException", DoNotGenerateAcw = true)]
	public partial class InterruptedIOException : IOException
	{
		public InterruptedIOException () { }
		public InterruptedIOException (string message) : base (message) { }
		protected InterruptedIOException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
