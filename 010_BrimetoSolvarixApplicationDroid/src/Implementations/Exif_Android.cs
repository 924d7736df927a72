/*
 * Reads and writes EXIF metadata of image files through AndroidX ExifInterface.
 * StoreGnssDataToImage and ReadGnssDataFromImage move the six GPS position tags and the two
 * image-direction tags between a file and ExifCoordinate and ExifImageDirection objects.
 * ReadExifDataInt fetches one integer tag from a file, ReadAllExifData collects the listed tags
 * present in an image held in memory, and WriteExifData applies arbitrary tag and value pairs.
 * Each call builds its own ExifInterface, so the methods share no state beyond the tag list and
 * the diagnostics object that receives the exceptions they catch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AndroidX.ExifInterface.Media;
using Brimeto.Solvarix.Exif;
using Brimeto.Solvarix.IDiagnostics;
using Thread = System.Threading.Thread;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public class Exif_Android : IExif
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;

        /// <summary>
        /// Tag names that ReadAllExifData queries, in this order, which is also the order of its
        /// result; names listed twice, such as FNumber or ISOSpeedRatings, produce two identical
        /// pairs when the image has them.
        /// </summary>
        private readonly List<string> _allExifTags = new List<string> { "FNumber", "ApertureValue", "Artist", "BitsPerSample",
            "BrightnessValue", "CFAPattern", "ColorSpace", "ComponentsConfiguration", "CompressedBitsPerPixel", "Compression",
            "Contrast", "Copyright", "CustomRendered", "DateTime", "DateTimeDigitized", "DateTimeOriginal", "DefaultCropSize",
            "DeviceSettingDescription", "DigitalZoomRatio", "DNGVersion", "ExifVersion", "ExposureBiasValue", "ExposureIndex",
            "ExposureMode", "ExposureProgram", "ExposureTime", "FNumber", "FileSource", "Flash", "FlashEnergy", "FlashpixVersion",
            "FocalLength", "FocalLengthIn35mmFilm", "FocalPlaneResolutionUnit", "FocalPlaneXResolution", "FocalPlaneYResolution",
            "GainControl", "GPSAltitude", "GPSAltitudeRef", "GPSAreaInformation", "GPSDateStamp", "GPSDestBearing", "GPSDestBearingRef",
            "GPSDestDistance", "GPSDestDistanceRef", "GPSDestLatitude", "GPSDestLatitudeRef", "GPSDestLongitude", "GPSDestLongitudeRef",
            "GPSDifferential", "GPSDOP", "GPSImgDirection", "GPSImgDirectionRef", "GPSLatitude", "GPSLatitudeRef", "GPSLongitude",
            "GPSLongitudeRef", "GPSMapDatum", "GPSMeasureMode", "GPSProcessingMethod", "GPSSatellites", "GPSSpeed", "GPSSpeedRef",
            "GPSStatus", "GPSTimeStamp", "GPSTrack", "GPSTrackRef", "GPSVersionID", "ImageDescription", "ImageLength", "ImageUniqueID",
            "ImageWidth", "InteroperabilityIndex", "ISOSpeedRatings", "ISOSpeedRatings", "JPEGInterchangeFormat", "JPEGInterchangeFormatLength",
            "LightSource", "Make", "MakerNote", "MaxApertureValue", "MeteringMode", "Model", "NewSubfileType", "OECF", "AspectFrame",
            "PreviewImageLength", "PreviewImageStart", "ThumbnailImage", "Orientation", "PhotometricInterpretation", "PixelXDimension",
            "PixelYDimension", "PlanarConfiguration", "PrimaryChromaticities", "ReferenceBlackWhite", "RelatedSoundFile", "ResolutionUnit",
            "RowsPerStrip", "ISO", "JpgFromRaw", "SensorBottomBorder", "SensorLeftBorder", "SensorRightBorder", "SensorTopBorder",
            "SamplesPerPixel", "Saturation", "SceneCaptureType", "SceneType", "SensingMethod", "Sharpness", "ShutterSpeedValue", "Software",
            "SpatialFrequencyResponse", "SpectralSensitivity", "StripByteCounts", "StripOffsets", "SubfileType", "SubjectArea", "SubjectDistance",
            "SubjectDistanceRange", "SubjectLocation", "SubSecTime", "SubSecTimeDigitized", "SubSecTimeDigitized", "SubSecTimeOriginal",
            "SubSecTimeOriginal", "ThumbnailImageLength", "ThumbnailImageWidth", "TransferFunction", "UserComment", "WhiteBalance", "WhitePoint",
            "XResolution", "YCbCrCoefficients", "YCbCrPositioning", "YCbCrSubSampling", "YResolution"};

        /// <summary>
        /// The diagnostics object receives every message and caught exception the methods below
        /// report.
        /// </summary>
        public Exif_Android(IDiagnostics.IDiagnostics diagnostics)
        {
            _diagnostics = diagnostics;
        }

        /// <summary>
        /// Both data objects are optional; with both null, the file is still loaded and saved back
        /// with its tags unchanged.
        /// </summary>
        public void StoreGnssDataToImage(string imagePath, ExifCoordinate exifCoordinate = null, ExifImageDirection exifImageDirection = null)
        {
            // Path problems are reported and end the call before any ExifInterface is created.
            if (string.IsNullOrEmpty(imagePath))
            {
                _diagnostics.CommonDiagnostics("Exif data can not be stored: no given path");
                return;
            }
            if (!File.Exists(imagePath))
            {
                _diagnostics.CommonDiagnostics("Exif data can not be stored: file does not exist");
                return;
            }

            ExifInterface exif;
            // A file that cannot be loaded is reported and left untouched.
            try
            {
                exif = new ExifInterface(imagePath);
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Exif data can not be stored: cannot load exif interface");
                return;
            }

            // Each group is written only when its object is given, so passing just a direction
            // keeps any GPS position tags already in the file.
            if (exifCoordinate != null)
            {
                exif.SetAttribute("GPSLatitude", exifCoordinate.Latitude);
                exif.SetAttribute("GPSLatitudeRef", exifCoordinate.LatitudeRef);
                exif.SetAttribute("GPSLongitude", exifCoordinate.Longitude);
                exif.SetAttribute("GPSLongitudeRef", exifCoordinate.LongitudeRef);
                exif.SetAttribute("GPSAltitude", exifCoordinate.Altitude);
                exif.SetAttribute("GPSAltitudeRef", exifCoordinate.AltitudeRef);
            }
            if (exifImageDirection != null)
            {
                exif.SetAttribute("GPSImgDirection", exifImageDirection.ImageDirection);
                exif.SetAttribute("GPSImgDirectionRef", exifImageDirection.ImageDirectionRef);
            }
            // SaveAttributes writes the set tags back into the file at imagePath; until then the
            // changes exist only in the ExifInterface object.
            try
            {
                exif.SaveAttributes();
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Exif data can not be stored: cannot save exif interface");
            }
        }

        /// <summary>
        /// Returns null when the path is empty, missing or unloadable; otherwise it always returns
        /// both objects, whose fields are null for tags the image lacks, so a non-null result does
        /// not mean GPS data exists.
        /// </summary>
        public Tuple<ExifCoordinate, ExifImageDirection> ReadGnssDataFromImage(string imagePath)
        {
            string latitude;
            string latitudeRef;
            string longitude;
            string longitudeRef;
            string altitude;
            string altitudeRef;
            ExifCoordinate exifCoordinate;
            string imgDirection;
            string imgDirectionRef;
            ExifImageDirection exifImageDirection;

            if (string.IsNullOrEmpty(imagePath))
            {
                _diagnostics.CommonDiagnostics("Exif data can not be stored: no given path");
                return null;
            }
            if (!File.Exists(imagePath))
            {
                _diagnostics.CommonDiagnostics("Exif data can not be stored: file does not exist");
                return null;
            }
            ExifInterface exif;
            try
            {
                exif = new ExifInterface(imagePath);
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Exif data can not be stored: cannot load exif interface");
                return null;
            }

            // Reads the same six position tags that StoreGnssDataToImage writes.
            latitude = exif.GetAttribute("GPSLatitude");
            latitudeRef = exif.GetAttribute("GPSLatitudeRef");
            longitude = exif.GetAttribute("GPSLongitude");
            longitudeRef = exif.GetAttribute("GPSLongitudeRef");
            altitude = exif.GetAttribute("GPSAltitude");
            altitudeRef = exif.GetAttribute("GPSAltitudeRef");
            exifCoordinate = new ExifCoordinate(latitude, latitudeRef, longitude, longitudeRef, altitude, altitudeRef);

            imgDirection = exif.GetAttribute("GPSImgDirection");
            imgDirectionRef = exif.GetAttribute("GPSImgDirectionRef");
            exifImageDirection = new ExifImageDirection(imgDirection, imgDirectionRef);

            return new Tuple<ExifCoordinate, ExifImageDirection>(exifCoordinate, exifImageDirection);
        }

        /// <summary>
        /// Returns 0 both when the tag is absent or not numeric (the default passed to
        /// GetAttributeInt) and when any exception occurs, such as a null or missing path, so
        /// callers cannot tell a stored 0 from a failure.
        /// </summary>
        public int ReadExifDataInt(string imagePath, string tag)
        {
            try
            {
                // The stream is opened read-only and disposed by using once the value has been
                // read, even if reading throws.
                using (FileStream fs = new FileStream(imagePath, FileMode.Open, FileAccess.Read))
                {
                    ExifInterface exif = new ExifInterface(fs);
                    return exif.GetAttributeInt(tag, 0);
                }
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Error reading exif data");
                return 0;
            }
        }

        /// <summary>
        /// Parses an image held in memory and returns a tag and value pair for every listed tag
        /// with a non-empty value; a null array or unparsable data is reported and yields the pairs
        /// collected before the failure, often none.
        /// </summary>
        public List<Tuple<string, string>> ReadAllExifData(byte[] data)
        {
            List<Tuple<string, string>> returnList = new List<Tuple<string, string>>();

            try
            {
                using (MemoryStream ms = new MemoryStream(data))
                {
                    ExifInterface exif = new ExifInterface(ms);

                    foreach (string tag in _allExifTags)
                    {
                        if (string.IsNullOrEmpty(tag))
                        {
                            continue;
                        }

                        string content = exif.GetAttribute(tag);

                        // Tags the image lacks come back null and are skipped, as are empty
                        // values.
                        if (!string.IsNullOrEmpty(content))
                        {
                            returnList.Add(new Tuple<string, string>(tag, content));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Error reading exif data");
            }

            return returnList;
        }

        /// <summary>
        /// Applies each pair with SetAttribute and saves; a null list or a path with no file
        /// returns silently, without any diagnostics message.
        /// </summary>
        public void WriteExifData(string imagePath, List<Tuple<string, string>> exifData)
        {
            if (exifData == null)
                return;

            if (!File.Exists(imagePath))
                return;

            ExifInterface exif = new ExifInterface(imagePath);

            // Pairs are applied in list order, so when one tag appears twice the later value is
            // the one that gets saved.
            foreach (Tuple<string, string> tag in exifData)
            {
                exif.SetAttribute(tag.Item1, tag.Item2);
            }

            try
            {
                // Persists all applied pairs in one write; a failure is reported rather than
                // thrown.
                exif.SaveAttributes();
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Error writing exif data");
            }
        }
    }
}
