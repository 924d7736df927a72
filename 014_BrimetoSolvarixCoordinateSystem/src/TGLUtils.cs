/*
 * Tolerance tests that treat tiny angles, distances and scale factors as zero, copies of unmanaged
 * memory into managed arrays, string conversions, and loading of user-defined coordinate systems
 * from JXL files. LoadCoordinateSystemFromJXL resolves the path with GetCorrectJxlFileName, reads
 * the file, gets the datum type through ParseJXLGeoidAndDatum, has the CsdManagement wrapper build
 * the system, then fills in default names and extensions for its geoid and grid files. The chosen
 * record lives in one static field shared by every caller: GetSelectedRecordJXL returns it, the
 * next load disposes it, and getRequiredFiles lists the geodata files a record names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Brimeto.CsdManagementWrapper;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;

namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// Class with 'unsafe' types conversion helpers and other utilities functions
    /// </summary>
    public static class TGLUtils
    {        
        #region Constants
        internal const double NullDouble = -9.99e+27;
        internal const double GeographicMinimumValue = -9.99e+26;
        internal const int NULL_Value = -1;
        internal const double DOUBLE_PI = 3.141592653589793;
        internal const double SmallGeodeticAngle = 4.848136811095359935899141e-6; // 1 second
        /// <summary>
        /// Tolerance shared by IsZeroGeodeticLatitude and IsZeroGeodeticLongitude.
        /// </summary>
        internal const double SmallGeodeticLatitude = 1.567889620570712e-10;
        /// <summary>
        /// Tolerance for IsZeroDistance; for example 0.001 counts as zero and 0.002 does not.
        /// </summary>
        internal const double SmallDistance = 1.3e-3;
        
        public static int UserCoordSystemStartId = 5000000;
        /// <summary>
        /// Record chosen by the last successful LoadCoordinateSystemFromJXL. It is shared by all
        /// callers and is disposed and replaced on the next load that gets past the empty-file
        /// check. It is null before any load and after a failed parse.
        /// </summary>
        private static ICoordinateSystem? _selectedCoordinateSystemRecord = null;
        /// <summary>
        /// Whole text of the JXL file read by the latest LoadCoordinateSystemFromJXL call; each
        /// call overwrites it.
        /// </summary>
        private static string? _jxlFileContent = string.Empty;
        #endregion

        #region GeodeticCalculationHelpers
        /// <summary>
        /// The sign is ignored, so tiny negative latitudes count as zero too; only values strictly
        /// below the threshold pass.
        /// </summary>
        public static bool IsZeroGeodeticLatitude(double x)
        {
            return Math.Abs(x) < SmallGeodeticLatitude;
        }

        /// <summary>
        /// Scales the longitude value x by cos(y) before applying the latitude threshold. Math.Cos
        /// takes radians, so y must be a latitude in radians. Near the poles cos(y) tends to 0, so
        /// ever larger longitude values count as zero, in line with the shrinking east-west
        /// distance there.
        /// </summary>
        public static bool IsZeroGeodeticLongitude(double x, double y)
        {
            return Math.Abs(x) * Math.Cos(y) < SmallGeodeticLatitude;
        }

        public static bool IsZeroDistance(double x)
        {
            return Math.Abs(x) < SmallDistance;
        }

        /// <summary>
        /// Fixed tolerance of 1.0e-8 with no named constant; for example 5e-9 counts as zero.
        /// </summary>
        public static bool IsZeroScaleFactor(double x) 
        {
            return Math.Abs(x) < 1.0e-8;
        }

        /// <summary>
        /// Only angles whose absolute value is strictly below SmallGeodeticAngle count as zero; a
        /// value equal to the threshold does not.
        /// </summary>
        public static bool IsZeroAngle(double x)
        {
            return Math.Abs(x) < SmallGeodeticAngle;
        }
        #endregion

        #region UnsafeHelpers
        /// <summary>
        /// signed byte[] from provided pointer without unsafe code
        /// </summary>
        /// <param name="value"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static sbyte[] IntPtrToSByte(IntPtr value, int length)
        {
            // Marshal.Copy reads length bytes starting at the unmanaged address, so value must
            // point to at least that many readable bytes; a length of zero gives an empty array.
            byte[] bytes = new byte[length];
            Marshal.Copy(value, bytes, 0, length);
            sbyte[] sbytes = new sbyte[bytes.Length];
            // Each byte is reinterpreted as two's complement: 0..127 stay the same and 128..255
            // become -128..-1, so 200 becomes -56.
            for (int i = 0; i < bytes.Length; i++)
            {
                sbytes[i] = (sbyte)bytes[i];
            }

            return sbytes;
        }

        /// <summary>
        /// Same copy as IntPtrToSByte without the sign conversion; the unmanaged memory is only
        /// read, and the returned array is a separate managed buffer.
        /// </summary>
        public static byte[] IntPtrToByte(IntPtr value, int length)
        {
            byte[] bytes = new byte[length];
            Marshal.Copy(value, bytes, 0, length);
            return bytes;
        }

        public static string ByteToString(byte[] bytes)
        {
            string sValue = string.Empty;
            
            // Each byte maps to the char with the same code (0..255 to U+0000..U+00FF), which is
            // not a UTF-8 decode. A two-byte UTF-8 sequence becomes two chars, and zero bytes stay
            // in the result as '\0'.
            for (int i = 0; i < bytes.Length; ++i)
            {
                char c = (char)bytes[i];
                sValue += c.ToString();
            }
            return sValue;
        }
        #endregion

        #region String utilits
        /// <summary>
        /// Article coco ids retrieved from user defined coordinate files should be converted to clr equivalent
        /// strings before saving and usage
        /// </summary>
        /// <param name="coordType"></param>
        /// <returns></returns>
        public static string CoordTypeID(geoCoordinateTypes coordType)
        {
            // The ten listed values return their enum member name and any other value returns
            // "Undefined", so a new member of geoCoordinateTypes needs its own case here.
            switch (coordType)
            {
                case geoCoordinateTypes.gctReferenceGlobalXYZ:
                    return "gctReferenceGlobalXYZ";
                case geoCoordinateTypes.gctReferenceGlobalLLH:
                    return "gctReferenceGlobalLLH";
                case geoCoordinateTypes.gctReferenceGlobalLLE:
                    return "gctReferenceGlobalLLE";
                case geoCoordinateTypes.gctLocalXYZ:
                    return "gctLocalXYZ";
                case geoCoordinateTypes.gctLocalLLH:
                    return "gctLocalLLH";
                case geoCoordinateTypes.gctLocalLLE:
                    return "gctLocalLLE";
                case geoCoordinateTypes.gctNormalizedNEH:
                    return "gctNormalizedNEH";
                case geoCoordinateTypes.gctNormalizedNEE:
                    return "gctNormalizedNEE";
                case geoCoordinateTypes.gctOrientatedNEH:
                    return "gctOrientatedNEH";
                case geoCoordinateTypes.gctOrientatedNEE:
                    return "gctOrientatedNEE";
                default:
                    return "Undefined";
            }
        }

        public static string[] MultiStringToArray(char[] multistring)
        {
            // returns zero terminated values.
            // input is a list of strings followed by one extra terminating zero
            // typical input: { 'a', 'b', 'c', 'd', 0, 'e', 'f', 0, 'g', 'h', 0, 0 }
            // typical output: { "abcd", "ef", "gh" }
            int start = 0, i = 0;
            var multiStrings = new List<string>();
            // Each pass reads one string beginning at start. A zero where a string should begin
            // ends the list, and so does reaching the end of the array.
            while (start < multistring.Length)
            {
                i = start;
                // The post-increment leaves i one past the checked character, so the inner scan
                // starts after the first character of the current string.
                if (multistring[i++] == 0)
                    break; // empty string detected
                bool terminated = false;
                while (i < multistring.Length)
                {
                    if (multistring[i++] == 0)
                    {
                        // Because i is already past the zero, the length i - start - 1 leaves the
                        // terminator out, and start moves to the first character of the next
                        // string.
                        multiStrings.Add(new String(multistring, start, (i - start - 1))); // remove the zero terminator from the end
                        start = i;
                        terminated = true;
                        break;
                    }
                }
                // A string with no zero before the end of the array is dropped, so { 'a', 0, 'b' }
                // yields only { "a" }. An empty array, or one that starts with zero, yields an
                // empty array.
                if (!terminated)
                    break;
            }
            return multiStrings.ToArray();
        }
        #endregion

        #region Coord system related
         /// <summary>
         /// Loads a user-defined coordinate system from a JXL file into retStruct and makes its
         /// selected record the shared current record. It returns cmeCannotOpenFile when the
         /// resolved file is missing, cmeUnknown when the file is empty, the wrapper's error when
         /// its parse fails, and a fixed negative code when the datum check fails. In the last two
         /// cases retStruct is disposed, so callers must not use it unless the result is cmeNone.
         /// </summary>
         public static csmErrorCode LoadCoordinateSystemFromJXL(ref CSMCoordinateSystemContainer retStruct, string jxlFile)
        { 
            var ret = csmErrorCode.cmeNone;
            var diagnosticsService = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            // A path that does not exist is replaced by the same file name inside the geodata
            // folder; an existing path is kept as given.
            jxlFile = GetCorrectJxlFileName(jxlFile);
            if (!File.Exists(jxlFile))
            {
                diagnosticsService.CommonDiagnostics("jxl file for user defined coordinate system not found: " + jxlFile, IDiagnostics.Types.DiagnosticsLevel.Info);
                return csmErrorCode.cmeCannotOpenFile;
            }
            
            // A null container is replaced with a new one, and the caller receives it through the
            // ref parameter.
            if (retStruct == null)
            {
                retStruct = new CSMCoordinateSystemContainer();
            }
            
            // Here we will retrieve datum and geoids to get it to work also if Solvarix licence does not have KKJ grid files
            var geoidAndDatumFromJxlParameter = new UserDefinedCrsParameter();
    
            // StreamReader is for Unicode - files
            using (StreamReader reader = new StreamReader(new FileStream(jxlFile, FileMode.Open, FileAccess.Read, FileShare.Read), Encoding.UTF8))
            {
                // The file is read as UTF-8 with read sharing, and the whole text is kept because
                // both parsers below need it.
                _jxlFileContent = reader.ReadToEnd();
            }
    
            // An empty file ends the call before the previous record is disposed, so
            // GetSelectedRecordJXL still returns the earlier record.
            if (string.IsNullOrEmpty(_jxlFileContent))
            {
                return csmErrorCode.cmeUnknown;
            }
    
            // The previous record is disposed before parsing, so any reference obtained earlier
            // from GetSelectedRecordJXL must not be used after this point.
            if (_selectedCoordinateSystemRecord != null)
            {
                _selectedCoordinateSystemRecord.Dispose();
                _selectedCoordinateSystemRecord = null;
            }
            
            diagnosticsService.CommonDiagnostics("ParseJXL start", IDiagnostics.Types.DiagnosticsLevel.Info);
            
            // Parses the same text independently of the wrapper. Only the DatumType this leaves in
            // geoidAndDatumFromJxlParameter is used below, and the boolean result is not checked.
            ParseJXLGeoidAndDatum(_jxlFileContent, ref geoidAndDatumFromJxlParameter);
            
            diagnosticsService.CommonDiagnostics("ParseJXL end", IDiagnostics.Types.DiagnosticsLevel.Info);
            
            CsdManagement.csmSetEpsgidOnFileGetCoordinateSystem(false);
            
            // The wrapper builds the coordinate system from the same text into retStruct, with its
            // two optional arguments left null.
            ret = CsdManagement.csmGetCoordinateSystemFromJxlFile(_jxlFileContent, false, null, null, retStruct);
            
            if (ret == csmErrorCode.cmeNone)
            {
                _selectedCoordinateSystemRecord = retStruct.GetSelectedRecord();
                if (_selectedCoordinateSystemRecord != null)
                {
                    _selectedCoordinateSystemRecord.SystemName();
                    // Geoids
                    if (_selectedCoordinateSystemRecord.HasGeoid())
                    {
                        var geoidName = _selectedCoordinateSystemRecord.GeoidName();
                        var geoidFileName = _selectedCoordinateSystemRecord.GeoidFileName();
                        
                        // A missing geoid file name is built from the geoid name, so a geoid named
                        // G becomes G.ggf. A given name without an extension gets .ggf, and a name
                        // that already has an extension is kept.
                        if (string.IsNullOrEmpty(geoidFileName))
                        {
                            geoidFileName = geoidName + ".ggf"; // Geoid name in user defined coordinate system does not always comply with the file name when there are multipltipe geoids with.
                            _selectedCoordinateSystemRecord.SetGeoidFileName(geoidFileName);
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(Path.GetExtension(geoidFileName)))
                            {
                                geoidFileName += ".ggf";
                            }
                        }
                        _selectedCoordinateSystemRecord.SetGeoidFileName(geoidFileName);
                    }

                    // Shift Grids
                    if (_selectedCoordinateSystemRecord.ZoneHasShiftGridFile())
                    {
                        // Zone shift grid names without an extension get .sgf; empty names are
                        // left as they are.
                        var zoneShiftGridFileName = _selectedCoordinateSystemRecord.ZoneShiftGridFileName();
                        if (!string.IsNullOrEmpty(zoneShiftGridFileName))
                        {
                            if (string.IsNullOrEmpty(Path.GetExtension(zoneShiftGridFileName)))
                            {
                                zoneShiftGridFileName += ".sgf";
                            }
                            _selectedCoordinateSystemRecord.SetZoneShiftGridFileName(zoneShiftGridFileName);
                        }
                    }
                
                    // Zone grid
                    var zoneGridFileName = _selectedCoordinateSystemRecord.ZoneGridFileName();
                    // The same rule applies to the zone grid with .pjg, and it is checked for
                    // every zone type.
                    if (!string.IsNullOrEmpty(zoneGridFileName))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(zoneGridFileName)))
                        {
                            zoneGridFileName += ".pjg";
                        }
                        _selectedCoordinateSystemRecord.SetZoneGridFileName(zoneGridFileName);
                        
                    }
                    
                    // Snake grid
                    var snakeGrid = _selectedCoordinateSystemRecord.SnakeGridFileName();
                    // The same rule applies to the snake grid with .dat.
                    if (!string.IsNullOrEmpty(snakeGrid))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(snakeGrid)))
                        {
                            snakeGrid += ".dat";
                        }
                        _selectedCoordinateSystemRecord.SetSnakeGridFileName(snakeGrid);
                    }

                    // North and east grid names get the .pgf default only for British National
                    // zones; for other zone types they are left untouched.
                    if (_selectedCoordinateSystemRecord.ZoneType() == csmZoneTypes.ctzBritishNational)
                    {
                        // ZoneNorthGridFileName
                       var zoneNorthGridFileName = _selectedCoordinateSystemRecord.ZoneNorthGridFileName();
                        if (!string.IsNullOrEmpty(zoneNorthGridFileName))
                        {
                            if (string.IsNullOrEmpty(Path.GetExtension(zoneNorthGridFileName)))
                            {
                                zoneNorthGridFileName += ".pgf";
                            }
                            _selectedCoordinateSystemRecord.SetZoneNorthGridFileName(zoneNorthGridFileName);
                        }

                        // ZoneEastGridFileName
                        var zoneEastGridFileName = _selectedCoordinateSystemRecord.ZoneEastGridFileName();
                        if (!string.IsNullOrEmpty(zoneEastGridFileName))
                        {
                            if (string.IsNullOrEmpty(Path.GetExtension(zoneEastGridFileName)))
                            {
                                zoneEastGridFileName += ".pgf";
                            }
                            _selectedCoordinateSystemRecord.SetZoneEastGridFileName(zoneEastGridFileName);
                        }
                    }

                    // Locals
                    var datumId = _selectedCoordinateSystemRecord.DatumType();
                    // If the JXL parser reported a grid datum but the wrapper's record has a
                    // different datum type, the record is dropped, retStruct is disposed and a
                    // fixed error code is returned. The enum name is compared with the parser's
                    // string, and the mismatch is logged as missing datum shift grid files.
                    if (geoidAndDatumFromJxlParameter.DatumType == "cdtGridDatum")
                    {
                        if (datumId.ToString() != geoidAndDatumFromJxlParameter.DatumType)
                        {
                            var retDatumValue = "Incorrect datum. Missing datum shift grid files.";
                            diagnosticsService.CommonDiagnostics("TGLUtils checking datum: " + retDatumValue, IDiagnostics.Types.DiagnosticsLevel.Info);
                            retStruct.Dispose();
                            _selectedCoordinateSystemRecord = null;
                            return (csmErrorCode)(-109);
                        }
                    }

                    // For grid datums, empty shift grid names are built from the datum name. A
                    // datum D gives Dlat.dgf and Dlon.dgf, plus Dhgt.dgf only when the datum has a
                    // height shift grid.
                    if (datumId == csmDatumTypes.cdtGridDatum)
                    {
                        var datumName = _selectedCoordinateSystemRecord.DatumName();
                        var latitudeShiftFile = _selectedCoordinateSystemRecord.DatumLatitudeShiftGridFileName();
                        var longitudeShiftFile = _selectedCoordinateSystemRecord.DatumLongitudeShiftGridFileName();

                        if (string.IsNullOrEmpty(latitudeShiftFile))
                        {
                           latitudeShiftFile = datumName + "lat.dgf";
                           _selectedCoordinateSystemRecord.SetDatumLatitudeShiftGridFileName(latitudeShiftFile);
                        }

                        if (string.IsNullOrEmpty(longitudeShiftFile))
                        {
                            longitudeShiftFile = datumName + "lon.dgf";
                            _selectedCoordinateSystemRecord.SetDatumLongitudeShiftGridFileName(longitudeShiftFile);
                        }

                        if (_selectedCoordinateSystemRecord.DatumHasHeightShiftGridFile())
                        {
                            var heightShiftFile = _selectedCoordinateSystemRecord.DatumHeightShiftGridFileName();

                            if (string.IsNullOrEmpty(heightShiftFile))
                            {
                                heightShiftFile = datumName + "hgt.dgf";
                                _selectedCoordinateSystemRecord.SetDatumHeightShiftGridFileName(heightShiftFile);
                            }
                        }
                    }
                }
                else
                {
                    retStruct.Dispose();
                    _selectedCoordinateSystemRecord = null;
                }
            }
            else
            {
                // After a failed wrapper parse the container is disposed, no record stays
                // selected, and the wrapper's error code is returned.
                retStruct.Dispose();
                _selectedCoordinateSystemRecord = null;
            }
            
            return ret;
        }

        /// <summary>
        /// Names of the geodata files (geoid, datum shift grids, zone grids) a coordinate system
        /// needs, as they are looked up in the geodata folder.
        /// </summary>
        public static List<string> getRequiredFiles(ICoordinateSystem coordinateSystem)
        {
            var files = new List<string>();
            // A null input yields an empty list rather than an exception.
            if (coordinateSystem == null)
                return files;
            // Geoid and datum grid names are added only when their flags mark them as used. The
            // zone, north, east and snake grid names are added unconditionally, and empty ones are
            // stripped at the end.
            if (coordinateSystem.HasGeoid() && !string.IsNullOrEmpty(coordinateSystem.GeoidFileName()))
                files.Add(coordinateSystem.GeoidFileName());
            if (coordinateSystem.DatumType() == csmDatumTypes.cdtGridDatum)
            {
                files.Add(coordinateSystem.DatumLatitudeShiftGridFileName());
                files.Add(coordinateSystem.DatumLongitudeShiftGridFileName());
                if (coordinateSystem.DatumHasHeightShiftGridFile())
                    files.Add(coordinateSystem.DatumHeightShiftGridFileName());
            }
            files.Add(coordinateSystem.ZoneGridFileName());
            if (coordinateSystem.ZoneHasShiftGridFile())
                files.Add(coordinateSystem.ZoneShiftGridFileName());
            files.Add(coordinateSystem.ZoneNorthGridFileName());
            files.Add(coordinateSystem.ZoneEastGridFileName());
            files.Add(coordinateSystem.SnakeGridFileName());
            // Null or empty names are removed, but duplicates are kept. The order is geoid, then
            // datum latitude, longitude and height grids, then zone grid, zone shift, north, east
            // and snake grid.
            files.RemoveAll(string.IsNullOrEmpty);
            return files;
        }

        public static ICoordinateSystem? GetSelectedRecordJXL()
        {
            // Returns null before any load and after a failed one. The next load disposes this
            // record, so callers should not hold it across loads.
            return _selectedCoordinateSystemRecord;
        }

        /// <summary>
        /// Runs JxlFile.ParseJxlFile over the text to fill userCrsParams and logs progress and any
        /// error text to diagnostics. It returns the parser's result, or false when the parser
        /// throws.
        /// </summary>
        public static bool ParseJXLGeoidAndDatum(string jxlFileContent, ref UserDefinedCrsParameter userCrsParams)
        {
            var diagnosticsService = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            diagnosticsService.CommonDiagnostics("ParseJXLGeoidAndDatum start", IDiagnostics.Types.DiagnosticsLevel.Info);
            var success = true;
            var geoidAndDatumFromJxlFile = string.Empty;

            try
            {
                JxlFile parser = new JxlFile();
                
                success = parser.ParseJxlFile(jxlFileContent, true, ref userCrsParams, out geoidAndDatumFromJxlFile);
                // On failure the parameter is replaced with a fresh default, so partial values
                // from the failed parse are not kept.
                if (!success)
                {
                    // Geoid and Datum will stay unknown if parsing has failed
                    userCrsParams = new UserDefinedCrsParameter();
                }
                // Display the errors that were fonnd in the JXL file
                if (!string.IsNullOrEmpty(geoidAndDatumFromJxlFile))
                {
                   // The error text is logged whenever it is non-empty, including after a
                   // successful parse.
                   diagnosticsService.CommonDiagnostics("ParseJXLFile exception: "  + geoidAndDatumFromJxlFile, IDiagnostics.Types.DiagnosticsLevel.Info);
                }
            }
            catch (Exception ex)
            {
                // On an exception userCrsParams is not reset and keeps whatever the parser had
                // written before it threw.
                diagnosticsService.CommonDiagnostics("ParseJXLGeoidAndDatum exception: " + ex.Message, IDiagnostics.Types.DiagnosticsLevel.Info);
                return false;
            }
            
            diagnosticsService.CommonDiagnostics("ParseJXLGeoidAndDatum done", IDiagnostics.Types.DiagnosticsLevel.Info);
            return success;
        }

        // Get the current full path of the geodata directory + file name
        public static string GetCorrectJxlFileName(string jxlFileName)
        {
            // The folder provider is fetched before the existence check, so it must be registered
            // even when the given path exists.
            var folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();

            // An existing path is returned unchanged. Otherwise only the file name is kept and
            // joined with the geodata folder, so C:\old\zone.jxl becomes GeodataDir/zone.jxl. The
            // result is not checked for existence here.
            if (!File.Exists(jxlFileName))
            {
                // if given path is incorrect, use the filename of the given file location. 
                var zoneFile = Path.GetFileName(jxlFileName);
                // When Path.GetFileName changed the input, the name is cut again at the last
                // backslash, or at the last slash only if there is no backslash. This splits
                // Windows-style paths even where Path does not treat a backslash as a separator.
                if (!zoneFile.Equals(jxlFileName))
                {
                    // Now construct the correct path name
                    int index = jxlFileName.LastIndexOf('\\');
                    if (index == -1)
                    {
                        index = jxlFileName.LastIndexOf('/');
                    }

                    var zoneFileName = jxlFileName;
                    // A trailing separator yields an empty name, so the combined result is the
                    // geodata folder itself.
                    if (index > -1 && index < jxlFileName.Length)
                    {
                        zoneFileName = jxlFileName.Substring(index + 1);
                    }
                    zoneFile = zoneFileName;
                }

                jxlFileName = Path.Combine(folderProvider.GeodataDir, zoneFile);
            }

            return jxlFileName;
        }

        // Get JXL filename from full path of the geodata folder
        public static string GetJXLFileName(string zoneIdentityString)
        {
            // get JXL file name from string
            ZoneIdentity zoneIdentity = new ZoneIdentity(zoneIdentityString);
            // Read settings from JXL
            if (zoneIdentity.IsUserDefinedCoordSystemZone())
            {
                // Only user-defined zones carry a JXL file name, and it is resolved like any other
                // path; every other zone gives an empty string.
                return GetCorrectJxlFileName(zoneIdentity.JxlFilename);
            }
            return string.Empty;
        }
        #endregion
    }
}
