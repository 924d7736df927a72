/*
 * Static state and helpers shared across the map view: the tile manager, marker, locator, last
 * valid position, application paths, proxy and transferred-byte counter live in public static
 * fields that any code may set or read. The methods are independent helpers for reading a whole
 * stream, measuring free disk space, appending to a debug log, formatting byte counts and
 * degree-minute coordinates, and finding the system proxy. AppPath must be set before AddLog is
 * called, because the log file path is built from it.
 */
using Android.Content;
using Android.Graphics;
using Brimeto.Solvarix.MapCache;
using System;
using System.IO;
using System.Net;
using Environment = System.Environment;
using Path = System.IO.Path;

using System.Globalization;

using System.Runtime.InteropServices;

using Brimeto.Solvarix.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;

namespace Brimeto.Solvarix.MapView.Core
{
    public class Global
    {
        public static TileManager TileManager;
        public const int MapZoomLevel = 18;

        /// <summary>
        /// A private instance is used only as the lock target for AddLog, so concurrent calls
        /// append their lines one after another.
        /// </summary>
        private static readonly LogLock lockThis = new LogLock();

        public static string AppPath;
        public static string ConfigPath;
        public static string ConfigName;
        public static string ExePath;

        public static IWebProxy WebProxy = null;
        public static long TransferredBytes = 0;

        public static Coordinate Marker;

        public static Locator.Locator Locator;

        public static Coordinate LastValidPosition;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool GetDiskFreeSpaceEx(string lpDirectoryName,
       out ulong lpFreeBytesAvailable,
       out ulong lpTotalNumberOfBytes,
       out ulong lpTotalNumberOfFreeBytes);

        /// <summary>
        /// Sets the current marker.
        /// </summary>
        /// <param name="coord">The new marker position.</param>
        public static void SetMarker(Coordinate coord)
        {
            Marker = coord;
        }

        /// <summary>
        /// Reads the stream to its end into an array of exactly the bytes read, then closes the
        /// stream; the buffer starts at initialLength and doubles whenever it fills.
        /// </summary>
        public static byte[] ReadFully(Stream stream, int initialLength)
        {
            // If we've been passed an unhelpful initial length, just
            // use 32K.
            if (initialLength < 1)
            {
                initialLength = 32768;
            }

            byte[] buffer = new byte[initialLength];
            int read = 0;

            int chunk;
            // Each Read appends at offset read, asking only for the space left in the buffer.
            while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                read += chunk;

                // If we've reached the end of our buffer, check to see if there's
                // any more information
                if (read == buffer.Length)
                {
                    // A full buffer does not mean the stream is done, so one byte is probed; for
                    // example, with initialLength 4 and a 6-byte stream, this returns byte five.
                    int nextByte = stream.ReadByte();

                    // End of stream? If so, we're done
                    if (nextByte == -1)
                    {
                        stream.Close();
                        return buffer;
                    }

                    // Nope. Resize the buffer, put in the byte we've just
                    // read, and continue
                    byte[] newBuffer = new byte[buffer.Length * 2];
                    Array.Copy(buffer, newBuffer, buffer.Length);
                    newBuffer[read] = (byte)nextByte;
                    buffer = newBuffer;
                    // Continuing that example, the buffer grows to 8 and read becomes 5; the next
                    // Read brings in byte six, and the one after returns 0.
                    read++;
                }
            }
            // Buffer is now too big. Shrink it.
            byte[] ret = new byte[read];
            // Trims to the bytes actually read, giving 6 in the example above.
            Array.Copy(buffer, ret, read);
            stream.Close();
            return ret;
        }

        /// <summary>
        /// Gets the free disk space available for a folder.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <returns>Available bytes.</returns>
        public static ulong GetAvailableDiscSpace(string path)
        {
            ulong availableFreeSpace = 0;
            ulong totalNumberOfBytes;
            ulong totalNumberOfFreeBytes;
   
            // An empty path falls back to the C: drive root.
            if (path == "")
            {
                path = "C:\\";
            }
        
            // On Windows NT the Win32 call fills availableFreeSpace; elsewhere DriveInfo is used.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                GetDiskFreeSpaceEx(path,
               out availableFreeSpace,
               out totalNumberOfBytes,
               out totalNumberOfFreeBytes);
            }
            else
            {
                try
                {
                    availableFreeSpace = (ulong)new System.IO.DriveInfo(path).AvailableFreeSpace;
                }
                catch (Exception)
                {
                    // Any DriveInfo failure is reported as zero free bytes rather than thrown.
                    availableFreeSpace = 0;
                }
            }
        
            return availableFreeSpace;
        }

        /// <summary>
        /// Adds a log line to the debug file.
        /// </summary>
        /// <param name="line">Line.</param>
        public static void AddLog(string line)
        {
            lock (lockThis)
            {
                StreamWriter w = File.AppendText(AppPath + Path.DirectorySeparatorChar + " debug.txt");
                w.WriteLine(DateTime.Now.ToShortTimeString() + " " + line);
                w.Close();
            }
        }
    
        /// <summary>
        /// Formats a byte count as a readable size.
        /// </summary>
        /// <param name="bytes">Bytes.</param>
        /// <returns>String.</returns>
        public static string GetLengthString(long bytes)
        {
            string result = null;
            // Values under 1024, including negatives, are shown as raw bytes; for example, 1536
            // becomes "1.50 kb" and 1048576 becomes "1.00 mb".
            if (bytes < 1024)
            {
                result = bytes.ToString() + " bytes";
            }
            else
            {
                double len = bytes / 1024.0;
                if (len < 1024)
                    result = string.Format(CultureInfo.InvariantCulture, "{0:0.00} kb", len);
                else
                {
                    len /= 1024;
                    result = string.Format(CultureInfo.InvariantCulture, "{0:0.00} mb", len);
                }
            }
            return result;
        }

        #region Coordinate Format
        /// <summary>
        /// Formats a decimal degree value as whole degrees plus decimal minutes, with coord1 or
        /// coord2 appended as the hemisphere letter.
        /// </summary>
        static string FormatCoordinateDM(double q, string coord1, string coord2)
        {
            string result;
            // The cast truncates toward zero, so -12.5 gives deg -12 and abs 12.
            int deg = (int)q;
            int abs = Math.Abs(deg);

            // The minutes keep the sign of q: -12.5 gives -30, which is printed as its absolute
            // value, "12° 30.000'".
            double minPart = (q - deg) * 60;

            result = abs.ToString() + "° " + string.Format(CultureInfo.InvariantCulture, "{0:0.000}'", Math.Abs(minPart));

			// The hemisphere is chosen from q rather than deg, so -0.5 still gets the negative
			// letter even though deg is 0.
			if (q < 0)
            {
                result += coord2;
            }
            else
            {
                result += coord1;

            }
            return result;

        }

        public static string FormatLatitudeDM(double latitude)
        {
            return FormatCoordinateDM(latitude, "N", "S");
        }

        public static string FormatLongitudeDM(double longitude)
        {
            return FormatCoordinateDM(longitude, "E", "W");
        }

        #endregion
    
        public static string DecimalSeparator
        {
            get
            {
                return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToString();
            }
        }
        
        public static NumberFormatInfo NumberFormatInfo
        {
            get { return CultureInfo.CurrentCulture.NumberFormat; }
        }

        /// <summary>
        /// Returns the system proxy URI for a fixed test URL, with its host and port in the out
        /// parameters, or an empty string with host empty and port -1 when no proxy is found or an
        /// exception is thrown.
        /// </summary>
        public static string GetDefaultProxy(out string host, out int port)
        {
            string result;
            host = string.Empty;

            port = -1;
            try
            {
                IWebProxy proxy = WebRequest.GetSystemWebProxy();
        
                if (proxy != null)
                {
                    Uri proxyURI = proxy.GetProxy(new Uri("http://www.google.com"));
                    // The proxy returns the destination URI itself when the request bypasses the
                    // proxy, so that value is treated as having no proxy.
                    if (proxyURI != null && proxyURI.AbsoluteUri != "http://www.google.com/" && proxyURI.AbsoluteUri != string.Empty)
                    {
                        host = proxyURI.Host;
                        result = proxyURI.AbsoluteUri;
                        port = proxyURI.Port;
                        return result;
                    }
                }
                result = string.Empty;
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }

        private class LogLock
        {
        }
    }
}
