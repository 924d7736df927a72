/*
 * Declares EXIF access for image files: position and direction as typed objects, one tag as an
 * integer, and raw tag–value pairs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace Brimeto.Solvarix.Exif
{
    public interface IExif
    {
        void StoreGnssDataToImage(string imagePath, ExifCoordinate exifCoordinate = null,
            ExifImageDirection exifImageDirection = null);

        Tuple<ExifCoordinate, ExifImageDirection>
            ReadGnssDataFromImage(string imagePath);

        int ReadExifDataInt(string imagePath, string tag);
        /// <summary>
        /// Unlike the other members, this one reads from image bytes rather than a path.
        /// </summary>
        List<Tuple<string, string>> ReadAllExifData(byte[] data);
        void WriteExifData(string imagePath, List<Tuple<string, string>> exifData);
    }
}
