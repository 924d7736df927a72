/*
 * Passes writes through to an inner stream and reports progress after each one. The running byte
 * count and the optional total are turned into an HttpProgressEventArgs for the callback. Reading
 * and seeking are unsupported, so it can only serve as a write target, such as a request body
 * being copied out.
 */
using System;
using System.IO;
using System.Net.Http.Handlers;
using System.Threading;
using System.Threading.Tasks;

namespace Brimeto.Connect.Client.Common.IO
{
    /// <summary>
    /// Write-through wrapper that reports each write: bytes so far, and the percentage when the
    /// total length is known (0 otherwise).
    /// </summary>
    internal class ProgressStream : Stream
    {
        private readonly Stream innerStream;
        private readonly Action<HttpProgressEventArgs> progress;
        private readonly long? totalBytes;
        /// <summary>
        /// A cumulative count that is never reset, so one instance measures one transfer.
        /// </summary>
        private long bytesTransferred;

        public ProgressStream(Stream innerStream, Action<HttpProgressEventArgs> progress, long? totalBytes = null)
        {
            this.innerStream = innerStream ?? throw new ArgumentNullException(nameof(innerStream));
            this.progress = progress;
            this.totalBytes = totalBytes;
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => innerStream.CanWrite;
        /// <summary>
        /// Length is forwarded to the inner stream and is separate from totalBytes, which drives
        /// the percentage.
        /// </summary>
        public override long Length => innerStream.Length;
        public override long Position
        {
            get => innerStream.Position;
            set => throw new NotSupportedException();
        }

        public override void Flush() => innerStream.Flush();
        public override Task FlushAsync(CancellationToken cancellationToken) => innerStream.FlushAsync(cancellationToken);
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();

        public override void Write(byte[] buffer, int offset, int count)
        {
            innerStream.Write(buffer, offset, count);
            // The report follows a successful inner write. If the inner write throws, nothing is
            // counted.
            ReportBytesSent(count);
        }

        public override async Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            await innerStream.WriteAsync(buffer, offset, count, cancellationToken).ConfigureAwait(false);
            ReportBytesSent(count);
        }

        public override async ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default(CancellationToken))
        {
            await innerStream.WriteAsync(buffer, cancellationToken).ConfigureAwait(false);
            ReportBytesSent(buffer.Length);
        }

        private void ReportBytesSent(int count)
        {
            // Zero-length writes are ignored, and with no callback the bytes are not counted at
            // all.
            if (count <= 0 || progress == null)
            {
                return;
            }

            bytesTransferred += count;
            // With a total of 1000 and 250 bytes written, the percentage is 25. Going past the
            // total is capped at 100, and an unknown or zero total gives 0.
            var percentage = totalBytes.HasValue && totalBytes.Value > 0
                             ? (int)Math.Min(100L, bytesTransferred * 100L / totalBytes.Value)
                             : 0;
            // No user state is attached, so the second argument is always null.
            progress(new HttpProgressEventArgs(percentage, null, bytesTransferred, totalBytes));
        }
    }
}
