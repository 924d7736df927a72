// Stand-in for the blob and pointer-pointer proxies of Brimeto.GeodeticXWrapper (SWIG).
using System;

namespace Brimeto.GeodeticXWrapper
{
    /// <summary>A CSIB (coordinate system information block) handed to the engine.</summary>
    public class GEOCsibBlobContainer
    {
        internal readonly byte[] Data;

        public GEOCsibBlobContainer(sbyte[] data)
        {
            Data = Array.ConvertAll(data ?? new sbyte[0], b => (byte)b);
        }
    }

    /// <summary>An RFTIB (reference frame transformation information block) handed to the engine.</summary>
    public class GEORftibBlobContainer
    {
        internal readonly byte[] Data;

        public GEORftibBlobContainer(sbyte[] data)
        {
            Data = Array.ConvertAll(data ?? new sbyte[0], b => (byte)b);
        }
    }

    /// <summary>Out-pointer that receives a transformer created by GeodeticX.geoCreateTransformer.</summary>
    public class PointerPointer_IGeodeticXTransformer : IDisposable
    {
        internal IGeodeticXTransformer Value;

        public IGeodeticXTransformer get()
        {
            return Value;
        }

        public void Dispose()
        {
            Value = null;
        }
    }

    /// <summary>Out-pointer that receives a transformer created by GeodeticX.geoCreateRFTransformer.</summary>
    public class PointerPointer_IGeodeticXRFTransformer : IDisposable
    {
        internal IGeodeticXRFTransformer Value;

        public IGeodeticXRFTransformer get()
        {
            return Value;
        }

        public void Dispose()
        {
            Value = null;
        }
    }
}
