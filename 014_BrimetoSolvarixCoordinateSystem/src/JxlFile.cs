/*
 * Reads the XML of a JXL job file and fills a UserDefinedCrsParameter with its coordinate system
 * settings: zone, projection grids, datum and geoid. It then turns those settings into the list of
 * grid and geoid file names the system needs. ParseJxlFile works on the XML text alone. It resets
 * the parameter object, loads the text into an XPath document and reads fixed paths under
 * /JOBFile/Environment/CoordinateSystem, reporting failure through errorMsg and a false return
 * instead of throwing. SearchAllNecessaryFilesFromJxl reads a file from disk, runs that parser
 * without the datum prefix and collects the non-empty names it set.
 */
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Collections.Generic;
using System;
using System.Text;

#pragma warning disable 1591 // Disables the no self created CommentHeader warnings

namespace Brimeto.Solvarix.CoordinateSystem
{
    // for the function to parse the .jxl
    public class JxlFile
    {
        /// <summary>
        /// Fills userCrsParams from the JXL text, creating the object if null. addDatumPrefix
        /// decides whether the datum type gets a "cdt" prefix, which also controls whether datum
        /// grid files are set. Returns true on success, or false with the exception message in
        /// errorMsg.
        /// </summary>
        public bool ParseJxlFile(string jxlFilesString, bool addDatumPrefix, ref UserDefinedCrsParameter userCrsParams,
                                 out string errorMsg)
        {
            // Clear the userCrsParams
            if (userCrsParams == null)
                userCrsParams = new UserDefinedCrsParameter();

            errorMsg = string.Empty;
            string tmpErrorMsg = string.Empty;

            // Each field is reset to empty only when it is already non-null, so a null field stays
            // null. Several later assignments (DatumName, datum grids, geoid) write only to
            // non-null fields, so they rely on this reset leaving an empty string.
            if (userCrsParams.ZoneName != null)
                userCrsParams.ZoneName = string.Empty;
            if (userCrsParams.ZoneType != null)
                userCrsParams.ZoneType = string.Empty;
            if (userCrsParams.DatumName != null)
                userCrsParams.DatumName = string.Empty;
            if (userCrsParams.DatumGridLat != null)
                userCrsParams.DatumGridLat = string.Empty;
            if (userCrsParams.DatumGridLon != null)
                userCrsParams.DatumGridLon = string.Empty;
            if (userCrsParams.DatumType != null)
                userCrsParams.DatumType = string.Empty;
            if (userCrsParams.GeoidName != null)
                userCrsParams.GeoidName = string.Empty;
            if (userCrsParams.GeoidGrid != null)
                userCrsParams.GeoidGrid = string.Empty;
            if (userCrsParams.ShiftGridName != null)
                userCrsParams.ShiftGridName = string.Empty;
            if (userCrsParams.ProjectionGridName != null)
                userCrsParams.ProjectionGridName = string.Empty;
            if (userCrsParams.ProjectionSnakeGridName != null)
                userCrsParams.ProjectionSnakeGridName = string.Empty;
            if (userCrsParams.UKNorthGridName != null)
                userCrsParams.UKNorthGridName = string.Empty;
            if (userCrsParams.UKEastGridName != null)
                userCrsParams.UKEastGridName = string.Empty;

            try
            {

                XPathDocument doc;
                // DTDs are skipped, and a null XmlResolver means no external entity or schema is
                // fetched while reading.
                XmlReaderSettings readerSettings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Ignore,
                    XmlResolver = null
                };
                using (XmlReader reader = XmlReader.Create(new StringReader(jxlFilesString), readerSettings))
                {
                    // XPathDocument loads the whole document in its constructor, so malformed XML
                    // throws here, before any field is set, and the fields keep their reset
                    // values.
                    doc = new XPathDocument(reader);
                }
                XPathNavigator nav = doc.CreateNavigator();

                // search for coordinate system node
                XPathNavigator systemNameNode = nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/SystemName");
                XPathNavigator zoneNameNode = nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/ZoneName");
                // Both nodes must exist. For example, "Alpha" and "North" give "Alpha|North". If
                // either is missing, ZoneName keeps its reset value.
                if (systemNameNode != null && zoneNameNode != null)
                    userCrsParams.ZoneName = systemNameNode.Value + @"|" + zoneNameNode.Value;

                XPathNavigator zoneTypeNode = nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/Projection/Type");
                if (zoneTypeNode != null)
                    userCrsParams.ZoneType = zoneTypeNode.Value;

                XPathNavigator shiftGridNode =
                    nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/Projection/ShiftGridFileName");
                if (shiftGridNode != null)
                    userCrsParams.ShiftGridName = shiftGridNode.Value;

                XPathNavigator projectionGridNode =
                    nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/Projection/ProjectionGridFile");
                // Only the directory and extension are stripped, so "grids/abc.pgf" becomes "abc".
                // The shift grid and snake grid names are stored exactly as written.
                if (projectionGridNode != null)
                    userCrsParams.ProjectionGridName = Path.GetFileNameWithoutExtension(projectionGridNode.Value);

                XPathNavigator snakeGridNode =
                    nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/Projection/SnakeGridParameterFile");
                if (snakeGridNode != null)
                    userCrsParams.ProjectionSnakeGridName = snakeGridNode.Value;

                // Depends on ZoneType having been read above, and needs an exact, case-sensitive
                // match.
                if (userCrsParams.ZoneType == "UnitedKingdomNationalGrid")
                {
                    XPathNavigator ukNorthGridNode =
                        nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/Projection/NorthGridFile");
                    XPathNavigator ukEastGridNode =
                        nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/Projection/EastGridFile");
                    if (ukNorthGridNode != null)
                        userCrsParams.UKNorthGridName = Path.GetFileNameWithoutExtension(ukNorthGridNode.Value);
                    if (ukEastGridNode != null)
                        userCrsParams.UKEastGridName = Path.GetFileNameWithoutExtension(ukEastGridNode.Value);
                }

                // geodetic node
                XPathNavigator datumTypeNode = nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/Datum/Type");
                if (datumTypeNode != null)
                {
                    userCrsParams.DatumType = datumTypeNode.Value;
                    // For example, "GridDatum" becomes "cdtGridDatum", while a type already
                    // starting with "cdt" is left unchanged.
                    if (addDatumPrefix)
                    {
                        if (userCrsParams.DatumType != null && (!userCrsParams.DatumType.StartsWith("cdt")))
                        {
                            userCrsParams.DatumType = "cdt" + userCrsParams.DatumType;
                        }
                    }
                }

                // The same navigator variable is reused to read the DatumName element.
                datumTypeNode = nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/DatumName");
                string datumName = datumTypeNode != null ? datumTypeNode.Value : null;
                if (datumName != null)
                {
                    if (userCrsParams.DatumName != null)
                    {
                        userCrsParams.DatumName = datumName;
                    }
                }
                // The comparison is exact. With addDatumPrefix false, a Type of "GridDatum" does
                // not match, so the datum grid files are set only for a prefixed type. A GridName
                // of "xyz" gives "xyzlat.dgf" and "xyzlon.dgf".
                if (userCrsParams.DatumType == "cdtGridDatum")
                {
                    datumTypeNode = nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/Datum/GridName");
                    if (datumTypeNode != null)
                    {
                        string datumGridName = datumTypeNode.Value;
                        if (datumGridName != null && userCrsParams.DatumGridLat != null)
                        {
                            userCrsParams.DatumGridLat = datumGridName + "lat.dgf";
                        }

                        if (datumGridName != null && userCrsParams.DatumGridLon != null)
                        {
                            userCrsParams.DatumGridLon = datumGridName + "lon.dgf";
                        }
                    }
                }

                // Get localvertical for ortho. or mean sea level height
                XPathNavigator verticalTypeNode =
                    nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/VerticalAdjustment/Type");
                if (verticalTypeNode != null)
                {
                    // tmpErrorMsg holds the vertical adjustment type here, not an error text.
                    tmpErrorMsg = verticalTypeNode.Value;
                }

                // Only the "GeoidModel" type reads a geoid. A GeoidName of "g" gives GeoidName "g"
                // and GeoidGrid "g.ggf".
                if (tmpErrorMsg == "GeoidModel")
                {
                    verticalTypeNode =
                        nav.SelectSingleNode("/JOBFile/Environment/CoordinateSystem/VerticalAdjustment/GeoidName");
                    if (verticalTypeNode != null)
                    {
                        string geoidGridName = verticalTypeNode.Value;
                        if (geoidGridName != null && userCrsParams.GeoidName != null)
                        {
                            userCrsParams.GeoidName = geoidGridName;
                        }

                        if (geoidGridName != null && userCrsParams.GeoidGrid != null)
                        {
                            userCrsParams.GeoidGrid = geoidGridName + ".ggf";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches any failure, including a null input string rejected by StringReader.
                // Fields set before the failure keep their values.
                errorMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the names of the auxiliary files referenced by the JXL file at jxlFileName.
        /// Projection and UK grid names come without extension, while shift and snake grid names
        /// are as stored in the file.
        /// </summary>
        public List<string> SearchAllNecessaryFilesFromJxl(string jxlFileName)
        {
            List<string> filesNameList = new List<string>();
            if (!string.IsNullOrEmpty(jxlFileName) && File.Exists(jxlFileName))
            {
                string jxlFileString;
                //read jxl file
                UserDefinedCrsParameter userCrsParams = new UserDefinedCrsParameter();
                // The file is opened read-only with FileShare.Read, so other readers may open it
                // at the same time, and its text is decoded as UTF-8. I/O exceptions are not
                // caught in this method.
                using (StreamReader sr = new StreamReader(
                    new FileStream(jxlFileName, FileMode.Open, FileAccess.Read, FileShare.Read),
                    Encoding.UTF8))
                {
                    jxlFileString = sr.ReadToEnd();
                }

                // Parses without the datum prefix. The parse error message is discarded, so a
                // failed parse just yields an empty list.
                if (!string.IsNullOrEmpty(jxlFileString) &&
                    (ParseJxlFile(jxlFileString, false, ref userCrsParams, out string errorMsg)))
                {
                    if (!string.IsNullOrEmpty(userCrsParams.GeoidName))
                        filesNameList.Add(userCrsParams.GeoidName);
                    if (!string.IsNullOrEmpty(userCrsParams.ShiftGridName))
                        filesNameList.Add(userCrsParams.ShiftGridName);
                    if (!string.IsNullOrEmpty(userCrsParams.ProjectionGridName))
                        filesNameList.Add(userCrsParams.ProjectionGridName);
                    if (!string.IsNullOrEmpty(userCrsParams.ProjectionSnakeGridName))
                        filesNameList.Add(userCrsParams.ProjectionSnakeGridName);

                    // Mirrors the parser, which fills the UK grid names only for this zone type.
                    if (userCrsParams.ZoneType.Equals("UnitedKingdomNationalGrid"))
                    {
                        if (!string.IsNullOrEmpty(userCrsParams.UKNorthGridName))
                            filesNameList.Add(userCrsParams.UKNorthGridName);
                        if (!string.IsNullOrEmpty(userCrsParams.UKEastGridName))
                            filesNameList.Add(userCrsParams.UKEastGridName);
                    }

                    // Contains matches the type with or without the "cdt" prefix. The names are
                    // built from DatumName rather than Datum/GridName, with no extension:
                    // DatumName "D" gives "Dlat", "Dlon" and "Dhgt".
                    if (userCrsParams.DatumType.Contains("GridDatum"))
                    {
                        filesNameList.Add(userCrsParams.DatumName + "lat");
                        filesNameList.Add(userCrsParams.DatumName + "lon");
                        filesNameList.Add(userCrsParams.DatumName + "hgt");
                    }
                }
            }

            // The list is empty when the name is empty, the file is missing, its text is empty or
            // parsing fails.
            return filesNameList;
        }
    }
}
