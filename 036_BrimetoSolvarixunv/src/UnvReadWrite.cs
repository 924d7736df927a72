using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Brimeto.Solvarix.CoordinateSystem;
using System.Globalization ;
using System.Text;

namespace Brimeto.Solvarix.unv
{
    /// <summary>
    /// Keeps one file's lines in memory between reading and writing, so a reader,
    /// SetHeaderParameter, SetNodes or SetNodesFromCSV and WriteUnv are meant to run on the same
    /// instance in that order.
    /// </summary>
    public class UnvReadWrite
    {
        #region Constants

        // header information
        const string HEADERSTRING = "HEADER";
        const string ENDHEADERSTRING = "ENDHEADER";
        const string NODESSTRING = "NODES";
        const string ENDNODESTRING = "ENDNODES";
        const string HORIZONTALUNITSTRING = "H0";
        const string HEADETEMPLATETSTRING = "H1";
        const string TEMPLATESTRING = "H5";
        const string ZONEGROUPSTRING = "H7";
        const string DESCRIPTIONCOMMENTSSTRING = "H8";

        // strings used by point writer
        const string VERSIONID = "220";

        // application name
        const string ApplicationName = "Solvarix Android";
        #endregion Constants

        #region Private Instance Variables

        // these variables are used to help in building the output Unv File. they store data between the start of a 
        // file read and when the output data is being written. 
        private List<string> unvOutputList = new List<string>();
        /// <summary>
        /// Filled only by ReadNodes. SetNodes and WriteNodesCSV work from this list, so they see
        /// nothing until a file has been read into it.
        /// </summary>
        private List<NodeData> Nodes = new List<NodeData>();

        // instance variables
        public Brimeto.Solvarix.CoordinateSystem.csmZoneGroup ZoneGroup = new Brimeto.Solvarix.CoordinateSystem.csmZoneGroup();	
        public Brimeto.Solvarix.CoordinateSystem.csmZone Zone = new Brimeto.Solvarix.CoordinateSystem.csmZone();
        public Brimeto.Solvarix.CoordinateSystem.csmDatum Datum = new Brimeto.Solvarix.CoordinateSystem.csmDatum();
        public Brimeto.Solvarix.CoordinateSystem.csmGeoid Geoid = new Brimeto.Solvarix.CoordinateSystem.csmGeoid();
        public String SurveyName = "pmclient";
        public String HorizontalUnits = "METRES";
        public String VerticalUnits = "METRES";
        string templateName;
        string descriptionComments;
        string tags;

        public String DescriptionComments
        {
            get
            {
                return descriptionComments;
            }
            set
            {
                descriptionComments = value;
            }
        }

        public String Tags
        {
            get
            {
                return tags;
            }
            set
            {
                tags = value;
            }
        }

        public string TemplateName
        {
            get
            {
                return templateName;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string[] templateParts = value.Split('.');


                    // Only the second part is kept when the name has a dot. For "set.Roads" the
                    // template becomes "Roads", and for "a.b.c" it becomes "b".
                    if (templateParts.Count() > 1)
                    {
                        templateName = templateParts[1];
                    }
                    else
                    {
                        templateName = templateParts[0];
                    }
                }
                else
                {
                    // An empty value clears the template, and SetHeaderParameter then writes no H5
                    // line for a new header.
                    templateName = null;
                }
            }
        }
        public String SurveyTime = string.Empty;
        public String SurveyDate = string.Empty;

        public double xMin;
        public double xMax;
        public double yMin;
        public double yMax;
        #endregion Private Instance Variables

        /// <summary>
        /// Reads a unv file, keeps its lines for the output and sets the survey settings from its header.
        /// Returns false if the file doesn't exist.
        /// </summary>
        /// <param name="FileName"></param>
        public bool ReadUnv(string FileName)
        {
            if ( File.Exists( FileName ) )
            {
                // Replaces anything gathered before, so any nodes added to the output earlier are
                // dropped.
                unvOutputList = File.ReadAllLines( FileName ).ToList();
                
                // Reads the file a second time. The header fields come from disk, not from the
                // stored lines.
                ReadHeader( FileName );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the header settings of the input file (broken down into lines). Will return false
        /// if the file isn't found. 
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public bool ReadHeader( string FileName )
        {
            if ( File.Exists( FileName ) )
            {
                foreach( String s in File.ReadAllLines( FileName ).ToList<string>() )
                {
                    // This is a plain comma split, so a quoted survey name or comment that holds a
                    // comma moves every later field along by one.
                    String[] lines = s.Split( ',' );
                    if ( lines[0] == HEADETEMPLATETSTRING )
                    {
                        // Assumes at least three fields on an H1 line. A shorter line throws
                        // IndexOutOfRangeException, which is not caught here.
                        SurveyName = lines[1].Replace("\"","");
                        // The units field is "horizontal;vertical". A single value such as
                        // "METRES" is used for both.
                        String[] units = lines[2].Replace("\"", "").Split(';');
                        if (units.Length > 0)
                        {
                            HorizontalUnits = units[0];
                        }
                        if (units.Length > 1)
                        {
                            VerticalUnits = units[1];
                        }
                        else
                        {
                            VerticalUnits = units[0];
                        }
                        // A value that fails to parse is left as 0 by TryParse, not at its earlier
                        // value. The fields are in the order xMin, yMin, xMax, yMax, which matches
                        // the write order in SetHeaderParameter.
                        Double.TryParse(lines[3], NumberStyles.Float, CultureInfo.InvariantCulture, out xMin);
                        if (lines.Length > 5)
                        {
                            Double.TryParse(lines[5], NumberStyles.Float, CultureInfo.InvariantCulture, out xMax);
                        }
                        if (lines.Length > 6)
                        {
                            Double.TryParse(lines[6], NumberStyles.Float, CultureInfo.InvariantCulture, out yMax);
                        }
                        if (lines.Length > 4)
                        {
                            Double.TryParse(lines[4], NumberStyles.Float, CultureInfo.InvariantCulture, out yMin);
                        }
                        // Both are cleared, so the H1 line that SetHeaderParameter builds
                        // carries no time or date unless they are set again.
                        SurveyTime = string.Empty;
                        SurveyDate = string.Empty;
                        continue;
                    }
                    if ( lines[0] == TEMPLATESTRING  )
                    {
                        if (lines.Length > 1)
                        {
                            this.TemplateName = StringHelper.UnQuote(lines[1]);
                        }
                        else
                        {
                            TemplateName = "";
                        }
                        continue;
                    }
                    if ( lines[0] == ZONEGROUPSTRING )
                    {
                        if (lines.Length <= 1)
                        {
                            continue;
                        }
                        // Only zone group records of kind 2 with exactly ten fields are used. Any
                        // other H7 line leaves the coordinate system as it was.
                        if (lines[1] != "2" || lines.Length != 10)
                        {
                            continue;
                        }
                        ZoneGroup.zoneGroupName = StringHelper.UnQuote(lines[2]);
                        // int.Parse throws on a non-numeric id, and that exception propagates out
                        // of ReadHeader.
                        ZoneGroup.zoneGroupSystemId = int.Parse(lines[3]);
                        Zone.zoneName = StringHelper.UnQuote(lines[4]);
                        // The zone id is kept as text, while the other three ids are numeric.
                        Zone.zoneSystemId = lines[5];
                        Datum.datumName = StringHelper.UnQuote(lines[6]);
                        Datum.datumSystemId = int.Parse(lines[7]);
                        Geoid.geoidName = StringHelper.UnQuote(lines[8]);
                        Geoid.geoidSystemId = int.Parse(lines[9]);
                        continue;
                    }
                    if ( lines[0] == DESCRIPTIONCOMMENTSSTRING )
                    {
                        if (lines.Count() > 1)
                        {
                            // Comment lines are stored joined by ';' and become separate lines
                            // joined by '\n'. SetHeaderParameter splits them back on '\n'.
                            String[] comments = lines[1].Split(';');
                            String temp;
                            DescriptionComments = string.Empty;
                            foreach (String c in comments)
                            {
                                temp = c.Replace("\"", "");
                                DescriptionComments = DescriptionComments + temp + "\n";
                            }
                            // Trimming removes empty comment lines at both ends as well as the
                            // trailing separator.
                            DescriptionComments = DescriptionComments.Trim('\n');
                        }


                        if (lines.Count() > 2)
                        {
                            // Tags are joined by ';' in the file and by spaces in memory. A tag
                            // that holds a space comes back as two tags after a round trip.
                            String[] tags = lines[2].Split(';');
                            Tags = string.Empty;
                            foreach (String c in tags)
                            {
                                String temp = c.Replace("\"", "");
                                Tags = Tags + temp + " ";
                            }
                            Tags = Tags.Trim(' ');
                        }
                        continue;
                    }
                    // Stops at the end of the header, so later sections are never checked for
                    // header keys.
                    if ( lines[0] == ENDHEADERSTRING )
                    {
                        return true;
                    }

                }
                // A file with no ENDHEADER is still read to its end and reported as read.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the header lines from the current settings and writes them into the output, either as a new
        /// header or by updating the lines of the existing header. Returns true.
        /// </summary>
        /// <returns></returns>
        public bool SetHeaderParameter()
        {
            // Always written for a new header. The application name and the "2,1" fields are
            // fixed.
            string hz = HORIZONTALUNITSTRING + "," + StringHelper.Quoted(ApplicationName) + ",2,1";
            string s = null;// should be H1 Line
            string vu = HorizontalUnits;
            // Identical units are written once, and ReadHeader reads a single value back for both
            // units.
            if (HorizontalUnits != VerticalUnits)
            {
                vu = HorizontalUnits + ";" + VerticalUnits;
            }
            // The H1 line is always built, with the time and date as they are set.
            {

                s = HEADETEMPLATETSTRING + "," + StringHelper.Quoted(this.SurveyName) + "," + StringHelper.Quoted(vu) + "," + this.xMin.ToString(CultureInfo.InvariantCulture) + "," + this.yMin.ToString(CultureInfo.InvariantCulture) + "," + this.xMax.ToString(CultureInfo.InvariantCulture) + "," + this.yMax.ToString(CultureInfo.InvariantCulture) + "," + this.SurveyTime + "," + this.SurveyDate;
            }
            string t = null;


            if (!string.IsNullOrEmpty(templateName))
            {
                t = TEMPLATESTRING + "," + StringHelper.Quoted(templateName) + ",F";
            }


            string z = null;
            if (ZoneGroup != null && this.Zone != null && this.Datum != null && this.Geoid != null)
            {
                // Without a zone group name no H7 line is built, and an existing H7 line is kept
                // unchanged.
                if (!string.IsNullOrEmpty(ZoneGroup.zoneGroupName))
                {
                    z = ZONEGROUPSTRING + ",2" + "," + StringHelper.Quoted(ZoneGroup.zoneGroupName) + "," + ZoneGroup.zoneGroupSystemId.ToString() + "," + StringHelper.Quoted(Zone.zoneName) + "," + Zone.zoneSystemId + "," + StringHelper.Quoted(Datum.datumName) + "," + Datum.datumSystemId.ToString() + "," + StringHelper.Quoted(Geoid.geoidName) + "," + Geoid.geoidSystemId.ToString();
                    }
            }
            // The H8 line is always at least "H8,", so it is never empty and is always written or
            // replaced. This clears stored comments and tags even when both are empty.
            String h8 = DESCRIPTIONCOMMENTSSTRING + ",";
            String dcs = string.Empty;
            if (!string.IsNullOrEmpty(descriptionComments))
            {
                String[] desCom = descriptionComments.Split('\n');
                foreach (String s1 in desCom)
                {
                    dcs = dcs + StringHelper.Quoted(s1) + ";" ;
                }
                h8 = h8 + dcs.Trim(';');
                // The trailing comma keeps tags in the third field, where ReadHeader looks for
                // them.
                h8 = h8 + ",";
            }
            if (!string.IsNullOrEmpty(tags))
            {
                if (string.IsNullOrEmpty(descriptionComments))
                {
                    h8 = h8 + ",";
                }
                dcs = string.Empty;
                String[] tags = this.tags.Split(' ');
                foreach (String t1 in tags)
                {
                    dcs = dcs + StringHelper.Quoted(t1) + ";";
                }
                h8 = h8 + dcs.Trim(';');
            }
                // write in the header info when the output holds no lines yet
            if (unvOutputList.Count == 0)
            {
                unvOutputList.Add(HEADERSTRING);
                unvOutputList.Add(hz);
                unvOutputList.Add(s);
                if (!string.IsNullOrEmpty(t))
                {
                    unvOutputList.Add(t);
                }
                if (!string.IsNullOrEmpty(z))
                {
                    unvOutputList.Add(z);
                }
                if (!string.IsNullOrEmpty(h8))
                {
                    unvOutputList.Add(h8);
                }
                unvOutputList.Add(ENDHEADERSTRING);
            }
            else
            {
                // replace existing header with updated header lines
                bool headerH1 = false;
                bool headerH5 = false;
                bool headerH7 = false;
                bool headerH8 = false;
                string token;
                int CurrentLine;
                // The existing lines are rewritten in place. Lines are matched by their first
                // comma-separated token, so a NODES line that starts with one of these tokens
                // would also be replaced.
                for (CurrentLine = 0; CurrentLine < unvOutputList.Count; CurrentLine++)
                {
                    token = unvOutputList[CurrentLine].Split(',')[0];
                    // Only these keys are replaced. The H0 line and any other header lines stay as
                    // read.
                    if ((token == HEADETEMPLATETSTRING) ||
                        (token == TEMPLATESTRING) ||
                        (token == ZONEGROUPSTRING) ||
                        (token == DESCRIPTIONCOMMENTSSTRING) ||
                        (token == ENDHEADERSTRING)
                        )
                    {
                        if ( token == HEADETEMPLATETSTRING )
                        {
                            unvOutputList[CurrentLine] = s;
                            headerH1 = true;
                            continue;
                        }

                        if (token == TEMPLATESTRING)
                        {
                            if (!string.IsNullOrEmpty(t))
                            {
                                unvOutputList[CurrentLine] = t;
                            }
                            headerH5 = true;
                            continue;
                        }
                        if (token == ZONEGROUPSTRING)
                        {
                            if (!string.IsNullOrEmpty(z))
                            {
                                unvOutputList[CurrentLine] = z;
                            }
                            headerH7 = true;
                            continue;
                        }
                        if ( token == DESCRIPTIONCOMMENTSSTRING)
                        {
                            if (!string.IsNullOrEmpty(h8))
                            {
                                unvOutputList[CurrentLine] = h8;
                            }
                            headerH8 = true;
                            continue;
                        }
                        // determine if we found a missing entry and right before the ENDHEADER line
                        // if so then write to that line
                        if (token == ENDHEADERSTRING)
                        {                            
                            if (headerH1 == false)
                            {
                                unvOutputList.Insert(CurrentLine, s);
                                CurrentLine++;
                            }
                            if (headerH5 == false && !string.IsNullOrEmpty(t))
                            {
                                // t and z may be null here when no template or zone group is set,
                                // and nothing is then inserted.
                                unvOutputList.Insert(CurrentLine, t);
                                CurrentLine++;
                            }
                            if (headerH7 == false && !string.IsNullOrEmpty(z))
                            {
                                unvOutputList.Insert(CurrentLine, z);
                                CurrentLine++;
                            }
                            if (headerH8 == false)
                            {
                                unvOutputList.Insert(CurrentLine, h8);
                                CurrentLine++;
                            }
                            // Returns at the first ENDHEADER. Without one, keys that are missing
                            // are never added.
                            return true;
                        }
                    }
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Saves a file to the path and name of fileName. 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool WriteUnv(string fileName)
        {
            if (File.Exists(fileName))
            {
                // The old file is deleted first, so with an empty output the call returns false
                // and leaves no file at all.
                File.Delete(fileName);
            }
            if (unvOutputList.Count > 0)
            {
                File.WriteAllLines(fileName, unvOutputList.ToArray());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the points of a locally stored csv file in the given format and adds them to the output
        /// as a NODES section, each point with a location line and a name and code line.
        /// </summary>
        public void SetNodesFromCSV(string localFilePath, csvFormat format )
        {
            string[] entries;
            string[] split;
            string[] delimiters = null;
            // The comma formats are split on ','. PCNEElv and any unlisted format are split on
            // ';'.
            switch (format)
            {
                case csvFormat.PNEElvC:
                case csvFormat.PENElvC:
                case csvFormat.PLLEC:
                    delimiters = new string[] { "," };
                    break;
                case csvFormat.PCNEElv:
                default:
                    delimiters = new string[] { ";" };
                    break;
            }
            int i = 0;
            // A new NODES section is appended after whatever is already in the output, without
            // checking for an existing one. Numbering starts at N0.
            entries = File.ReadAllLines(localFilePath);

            this.unvOutputList.Add(NODESSTRING);
            for (i = 0; i < entries.Length; i++)
            {
                split = entries[i].Split(delimiters, StringSplitOptions.None);
                // Each csv line gives two records with the same N index: the location and then the
                // name and code. A line with too few fields throws IndexOutOfRangeException, and
                // nothing here catches it.
                unvOutputList.Add(PENElevCToCSV(i, split, format));
                unvOutputList.Add(PNEelvCToCSV(i, split, format));
            }
            this.unvOutputList.Add(ENDNODESTRING);
        }

        /// <summary>
        /// Takes an input string of unvData seperated by a delimiter and accounts for text data that might exist in the file which
        /// could contain the delimiter within the text. Text is encapsulated by a qualifyer, usually a quote("). 
        /// </summary>
        /// <param name="record">The input string that needs to be split up</param>
        /// <param name="delimiter">The token which seperates the subsets of the record</param>
        /// <param name="qualifier">The token which specifies a subset of the record in which to ignore the delimiters</param>
        /// <param name="trimData">Flag to strip blank spaces from front and back (if any, after quote usually) of data</param>
        /// <returns>List<String> with the data sets parsed out</returns>
        public List<String> SplitRow( string record, String delimiter, String qualifier, Boolean trimData )
        {
            // Returns -1 when only whitespace follows. That cannot happen at the closing
            // qualifier, because a delimiter is always appended to the record.
            Func<string, int, int> SearchForNonWhitespaceIndex = (text, start) =>
            {
                if (start >= 0 && text != null)
                {
                    for (int index = start; index < text.Length; index++)
                    {
                        if (!Char.IsWhiteSpace(text[index]))
                        {
                            return index;
                        }
                    }
                }
                return -1;
            };

            List<String> list = null;
            StringBuilder sb;
            Boolean InColumn, ValueTrimmed;
            // The added delimiter makes the last field get flushed like every other field. "a,b"
            // yields ["a","b"] and "" yields [""].
            String simplifiedRecord = record + delimiter;
            int pointer = 0;

            list = new List<String>();
            sb = new StringBuilder();
            InColumn = ValueTrimmed = false;
            pointer = 0;

            while (pointer < simplifiedRecord.Length)
            {
                // Upon hitting the delimiter outside of a qualified text, add the data
                // to the entry list. Within a qualified text the delimiter is kept as data.
                if (simplifiedRecord[pointer] == delimiter[0])
                {
                    if (!InColumn)
                    {
                        if (trimData)
                        {
                            list.Add(sb.ToString().Trim());
                        }
                        else
                        {
                            list.Add(sb.ToString());
                        }

                        // Clear and get prepared for next loop
                        sb.Clear();
                        ValueTrimmed = false;
                    }
                    else
                    {
                        sb.Append(simplifiedRecord[pointer]);
                    }
                }
                else if (simplifiedRecord[pointer] == ' ')
                {
                    // Spaces are dropped until the field has content or is inside quotes, so
                    // leading spaces are removed even when trimData is false.
                    if (InColumn | ValueTrimmed)
                    {
                        sb.Append(simplifiedRecord[pointer]);
                    }
                }
                else if(simplifiedRecord[pointer] == qualifier[0])
                {
                    // A quote closes the text only if the next non-blank character is the
                    // delimiter. A quote anywhere else inside the text is kept as data.
                    if (InColumn && simplifiedRecord[SearchForNonWhitespaceIndex(simplifiedRecord, pointer + 1)] == delimiter[0])
                    {
                        // We've just hit the end of a qualified string
                        InColumn = false;
                    }
                    else if (!InColumn)
                    {
                        // We've just hit the start of a qualified string
                        InColumn = true;
                    }
                    else
                    {
                        // Marks the field as holding content, so spaces after the quote are kept.
                        ValueTrimmed = true;
                        sb.Append(simplifiedRecord[pointer]);
                    }
                }
                else
                {
                    sb.Append(simplifiedRecord[pointer]);
                    ValueTrimmed = true;
                }
                pointer++;
            }
            return list;
        }

        public void ReadNodes( string unvTemplateFileName )
        {
            String prevName = "";
            bool awaitingNode = true;
            NodeData currentNode = null;

            // Each call replaces the node list rather than adding to it.
            if (Nodes != null)
            {
                Nodes.Clear();
            }
            else
            {
                Nodes = new List<NodeData>();
            }
            // start parsing file
            String[] lines = File.ReadAllLines(unvTemplateFileName);
            bool inNodes = false;
            int n;
            String line;
            for (n = 0; n < lines.Length; n++)
            {
                line = lines[n];
                // Section markers must match the whole line exactly. Lines before NODES are
                // skipped, and reading stops at the first ENDNODES.
                if (line.Equals("NODES"))
                {
                    inNodes = true;
                    continue;
                }
                else if (line.Equals("ENDNODES"))
                {
                    if (!awaitingNode)
                        Nodes.Add(currentNode);
                    break;
                }
                else if (!inNodes)
                    continue;
                try
                {
                    List<string> FactInfo = SplitRow(line, ",", "\"", true);
                    // Records are grouped by their N name. A new name ends the current node and
                    // stores it.
                    if ((FactInfo.Count() > 0) && (!prevName.Equals(FactInfo[0])))
                    {
                        if (!awaitingNode)
                        {
                            Nodes.Add(currentNode);
                            prevName = "";
                            awaitingNode = true;
                        }
                    }
                    // The location line needs at least seven fields. An empty seventh field marks
                    // a 2D point and leaves Elevation unset.
                    if (awaitingNode && FactInfo.Count() > 6)
                    {
                        currentNode = new NodeData();
                        if (!FactInfo[6].Equals(string.Empty))
                        {
                            // Numbers are read with the invariant culture, which matches how
                            // parseLocation and PBELEEtoCSV write them.
                            currentNode.Elevation = double.Parse(FactInfo[6], CultureInfo.InvariantCulture.NumberFormat);
                            currentNode.Is2D = false;
                        }
                        currentNode.Easting = double.Parse(FactInfo[4], CultureInfo.InvariantCulture.NumberFormat);
                        currentNode.Northing = double.Parse(FactInfo[5], CultureInfo.InvariantCulture.NumberFormat);
                        prevName = FactInfo[0];
                        awaitingNode = false;
                        continue;
                    }
                    if (!awaitingNode && FactInfo.Count() > 1 && FactInfo[0].Equals(prevName))
                    {
                        // The name and code sit inside the quoted third field as
                        // "220,name,code,...". That field is split again, and the parts at 1 and 2
                        // are taken.
                        if (FactInfo[1].Equals("0"))// text line of the point
                        {
                            String line2 = FactInfo[2].Replace("\"", "");
                            FactInfo = SplitRow(line2, ",", "\"", true);
                            currentNode.Name = FactInfo[1];
                            currentNode.Code = FactInfo[2];
                        }
                    }
                }
                catch(Exception)// Line wasn't formatted properly somehow
                {
                }
            }
        }

        /// <summary>
        /// Generates a UNV version of the NODES collection that was read from an input file
        /// This method will add to the end of an existing NODES section or add a new NODES section
        /// within the unvOutputList collection
        /// </summary>
        public void SetNodes()
        {
            //No nodes were read, then no nodes can be generated
            if (Nodes.Count == 0)
                return;

            int arrayIndex = 0;

            //If unv parent template doesn't contain NODES section, then we need to create one
            if ( unvOutputList.Any( l => l.Equals( "NODES" ) ) == false)
            {
                unvOutputList.Add("NODES");

                foreach (NodeData node in Nodes)
                {
                    //Location, always required
                    unvOutputList.Add(parseLocation(arrayIndex, node));

                    //A scribble is available, so we should generate a valid 220 tag
                    if (string.IsNullOrEmpty(node.Name) == false || (string.IsNullOrEmpty(node.Code) == false))
                    {
                        unvOutputList.Add(parse220(arrayIndex, node));
                    }
                    ++arrayIndex;
                }
                unvOutputList.Add("ENDNODES");
                return;
            }

            //If NODES section already exists in unv file, then we need to add
            //the NODES collection of the input file at the end of the section
            try
            {
                // The new records go right after the last line before ENDNODES. Their numbering
                // carries on from the N number found on that line.
                if (unvOutputList.IndexOf("ENDNODES") < 0)
                {
                    unvOutputList.Add("ENDNODES");
                }
                int endNodes = unvOutputList.IndexOf("ENDNODES") - 1;
                string[] delimiters = new string[] { "," };
                // If the last line's index is not a number, this throws. All nodes are then
                // silently left out.
                arrayIndex = unvOutputList[endNodes].Equals("NODES") ? -1 : int.Parse(unvOutputList[endNodes].Split(delimiters, StringSplitOptions.None)[0].Replace("N", ""));
                foreach( NodeData node in Nodes )
                {
                    arrayIndex++;
                    // Moving endNodes forward before each insert keeps the records in order after
                    // the last record written so far.
                    endNodes++;
                    unvOutputList.Insert(endNodes, parseLocation(arrayIndex, node));
                    if (string.IsNullOrEmpty(node.Name) == false || string.IsNullOrEmpty(node.Code) == false)
                    {
                        endNodes++;
                        unvOutputList.Insert(endNodes, parse220(arrayIndex, node));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Parse node into a location text record
        /// </summary>
        /// <param name="i">index of the point within the NODES section</param>
        /// <param name="node">NodeData</param>
        /// <returns>A location text record</returns>
        private string parseLocation(int i, NodeData node)
        {
            string elevation = string.Empty;
            if (node.Is2D == false)
            {
                // A 2D point gets an empty seventh field. ReadNodes reads that back as 2D.
                elevation = node.Elevation.ToString(CultureInfo.InvariantCulture);
            }
            return PBELEEtoCSV(i, node.Easting.ToString(CultureInfo.InvariantCulture), node.Northing.ToString(CultureInfo.InvariantCulture), elevation);
        }

        /// <summary>
        /// Builds a location text record from the easting, northing and elevation of a point
        /// </summary>
        /// <param name="i">index of the point within the NODES section</param>
        /// <param name="E">easting</param>
        /// <param name="N">northing</param>
        /// <param name="EH">elevation, empty for a 2D point</param>
        /// <returns>text line holding the location of the point</returns>
        private string PBELEEtoCSV(int i, string E, string N, string EH)
        {
            // Builds a location record. For index 3 at E 500000.5, N 200000.25 and elevation 12.3
            // the result is "N3,1,0,1,500000.5,200000.25,12.3".
            return "N" + i.ToString() + ",1,0,1," + E + "," + N + "," + EH ;
        }

        private string parse220(int i, NodeData node)
        {
            return PBELEEtoCSV(i, node.Name, node.Code);
        }


        /// <summary>
        /// Maps the csv columns to easting, northing and elevation. Column 0 is always the point
        /// name. PLLEC uses the same column order as PNEElvC, with latitude as northing and
        /// longitude as easting.
        /// </summary>
        private string PENElevCToCSV(int i, string[] fields, csvFormat format)
        {
            string E;
            string N;
            string EH;

            switch (format)
            {
                case csvFormat.PNEElvC:
                    // The csv values are copied as text, with no number parsing, so their decimal
                    // separator must already be '.' to be read back by ReadNodes.
                    E=fields[2];
                    N=fields[1];
                    EH=fields[3];
                    break;
                case csvFormat.PENElvC:
                    E=fields[1];
                    N=fields[2];
                    EH=fields[3];
                    break;
                case csvFormat.PLLEC:
                    E=fields[2];
                    N=fields[1];
                    EH=fields[3];
                    break;
                case csvFormat.PCNEElv:
                default:
                    E=fields[3];
                    N=fields[2];
                    EH=fields[4];
                    break;
            }
            return PBELEEtoCSV(i, E, N, EH);
        }

        private string PNEelvCToCSV(int i, string[] parsedData, csvFormat format)
        {
            string name = parsedData[0];
            string code;

            switch (format)
            {
                case csvFormat.PNEElvC:
                case csvFormat.PENElvC:
                case csvFormat.PLLEC:
                    // The code column is the fifth field for the comma formats and the second
                    // field for PCNEElv.
                    code = parsedData[4];
                    break;
                case csvFormat.PCNEElv:
                default:
                    code = parsedData[1];
                    break;
            }
            return PBELEEtoCSV(i, name, code);
        }

        private string PBELEEtoCSV(int i, string name, string code)
        {
            // Builds a text record. Name "P1" and code "FENCE" at index 3 give
            // N3,0,"220,P1,FENCE,,,," and ReadNodes reads that back. A comma inside a name or code
            // moves the fields along.
            return "N" + i.ToString() + ",0,\"220," + name + "," + code + ",,,,\"";
        }

        public bool WriteNodesCSV(string outputfilename, csvFormat format)
        {
            string N;
            string E;
            string EH;
            double x;

            if (Nodes == null)
            {
                return false;
            }
            int elevationPrecision = 3;
            // PLLEC holds latitude and longitude, so it keeps 8 decimals. The other formats keep
            // 3, so 1234.56789 becomes 1234.568.
            int positionPrecision = format == csvFormat.PLLEC ? 8 : 3;
            List<string> entries = new List<string>();
            foreach (var node in Nodes)
            {
                x = Math.Round(node.Easting, positionPrecision);
                E = x.ToString(CultureInfo.InvariantCulture);
                x = Math.Round(node.Northing, positionPrecision);
                N = x.ToString(CultureInfo.InvariantCulture);

                // A 2D point writes an empty elevation column, so the column count stays fixed.
                if (node.Is2D)
                {
                    EH = string.Empty;
                }
                else
                {
                    x = Math.Round(node.Elevation, elevationPrecision);
                    EH = x.ToString(CultureInfo.InvariantCulture);
                }
                switch (format)
                {
                    case csvFormat.PNEElvC:
                         // Names and codes are written without quotes, so a delimiter inside them
                         // adds a column when the file is read back.
                         entries.Add($"{node.Name},{N},{E},{EH},{node.Code}" );
                        break;
                    case csvFormat.PENElvC:
                        entries.Add($"{node.Name},{E},{N},{EH},{node.Code}" );
                        break;
                    case csvFormat.PLLEC:
                        entries.Add($"{node.Name},{N},{E},{EH},{node.Code}");
                        break;
                    case csvFormat.PCNEElv:
                    default:
                        entries.Add($"{node.Name};{node.Code};{N};{E};{EH}");
                        break;
                }
            }
            // No file is written when there are no nodes, and an existing file at that path is
            // left as it was.
            if (entries.Count > 0)
            {
                File.WriteAllLines(outputfilename, entries.ToArray());
                return true;
            }
            return false;
        }
    }
}
