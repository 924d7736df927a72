/*
 * Looks up a named geoid definition in a colon-separated preset text file and builds an IGeoid
 * from it. GetGeoidObjectFromFile reads the file through loadpresetfile into two parallel lists of
 * keys and values. It finds the GEOIDSTART entry whose value matches the requested name, then
 * passes each following pair to setdetailsfromline until a GEOIDEND key. The set helpers write
 * into the shared geoid field, and the angle setters parse through ConvertTextAngleToDegrees into
 * the shared lsdegs scratch value. A geoid is returned only when its block also supplied a
 * BINARYFILE entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Tools;

namespace Brimeto.Solvarix.CoordinateSystem
{
    public class geoidlist
    {
        readonly IFolderProvider.IFolderProvider _folderprovider;
        readonly ICoordinateSystemManager csm;
        /// <summary>
        /// Scratch result shared by the angle setters; ConvertTextAngleToDegrees resets it to 0 on
        /// entry, so it is only copied into the geoid after a true return.
        /// </summary>
        double lsdegs;
        /// <summary>
        /// Working object the set helpers fill; GetGeoidObjectFromFile replaces it with a new
        /// instance before applying a matching block, so a geoid returned earlier is not changed by
        /// later lookups.
        /// </summary>
        IGeoid geoid = new geoid();

        /// <summary>
        /// Both services are resolved from DependencyManager here, so they must be registered
        /// before a geoidlist is constructed.
        /// </summary>
        public geoidlist()
        {
            _folderprovider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            csm = DependencyManager.Get<ICoordinateSystemManager>();
        }

        /// <summary>
        /// Accepts either a single number or at least four space-separated tokens: degrees,
        /// minutes, seconds and a hemisphere letter; tokens after the fourth are ignored, and null,
        /// empty or blank input returns false with degs left at 0.
        /// </summary>
        public bool ConvertTextAngleToDegrees(ref double degs, string anglestr)
        {
            double min, sec;
            degs = 0;
            List<string> slist;
            if (anglestr == null)
                return false;
            if (anglestr.Length == 0)
                return false;
            slist = new List<string>();
            SolvarixString.SplitLineTextAtSpaces(anglestr, ref slist);
            if (slist.Count == 0)
                return false;
            string[] barray;
            // With one to three tokens only the first is parsed as decimal degrees, so "45.5"
            // gives 45.5 and "10 30" gives 10.
            if (slist.Count < 4)
            {
                var str = slist[0];
                degs = StringExtension.SolvarixStringExtension.getdouble(str.Trim());
                return true;
            }
            barray = new string[4];
            for (var i = 0; i < 4; i++)
                barray[i] = slist[i];
            double deg = StringExtension.SolvarixStringExtension.getdouble(barray[0].Trim());
            // Both branches parse minutes and seconds the same way; the S case only uppercases the
            // letter first, so "s" is treated like "S".
            switch (barray[3])
            {
                case "S":
                case "s":
                    barray[3] = barray[3].ToUpper();
                    min = StringExtension.SolvarixStringExtension.getdouble(barray[1].Trim());
                    sec = StringExtension.SolvarixStringExtension.getdouble(barray[2].Trim());
                    barray[3] = barray[3].Trim();
                    break;
                default:
                    min = StringExtension.SolvarixStringExtension.getdouble(barray[1].Trim());
                    sec = StringExtension.SolvarixStringExtension.getdouble(barray[2].Trim());
                    barray[3] = barray[3].Trim();
                    break;
            }
            // Only exactly "N" or "E" keep the sign produced by DegreePartsToDegrees; any other
            // letter, such as S or W, takes the else branch and -Math.Abs forces a negative
            // result, so "12 30 0 W" always comes out below zero.
            if (barray[3].CompareTo("N") == 0 || barray[3].CompareTo("E") == 0)
                degs = SolvarixUnits.DegreePartsToDegrees(deg, min, sec);
            else
            {
                degs = SolvarixUnits.DegreePartsToDegrees(deg, min, sec);
                if (barray[3].CompareTo("N") != 0 && barray[3].CompareTo("E") != 0)
                    degs = -Math.Abs(degs);
            }
            return true;
        }

        /// <summary>
        /// Fills labels and data as parallel lists, where index i of each holds the key and value
        /// of the same line; null lists are created and existing ones are cleared before reading.
        /// </summary>
        public bool loadpresetfile(ref ArrayList labels, ref ArrayList data)
        {
            string line;
            List<string> lines;
            string filetoload;
            if (labels == null)
                labels = new ArrayList();
            if (data == null)
                data = new ArrayList();
            labels.Clear();
            data.Clear();
            lines = new List<string>();
            filetoload = csm.geoidpresetfile;
            // The preset file name comes from the coordinate system manager and is always resolved
            // inside the provider's FixedDir folder.
            filetoload = Path.Combine(_folderprovider.FixedDir, filetoload);
            if (SolvarixString.ReadTextListFromFile(filetoload, ref lines, true) == false)
                return false;
            foreach (var row in lines)
            {
                line = row;
                if (line.Length > 0)
                {
                    // Empty lines and lines starting with '*' are skipped, so neither list
                    // receives an entry for them.
                    if (line[0] != '*')
                    {
                        // Splitting with a count of 2 breaks only at the first colon, so a value
                        // may itself contain colons; a line with no colon still adds its key, with
                        // an empty string as the value to keep the lists aligned.
                        var bits = line.Split(new[] { ':' }, 2);
                        if (bits.Length > 0)
                        {
                            labels.Add(bits[0].Trim());
                            if (bits.Length > 1)
                                data.Add(bits[1].Trim());
                            else
                                data.Add("");
                        }
                    }
                }
            }
            return true;
        }

        void setbinaryfile(string file)
        {
            geoid.BinaryFile = file;
            geoid.BinaryFileDone = true;
        }

        void setname(string name)
        {
            geoid.Name = name;
        }

        void setstartlatitude(string deg)
        {
            if (ConvertTextAngleToDegrees(ref lsdegs, deg))
                geoid.LatStart = lsdegs;
        }

        void setlatitudeband(string deg)
        {
            if (ConvertTextAngleToDegrees(ref lsdegs, deg))
                geoid.LatBand = lsdegs;
        }

        void setstartlongitude(string deg)
        {
            if (ConvertTextAngleToDegrees(ref lsdegs, deg))
                geoid.LonStart = lsdegs;
        }

        void setlongitudeband(string deg)
        {
            if (ConvertTextAngleToDegrees(ref lsdegs, deg))
                geoid.LonBand = lsdegs;
        }

        /// <summary>
        /// INCREMENT applies the same parsed angle to both the latitude and longitude steps.
        /// </summary>
        void setincrement(string deg)
        {
            if (ConvertTextAngleToDegrees(ref lsdegs, deg))
                geoid.IncrementLat = lsdegs;
            if (ConvertTextAngleToDegrees(ref lsdegs, deg))
                geoid.IncrementLon = lsdegs;
        }

        void setincrementlat(string deg)
        {
            if (ConvertTextAngleToDegrees(ref lsdegs, deg))
                geoid.IncrementLat = lsdegs;
        }

        void setincrementlon(string deg)
        {
            if (ConvertTextAngleToDegrees(ref lsdegs, deg))
                geoid.IncrementLon = lsdegs;
        }

        void setstoragetype(string type)
        {
            // The comparison is exact and case-sensitive; any value other than CONSTANTLONGITUDE
            // selects constantlatitude.
            geoid.StoreType = (type == "CONSTANTLONGITUDE" ? geoidstoragetype.constantlongitude
                                                           : geoidstoragetype.constantlatitude);
        }

        void setunits(string type)
        {
            // Only the exact text FEET selects US feet; every other value falls back to metres.
            geoid.Units = (type == "FEET" ? DistUnitType.USFEET
                                          : DistUnitType.METRES);
        }
        void setheightoutside(string heightOutside)
        {
            // A value that is not a valid number leaves HeightOutside as it was.
            if (StringExtension.SolvarixStringExtension.isvaliddouble(heightOutside))
                geoid.HeightOutside = StringExtension.SolvarixStringExtension.getdouble(heightOutside);
        }

        void setDataPrecision(string str)
        {
            // SINGLE and DOUBLE map to 4 and 8; any other valid integer is stored as given, and
            // anything else leaves DataPrecision unchanged.
            if (str.ToUpper() == "SINGLE")
                geoid.DataPrecision = 4;
            else if (str.ToUpper() == "DOUBLE")
                geoid.DataPrecision = 8;
            else if (StringExtension.SolvarixStringExtension.isvalidint(str))
                geoid.DataPrecision = SolvarixString.getint(str);
        }

        bool setdetailsfromline(string type, string data)
        {
            var mtype = type.ToUpper();

            // Keys are matched case-insensitively; GEOIDEND is the only key that returns true,
            // which tells the caller to stop reading the block.
            switch (mtype)
            {
                case "GEOIDEND":
                    return true;
                case "BINARYFILE":
                    setbinaryfile(data);
                    break;
                case "STARTLATITUDE":
                    setstartlatitude(data);
                    break;
                case "LATITUDEBAND":
                    setlatitudeband(data);
                    break;
                case "STARTLONGITUDE":
                    setstartlongitude(data);
                    break;
                case "LONGITUDEBAND":
                    setlongitudeband(data);
                    break;
                case "INCREMENT":
                    setincrement(data);
                    break;
                case "INCREMENTLAT":
                    setincrementlat(data);
                    break;
                case "INCREMENTLON":
                    setincrementlon(data);
                    break;
                case "STORAGETYPE":
                    setstoragetype(data);
                    break;
                case "UNITS":
                    setunits(data);
                    break;
                case "HEIGHTOUTSIDE":
                    setheightoutside(data);
                    break;
                case "DATAPRECISION":
                    setDataPrecision(data);
                    break;
            }
            // Unrecognised keys, including GEOIDSTART itself, are ignored and reading continues.
            return false;
        }

        public IGeoid GetGeoidObjectFromFile(string name)
        {
            int loop = 0;
            ArrayList labels = null;
            ArrayList data = null;

            // The preset file is read again on every call, so edits to it are seen without
            // creating a new geoidlist.
            if (loadpresetfile(ref labels, ref data) == false)
                return null;
            for (loop = 0; loop < labels.Count; loop++)
            {
                string type = (string)labels[loop];
                // The GEOIDSTART key must match exactly, while the requested name is compared
                // case-insensitively; the geoid keeps the spelling from the file.
                if (type == "GEOIDSTART")
                {
                    string name2 = (string)data[loop];
                    if (name2.ToUpper() == name.ToUpper())
                    {
                        geoid = new geoid();
                        setname(name2);
                        // The inner loop starts on the GEOIDSTART line, which setdetailsfromline
                        // ignores. A later GEOIDSTART does not stop it either, so a block without
                        // GEOIDEND picks up the following block's keys until some GEOIDEND.
                        for (int i = loop; i < labels.Count; i++)
                        {
                            type = (string)labels[i];
                            type = type.Trim();
                            string data2 = (string)data[i];
                            data2 = data2.Trim();
                            if (type.Length > 0)
                            {
                                if (setdetailsfromline(type, data2))
                                    break;
                            }
                        }
                        // type now holds the last key processed; if the inner loop ran to the end
                        // of the file without GEOIDEND, the outer scan continues looking for
                        // another matching GEOIDSTART.
                        if (type.ToUpper() == "GEOIDEND")
                        {
                            // BinaryFileDone is set only by a BINARYFILE key, so a matching block
                            // that ends without one returns null at once instead of trying later
                            // blocks.
                            if (geoid.BinaryFileDone)
                                return geoid;
                            else
                                return null;
                        }
                    }
                }
            }
            // Reached when the file has no matching GEOIDSTART or no matching block ends in
            // GEOIDEND.
            return null;
        }

    }
}
