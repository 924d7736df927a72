/*
 * Overrides the wrapper's file-list callback; it ignores all its arguments and always returns
 * true.
 */
using System;
using Brimeto.CsdManagementWrapper;

namespace Brimeto.Solvarix.CoordinateSystem
{
    public class CSharpFileListCallback : CppFileListCallback
    {
        public override bool FileListCallback(string arg0, UInt16 arg1, csmGeodataFileType arg2)
        {
            return true;
        }
    }
}
