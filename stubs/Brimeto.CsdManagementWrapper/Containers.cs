// Stand-in for the result containers of Brimeto.CsdManagementWrapper (SWIG proxies of native structs).
using System;
using System.Runtime.InteropServices;

namespace Brimeto.CsdManagementWrapper
{
    /// <summary>One string result.</summary>
    public class CSMStringContainer
    {
        public string stringValue { get; set; } = string.Empty;
    }

    /// <summary>A list result, the items joined with CsdManagement.STRING_SEPARATOR.</summary>
    public class CSMStringListContainer
    {
        public string stringList { get; set; } = string.Empty;
    }

    /// <summary>Embedded geodata handed back by a CppEmbeddedDataCallback; empty here.</summary>
    public class CSMEmbeddedDataContainer
    {
    }

    /// <summary>Holds the coordinate system record a CSD call selected.</summary>
    public class CSMCoordinateSystemContainer : IDisposable
    {
        internal CoordinateSystemRecord Record;

        public ICoordinateSystem GetSelectedRecord()
        {
            return Record;
        }

        public void Dispose()
        {
            Record = null;
        }
    }

    /// <summary>Unmanaged byte block, as the native library hands blobs out (pointer + length).</summary>
    public abstract class CSMBlobContainer : IDisposable
    {
        internal IntPtr Data = IntPtr.Zero;
        internal uint Length;

        internal void SetBytes(byte[] bytes)
        {
            Free();
            Length = (uint)bytes.Length;
            Data = Marshal.AllocHGlobal(Math.Max(1, bytes.Length));
            Marshal.Copy(bytes, 0, Data, bytes.Length);
        }

        internal byte[] GetBytes()
        {
            var bytes = new byte[Length];
            if (Length > 0)
            {
                Marshal.Copy(Data, bytes, 0, (int)Length);
            }
            return bytes;
        }

        private void Free()
        {
            if (Data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(Data);
                Data = IntPtr.Zero;
            }
            Length = 0;
        }

        public void Dispose()
        {
            Free();
            GC.SuppressFinalize(this);
        }

        ~CSMBlobContainer()
        {
            Free();
        }
    }

    /// <summary>Coordinate System Information Block (CSIB) of a coordinate system.</summary>
    public class CSMCsibBlobContainer : CSMBlobContainer
    {
        public CSMCsibBlobContainer()
        {
        }

        public CSMCsibBlobContainer(sbyte[] data)
        {
            SetBytes(Array.ConvertAll(data, b => (byte)b));
        }

        public IntPtr pCSIBData => Data;

        public uint CSIBDataLength => Length;
    }

    /// <summary>Reference Frame Transformation Information Block (RFTIB) between two reference frames.</summary>
    public class CSMRftibBlobContainer : CSMBlobContainer
    {
        public IntPtr pRFTIBData => Data;

        public uint RFTIBDataLength => Length;
    }
}
