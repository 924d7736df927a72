using System;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// Indicates a type that provides the REST base URI.
    /// </summary>
    public interface IBaseUriProvider
    {
        /// <summary>
        /// The REST baseURI.
        /// </summary>
        Uri BaseUri { get; }
    }
}
