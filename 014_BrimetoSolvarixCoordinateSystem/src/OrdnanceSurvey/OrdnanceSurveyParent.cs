/*
 * Opens a named file from the folder provider's fixed directory for random-access binary reading
 * and keeps the stream, reader and byte length for subclasses. Reads only work after open returns
 * true. open returns false when the file is missing, when opening throws, or when the stream
 * cannot seek. close or Dispose releases the reader.
 */
using System;
using System.IO;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.CoordinateSystem.OrdnanceSurvey
{
    public class OrdnanceSurveyParent : IDisposable
    {
        private readonly IFolderProvider.IFolderProvider _folderProvider;

        protected string _fileName;

        protected Stream _stream;

        protected BinaryReader _binaryReader;

        /// <summary>
        /// Stays -1 until open succeeds; read bounds checks compare byte offsets against it.
        /// </summary>
        protected long _fileLength = -1L;

        public OrdnanceSurveyParent()
        {
            _folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
        }

        public bool open(string fileName)
        {
            // Callers pass a bare name resolved under FixedDir, and _fileName is stored even when
            // the file is missing.
            string path = Path.Combine(_folderProvider.FixedDir, fileName);
            _fileName = path;
            if (!File.Exists(_fileName))
            {
                return false;
            }

            try
            {
                _stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read);
                _binaryReader = new BinaryReader(_stream);
                _fileLength = _stream.Length;
                // Values are read by absolute offset, so a stream that cannot seek is closed and
                // treated as a failure.
                if (!_stream.CanSeek)
                {
                    close();
                    bool result = false;
                    return result;
                }
            }
            catch
            {
                _stream = null;
                _binaryReader = null;
                return false;
            }

            return true;
        }

        public void close()
        {
            // Disposing a BinaryReader also closes the stream under it.
            if (_binaryReader != null)
            {
                _binaryReader.Dispose();
            }

            _stream = null;
            _binaryReader = null;
        }

        public void Dispose()
        {
            BinaryReader reader = _binaryReader;
            if (reader != null)
            {
                reader.Dispose();
            }
        }
    }
}
