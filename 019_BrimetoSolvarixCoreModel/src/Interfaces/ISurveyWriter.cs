/*
 * Declares writing survey data one value at a time: one Write overload for each integral and
 * floating type, bool, byte, char, decimal, string, DateTime and Guid, a byte-array write with an
 * explicit length, and helpers for text specifications and point data records. The overload is
 * chosen by the argument's static type, so a cast changes which Write runs.
 */
using System;
using Brimeto.Solvarix.Storage.Core.Model.Styles;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    //must be implemented by any device doing serialisation as Save replaces playback file
    public interface ISurveyWriter
    {
        void Write(DateTime dt);
        void Write(short x);
        void Write(int x);
        void Write(long x);
        void Write(ushort x);
        void Write(uint x);
        void Write(ulong x);
        void Write(bool x);
        void Write(byte x);
        void Write(byte[] ba, int balen);
        void Write(Guid guid);
        void Write(char x);
        void Write(double x);
        void Write(decimal x);
        void Write(float x);
        void Write(string x);
        void Writetextspecification(TextSpecification t);
        void Writepointdatarec(pointdatarec pdr, bool SupportsCodePlus3Notes, bool IsAlphanumeric);
    }
}
