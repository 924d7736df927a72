/*
 * Wraps another HttpContent so its bytes pass through a ProgressStream on the way to the network,
 * which reports progress to a call-back. The wrapper takes on the inner content's headers and
 * length, and disposing it also disposes the inner content.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Handlers;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Common.IO;

namespace Brimeto.Connect.Client.Common.Http
{
    internal class HttpContentWithProgress : HttpContent
    {
        private readonly HttpContent innerContent;
        private readonly Action<HttpProgressEventArgs> progress;

        public HttpContentWithProgress(HttpContent innerContent, Action<HttpProgressEventArgs> progress)
        {
            this.innerContent = innerContent;
            this.progress = progress;

            // Copying the headers means a content type or disposition set on the inner content
            // still goes out, because HttpClient sends the wrapper's headers.
            this.innerContent.Headers.CopyTo(Headers);
        }

        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            ProgressStream progressStream;
            // A known length is handed to ProgressStream; otherwise the stream is built without
            // one.
            if (TryComputeLength(out long length))
            {
                progressStream = new ProgressStream(stream, progress, length);
            }
            else
            {
                progressStream = new ProgressStream(stream, progress);
            }

            return innerContent.CopyToAsync(progressStream, context);
        }

        /// <summary>
        /// The length comes only from the inner Content-Length header; without that header, -1 and
        /// false are returned.
        /// </summary>
        protected override bool TryComputeLength(out long length)
        {
            if (innerContent.Headers.ContentLength.HasValue)
            {
                length = innerContent.Headers.ContentLength.Value;
                return true;
            }

            length = -1;
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                innerContent.Dispose();
            }
        }
    }
}
