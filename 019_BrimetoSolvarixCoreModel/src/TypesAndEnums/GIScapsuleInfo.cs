using System;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Associates a capsule type with a capsule file name.
    /// </summary>
    public class GIScapsuleInfo
    {
        /// <summary>
        /// Plain data holder: both fields are public and stay writable after construction, and the
        /// filename is stored as given.
        /// </summary>
        public CapsuleType ctype;

        public string filename = String.Empty;

        public GIScapsuleInfo(CapsuleType Ctype, string Filename)
        {
            this.ctype = Ctype;
            this.filename = Filename;
        }
    }
}
