/*
 * Reads a binary survey file from start to end through a BinaryReader over a read-only FileStream.
 * It turns the bytes into coordinates, escode records, GIS values, text specifications and GPS
 * calibrations. open must succeed before any read method is used, and close releases the reader
 * and streams; the two public entry points, ReadSurveyForUNVData and ReadCalibration, open and
 * close the file themselves. Each entry point first discards the leading version integer, then
 * parses the projection block, which leaves the zone strings, stored unit and projection reduction
 * type in fields for later use. Every read consumes bytes at the current position, so record
 * readers must call the primitive readers in exactly the order the fields were written, even for
 * values they discard.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.CoordinateSystem.Projection;
using Brimeto.Solvarix.Core.Base.Workflows;
using Kolor = System.Drawing.Color;
using PdnWorker = Brimeto.Solvarix.Storage.Pdt11.PdnWorker;



namespace Brimeto.Solvarix.Core.Base.Storage
{
    using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;
    using IFolderProvider = Brimeto.Solvarix.IFolderProvider.IFolderProvider;

    /// <summary>
    /// A class to plough through pdn files and deliver the data
    /// </summary>
    public partial class surveyreader : ISurveyReader
    {
        /// <summary>
        /// Full path given to the constructor; open checks that it exists before creating the
        /// stream.
        /// </summary>
        private string m_filename;
        /// <summary>
        /// Set by ReadProjection when the file stores a whole zone name; ReadSurveyForUNVData
        /// passes it to the preset loader.
        /// </summary>
        private string m_zonename = string.Empty;
        /// <summary>
        /// Zone group, zone, datum and geoid arrive as separator-joined strings from ReadProjection
        /// in versions V3025 and later; ReadSurveyForUNVData rewrites them with
        /// CoordinateSystemMapper and splits each into an ID and a name.
        /// </summary>
        private string m_zonegroup = string.Empty;
        private string m_zone = string.Empty;
        private string m_datum = string.Empty;
        private string m_geoid = string.Empty;
        private int versionstamp;
        /// <summary>
        /// Set by ReadProjection from an integer 0 to 3 in versions V3030 and later; any other
        /// integer leaves the previous value in place.
        /// </summary>
        private ProjectionReductionType projectionReductionType;
        /// <summary>
        /// fs and binaryReader are created together by open and set back to null together by open's
        /// failure path and by close; every Read method and bytesremaining dereference them, so
        /// they need a successful open first.
        /// </summary>
        private FileStream fs;
        private MemoryStream memoryStream;
        private BinaryReader binaryReader;
        private StreamReader Sr;
        /// <summary>
        /// Raw bytes of the legacy zone block, sized by the stored length prefix; left as before
        /// when that length is zero or negative.
        /// </summary>
        private byte[] m_zonebytes;
        /// <summary>
        /// Eight separator characters, filled by Init during construction.
        /// </summary>
        private char[] m_datedelimiter = new char[8];
        /// <summary>
        /// METRES unless ReadProjection reads a unit byte naming USFEET or USMileFeet; any other
        /// byte value also gives METRES.
        /// </summary>
        private DistUnitType m_storedUnit = DistUnitType.METRES;
        private const string NameOfClass = "surveyreader";
        readonly IDiagnostics diagnostics;
        readonly IFolderProvider folderProvider;
        readonly ICoordinateSystemManager coordinateSystemManager;
        readonly IGNSSSettingManager gNSSSettingManager;
        readonly ISolvarix solvarix;


        /// <summary>
        /// A class to read a stored survey file
        /// </summary>
        /// <param name="name">
        /// with the fully qualified path
        /// </param>
        public surveyreader(string name)
        {
            // Services come from the dependency container; the file itself is not touched until
            // open is called.
            diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics>();
            folderProvider = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IFolderProvider>();
            solvarix = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<ISolvarix>();
            m_filename = name;
            gNSSSettingManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<IGNSSSettingManager>();
            Init();
            coordinateSystemManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<ICoordinateSystemManager>();
        }

        /// <summary>
        /// Unpacks 38 bits by masking the low field and shifting it away, lowest field first; bits
        /// above them are ignored. Example: 0x83 gives sec = 0x83 &amp; 0x3f = 3, then 0x83
        /// &gt;&gt; 6 = 2 gives min = 2, and every higher field is 0. A field outside DateTime's
        /// range, such as the month or day 0 in that example, makes the DateTime constructor throw
        /// ArgumentOutOfRangeException to the caller.
        /// </summary>
        System.DateTime UncompressDate (ulong compressed)
        {
            // from the lowest bits upwards: seconds (6), minutes (6), hours (5), day (5), month (4), year (12)

            int sec    = (int) (compressed & 0x3f);
            compressed >>= 6;
            int min    = (int) (compressed & 0x3f);
            compressed >>= 6;
            int hour   = (int) (compressed & 0x1f);
            compressed >>= 5;
            int day    = (int) (compressed & 0x1f);
            compressed >>= 5;
            int month  = (int) (compressed & 0xF);
            compressed >>= 4;
            int year   = (int) (compressed & 0xfff);

            System.DateTime retVal = new DateTime(year, month, day, hour, min, sec);

            return retVal;
        }

        /// <summary>
        /// Sets up the date delimiters
        /// </summary>
        void Init()
        {
            m_datedelimiter[0] = ':';
            m_datedelimiter[1] = '\\';
            m_datedelimiter[2] = '/';
            m_datedelimiter[3] = ',';
            m_datedelimiter[4] = '.';
            m_datedelimiter[5] = '-';
            m_datedelimiter[6] = '_';
            m_datedelimiter[7] = ';';
        }


        /// <summary>
        /// Opens the survey file for reading
        /// </summary>
        /// <returns></returns>
        public bool open()
        {
            // Returns false both when the file is missing and when the stream cannot be created;
            // only in the second case are fs and binaryReader reset to null.
            bool retVal = false;

            if (File.Exists(m_filename))
            {
                try
                {
                    // The BinaryReader is built with its default UTF-8 encoding, which ReadString
                    // then uses.
                    fs = new FileStream(m_filename, FileMode.Open, FileAccess.Read);
                    binaryReader = new BinaryReader(fs);
                }
                catch
                {
                    // Any exception while opening becomes a false return instead of being
                    // rethrown.
                    fs = null;
                    binaryReader = null;
                    return false;
                }

                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Closes the survey file
        /// </summary>
        public void close()
        {
            // BinaryReader.Close also closes the FileStream it wraps, so the later fs.Close has
            // nothing left to do. The null checks and the resets at the end let close run a second
            // time, as ReadSurveyForUNVData does after a caught exception, without touching
            // disposed objects.
            if (binaryReader != null)
            {
                binaryReader.Close();
            }

            if (Sr != null)
            {
                Sr.Close();
            }

            if (memoryStream != null)
            {
                memoryStream.Close();
            }

            if (fs != null)
            {
                fs.Close();
            }

            memoryStream = null;
            binaryReader = null;
            fs = null;
            Sr = null;
        }

        /// <summary>
        /// the numer of bytes remaining in the file
        /// </summary>
        public long bytesremaining
        {
            // Throws NullReferenceException when no file is open, since fs is null before open and
            // after close.
            get { return fs.Length - fs.Position; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="len"></param>
        public void ReadBytes(ref byte[] bytes, int len)
        {
            // BinaryReader.ReadBytes returns a shorter array at end of stream instead of throwing,
            // so bytes.Length can be less than len; the caller's array reference is replaced, not
            // filled in place.
            bytes = binaryReader.ReadBytes(len);
        }

        /// <see cref="IReader.ReadInteger"/>
        public int ReadInteger()
        {
            // Four bytes, little-endian, the same as ReadInt32.
            return binaryReader.ReadInt32();
        }

        /// <see cref="IReader.ReadBoolean"/>
        public bool ReadBoolean()
        {
            return binaryReader.ReadBoolean();
        }

        /// <see cref="IReader.ReadByte"/>
        public byte ReadByte()
        {
            return binaryReader.ReadByte();
        }

        /// <see cref="IReader.ReadShort"/>
        public short ReadShort()
        {
            return binaryReader.ReadInt16();
        }

        /// <see cref="IReader.ReadFloat"/>
        public float ReadFloat()
        {
            // When the read throws, a warning showing the stream position and length is displayed
            // and -1 is returned, so callers cannot tell a failure from a stored -1.
            float retVal = -1.0f;

            try
            {
                retVal = binaryReader.ReadSingle();
            }
            catch (Exception e)
            {
                Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(
                    "Problem reading a double value " + "fs.position: " + fs.Position + " fs.length: " + fs.Length + " exception: " + 
                    e.Message , LanguageManager.GetTrText("ApplicationName") );

            }

            return retVal;
        }

        /// <see cref="IReader.ReadDouble"/>
        public double ReadDouble()
        {
            // As in ReadFloat, a failed read shows a warning and yields -1.0 instead of throwing.
            double retVal = -1.0;

            try
            {
                retVal = binaryReader.ReadDouble();
            }
            catch (Exception e)
            {
                Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(
                    "Problem reading a double value " + "fs.position: " + fs.Position + " fs.length: " + fs.Length + " exception: " + 
                    e.Message , LanguageManager.GetTrText("ApplicationName") );
            }

            return retVal;
        }

        /// <see cref="IReader.ReadDecimal"/>
        public decimal ReadDecimal()
        {
            return binaryReader.ReadDecimal();
        }

        /// <see cref="IReader.ReadInt16"/>
        public Int16 ReadInt16()
        {
            return binaryReader.ReadInt16();
        }

        /// <see cref="IReader.ReadInt32"/>
        public Int32 ReadInt32()
        {
            return binaryReader.ReadInt32();
        }

        /// <see cref="IReader.ReadInt64"/>
        public Int64 ReadInt64()
        {
            return binaryReader.ReadInt64();
        }

        /// <see cref="IReader.ReadUInt16"/>
        public UInt16 ReadUInt16()
        {
            return binaryReader.ReadUInt16();
        }

        /// <see cref="IReader.ReadUInt32"/>
        public UInt32 ReadUInt32()
        {
            return binaryReader.ReadUInt32();
        }

        /// <see cref="IReader.ReadUInt64"/>
        public UInt64 ReadUInt64()
        {
            return binaryReader.ReadUInt64();
        }

        /// <see cref="IReader.ReadString"/>
        public string ReadString()
        {
            // The string is length-prefixed: a 7-bit encoded byte count comes ahead of the
            // characters.
            return binaryReader.ReadString();
        }

        /// <summary>
        /// Reads a date and time stored in compressed form
        /// </summary>
        /// <returns></returns>
        public DateTime ReadDateTime()
        {
            // Eight bytes holding the bit-packed fields that UncompressDate unpacks; a field out
            // of range throws from there.
            return this.UncompressDate( binaryReader.ReadUInt64() );
        }

        bool ReadPreliminaries()
        {
            // Four bytes are consumed so that ReadProjection starts at the projection block; the
            // value is not kept, and the method returns true unconditionally.
            diagnostics.LaunchpadDiagnostics("Read preliminaries");

            // Saved version - read and discarded
            ReadInteger();

            return true;
        }

        bool ReadProjection( bool skipStoredUnit, PdnWorker.PdnVersion pdnVersion, out bool zoneNameStored )
        {
            // Layout: a bool flag, then either a zone name string or the legacy block (optional
            // bool, optional unit byte, four strings, a length-prefixed byte buffer), then an
            // optional reduction-type integer. Returns true when a zone name or a non-empty buffer
            // was read.
            diagnostics.LaunchpadDiagnostics("Read projection");

            // zoneNameStored is set first so it holds false even on the early return for older
            // versions, which consumes no bytes.
            zoneNameStored = false;

            // Older formats are not supported
            if (pdnVersion < PdnWorker.PdnVersion.V1018)
            {                
                return false;
            }            

            // Coordinate system setup
            bool readStatus = false;

            zoneNameStored = ReadBoolean();

            if ( zoneNameStored )
            {
                m_zonename = ReadString();
                readStatus = true;
            }

            // The legacy block is present only when no zone name was stored; with a name the
            // reader moves straight on to the reduction type.
            if ( !readStatus )
            {
                // kept for back compatibility (reads an unused bool)
                if (pdnVersion >= PdnWorker.PdnVersion.V3027)
                {
                    ReadBoolean();
                }

                // set the output/display unit storage, we should default this to meters
                if( pdnVersion >= PdnWorker.PdnVersion.V4002 && !skipStoredUnit)
                {
                    // The unit byte is read only for V4002 or later with skipStoredUnit false;
                    // ReadCalibration passes true and ReadSurveyForUNVData passes false.
                    switch ((DistUnitType) ReadByte())
                    {
                        case DistUnitType.USFEET:
                            m_storedUnit = DistUnitType.USFEET;
                            break;
                        case DistUnitType.USMileFeet:
                            m_storedUnit = DistUnitType.USMileFeet;
                            break;
                        

                        case DistUnitType.METRES:
                        default:
                            m_storedUnit = DistUnitType.METRES;
                            break;


                    }
                }

                // zone group, zone, datum and geoid are stored separately
                if( pdnVersion >= PdnWorker.PdnVersion.V3025)
                {
                    // Four length-prefixed strings follow in this order.
                    m_zonegroup = ReadString();
                    m_zone      = ReadString();
                    m_datum     = ReadString();
                    m_geoid     = ReadString();
                }

                // Length prefix for the raw zone buffer; zero or negative means no buffer follows
                // and readStatus stays false. Example: buflen 40 reads 40 bytes and sets
                // readStatus to true.
                int buflen = ReadInteger();

                if( buflen > 0)
                {
                    m_zonebytes = new byte[buflen];
                    ReadBytes(ref m_zonebytes, buflen);

                    readStatus = true;
                }
            }

            // Read whether or not readStatus is true, so this integer follows either branch above.
            if (pdnVersion >= PdnWorker.PdnVersion.V3030)
            {
                int projectionReductionTypeInt = ReadInteger();
                switch (projectionReductionTypeInt)
                {
                    case 0:
                        projectionReductionType = ProjectionReductionType.Horizontal;
                        break;
                    case 1:
                        projectionReductionType = ProjectionReductionType.Vertical;
                        break;
                    case 2:
                        projectionReductionType = ProjectionReductionType.Points;
                        break;
                    case 3:
                        projectionReductionType = ProjectionReductionType.Survey;
                        break;
                }
            }

            return readStatus;
        }

        /// <summary>
        /// read a compact 3D coord
        /// </summary>
        /// <returns></returns>
        /// <see cref="IReader.ReadCompactCoord"/>
        public compact_coord ReadCompactCoord()
        {
            // 21 bytes: two doubles for x and y, a float for z and one type byte; a failed x, y or
            // z read comes back as -1 from ReadDouble or ReadFloat.
            compact_coord retVal = new compact_coord();

            retVal.x = ReadDouble();
            retVal.y = ReadDouble();
            retVal.z = ReadFloat();
            retVal.type = ReadByte();

            return retVal;
        }

        /// <summary>
        /// read a compact earth coord
        /// </summary>
        /// <returns></returns>
        public compact_earthcoord ReadCompactEarthCoord()
        {
            // 20 bytes: lat and lon as doubles, alt as a float; the initializer assigns in the
            // listed order, which is therefore the read order.
            return new compact_earthcoord(0.0, 0.0, 0.0)
            {
                lat = ReadDouble(),
                lon = ReadDouble(),
                alt = ReadFloat()
            };
        }

        /// <summary>
        /// read an earth coord
        /// </summary>
        /// <returns></returns>
        earthcoord ReadEarthCoord()
        {
            // Unlike the compact form, alt is a full double here, giving 24 bytes.
            var retval = new earthcoord(0.0, 0.0, 0.0);

            retval.lat = ReadDouble();
            retval.lon = ReadDouble();
            retval.alt = ReadDouble();

            return retval;
        }

        /// <summary>
        ///  Reads a Kolor element from the storage volume
        /// </summary>
        /// <returns></returns>
        Kolor ReadKolor()
        {
            // The four bytes are taken as ARGB with alpha in the top byte, so the integer
            // -16776961 (0xFF0000FF) gives an opaque blue.
            return Kolor.FromArgb(this.ReadInteger());
        }

        List<int> ReadListInteger()
        {
            List<int> retVal = new List<int>();

            // The header is two integers, a count and an element marker. A marker other than 3
            // returns null after those eight bytes, without reading any elements. A count of zero
            // or less gives an empty list.
            int howmanyinlist = this.ReadInteger();
            int elementcount = this.ReadInteger();
            if (elementcount != 3) return null;

            for (int itc = 0; itc < howmanyinlist; itc++)
            {
                retVal.Add(this.ReadInteger());
            }

            return retVal;
        }

        List<double> ReadListDouble()
        {
            List<double> retVal = new List<double>();

            // Same header rules as ReadListInteger; each element is an eight-byte double.
            int howmanyinlist = this.ReadInteger();
            int elementcount = this.ReadInteger();
            if (elementcount != 3) return null;

            for (int itc = 0; itc < howmanyinlist; itc++)
            {
                retVal.Add(this.ReadDouble());
            }

            return retVal;
        }

        List<string> ReadListString()
        {
            List<string> retVal = new List<string>();

            // Same header rules as ReadListInteger; each element is a length-prefixed string.
            int howmanyinlist = this.ReadInteger();
            int elementcount = this.ReadInteger();
            if (elementcount != 3) return null;

            for (int itc = 0; itc < howmanyinlist; itc++)
            {
                retVal.Add(this.ReadString());
            }

            return retVal;
        }

        List<bool> ReadListBoolean()
        {
            List<bool> retVal = new List<bool>();

            // Same header rules as ReadListInteger; each element is a one-byte boolean.
            int howmanyinlist = this.ReadInteger();
            int elementcount = this.ReadInteger();
            if (elementcount != 3) return null;

            for (int itc = 0; itc < howmanyinlist; itc++)
            {
                retVal.Add(this.ReadBoolean());
            }

            return retVal;
        }

        /// <summary>
        /// Reads the GIS values of a record as surveywriter.WriteGisRecordValueModelList writes
        /// them: a count, then per value its type tag (1 bool, 8 long, 14 double, 5 string; 100
        /// more for a null value, whose value bytes are left out) and name. An unknown tag ends the
        /// list, as the bytes after it cannot be followed.
        /// </summary>
        List<GisRecordValueModel> ReadListGisRecordValueInterfaces()
        {
            List<GisRecordValueModel> retVal = new List<GisRecordValueModel>();
            int count = ReadInteger();
            for (int i = 0; i < count; i++)
            {
                byte type = ReadByte();
                string name = ReadString();
                // Example: tag 14 reads a double, while tag 114 gives 114 % 100 = 14, a double
                // model with a null Value and no value bytes read. Because type is a byte, tags up
                // to 255 also land here; 205, for instance, yields a null string.
                bool hasValue = type < 100;
                switch (type % 100)
                {
                    case 1:
                        retVal.Add(new GisRecordValueBoolModel { Name = name, Value = hasValue ? ReadBoolean() : null });
                        break;
                    case 8:
                        retVal.Add(new GisRecordValueLongModel { Name = name, Value = hasValue ? ReadInt64() : null });
                        break;
                    case 14:
                        retVal.Add(new GisRecordValueDoubleModel { Name = name, Value = hasValue ? ReadDouble() : null });
                        break;
                    case 5:
                        retVal.Add(new GisRecordValueStringModel { Name = name, Value = hasValue ? ReadString() : null });
                        break;
                    default:
                        // Records read so far are returned, and the rest of the count is not
                        // consumed, so the stream stays just past the unknown tag's name.
                        return retVal;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reads the bytes for a comple Gis record
        /// </summary>
        /// <returns></returns>
        /// <see cref="IReader.ReadGisRecordBoolModel"/>
        public GisRecordValueBoolModel ReadGisRecordBoolModel()
        {
            // Tag, then name, then a value only when the tag is exactly 1; any other tag, such as
            // the null form 101, leaves Value at its default and reads no more bytes.
            byte type = this.ReadByte();
            GisRecordValueBoolModel ret = new GisRecordValueBoolModel
            {
                Name = this.ReadString()
            };

            if (type == 1)
            {
                ret.Value = this.ReadBoolean();
            }

            return ret;
        }

        /// <summary>
        /// Reads the bytes for a comple Gis record
        /// </summary>
        /// <returns></returns>
        /// <see cref="IReader.ReadGisRecordLongModel"/>
        public GisRecordValueLongModel ReadGisRecordLongModel()
        {
            // Same shape as the bool reader, with tag 8 and an eight-byte long value.
            byte type = this.ReadByte();
            GisRecordValueLongModel ret = new GisRecordValueLongModel
            {
                Name = this.ReadString()
            };
            if (type == 8)
            {
                ret.Value = this.ReadInt64();
            }

            return ret;
        }

        /// <summary>
        /// Reads the bytes for a comple Gis record
        /// </summary>
        /// <returns></returns>
        /// <see cref="IReader.ReadGisRecordDoubleModel"/>
        public GisRecordValueDoubleModel ReadGisRecordDoubleModel()
        {
            // Same shape as the bool reader, with tag 14 and a double value.
            byte type = this.ReadByte();
            GisRecordValueDoubleModel ret = new GisRecordValueDoubleModel
            {
                Name = this.ReadString()
            };
            if (type == 14)
            {
                ret.Value = this.ReadDouble();
            }
            return ret;
        }

        /// <summary>
        /// Reads the bytes for a comple Gis record
        /// </summary>
        /// <returns></returns>
        /// <see cref="IReader.ReadGisRecordStringModel"/>
        public GisRecordValueStringModel ReadGisRecordStringModel()
        {
            // Same shape as the bool reader, with tag 5; here Value starts as an empty string, so
            // a missing value yields empty instead of the model's default.
            byte type = this.ReadByte();
            GisRecordValueStringModel ret = new GisRecordValueStringModel
            {
                Name = this.ReadString(),
                Value = string.Empty
            };

            if (type == 5)
            {
                ret.Value = this.ReadString();
            }

            return ret;
        }

        /// <summary>
        /// Reads an escode record from the storage volume
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        /// <see cref="IReader.ReadCompactEscode"/>
        public compact_escode ReadCompactEscode(ISolvarix pm)
        {
            // Layout: the definition fields, the drawing-state integers, the current point list,
            // the undo/redo history and, when bit 0x0100 of Flagholder is set, a GIS record block.
            compact_escode retval = new compact_escode();

            string name = "", description = "", comment = "", section = "", graphicfilename = "";
            EscodeFeature feature = 0;
            EscodeType graphictype = 0;
            string shortcutkey = "";

            double nominallineweight = 0.0, nominalpointsize = 0.0, nominaltextsize = 0.0;
            string dateencoded = "";
            bool complexity = false;

            // The read order must follow the stored order: dateencoded is read before complexity
            // here, although EscodeDefinition takes complexity first.
            name = ReadString();
            description = ReadString();
            comment = ReadString();
            section = ReadString();
            graphicfilename = ReadString();
            feature = (EscodeFeature)ReadInt16();
            graphictype = (EscodeType)ReadInt16();
            shortcutkey = ReadString();
            nominallineweight = ReadDouble();
            nominalpointsize = ReadDouble();
            nominaltextsize = ReadDouble();
            dateencoded = ReadString();
            complexity = ReadBoolean();

            retval.definition = new EscodeDefinition(
                        // name
                        name,
                        // description
                        description,
                        // comment
                        comment,
                        // section
                        section,
                        // graphicfilename
                        graphicfilename,
                        // EnumFeature
                        feature,
                        // EnumType graphictype
                        graphictype,
                        // shortcutkey
                        shortcutkey,
                        // nominallineweight
                        nominallineweight,
                        // nominalpointsize
                        nominalpointsize,
                        // nominaltextsize
                        nominaltextsize,
                        // complexity
                        complexity,
                        // dateencoded
                        dateencoded);

            // Nine Int32 state values and an Int16 follow the definition, ending with the current
            // point code string.
            retval.Flagholder = ReadInt32();
            retval.uniqueID = ReadInt32();
            retval.remainingnodes = ReadInt32();
            retval.previousgfxindex = ReadInt32();
            retval.redogfxindex = ReadInt32();
            retval.undoindex = ReadInt32();
            retval.extend_gfx = ReadInt32();
            retval.extend_node = ReadInt32();
            retval.MemPointsPlaced = ReadInt32();
            retval.currentgraphic = (EscodeType)ReadInt16();
            retval.currentPointCode = ReadString();
            // Each point is an Int32 followed by an Int16 type, six bytes per point; a count of
            // zero or less reads none.
            int numpoints = ReadInt32();
            for (int i = 0; i < numpoints; i++)
            {
                retval.points.Add(new escodepoint(ReadInt32(), (EscodeType)this.ReadInt16()));
            }
            int histrecords = ReadInt32();

            for (int r = 0; r < histrecords; r++)
            {
                // Each history record holds a point count, those points, then an int, a short
                // type, two ints and a bool.
                int rc = ReadInt32();
                List<escodepoint> rcpoints = new List<escodepoint>();

                for (int i = 0; i < rc; i++)
                {
                    rcpoints.Add(new escodepoint(ReadInt32(), (EscodeType)this.ReadInt16()));
                }

                // C# evaluates arguments left to right, so the five reads inside this constructor
                // call consume the stream in the order they are written.
                retval.history.Add(new escodeURrecord(rcpoints,
                                                    ReadInt32(),
                                                    (EscodeType)this.ReadInt16(),
                                                    ReadInt32(),
                                                    ReadInt32(),
                                                    ReadBoolean()));
            }

            // Example: Flagholder 0x0101 has bit 0x0100 set, so the GIS block is read; with 0x00FF
            // the method returns without assigning GisRecordModel.
            if ((retval.Flagholder & 0x0100) != 0)
            {
                retval.GisRecordModel = new GisRecordModel();
                retval.GisRecordModel.TableName = ReadString();
                retval.GisRecordModel.SolvarixId = ReadInt32();
                retval.GisRecordModel.SolvarixGraphicIdList = new List<int>();
                // A count followed by that many Int32 graphic IDs.
                int gisGuidsCount = ReadInt32();
                for (int i = 0; i < gisGuidsCount; ++i)
                {
                    retval.GisRecordModel.SolvarixGraphicIdList.Add(ReadInt32());
                }
                retval.GisRecordModel.SolvarixDeleted = (GisStatusModes)ReadInt32();
                retval.GisRecordModel.SolvarixGuid = ReadString();
                retval.GisRecordModel.SolvarixETag = ReadString();

                // The value list is the last part of the record; ReadListGisRecordValueInterfaces
                // stops early at an unknown tag.
                retval.GisRecordModel.GisRecordValueList = ReadListGisRecordValueInterfaces();
            }

            return retval;
        }

        /// <summary>
        /// Reads the mods for an existing escode
        /// </summary>
        /// <returns></returns>
        /// <see cref="IReader.ReadCompactEscodeUpdate"/>
        public compact_escodeupdate ReadCompactEscodeUpdate()
        {
            compact_escodeupdate retval = new compact_escodeupdate();

            int numpoints, histcount, numpoints2;
            int r;

            // Same state, point and history layout as ReadCompactEscode after its definition, with
            // no definition before it and no GIS block after it.
            retval.Flagholder = ReadInt32();
            retval.uniqueID = ReadInt32();
            retval.remainingnodes = ReadInt32();
            retval.previousgfxindex = ReadInt32();
            retval.redogfxindex = ReadInt32();
            retval.undoindex = ReadInt32();
            retval.extend_gfx = ReadInt32();
            retval.extend_node = ReadInt32();
            retval.MemPointsPlaced = ReadInt32();
            retval.currentgraphic = (EscodeType)ReadInt16();
            retval.currentPointCode = ReadString();
            numpoints = ReadInt32();
            for (int i = 0; i < numpoints; i++)
            {
                retval.points.Add(new escodepoint(ReadInt32(), (EscodeType)this.ReadInt16()));
            }
            histcount = ReadInt32();
            numpoints2 = 0;
            for (r = 0; r < histcount; r++)
            {
                numpoints2 = ReadInt32();
                List<escodepoint> rcpoints = new List<escodepoint>();
                for (int i = 0; i < numpoints2; i++)
                {
                    rcpoints.Add(new escodepoint(ReadInt32(), (EscodeType)this.ReadInt16()));
                }
                // As in ReadCompactEscode, left-to-right argument evaluation fixes the read order
                // of these five values.
                retval.history.Add(new escodeURrecord(rcpoints,
                                                    ReadInt32(),
                                                    (EscodeType)this.ReadInt16(),
                                                    ReadInt32(),
                                                    ReadInt32(),
                                                    ReadBoolean()));
            }
            return retval;
        }

        /// <summary>
        /// Reads the textural specification for a graphic
        /// </summary>
        /// <returns></returns>
        /// <see cref="IReader.Readtextspecification"/>
        public TextSpecification Readtextspecification()
        {
            TextSpecification res = new TextSpecification();

            // Enums are stored as four-byte integers and cast directly, so an undefined value
            // passes through unchanged.
            res.Alignment = (StringAlignment)ReadInteger();
            res.Angle = ReadDouble();
            // The colour is read and dropped; its four bytes still have to be consumed so that
            // Bold lines up.
            ReadKolor();
            res.Bold = ReadBoolean();
            res.DataVersion = ReadInteger();
            res.FontName = ReadString();
            // A second colour, also consumed only to keep Height aligned.
            ReadKolor();
            res.Height = ReadDouble();
            res.Italic = ReadBoolean();
            res.LineAlignment = (StringAlignment)ReadInteger();
            res.Mode = (TextMode)ReadInteger();
            res.Text = ReadString();
            res.Underline = ReadBoolean();

            return res;
        }


        /// <summary>
        /// Read a ground check record
        /// </summary>
        /// <returns></returns>
        gpscheckrec ReadGPScheckrec()
        {
            // Two 24-byte earth coords bracket the flags and check values; the order must match
            // the stored layout field for field.
            gpscheckrec retVal = new gpscheckrec();

            retVal.actcoord = ReadEarthCoord();
            retVal.actualcheck = ReadDouble();
            retVal.avebas = ReadBoolean();
            retVal.aveob = ReadBoolean();
            retVal.chkcoord = ReadEarthCoord();
            retVal.hasactpos = ReadBoolean();
            retVal.haschkpos = ReadBoolean();
            retVal.maxcheck = ReadDouble();
            retVal.startsession = ReadInteger();

            return retVal;
        }

        /// <summary>
        /// Read a full coord as surveywriter writes it: x, y and z as doubles, then the type
        /// </summary>
        coord ReadCoordrec()
        {
            // 28 bytes: three doubles and an Int32 type. The type is read inside the constructor
            // call, after z, because the locals are assigned first.
            double x = ReadDouble();
            double y = ReadDouble();
            double z = ReadDouble();
            return new coord(x, y, z, ReadInteger());
        }

        /// <summary>
        /// Read the calculation block of a calibration in the order surveywriter writes it
        /// </summary>
        gpscalculationrec ReadGPScalculationrec()
        {
            // The arrays are filled by index with five chkdata values, nine pars and nine sdpars,
            // so the record's arrays must already hold at least that many elements or
            // IndexOutOfRangeException is thrown. The nested ReadGPScheckrec consumes its own
            // block in the middle.
            gpscalculationrec retVal = new gpscalculationrec();

            retVal.basecoord = ReadEarthCoord();
            retVal.baselocal = ReadCoordrec();
            retVal.basepos = ReadInteger();
            retVal.calcht = ReadBoolean();
            retVal.centroid = ReadCoordrec();
            for (int i = 0; i < 5; i++)
            {
                retVal.chkdata[i] = ReadDouble();
            }
            retVal.ctype = (CalibrationType)ReadInteger();
            retVal.currentsessionindex = ReadInteger();
            retVal.exponent = ReadDouble();
            retVal.geoidhtapprox = ReadDouble();
            retVal.geoidstatus = ReadInteger();
            retVal.gpscheck = ReadGPScheckrec();
            retVal.nachbar = ReadBoolean();
            retVal.name = ReadString();
            for (int j = 0; j < 9; j++)
            {
                retVal.pars[j] = ReadDouble();
            }
            retVal.s0 = ReadDouble();
            for (int i = 0; i < 9; i++)
            {
                retVal.sdpars[i] = ReadDouble();
            }
            retVal.usedefht = ReadBoolean();
            retVal.validparams = ReadBoolean();

            return retVal;
        }

        /// <summary>
        /// Read a calibration observation in the order surveywriter writes it
        /// </summary>
        calibobsrec ReadCalibobsrec(PdnWorker.PdnVersion pdnVersion)
        {
            // Two earth coords of 24 bytes and seven coords of 28 bytes are interleaved with
            // scalars, and five wgs84qual doubles sit after antht, so wgs84qual must already hold
            // at least five elements.
            calibobsrec retVal = new calibobsrec();

            retVal.name = ReadString();
            retVal.wgs84ell = ReadEarthCoord();
            retVal.wgs84geo = ReadCoordrec();
            retVal.ctype = (CalibrationType)ReadInteger();
            retVal.localell = ReadEarthCoord();
            retVal.localgeo = ReadCoordrec();
            retVal.planecoord = ReadCoordrec();
            retVal.planecoordcal = ReadCoordrec();
            retVal.planecoordindex = ReadInteger();
            retVal.antht = ReadDouble();
            for (int i = 0; i < 5; i++)
            {
                retVal.wgs84qual[i] = ReadDouble();
            }
            retVal.adjustcoord = ReadCoordrec();
            retVal.adjustcoordcal = ReadCoordrec();
            retVal.residual = ReadCoordrec();
            retVal.measuredcoordindex = ReadInteger();
            retVal.wt = ReadDouble();
            retVal.E = ReadDouble();
            retVal.RtxEpoch = ReadDouble();
            retVal.idtype = ReadInteger();

            return retVal;
        }

        /// <summary>
        /// Reads a GPS calibration record
        /// </summary>
        /// <returns></returns>
        gpscalibrec ReadGPScalibrec( PdnWorker.PdnVersion pdnVersion )
        {
            gpscalibrec retVal = new gpscalibrec();

            int i, j;

            // A calculation block comes first, then an observation count, then that many
            // observations appended to obs, which must already exist.
            retVal.gcal = ReadGPScalculationrec();

            i = ReadInteger();

            for (j = 0; j < i; j++)
            {
   
                calibobsrec obrec =  ReadCalibobsrec( pdnVersion );

                retVal.obs.Add(obrec);

            }

            return retVal;            
        }

        /// <summary>
        /// Reads the coordinate system details of a survey for display
        /// </summary>
        /// <param name="st"></param>
        /// <param name="unvData"></param>
        /// <param name="pdnVersion"></param>
        public void ReadSurveyForUNVData(store st, ref UNVPDTData unvData, PdnWorker.PdnVersion pdnVersion)
        {
            // A null unvData returns before the file is opened; otherwise the method opens, reads
            // and closes the file itself.
            if (unvData == null)
            {
                return;
            }

            // Only start reading if we can open the file
            if (!open())
            {
                return;
            }
            

            try
            {
                // Skipping the version integer puts the stream at the projection block.
                ReadPreliminaries();

                bool zoneNameStored = false;

                // Fills the zone fields used below; returns false for versions before V1018 or
                // when neither a zone name nor a zone buffer was stored.
                bool projStatus = ReadProjection( false, pdnVersion, out zoneNameStored);

                // When projStatus is false no unvData field is set here, but reading carries on to
                // the lists.
                if (projStatus)
                {
                    if (zoneNameStored)
                    {
                        // A whole stored zone name is resolved through the preset loader; if that
                        // returns null, unvData stays untouched.
                        IPreset presetReader = new preset();
                        IProjection loadedProjection = presetReader.GetPresetObjectFromFile(m_zonename);
                        if (loadedProjection != null)
                        {
                            unvData.ZoneGroup = loadedProjection.preset;

                            unvData.Zone = loadedProjection.zone.ToString();

                            unvData.Datum = loadedProjection.Datum;

                            unvData.Geoid = loadedProjection.Geoid.Name;
                        }

                    }
                    else
                    {
                        // Deal with the modern file format where zone group, zone, datum and geoid are carried separately
                        m_zonegroup = CoordinateSystemMapper(m_zonegroup, 2);
                        // The part counts passed here, 2 for zone group, zone and geoid and 4 for
                        // datum, are the same counts the split results are checked against below.
                        m_zone = CoordinateSystemMapper(m_zone, 2);
                        m_datum = CoordinateSystemMapper(m_datum, 4);
                        m_geoid = CoordinateSystemMapper(m_geoid, 2);

                        List<string> zoneGroupList = new List<string>();
                        List<string> zoneList = new List<string>();
                        List<string> datumList = new List<string>();
                        List<string> geoidList = new List<string>();

                        // Each string is split at the coordinate-system separator into the lists
                        // checked below.
                        Brimeto.Solvarix.Tools.SolvarixString.SplitLineTextAtChar(m_zonegroup,
                                                                            ref zoneGroupList,
                                                                            CoordinateSystem.CoordinateSystem.GetCoordinateSystemSeparator());
                        Brimeto.Solvarix.Tools.SolvarixString.SplitLineTextAtChar(m_zone,
                                                                            ref zoneList,
                                                                            CoordinateSystem.CoordinateSystem.GetCoordinateSystemSeparator());
                        Brimeto.Solvarix.Tools.SolvarixString.SplitLineTextAtChar(m_datum,
                                                                            ref datumList,
                                                                            CoordinateSystem.CoordinateSystem.GetCoordinateSystemSeparator());
                        Brimeto.Solvarix.Tools.SolvarixString.SplitLineTextAtChar(m_geoid,
                                                                            ref geoidList,
                                                                            CoordinateSystem.CoordinateSystem.GetCoordinateSystemSeparator());

                        // A zone group containing the user coordinate-system start ID marks a
                        // user-defined system; the flag is copied into unvData and steers the zone
                        // ID handling below.
                        bool isUserCoord = m_zonegroup.Contains(Brimeto.Solvarix.CoordinateSystem.TGLUtils.UserCoordSystemStartId.ToString());
                        unvData.isUserCoord = isUserCoord;

                        if (zoneGroupList.Count > 0)
                        {
                            // Exactly two parts are taken as ID first and name last; any other
                            // count leaves these unvData fields unset.
                            if (zoneGroupList.Count == 2)
                            {
                                unvData.ZoneGroup = zoneGroupList[zoneGroupList.Count - 1];

                                unvData.ZoneGroupID = zoneGroupList[0];
                            }
                        }
                        if (zoneList.Count > 0)
                        {
                            if (zoneList.Count == 2)
                            {
                                string zone = zoneList[zoneList.Count - 1];
                                string zoneId = zoneList[0];

                                if (isUserCoord)
                                {
                                    // user systems carry a file path - keep only the file name
                                    string[] zoneIdParts = zoneList[0].Split('|', StringSplitOptions.None);
                                    // A user zone ID of the form id|folder/name keeps only name.
                                    // The last backslash is searched for first, then the last
                                    // slash, and with neither the whole second part is kept. A
                                    // split into anything other than two parts leaves zoneId as
                                    // the full first entry.
                                    if (zoneIdParts.Length == 2)
                                    {
                                        int separatorIndex = zoneIdParts[1].LastIndexOf('\\');
                                        if (separatorIndex == -1)
                                        {
                                            separatorIndex = zoneIdParts[1].LastIndexOf('/');
                                        }
                                        string fileName = zoneIdParts[1];
                                        if (separatorIndex > -1 && separatorIndex < zoneIdParts[1].Length)
                                        {
                                            fileName = zoneIdParts[1].Substring(separatorIndex + 1);
                                        }
                                        zoneId = fileName;
                                    }
                                }

                                unvData.Zone = zone;

                                unvData.ZoneID = zoneId;
                            }
                        }
                        if (datumList.Count > 0)
                        {
                            // Datum entries hold four parts, matching the CoordinateSystemMapper
                            // count of 4; the ID is the first part and the name the last.
                            if (datumList.Count == 4)
                            {
                                unvData.Datum = datumList[datumList.Count - 1];

                                unvData.DatumID = datumList[0];
                            }
                        }
                        if (geoidList.Count > 0)
                        {
                            if (geoidList.Count == 2)
                            {
                                unvData.Geoid = geoidList[geoidList.Count - 1];

                                unvData.GeoidID = geoidList[0];
                            }
                        }
                    }
                }


                // With a store, the four lists are read only to step the stream past them, and
                // their results are discarded; without one, reading stops here.
                if (st != null)
                {
                    ReadListDouble();
                    ReadListInteger();
                    ReadListString();
                    ReadListBoolean();
                }
                else
                {
                    //Stop reading as no values need to be read now
                    close();

                    return;
                }

            
            }
            catch (Exception)
            {
                // An exception ends the read without being reported. unvData keeps the fields set
                // so far, and the close after the catch then finds every field already null.
                close();
            }

            close();
        }
        
        
        /// <summary>
        /// Read ground calibration data into a launch/transition survey instance
        /// </summary>
        /// <param name="st"></param>
        /// <param name="pdnVersion"></param>
        public bool ReadCalibration(store st, PdnWorker.PdnVersion pdnVersion)
        {
            // Returns false when the file cannot be opened or any read throws; in the second case
            // a warning and a diagnostics entry are issued first.
            bool retVal = true;

            if (!open())
            {                
                return false;
            }

            try
            {
                ReadPreliminaries();

                bool ignored;
                // skipStoredUnit is true here, so no unit byte is read; the projection result and
                // zoneNameStored are not used.
                ReadProjection( true, pdnVersion, out ignored);

                // st is dereferenced inside the try, so a null store ends in the catch and makes
                // the method return false.
                st.WRAP.CAL_ListForReadPDN = ReadListGPScalibRec( pdnVersion );
            }
            catch (Exception e)
            {
                String message = "An exception: " + e.Message + " has been raised during a survey read from storage volume... reading aborted";

                Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning( message, LanguageManager.GetTrText("ApplicationName") );

                this.diagnostics.CommonDiagnostics( e, message, DiagnosticsLevel.System );

                retVal = false;
            }

            // close runs after both success and failure.
            close();

            return retVal;

        }

        /// <summary>
        /// Read all calibrations into a list
        /// </summary>
        /// <param name="pdnVersion"></param>
        /// <returns></returns>
        List<gpscalibrec> ReadListGPScalibRec( PdnWorker.PdnVersion pdnVersion )
        {
            List<gpscalibrec> retVal = new List<gpscalibrec>();

            int howmanyinlist;
            int elementcount;

            // Older formats carry no calibration list
            if (pdnVersion < (PdnWorker.PdnVersion)1002)
            {
                return retVal;
            }

            // A count comes first, then the calibration session number, then the records.
            howmanyinlist = ReadInteger();

            // The session number is written straight into the shared GNSS settings, so reading a
            // file changes that setting as a side effect.
            gNSSSettingManager.gpscalibsession = ReadInteger();

            for (elementcount = 0; elementcount < howmanyinlist; ++elementcount)
            {
                gpscalibrec record = ReadGPScalibrec( pdnVersion );
                retVal.Add(record);
            }


            return retVal;
        }

        /// <summary>
        /// Joins the parts back with the separator but wraps everything from part partCount - 1 to
        /// the end in double quotes, so the tail forms one quoted field. Example with separator ';'
        /// and partCount 2: a;b;c has three parts, more than 2, and becomes a;"b;c". Strings with
        /// partCount parts or fewer are returned unchanged.
        /// </summary>
        string CoordinateSystemMapper(string name, int partCount)
        {
            var nameParts = name.Split(CoordinateSystem.CoordinateSystem.GetCoordinateSystemSeparator(), StringSplitOptions.None);

            if (nameParts.Length <= partCount)
            {
                return name;
            }

            var mappedName = string.Empty;
            for (var i = 0; i < nameParts.Length; i++)
            {
                if (i == partCount - 1)
                {
                    mappedName += "\"";
                }
                mappedName += nameParts[i];
                mappedName += i != nameParts.Length - 1 ? CoordinateSystem.CoordinateSystem.GetCoordinateSystemSeparator().ToString() : "\"";
            }
            return mappedName;
        }
    }
}
