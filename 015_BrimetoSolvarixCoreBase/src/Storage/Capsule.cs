/*
 * Pairs a file name with a CapsuleType; both are set once by the constructor and then only read.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class Capsule
    {
        private readonly string _fileName;
        private readonly CapsuleType _capsuleType;

        public string FileName
        {
            get { return _fileName; }
        }

        public CapsuleType CapsuleType
        {
            get { return _capsuleType; }
        }

        /// <summary>
        /// Stores both arguments unchecked, so a null file name stays null.
        /// </summary>
        public Capsule(string fileName, CapsuleType capsuleType)
        {
            _fileName = fileName;
            _capsuleType = capsuleType;
        }

    }
}
