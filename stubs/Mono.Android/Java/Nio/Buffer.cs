// Stand-in for the Android platform API (Java.Nio buffers): a byte buffer over a managed array.
using System;
using Android.Runtime;

namespace Java.Nio
{
	[Register ("java/nio/Buffer", DoNotGenerateAcw = true)]
	public abstract partial class Buffer : global::Java.Lang.Object
	{
		protected Buffer () { }
		protected Buffer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int Capacity () => CapacityCore;
		internal abstract int CapacityCore { get; }
		public int Position () => position;
		/// <summary>
		/// Java throws IllegalArgumentException for a position that is negative or past the limit,
		/// but this stub stores any value.
		/// </summary>
		public Buffer Position (int newPosition) { position = newPosition; return this; }
		public int Limit () => limit;
		public Buffer Limit (int newLimit) { limit = newLimit; return this; }
		public int Remaining () => limit - position;
		public bool HasRemaining => position < limit;
		public Buffer Rewind () { position = 0; return this; }
		public Buffer Flip () { limit = position; position = 0; return this; }
		public Buffer Clear () { position = 0; limit = CapacityCore; return this; }
		internal int position, limit;
	}

	[Register ("java/nio/ByteBuffer", DoNotGenerateAcw = true)]
	public partial class ByteBuffer : Buffer
	{
		byte [] data;
		protected ByteBuffer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { data = new byte [0]; }
		ByteBuffer (byte [] data) { this.data = data; limit = data.Length; }
		internal override int CapacityCore => data.Length;
		public static ByteBuffer Allocate (int capacity) => new ByteBuffer (new byte [capacity]);
		public static ByteBuffer AllocateDirect (int capacity) => new ByteBuffer (new byte [capacity]);
		public static ByteBuffer Wrap (byte [] array) => new ByteBuffer (array);
		public byte [] ToArray () => data;
		public bool HasArray => true;
		/// <summary>
		/// Reads here ignore the limit, while Java throws BufferUnderflowException once the
		/// position reaches it.
		/// </summary>
		public sbyte Get () => (sbyte) data [position++];
		public sbyte Get (int index) => (sbyte) data [index];
		public ByteBuffer Get (byte [] dst) { Array.Copy (data, position, dst, 0, dst.Length); position += dst.Length; return this; }
		public ByteBuffer Put (sbyte b) { data [position++] = (byte) b; return this; }
		public ByteBuffer Put (byte [] src) { Array.Copy (src, 0, data, position, src.Length); position += src.Length; return this; }
	}
}
