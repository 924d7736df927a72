/*
 * Saves survey data in two ways. WriteSurvey maps the store's legacy records into model objects
 * and collects them in a ProjectDataContainer: groups, layers, styles, nodes, verify objects,
 * graphics, constructions, calibration, dimensions, media files and settings. It then hands the
 * container to PdnFileWorker, which writes the file named at construction. WriteCalibration
 * instead opens that file itself with open and writes a header, the GNSS projection settings and
 * one calibration record through the typed Write overloads, then releases it with close. The
 * public Write and WriteCompact helpers share that one BinaryWriter, so they need a successful
 * open or openforappend first; nStep is shared progress state that catch blocks put into their
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Block;
using Brimeto.Solvarix.Storage.Core.Model.Calibration;
using Brimeto.Solvarix.Storage.Core.Model.Construction;
using Brimeto.Solvarix.Storage.Core.Model.Dimension;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Group;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Model.Verify;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.ConstructRec;
using Brimeto.Solvarix.Tools.Language;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class surveywriter : ISurveyWriter
    {
        private const string tag = "surveywriter";
        private readonly ISolvarix _solvarix;
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly ICoordinateSystemManager _coordinateSystemManager;
        private readonly IGNSSSettingManager _gnssSettingManager;
        private readonly IFolderProvider.IFolderProvider _folderProvider;

        /// <summary>
        /// Path of the target file. open and openforappend open it directly, and WriteSurvey passes
        /// it to each PdnFileWorker it creates.
        /// </summary>
        private string outputFileName;
        private FileStream outputFileStream;
        private MemoryStream m_memoryStream;
        /// <summary>
        /// Wraps outputFileStream once an open method succeeds, and close sets it back to null. The
        /// Write overloads use it without a null check, so calling any of them before a successful
        /// open, or after close, throws NullReferenceException.
        /// </summary>
        private BinaryWriter outputBinaryStream;
        private StreamWriter recordStreamWriter;
        /// <summary>
        /// Progress marker set before each stage of WriteSurvey, WriteCalibration and
        /// writegpssettings. The catch blocks put it in brackets at the start of the warning text,
        /// e.g. "[2] An exception: ..." when building the projection model fails in WriteSurvey.
        /// </summary>
        private int nStep;

        /// <summary>
        /// Resolves each of the five services from DependencyManager and chains to the full
        /// constructor, so the services must be registered before a writer is created this way.
        /// </summary>
        public surveywriter(string name) : this(name, DependencyManager.Get<ISolvarix>(),
            DependencyManager.Get<IDiagnostics.IDiagnostics>(), DependencyManager.Get<ICoordinateSystemManager>(),
            DependencyManager.Get<IGNSSSettingManager>(), DependencyManager.Get<IFolderProvider.IFolderProvider>())
        {
        }

        /// <summary>
        /// Files registered through AddNamedFile, kept in the order they were added. WriteSurvey
        /// turns each entry with a non-empty FileName into a MediaFileModel.
        /// </summary>
        private List<Capsule> _namedFileList = new List<Capsule>();

        /// <summary>
        /// Stores the services without null checks, so a missing service only fails at the point
        /// where it is first used. The name is kept as the output path.
        /// </summary>
        public surveywriter(string name, ISolvarix solvarix, IDiagnostics.IDiagnostics diagnostics,
            ICoordinateSystemManager coordinateSystemManager, IGNSSSettingManager gnssSettingManager,
            IFolderProvider.IFolderProvider folderProvider)
        {
            _solvarix = solvarix;
            _diagnostics = diagnostics;
            _coordinateSystemManager = coordinateSystemManager;
            _gnssSettingManager = gnssSettingManager;
            _folderProvider = folderProvider;
            outputFileName = name;
        }

        //write out date time with storage type to 64 bits.
        private ulong writeStorageType64(DateTime dt)
        {
            ulong value;

            // Packs the fields into the low 38 bits, most significant first: year 12 bits, month
            // 4, day 5, hour 5, minute 6, second 6. After the shifts, second sits in bits 0-5,
            // minute 6-11, hour 12-16, day 17-21, month 22-25 and year 26-37. Each mask keeps a
            // field inside its width, so a year above 4095 wraps. Milliseconds and Kind are
            // dropped. Example: minute 5 and second 9 contribute 5*64+9 = 329 to the result.
            value = ((ulong) dt.Year & 4095);
            value = value << 4;
            value = value | ((ulong) dt.Month & 15);
            value = value << 5;
            value = value | ((ulong) dt.Day & 31);
            value = value << 5;
            value = value | ((ulong) dt.Hour & 31);
            value = value << 6;
            value = value | ((ulong) dt.Minute & 63);
            value = value << 6;
            value = value | ((ulong) dt.Second & 63);
            return value;
        }

        /// <summary>
        /// Wraps the name and type in a Capsule and appends it. Duplicates and empty names are
        /// accepted here; empty or null names are only filtered out later, in
        /// ParseCapsuleToMediaFileList.
        /// </summary>
        public void AddNamedFile(string leaf_name, CapsuleType ctype)
        {
            Capsule ncap = new Capsule(leaf_name, ctype);
            _namedFileList.Add(ncap);
        }

        /// <summary>
        /// Opens the output as a new file, replacing one of the same name. On any failure both
        /// streams are left null and false is returned.
        /// </summary>
        private bool opentowritebinaryfile()
        {
            bool success = false;
            try
            {
                // FileMode.Create truncates an existing file to zero length. FileShare.Write lets
                // other handles open the same file for writing while this one is open.
                outputFileStream = new FileStream(outputFileName, FileMode.Create, FileAccess.Write, FileShare.Write);
                outputBinaryStream = new BinaryWriter(outputFileStream);
            }
            catch
            {
                outputFileStream = null;
                outputBinaryStream = null;
                success = false;
                return success;
            }

            success = true;
            return success;
        }

        /// <summary>
        /// Works like opentowritebinaryfile but uses FileMode.Append. That mode creates the file if
        /// it is missing and places every write after the existing content, so nothing already in
        /// the file is lost. On failure both streams are set to null and false is returned.
        /// </summary>
        private bool opentoappendbinaryfile()
        {
            bool success = false;
            try
            {
                outputFileStream = new FileStream(outputFileName, FileMode.Append, FileAccess.Write, FileShare.Write);
                outputBinaryStream = new BinaryWriter(outputFileStream);
            }
            catch
            {
                outputFileStream = null;
                outputBinaryStream = null;
                success = false;
                return success;
            }

            success = true;
            return success;
        }

        /// <summary>
        /// Starts a new, empty file. WriteCalibration relies on the returned flag and writes
        /// nothing when it is false.
        /// </summary>
        public bool open()
        {
            return opentowritebinaryfile();
        }

        /// <summary>
        /// Continues an existing file, so the Write calls that follow add records after whatever
        /// the file already holds.
        /// </summary>
        public bool openforappend()
        {
            return opentoappendbinaryfile();
        }

        /// <summary>
        /// Flushes and closes each stream that is set: binary writer, record writer, memory stream,
        /// then file stream. Closing the BinaryWriter also closes the FileStream it wraps. An
        /// exception during closing is shown to the user as a warning instead of being thrown.
        /// </summary>
        public void close()
        {
            try
            {
                if (outputBinaryStream != null) outputBinaryStream.Flush();

                if (outputBinaryStream != null) outputBinaryStream.Close();
                if (recordStreamWriter != null)
                {
                    recordStreamWriter.Flush();
                    recordStreamWriter.Close();
                }

                if (m_memoryStream != null) m_memoryStream.Close();
                if (outputFileStream != null) outputFileStream.Close();
            }
            catch (Exception ex)
            {
                Model.Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(ex.Message.ToString(),
                    LanguageManager.GetTrText("ApplicationName"));
            }

            // Cleared after the try, so even a failed close leaves every field null. A second call
            // then finds nothing to close, and the next open starts from a clean state.
            m_memoryStream = null;
            outputFileStream = null;
            outputBinaryStream = null;
            recordStreamWriter = null;
        }

        /// <summary>
        /// Stores the date as the 8-byte packed value from writeStorageType64, not as DateTime
        /// ticks, so it keeps whole seconds only.
        /// </summary>
        public void Write(DateTime dt)
        {
            outputBinaryStream.Write(writeStorageType64(dt));
        }

        /// <summary>
        /// Each primitive overload passes straight to BinaryWriter, which writes little-endian at
        /// the type's fixed size: short and ushort 2 bytes, int, uint and float 4, long, ulong and
        /// double 8.
        /// </summary>
        public void Write(short x)
        {
            outputBinaryStream.Write(x);
        }

        public void Write(int x)
        {
            outputBinaryStream.Write(x);
        }

        public void Write(long x)
        {
            outputBinaryStream.Write(x);
        }

        public void Write(ushort x)
        {
            outputBinaryStream.Write(x);
        }

        public void Write(uint x)
        {
            outputBinaryStream.Write(x);
        }

        public void Write(ulong x)
        {
            outputBinaryStream.Write(x);
        }

        /// <summary>
        /// BinaryWriter stores a bool as a single byte, 1 for true and 0 for false.
        /// </summary>
        public void Write(bool x)
        {
            outputBinaryStream.Write(x);
        }

        public void Write(byte x)
        {
            outputBinaryStream.Write(x);
        }

        /// <summary>
        /// Writes the first balen bytes one at a time with no length prefix, so the reader must
        /// already know the count. A balen of zero or less writes nothing. A balen larger than the
        /// array throws IndexOutOfRangeException after the earlier bytes have been written.
        /// </summary>
        public void Write(byte[] ba, int balen)
        {
            for (int i = 0; i < balen; i++)
            {
                Write(ba[i]);
            }
        }

        /// <summary>
        /// ToByteArray always yields 16 bytes, so a Guid takes exactly 16 bytes with no prefix; its
        /// first three groups are in little-endian order.
        /// </summary>
        public void Write(Guid guid)
        {
            byte[] byteArray = guid.ToByteArray();
            Write(byteArray, 16);
        }

        /// <summary>
        /// BinaryWriter encodes a char with its encoding, UTF-8 by default, so a single char takes
        /// one to three bytes rather than a fixed size.
        /// </summary>
        public void Write(char x)
        {
            outputBinaryStream.Write(x);
        }

        public void Write(double x)
        {
            outputBinaryStream.Write(x);
        }

        /// <summary>
        /// A decimal is written as its 16-byte binary representation.
        /// </summary>
        public void Write(decimal x)
        {
            outputBinaryStream.Write(x);
        }

        public void Write(float x)
        {
            outputBinaryStream.Write(x);
        }

        /// <summary>
        /// BinaryWriter writes a 7-bit-encoded length followed by the UTF-8 bytes. A null string
        /// throws ArgumentNullException, which is why several callers substitute string.Empty
        /// first.
        /// </summary>
        public void Write(string x)
        {
            outputBinaryStream.Write(x);
        }

        /// <summary>
        /// Writes an int count followed by each string. A null list writes count 0, the same bytes
        /// as an empty list, so a reader cannot tell the two apart. A null element inside the list
        /// throws when written.
        /// </summary>
        private void writestringlist(ref List<string> thestringlist)
        {
            if (thestringlist == null)
            {
                int tst = 0;
                Write(tst);
                return;
            }

            string tmpstr = string.Empty;

            Write(thestringlist.Count);
            for (int i = 0; i < thestringlist.Count; i++)
            {
                tmpstr = thestringlist[i];
                Write(tmpstr);
            }
        }

        private void writeheader()
        {
            // Writes the int 4002 as the first four bytes of the file that WriteCalibration
            // produces, ahead of the settings block.
            Write(4002);
        }

        /// <summary>
        /// Solvarix projection takes priority over the geodetic library. If neither is enabled, the
        /// container gets a null projection property.
        /// </summary>
        private ProjectionPropertyModel CreateProjectionPropertyModel()
        {
            if (_coordinateSystemManager.UseSolvarixProjection)
            {
                return new SolvarixProjectionPropertyModel()
                {
                    PreselectedProjection = _gnssSettingManager.gpspresetselected,
                    ProjectionReductionType = _coordinateSystemManager.projectionreductionType
                };
            }

            if (_coordinateSystemManager.UseBrimetoGeodeticLibrary)
            {
                var propertyModel = new TglProjectionPropertyModel
                {
                    SystemSelected = _gnssSettingManager.Survey_SystemSelected,
                    ZoneSelected = _gnssSettingManager.Survey_ZoneSelected,
                    DatumSelected = _gnssSettingManager.Survey_DatumSelected,
                    GeoidSelected = _gnssSettingManager.Survey_GeoidSelected
                };
                // The coordinate-system settings blob is only fetched while a GNSS unit is
                // present. Otherwise BrimetoSettings keeps its default.
                if (_solvarix.GNSSUnit != null)
                    propertyModel.BrimetoSettings =
                        Model.Model.Instance.ApplicationManager.iSolvarix.CoordinateSystem
                            .GetBrimetoCoordinateSystemSettings();


                // Both the Solvarix branch and this branch copy projectionreductionType from the
                // coordinate-system manager, so the reduction type is kept whichever projection is
                // in use.
                propertyModel.ProjectionReductionType = _coordinateSystemManager.projectionreductionType;
                return propertyModel;
            }

            return null;
        }

        /// <summary>
        /// Writes the projection settings block. It starts with a bool for Solvarix projection,
        /// followed by the preset when that is on. Otherwise it continues with a bool for the
        /// geodetic library, an optional 0x01 byte, four survey selections and the settings blob. A
        /// final int codes the reduction type. A reader must branch on the first bool exactly as
        /// this method does, because that value decides which fields follow.
        /// </summary>
        private void writegpssettings(bool includeengineset)
        {
            byte[] buf = null;
            int kk = 0;

            nStep = 3;
            Write(_coordinateSystemManager.UseSolvarixProjection);
            nStep = 4;

            if (_coordinateSystemManager.UseSolvarixProjection)
            {
                nStep = 5;
                Write(_gnssSettingManager.gpspresetselected);
                nStep = 6;
            }
            else
            {
                // This branch covers every case where Solvarix projection is off, whether or not the
                // geodetic library flag is set.
                nStep = 14;
                Write(_coordinateSystemManager.UseBrimetoGeodeticLibrary);
                // The marker byte appears only when includeengineset is false. WriteCalibration
                // passes true, so calibration files written by it never contain this byte.
                if (!includeengineset)
                    Write((byte) 0x01); //This indicates to the reed routine that an engine file does
                //not accompany this file.

                nStep = 15;
                Write(_gnssSettingManager.Survey_SystemSelected);
                nStep = 16;
                Write(_gnssSettingManager.Survey_ZoneSelected);
                nStep = 17;
                Write(_gnssSettingManager.Survey_DatumSelected);
                nStep = 18;
                Write(_gnssSettingManager.Survey_GeoidSelected);
                nStep = 19;
                // kk is reset to 0 here so that the branch without a GNSS unit writes a zero
                // length for the settings blob.
                kk = 0;
                nStep = 7;

                // Without a GNSS unit, or when the unit returns a null blob, an int 0 is written
                // and no bytes follow. A reader sees an empty blob either way, the same as a blob
                // of length 0.
                if (Model.Model.Instance.ApplicationManager.iSolvarix.GNSSUnit != null)
                {
                    nStep = 8;
                    buf =
                        Model.Model.Instance.ApplicationManager.iSolvarix.CoordinateSystem
                            .GetBrimetoCoordinateSystemSettings();
                    if (buf == null)
                    {
                        nStep = 15;
                        kk = 0;
                        Write(kk);
                        nStep = 16;
                    }
                    else
                    {
                        nStep = 9;
                        // Length before bytes. For example, a blob of 300 bytes writes the int 300
                        // and then 300 single bytes, 304 bytes in all.
                        Write(buf.Length);
                        nStep = 10;
                        Write(buf, buf.Length);
                        nStep = 11;
                    }
                }
                else
                {
                    nStep = 12;
                    Write(kk);
                    nStep = 13;
                }
            }

            nStep = 14;
            kk = 0;
            // Maps the enum to fixed codes 0 to 3, so the file does not depend on the enum's own
            // numeric values. Any other value falls through with kk still 0 and is therefore
            // stored the same as None.
            switch (_coordinateSystemManager.projectionreductionType)
            {
                case ProjectionReductionType.None:
                    kk = 0;
                    break;
                case ProjectionReductionType.BrimetoGeodeticLibrary_ProjectionOnly:
                    kk = 1;
                    break;
                case ProjectionReductionType.BrimetoGeodeticLibrary_Reduction1:
                    kk = 2;
                    break;
                case ProjectionReductionType.BrimetoGeodeticLibrary_Reduction2:
                    kk = 3;
                    break;
            }

            Write(kk);
            nStep = 15;
        }

        /// <summary>
        /// write a compact coord in the order surveyreader.ReadCompactCoord reads it back
        /// </summary>
        public void WriteCompactCoord(compact_coord c)
        {
            Write(c.x);
            Write(c.y);
            Write(c.z);
            Write(c.type);
        }

        /// <summary>
        /// Writes lat, lon and alt in that order. Unlike WriteCompactCoord there is no type field
        /// after them.
        /// </summary>
        public void WriteCompactEarthCoord(compact_earthcoord e)
        {
            Write(e.lat);
            Write(e.lon);
            Write(e.alt);
        }

        /// <summary>
        /// write a full coord: x, y and z as doubles, then the type
        /// </summary>
        private void writecoordrec(coord c)
        {
            Write(c.x);
            Write(c.y);
            Write(c.z);
            Write(c.type);
        }

        /// <summary>
        /// write a ground check record in the order surveyreader.ReadGPScheckrec reads it back
        /// </summary>
        private void writegpscheckobject(gpscheckrec g)
        {
            WriteEarthCoord(g.actcoord);
            Write(g.actualcheck);
            Write(g.avebas);
            Write(g.aveob);
            WriteEarthCoord(g.chkcoord);
            Write(g.hasactpos);
            Write(g.haschkpos);
            Write(g.maxcheck);
            Write(g.startsession);
        }

        /// <summary>
        /// write a calibration observation in the order surveyreader.ReadCalibobsrec reads it back
        /// </summary>
        private void writecalibrationobserrec(calibobsrec o)
        {
            // A null name is written as an empty string, because BinaryWriter rejects null. A
            // reader therefore gets back an empty name rather than null.
            Write(o.name ?? string.Empty);
            WriteEarthCoord(o.wgs84ell);
            writecoordrec(o.wgs84geo);
            // The calibration type enum is written as a 4-byte int, so renumbering that enum
            // changes how existing files are read back.
            Write((int)o.ctype);
            WriteEarthCoord(o.localell);
            writecoordrec(o.localgeo);
            writecoordrec(o.planecoord);
            writecoordrec(o.planecoordcal);
            Write(o.planecoordindex);
            Write(o.antht);
            // Exactly five quality values are written. wgs84qual must hold at least five entries
            // or the loop throws, and any entries beyond five are not saved.
            for (int i = 0; i < 5; i++)
            {
                Write(o.wgs84qual[i]);
            }
            writecoordrec(o.adjustcoord);
            writecoordrec(o.adjustcoordcal);
            writecoordrec(o.residual);
            Write(o.measuredcoordindex);
            Write(o.wt);
            Write(o.E);
            Write(o.RtxEpoch);
            Write(o.idtype);
        }

        /// <summary>
        /// Same field order as WriteCompactEarthCoord, lat, lon, alt; the two differ only in the
        /// record type they accept.
        /// </summary>
        public void WriteEarthCoord(earthcoord e)
        {
            Write(e.lat);
            Write(e.lon);
            Write(e.alt);
        }

        /// <summary>
        /// Only the plan extents are stored: x then y of mincoord, then x then y of maxcoord. The z
        /// and type of both corners are dropped.
        /// </summary>
        public void WriteBox(rboxrec b)
        {
            Write(b.mincoord.x);
            Write(b.mincoord.y);
            Write(b.maxcoord.x);
            Write(b.maxcoord.y);
        }

        /// <summary>
        /// write a text specification in the order surveyreader.Readtextspecification reads it
        /// back (the properties in alphabetical order, the two colours as ARGB ints)
        /// </summary>
        public void Writetextspecification(TextSpecification t)
        {
            // The three enum properties, Alignment, LineAlignment and Mode, are written as ints,
            // so renumbering those enums changes what earlier files read back as.
            Write((int)t.Alignment);
            Write(t.Angle);
            Writekolor(t.BackgroundColor);
            Write(t.Bold);
            Write(t.DataVersion);
            // FontName and Text may be null; each is written as an empty string so BinaryWriter
            // does not throw.
            Write(t.FontName ?? string.Empty);
            Writekolor(t.ForegroundColor);
            Write(t.Height);
            Write(t.Italic);
            Write((int)t.LineAlignment);
            Write((int)t.Mode);
            Write(t.Text ?? string.Empty);
            Write(t.Underline);
        }

        /// <summary>
        /// ToArgb packs alpha, red, green and blue into one int with alpha in the top byte; opaque
        /// pure red, for example, is 0xFFFF0000. A reader rebuilding the colour from this int gets
        /// the component values back but not a named colour's name.
        /// </summary>
        private void Writekolor(Kolor kolor)
        {
            Write(kolor.ToArgb());
        }

        /// <summary>
        /// Writes the count, then each value through the overload chosen by its runtime type. An
        /// item of any other type is logged as an error and nothing is written for it. A null list
        /// throws when its Count is read.
        /// </summary>
        private void WriteGisRecordValueModelList(List<GisRecordValueModel> gisRecordValueModelList)
        {
            Write(gisRecordValueModelList.Count);
            foreach (var gisRecordValueModel in gisRecordValueModelList)
            {
                switch (gisRecordValueModel)
                {
                    case GisRecordValueBoolModel boolModel:
                        WriteGisRecordValueModel(boolModel);
                        break;
                    case GisRecordValueLongModel intModel:
                        WriteGisRecordValueModel(intModel);
                        break;
                    case GisRecordValueDoubleModel doubleModel:
                        WriteGisRecordValueModel(doubleModel);
                        break;
                    case GisRecordValueStringModel stringModel:
                        WriteGisRecordValueModel(stringModel);
                        break;
                    default:
                        _diagnostics.CommonDiagnostics("surveywriter",
                            $"WriteGisRecordValueModelList: not possible to handle {gisRecordValueModel}",
                            DiagnosticsLevel.Error);
                        break;
                }
            }
        }

        /// <summary>
        /// Every typed value record starts with a tag byte: 1 for bool, 8 for long, 14 for double,
        /// 5 for string. The tag is raised by 100 when the value is null. Next comes the name and,
        /// only when a value is present, the value. Example: true named "X" writes 1, the name,
        /// then true. A null bool writes 101 and the name only.
        /// </summary>
        public void WriteGisRecordValueModel(GisRecordValueBoolModel gisRecordValueBoolModel)
        {
            byte thichilt = 1;

            var bits = gisRecordValueBoolModel.Value;
            if (!bits.HasValue)
                thichilt += 100;

            Write(thichilt);
            Write(gisRecordValueBoolModel.Name);

            if (bits.HasValue)
                Write(bits.Value);
        }

        /// <summary>
        /// Long value record: tag 8, or 108 with no value bytes when Value has no value.
        /// </summary>
        public void WriteGisRecordValueModel(GisRecordValueLongModel gisRecordValueLongModel)
        {
            byte thichilt = 8;

            var bits = gisRecordValueLongModel.Value;
            if (!bits.HasValue)
                thichilt += 100;

            Write(thichilt);
            Write(gisRecordValueLongModel.Name);

            if (bits.HasValue)
                Write(bits.Value);
        }

        /// <summary>
        /// Double value record: tag 14, or 114 with no value bytes when Value has no value.
        /// </summary>
        public void WriteGisRecordValueModel(GisRecordValueDoubleModel gisRecordValueDoubleModel)
        {
            byte thichilt = 14;

            var bits = gisRecordValueDoubleModel.Value;
            if (!bits.HasValue)
                thichilt += 100;

            Write(thichilt);
            Write(gisRecordValueDoubleModel.Name);

            if (bits.HasValue)
                Write(bits.Value);
        }

        /// <summary>
        /// For strings, null is the missing case, so an empty string still counts as a present
        /// value: tag 5, the name, then a zero-length string. Only null gives tag 105 with nothing
        /// after the name.
        /// </summary>
        public void WriteGisRecordValueModel(GisRecordValueStringModel gisRecordValueStringModel)
        {
            byte thichilt = 5;

            string stringNull = gisRecordValueStringModel.Value;
            if (stringNull == null)
                thichilt += 100;

            Write(thichilt);
            Write(gisRecordValueStringModel.Name);

            if (gisRecordValueStringModel.Value != null)
                Write(gisRecordValueStringModel.Value);
        }

        /// <summary>
        /// Writes an escode record in three parts: the definition (names, feature type, default
        /// graphic, symbol settings and flags), then the placement state with its current points
        /// and undo history, and finally the attached GIS record, only when bit 256 of Flagholder
        /// is set. The reader must test the same bit to know whether the GIS part follows.
        /// </summary>
        public void WriteCompactEscode(compact_escode ce)
        {
            int i = 0;
            short cgind = 0;
            Write(ce.definition.Name);
            Write(ce.definition.LayerName);
            Write(ce.definition.StyleName);
            Write(ce.definition.AreaStyleName);
            Write(ce.definition.GISname);
            // FeatureType, DefaultGraphic and the graphic kinds further down are cast to short, so
            // each takes two bytes whatever the enum's underlying type is.
            cgind = (short) ce.definition.FeatureType;
            Write(cgind);
            cgind = (short) ce.definition.DefaultGraphic;
            Write(cgind);
            Write(ce.definition.SymbolName);
            Write(ce.definition.SymbolHeight);
            Write(ce.definition.SymbolWidth);
            Write(ce.definition.SymbolRotation);
            Write(ce.definition.DefaultPointCode);
            Write(ce.definition.AdjustAfterPlace);
            i = ce.Flagholder;
            Write(i);
            Write(ce.uniqueID);
            Write(ce.remainingnodes);
            int previousIndex = ce.previousgfxindex;
            Write(previousIndex);
            Write(ce.redogfxindex);
            Write(ce.undoindex);
            Write(ce.extend_gfx);
            Write(ce.extend_node);
            Write(ce.MemPointsPlaced);
            cgind = (short) ce.currentgraphic;
            Write(cgind);
            Write(ce.currentPointCode);
            // Each point is written as its node index followed by its graphic kind as a short,
            // after a count of points.
            Write(ce.points.Count);
            foreach (var ep in ce.points)
            {
                Write(ep.NodeIndex);
                cgind = (short) ep.Graphic;
                Write(cgind);
            }

            //Now deal with history array....
            Write(ce.history.Count);
            // For each history entry: the snapshot count and its points in the same node-and-short
            // form, then Remaining, the graphic type as a short, and the three extendinfo fields.
            foreach (var ch in ce.history)
            {
                Write(ch.TheSnapshotList.Count); //the count in the infoholder...

                foreach (var ep in ch.TheSnapshotList)
                {
                    Write(ep.NodeIndex);
                    cgind = (short) ep.Graphic;
                    Write(cgind);
                }

                Write(ch.Remaining);
                cgind = (short) ch.GraphicType;
                Write(cgind);
                Write(ch.extendinfo.graphicIndex);
                Write(ch.extendinfo.nodeIndex);
                Write(ch.extendinfo.endnode);
            }

            // 256 is bit 8 of Flagholder; for example, 0x0101 includes the GIS block and 0x0001
            // does not. GisRecordModel is only read when this bit is set.
            if ((ce.Flagholder & 256) != 0)
            {
                Write(ce.GisRecordModel.TableName);
                Write(ce.GisRecordModel.SolvarixId);
                Write(ce.GisRecordModel.SolvarixGraphicIdList.Count);
                foreach (int i1 in ce.GisRecordModel.SolvarixGraphicIdList)
                {
                    Write(i1);
                }

                // The deleted state is written as an int, followed by the Guid as 16 raw bytes.
                Write((int) ce.GisRecordModel.SolvarixDeleted);
                Write(ce.GisRecordModel.SolvarixGuid);
                // A null or empty ETag is written as an empty string, so the reader always finds a
                // string at this position.
                var solvarixETag = string.IsNullOrEmpty(ce.GisRecordModel.SolvarixETag)
                    ? string.Empty
                    : ce.GisRecordModel.SolvarixETag;
                Write(solvarixETag);
                WriteGisRecordValueModelList(ce.GisRecordModel.GisRecordValueList);
            }
        }

        /// <summary>
        /// Uses the same layout as WriteCompactEscode from Flagholder through the history, but
        /// without the definition fields in front and without the GIS block, even when bit 256 is
        /// set. A reader has to know which of the two record kinds it is reading.
        /// </summary>
        public void WriteCompactEscodeUpdate(compact_escodeupdate ce)
        {
            int i = ce.Flagholder;
            short cgind = 0;
            Write(i);
            Write(ce.uniqueID);
            Write(ce.remainingnodes);
            Write(ce.previousgfxindex);
            Write(ce.redogfxindex);
            Write(ce.undoindex);
            Write(ce.extend_gfx);
            Write(ce.extend_node);
            Write(ce.MemPointsPlaced);
            cgind = (short) ce.currentgraphic;
            Write(cgind);
            Write(ce.currentPointCode);
            Write(ce.points.Count);
            foreach (var ep in ce.points)
            {
                Write(ep.NodeIndex);
                cgind = (short) ep.Graphic;
                Write(cgind);
            }

            //Now deal with history array....
            Write(ce.history.Count);
            foreach (var ch in ce.history)
            {
                Write(ch.TheSnapshotList.Count); //the count in the infoholder...

                foreach (var ep in ch.TheSnapshotList)
                {
                    Write(ep.NodeIndex);
                    cgind = (short) ep.Graphic;
                    Write(cgind);
                }

                Write(ch.Remaining);
                cgind = (short) ch.GraphicType;
                Write(cgind);
                Write(ch.extendinfo.graphicIndex);
                Write(ch.extendinfo.nodeIndex);
                Write(ch.extendinfo.endnode);
            }
        }

        /// <summary>
        /// Writes a point record: the numeric point number (or -999 for alphanumeric numbering),
        /// node index, code, key, the three notes only when SupportsCodePlus3Notes is set, the
        /// string list, and the point-number string last. Reader and writer must agree on both
        /// flags, since they change which fields are present.
        /// </summary>
        public void Writepointdatarec(pointdatarec pdr, bool SupportsCodePlus3Notes, bool IsAlphanumeric)
        {
            // A null number string is replaced by an empty one on pdr, so the final Write of the
            // string does not throw.
            if (pdr.point_number_string == null)
                pdr.point_number_string = string.Empty;

            // With numeric numbering, point_number is refreshed from the string only when the text
            // left by RemoveNonNumeric parses as a long. Otherwise, including for an empty string,
            // the existing point_number is written unchanged. With alphanumeric numbering the long
            // -999 is written in its place, and the identifier is read from point_number_string at
            // the end.
            if (!IsAlphanumeric)
            {
                if (long.TryParse(pdr.point_number_string.RemoveNonNumeric(), out var l))
                    pdr.point_number = l;

                Write(pdr.point_number);
            }
            else
                Write(-999L);

            Write(pdr.node_index);
            Write(pdr.point_code);
            Write(pdr.point_key);
            if (SupportsCodePlus3Notes)
            {
                Write(pdr.note1);
                Write(pdr.note2);
                Write(pdr.note3);
            }

            // Passed by ref to the field; a null list is written as count 0.
            writestringlist(ref pdr.strings);
            Write(pdr.point_number_string);
        }

        /// <summary>
        /// Writes a calculation record field by field in a fixed order: base coordinate and local
        /// base, then the scalar settings, the centroid, five check values, the type as an int,
        /// then geoid values, the check record, nine parameters, s0 and nine standard deviations.
        /// The fixed loop counts need chkdata to hold at least five entries and pars and sdpars at
        /// least nine.
        /// </summary>
        private void writegpscalculationobject(gpscalculationrec ace)
        {
            int i = 0, j = 0;
            WriteEarthCoord(ace.basecoord);

            writecoordrec(ace.baselocal);
            Write(ace.basepos);
            Write(ace.calcht);
            writecoordrec(ace.centroid);

            for (i = 0; i < 5; i++)
            {
                Write(ace.chkdata[i]);
            }

            Write((int) ace.ctype);
            Write(ace.currentsessionindex);
            Write(ace.exponent);
            Write(ace.geoidhtapprox);
            Write(ace.geoidstatus);
            writegpscheckobject(ace.gpscheck);
            Write(ace.nachbar);
            Write(ace.name);

            for (j = 0; j < 9; j++)
            {
                Write(ace.pars[j]);
            }

            Write(ace.s0);

            for (i = 0; i < 9; i++)
            {
                Write(ace.sdpars[i]);
            }

            Write(ace.usedefht);
            Write(ace.validparams);
        }

        /// <summary>
        /// Writes the calculation record, then the observation count, then each observation in list
        /// order. An empty list writes count 0 with no observations after it.
        /// </summary>
        private void writecalibrationobject(gpscalibrec acf)
        {
            int i = 0;
            calibobsrec tmpcalibobsrec;

            writegpscalculationobject(acf.gcal);
            Write(acf.obs.Count);

            for (i = 0; i < acf.obs.Count; i++)
            {
                tmpcalibobsrec = acf.obs[i];
                writecalibrationobserrec(tmpcalibobsrec);
            }
        }

        /// <summary>
        /// Maps the records in order, one model each. A record of an unhandled type becomes a null
        /// entry rather than being dropped, so the list length always matches the input.
        /// </summary>
        private List<BaseConstructionModel> ConstructionPropertiesListToConstructionModelList(
            List<ConstructRec> constructRecords)
        {
            return constructRecords.Select(ParseBaseConstructionModel).ToList();
        }

        /// <summary>
        /// Copies the fields of the matching ConstructRec subtype into its model. Cases are tested
        /// top to bottom, so a type derived from one listed earlier would take that earlier branch.
        /// Any other type returns null, and so does a null record, since type patterns never match
        /// null.
        /// </summary>
        private BaseConstructionModel ParseBaseConstructionModel(ConstructRec forParse)
        {
            switch (forParse)
            {
                case ConstructParallel constructParallel:
                    var parallelModel = new ParallelConstructionModel
                    {
                        NodeIndex1 = constructParallel.NodeIndex1, NodeIndex2 = constructParallel.NodeIndex2,
                        NodeIndex3 = constructParallel.NodeIndex3, Offset = forParse.Offset,
                        SenseCount = constructParallel.SenseCount, ConstructionType = constructParallel.ConstructType
                    };

                    return parallelModel;
                case ConstructOblique constructOblique:
                    var obliqueModel = new ObliqueConstructionModel
                    {
                        NodeIndex1 = constructOblique.NodeIndex1, NodeIndex2 = constructOblique.NodeIndex2,
                        NodeIndex3 = constructOblique.NodeIndex3, Offset = constructOblique.Offset,
                        SenseCount = constructOblique.SenseCount, MidPoint = constructOblique.MidPoint,
                        Angle = constructOblique.Angle, ConstructionType = constructOblique.ConstructType
                    };
                    return obliqueModel;
                case ConstructNormal constructNormal:
                    var normalModel = new NormalConstructionModel
                    {
                        NodeIndex1 = constructNormal.NodeIndex1, NodeIndex2 = constructNormal.NodeIndex2,
                        NodeIndex3 = constructNormal.NodeIndex3, Offset = constructNormal.Offset,
                        SenseCount = constructNormal.SenseCount, MidPoint = constructNormal.MidPoint,
                        ConstructionType = constructNormal.ConstructType
                    };
                    return normalModel;
                case ConstructBearing constructBearing:
                    // The bearing model takes only NodeIndex1, NodeIndex3 and Angle; no NodeIndex2
                    // is copied for this kind.
                    var bearingModel = new BearingConstructionModel()
                    {
                        NodeIndex1 = constructBearing.NodeIndex1,
                        NodeIndex3 = constructBearing.NodeIndex3,
                        Angle = constructBearing.Angle,
                        ConstructionType = constructBearing.ConstructType
                    };
                    return bearingModel;
                case ConstructCircle3 constructCircle3:
                    var circle3Model = new Circle3ConstructionModel
                    {
                        NodeIndex1 = constructCircle3.NodeIndex1, NodeIndex2 = constructCircle3.NodeIndex2,
                        NodeIndex3 = constructCircle3.NodeIndex3, ConstructionType = constructCircle3.ConstructType
                    };
                    return circle3Model;
                case ConstructCircle2 constructCircle2:
                    var circle2Model = new Circle2ConstructionModel
                    {
                        NodeIndex1 = constructCircle2.NodeIndex1, NodeIndex2 = constructCircle2.NodeIndex2,
                        Radius = constructCircle2.Radius, SenseCount = constructCircle2.SenseCount,
                        ConstructionType = constructCircle2.ConstructType
                    };
                    return circle2Model;
                case ConstructCircle1 constructCircle1:
                    var circle1Model = new Circle1ConstructionModel
                    {
                        NodeIndex1 = constructCircle1.NodeIndex1, NodeIndex2 = constructCircle1.NodeIndex2,
                        Radius = constructCircle1.Radius, ConstructionType = constructCircle1.ConstructType
                    };
                    return circle1Model;
                // The point model takes only NodeIndex1 besides the construction type.
                case ConstructPoint constructPoint:
                    var pointModel = new PointConstructionModel
                        {NodeIndex1 = constructPoint.NodeIndex1, ConstructionType = constructPoint.ConstructType};
                    return pointModel;
            }

            return null;
        }

        /// <summary>
        /// Casts each item of the collection to verifyobject, which throws InvalidCastException if
        /// any item is of another type. Each item is then mapped together with its checks, keeping
        /// their order.
        /// </summary>
        private List<VerifyObjectModel> VerifyCollectionToVerifyObjectModelList(StoreWrapper.verifycollection vc)
        {
            var verifyObjectModelList = new List<VerifyObjectModel>();
            verifyObjectModelList.AddRange(vc.Cast<verifyobject>().Select(ParseVerifyObjectModel).ToList());

            return verifyObjectModelList;
        }

        private VerifyObjectModel ParseVerifyObjectModel(verifyobject vo)
        {
            var verifyObjectModel = new VerifyObjectModel()
            {
                IncludePin = vo.includepin,
                NodeIndex = vo.nodeindex,
                VerifyCheckRecordModels = vo.checks.Select(ParseVerifyCheckRecordModel).ToList()
            };
            return verifyObjectModel;
        }

        private VerifyCheckRecordModel ParseVerifyCheckRecordModel(verifycheckrec vcr)
        {
            var verifyCheckRecordModel = new VerifyCheckRecordModel()
            {
                A1 = vcr.a1,
                A2 = vcr.a2,
                B = vcr.b,
                C = vcr.c,
                FlagType = vcr.flagtype,
                Include = vcr.include,
                NodeIndex = vcr.nodeindex,
                Mode = vcr.acceptmode
            };
            return verifyCheckRecordModel;
        }

        /// <summary>
        /// Walks the 24 node lists by index, casting each index to PointType, so the result is
        /// grouped by type in index order rather than interleaved. Lists for baserec, and for
        /// indexes with no case here, are skipped. Each case casts all its nodes to the matching
        /// class, so a node of another class in that list throws.
        /// </summary>
        private List<BaseNodeModel> ParseNodeList(StoreWrapper wrap)
        {
            var nodeModels = new List<BaseNodeModel>();
            for (int i = 0; i < 24; i++)
            {
                List<basenode> tnode = wrap.NODE_GetList(i);
                if (0 < tnode.Count)
                {
                    switch ((PointType) i)
                    {
                        case PointType.baserec:
                            break;
                        case PointType.Bearing:
                            var bearingModelList =
                                tnode.Cast<bearingnode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(bearingModelList);
                            break;
                        case PointType.Bilateration:
                            var bilaterationModelList =
                                tnode.Cast<bilatnode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(bilaterationModelList);
                            break;
                        case PointType.Chain:
                            var chainAndOffsetModelList =
                                tnode.Cast<chainnode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(chainAndOffsetModelList);
                            break;
                        case PointType.Normal:
                            var normalModelList =
                                tnode.Cast<normalnode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(normalModelList);
                            break;
                        case PointType.Construct:
                            var constructNodeModelList =
                                tnode.Cast<constructnode>().Select(ParseConstructNodeModel).ToList();
                            nodeModels.AddRange(constructNodeModelList);
                            break;
                        case PointType.Extend:
                            var extendNodeModelList =
                                tnode.Cast<extendnode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(extendNodeModelList);
                            break;
                        case PointType.HiddenPoint:
                            var hiddenNodeModelList =
                                tnode.Cast<hiddenpointnode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(hiddenNodeModelList);
                            break;
                        case PointType.FreeNode:
                            var freeNodeModelList =
                                tnode.Cast<freenode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(freeNodeModelList);
                            break;
                        // GNSS and total-station nodes go through the two-argument Parse with null
                        // as the second argument; the other kinds use the one-argument form.
                        case PointType.GNSS:
                            var gnssNodeModelList = tnode.Cast<gpsnode>()
                                .Select(gnssNode => Parser.Parse(gnssNode, null))
                                .ToList();
                            nodeModels.AddRange(gnssNodeModelList);
                            break;
                        case PointType.Resection:
                            var resectionNodeModelList =
                                tnode.Cast<resnode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(resectionNodeModelList);
                            break;
                        case PointType.TotalStation:
                            var totalStationModelList = tnode.Cast<totstnnode>()
                                .Select(totalStationNode => Parser.Parse(totalStationNode, null)).ToList();
                            nodeModels.AddRange(totalStationModelList);
                            break;
                        case PointType.VerifyGPS:
                            var verifyGnssNodeModelList =
                                tnode.Cast<verifygpsnode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(verifyGnssNodeModelList);
                            break;
                        case PointType.VerifyTotalStaion:
                            var verifyTotalStationNodeModelList =
                                tnode.Cast<verifytotstnnode>().Select(Parser.Parse).ToList();
                            nodeModels.AddRange(verifyTotalStationNodeModelList);
                            break;
                    }
                }
            }

            return nodeModels;
        }

        /// <summary>
        /// Parses the common node fields, then attaches both construction models. A null con1 or
        /// con2 gives a null model, because ParseBaseConstructionModel returns null for null input.
        /// </summary>
        private ConstructNodeModel ParseConstructNodeModel(constructnode constructNode)
        {
            var constructNodeModel = Parser.Parse<ConstructNodeModel>(constructNode);
            constructNodeModel.ConstructionModel1 = ParseBaseConstructionModel(constructNode.con1);
            constructNodeModel.ConstructionModel2 = ParseBaseConstructionModel(constructNode.con2);
            return constructNodeModel;
        }

        private List<DimensionModel> DimensionListToDimentionModelList(List<Dimensions> dimensionListToConvert)
        {
            return dimensionListToConvert.Select(ParseDimensionsModel).ToList();
        }

        /// <summary>
        /// The dimension's nodes are stored as the strings their ToString returns, in the same
        /// order as they appear in Nodes.
        /// </summary>
        private DimensionModel ParseDimensionsModel(Dimensions dimensionsToParse)
        {
            var dimensionModel = new DimensionModel()
            {
                DimensionsType = dimensionsToParse.DimensionType,
                Value1 = dimensionsToParse.Value1,
                Value2 = dimensionsToParse.Value2,
                Sd1 = dimensionsToParse.Sd1,
                Sd2 = dimensionsToParse.Sd2,
                Special = dimensionsToParse.Nodes.Select(x => x.ToString()).ToList()
            };
            return dimensionModel;
        }

        /// <summary>
        /// The session is taken from the GNSS settings manager, not from the store; the records are
        /// mapped in list order.
        /// </summary>
        private GnssCalibrationModel ParseGnssCalibrationModel(List<gpscalibrec> gpscalibrecs)
        {
            return new GnssCalibrationModel
            {
                GnssCalibrationSession = _gnssSettingManager.gpscalibsession,
                GnssCalibrationRecordModels = gpscalibrecs.Select(ParseGpsCalibrationRecordModel).ToList()
            };
        }

        private GnssCalibrationRecordModel ParseGpsCalibrationRecordModel(gpscalibrec gpsCalibrationRecord)
        {
            return new GnssCalibrationRecordModel
            {
                GnssCalculationRecord = ParseGpsCalculationRecordModel(gpsCalibrationRecord.gcal),
                CalibrationObsRecords =
                    gpsCalibrationRecord.obs.Select(ParseCalibrationObsRecordModel).ToList()
            };
        }

        private CalibrationObsRecordModel ParseCalibrationObsRecordModel(calibobsrec calibobsrec)
        {
            return new CalibrationObsRecordModel
            {
                AdjustCoordinate = Parser.Parse(calibobsrec.adjustcoord),
                AdjustCoordinateCal = Parser.Parse(calibobsrec.adjustcoordcal),
                AntennaHeight = calibobsrec.antht,
                CalibratoinType = calibobsrec.ctype,
                E = calibobsrec.E,
                IdType = calibobsrec.idtype,
                LocalEll = Parser.Parse(calibobsrec.localell),
                LocalGeo = Parser.Parse(calibobsrec.localgeo),
                Name = calibobsrec.name,
                PlaneCoordinate = Parser.Parse(calibobsrec.planecoord),
                PlaneCoordinateCal = Parser.Parse(calibobsrec.planecoordcal),
                PlaneCoordinateIndex = calibobsrec.planecoordindex,
                Residual = Parser.Parse(calibobsrec.residual),
                Wgs84Ell = Parser.Parse(calibobsrec.wgs84ell),
                Wgs84Geo = Parser.Parse(calibobsrec.wgs84geo),
                Wgs84Quality = calibobsrec.wgs84qual.ToList(),
                Wt = calibobsrec.wt,
                MeasuredCoordinateIndex = calibobsrec.measuredcoordindex
            };
        }


        private GnssCalculationRecordModel ParseGpsCalculationRecordModel(gpscalculationrec gpscalculationRecord)
        {
            return new GnssCalculationRecordModel
            {
                BaseCoordinate = Parser.Parse(gpscalculationRecord.basecoord),
                BaseLocal = Parser.Parse(gpscalculationRecord.baselocal),
                BasePosition = gpscalculationRecord.basepos,
                Calcht = gpscalculationRecord.calcht,
                Centroid = Parser.Parse(gpscalculationRecord.centroid),
                CheckData = gpscalculationRecord.chkdata.ToList(),
                CalibrationType = gpscalculationRecord.ctype,
                CurrentSessionIndex = gpscalculationRecord.currentsessionindex,
                Exponent = gpscalculationRecord.exponent,
                GeoidHeightApprox = gpscalculationRecord.geoidhtapprox,
                GeoidStatus = gpscalculationRecord.geoidstatus,
                GnssCheckRecord = ParseGpsCheckRecordModel(gpscalculationRecord.gpscheck),
                Nachbar = gpscalculationRecord.nachbar,
                Name = gpscalculationRecord.name,
                Parameters = gpscalculationRecord.pars.ToList(),
                S0 = gpscalculationRecord.s0,
                SdParameters = gpscalculationRecord.sdpars.ToList(),
                UserDefinedHeight = gpscalculationRecord.usedefht,
                ValidParameters = gpscalculationRecord.validparams
            };
        }

        private GnssCheckRecordModel ParseGpsCheckRecordModel(gpscheckrec gpscheckrecord)
        {
            return new GnssCheckRecordModel()
            {
                ActCoordinate = Parser.Parse(gpscheckrecord.actcoord),
                ActualCheck = gpscheckrecord.actualcheck,
                AveBas = gpscheckrecord.avebas,
                AveOb = gpscheckrecord.aveob,
                ChkCoordinate = Parser.Parse(gpscheckrecord.chkcoord),
                HasActPos = gpscheckrecord.hasactpos,
                HasChkPos = gpscheckrecord.haschkpos,
                MaxCheck = gpscheckrecord.maxcheck,
                StartSession = gpscheckrecord.startsession
            };
        }

        /// <summary>
        /// Writes the int 1, then the index, then the selected calibration, but only when
        /// calibindex lies inside the list. For example, with three records, index 2 is written,
        /// while index 3 or -1 writes nothing at all, not even the 1. The output then ends after
        /// the settings block.
        /// </summary>
        private void WriteGpsCalibrationRecord(List<gpscalibrec> acc, int calibindex)
        {
            gpscalibrec tmpgpscalibrec;
            int i = acc.Count;
            if (calibindex < 0) return;
            if (calibindex >= i) return;

            Write(1);
            Write(calibindex);

            tmpgpscalibrec = acc[calibindex]; //this holds the actual calibration record (only one per file).
            writecalibrationobject(tmpgpscalibrec); //write this to file for reading back later.
        }

        /// <summary>
        /// Skips entries with a null or empty FileName; the others keep their order and
        /// CapsuleType.
        /// </summary>
        private List<MediaFileModel> ParseCapsuleToMediaFileList()
        {
            var mediaFileModelList = new List<MediaFileModel>();
            foreach (var capsule in _namedFileList)
            {
                if (string.IsNullOrEmpty(capsule.FileName)) continue;
                var mediaFileModel = new MediaFileModel()
                {
                    FileName = capsule.FileName,
                    CapsuleType = capsule.CapsuleType
                };
                mediaFileModelList.Add(mediaFileModel);
            }

            return mediaFileModelList;
        }

        private SurveyIdentificationModel ParseSurveyIdentification(store store)
        {
            return new SurveyIdentificationModel
            {
                SurveyId = store.SurveyId,
                EpsgName = store.EpsgName,
                IsAndroidProject = store.IsAndroidProject
            };
        }

        private TransformationBlockModel ParseTransformationBlockModel(store store)
        {
            return new TransformationBlockModel()
            {
                TransformationEnabled = store.WRAP.TransformationEnabled,
                Transformation = ParseGpsCalibrationRecordModel(store.WRAP.Transformation)
            };
        }

        private NewDtmSetBlockModel ParseNewDtmSetBlockModel(store store)
        {
            return null;
        }

        private SectionViewListBlockModel ParseSectionViewListBlockModel(store store)
        {
            return null;
        }

        /// <summary>
        /// Selected lists the Name of each entry in the table selection store's RawList, in that
        /// list's order.
        /// </summary>
        private GisFieldSelectionMk1BlockModel ParseGisFieldSelectionMk1BlockModel(store store)
        {
            var gisFieldSelectionMk1BlockModel = new GisFieldSelectionMk1BlockModel()
            {
                ColumnName = store.GPN_ColumnName,
                Selected = store.GPN_TableSelectionStore.RawList.Select(x => x.Name).ToList()
            };
            return gisFieldSelectionMk1BlockModel;
        }

        /// <summary>
        /// Always builds four entries in this order: section views, DTM set, transformation, GIS
        /// field selection. The first two builders return null, so those two entries are null.
        /// </summary>
        private List<BaseBlockModel> ParseBlockModelList(store store)
        {
            return new List<BaseBlockModel>()
            {
                ParseSectionViewListBlockModel(store), ParseNewDtmSetBlockModel(store),
                ParseTransformationBlockModel(store), ParseGisFieldSelectionMk1BlockModel(store),
            };
        }

        /// <summary>
        /// Builds the container in a first try and writes it in a second, reporting each phase to
        /// SaveProjectDiagnostics as running, then finished or error. It does not use the stream
        /// from open; PdnFileWorker writes to outputFileName itself. A failure while gathering
        /// shows a warning with nStep and calls close, while a failure while writing is only
        /// logged. Returns true only when WriteAll completes.
        /// </summary>
        public bool WriteSurvey(store store, bool SDNformat)
        {
            bool ret = false;
            string mess = null;
            ProjectDataContainer projectDataContainer = new ProjectDataContainer();
            try
            {
                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>()
                {
                    {"FileType", "pdn"},
                    {"Action", "fetching data"},
                    {"Status", "running"}
                });
                nStep = 2;
                // A reported step of 2 means that creating the projection model failed; 15 means
                // that a later gathering step did.
                projectDataContainer.ProjectionProperty = CreateProjectionPropertyModel();

                nStep = 15;
                projectDataContainer.SurveyStaticProperty = store.SurveyStaticPropertyModel;
                projectDataContainer.ObservationExtraPropertyModel = store.ObservationExtraPropertyModel;
                projectDataContainer.ObservationExtraPropertyModelList
                    .AddRange(store.ObservationExtraPropertyModelList);
                projectDataContainer.SymbolModelList.AddRange(store.SymbolModelList);

                // In SDN format only the symbols are written, by a PdnFileWorker that is never
                // given the container. The method returns true or false here, and the second phase
                // does not run.
                if (SDNformat)
                {
                    ret = false;
                    try
                    {
                        PdnFileWorker pdnFileWorker = new PdnFileWorker(_diagnostics, _folderProvider, outputFileName);
                        pdnFileWorker.WriteAllSymbols();
                    }
                    catch (Exception ex)
                    {
                        _diagnostics.CommonDiagnostics(ex, "Saving symbols failed",
                            DiagnosticsLevel.Error);
                        ret = false;
                        return ret;
                    }

                    ret = true;
                    return ret;
                }

                projectDataContainer.GroupModelList.AddRange(store.GroupModelList);
                projectDataContainer.LayerModelList.AddRange(store.LayerModelList);
                projectDataContainer.StyleModelList.AddRange(store.StyleModelList);
                // Node models arrive grouped by PointType in the order ParseNodeList walks the
                // type indexes.
                projectDataContainer.NodeList.AddRange(ParseNodeList(store.WRAP));
                projectDataContainer.VerifyObjectList.AddRange(
                    VerifyCollectionToVerifyObjectModelList(store.WRAP.VERI_GetList));
                projectDataContainer.GraphicModelList.AddRange(store.WRAP.GFX_GetList
                    .Select(Brimeto.Solvarix.ModelTransistion.Parser.Parse).ToList());
                projectDataContainer.BaseConstructionModelList.AddRange(
                    ConstructionPropertiesListToConstructionModelList(store.WRAP.CNST_GetList));
                projectDataContainer.GnssCalibrationModel = ParseGnssCalibrationModel(store.WRAP.CAL_GetList);
                // PointData is only filled when the store has a point system; otherwise the
                // container keeps its default value.
                if (store.Pointsystem != null)
                {
                    projectDataContainer.PointData = store.Pointsystem.SavePointData();
                }

                projectDataContainer.MediaFileList.AddRange(ParseCapsuleToMediaFileList());

                // The background map settings come from static ApplicationManager fields, not from
                // the store being written.
                projectDataContainer.MapBackground = new MapBackgroundModel()
                {
                    BackgroundMapDir = ApplicationManager.backgroundmapdir,
                    BackgroundDMapDir = ApplicationManager.backgroundDmapdir,
                    MosaicLeafName = ApplicationManager.mosaicLeafname
                };
                projectDataContainer.BlockModelList.AddRange(ParseBlockModelList(store));
                projectDataContainer.Wms = store.MapViewWmsModel;
                projectDataContainer.RtxSettings = store.TectonicPlate;
                projectDataContainer.SurveyIdentification = ParseSurveyIdentification(store);
                projectDataContainer.RtcmOnlineTransformation = ParseRtcmOnlineTransformationModel(store);
                projectDataContainer.HeXmlFileName = store.FileName_HeXML;
                projectDataContainer.ResidualDistributionType =
                    Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.distributionOfResiduals;
                projectDataContainer.DimensionModelList.AddRange(
                    DimensionListToDimentionModelList(store.WRAP.DIM_GetList));

                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>()
                {
                    {"FileType", "pdn"},
                    {"Action", "fetching data"},
                    {"Status", "finished"},
                });
            }
            catch (Exception ex)
            {
                // The exception is serialized to JSON with Newtonsoft so the diagnostics record
                // carries its full details.
                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>()
                {
                    {"FileType", "pdn"},
                    {"Action", "fetching data"},
                    {"Status", "error"},
                    {"Exception", JsonConvert.SerializeObject(ex)},
                });
                _diagnostics.CommonDiagnostics(
                    nameof(WriteSurvey),
                    "[" + nStep.ToString() + "] An exception: " + ex.Message +
                    " has been raised during a survey write to storage volume... write aborted",
                    DiagnosticsLevel.Error);
                mess = "[" + nStep.ToString() + "] An exception: " + ex.Message +
                       " has been raised during a survey write to storage volume... write aborted";
                _solvarix.messx_SimpleWarning(mess, LanguageManager.GetTrText("ApplicationName"));
                // close only releases streams that are open; nothing in this gathering phase opens
                // one.
                close();
                ret = false;
                return ret;
            }

            //write or stream the model

            try
            {
                // A new worker for the same file. WriteAll takes everything from
                // ProjectDataContainer, so the container must be assigned before WriteAll runs.
                PdnFileWorker pdnFileWorker = new PdnFileWorker(_diagnostics, _folderProvider, outputFileName);
                pdnFileWorker.ProjectDataContainer = projectDataContainer;

                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>()
                {
                    {"FileType", "pdn"},
                    {"Action", "writing file"},
                    {"Status", "running"}
                });
                pdnFileWorker.WriteAll();
                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>()
                {
                    {"FileType", "pdn"},
                    {"Action", "writing file"},
                    {"Status", "finished"}
                });
            }
            catch (Exception ex)
            {
                // Write errors are logged and recorded in the diagnostics, then false is returned
                // with no warning shown to the user.
                _diagnostics.CommonDiagnostics(ex, "Saving pdn failed",
                    DiagnosticsLevel.Error);
                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>()
                {
                    {"FileType", "pdn"},
                    {"Action", "writing file"},
                    {"Status", "error"},
                    {"Exception", JsonConvert.SerializeObject(ex)}
                });
                ret = false;
                return ret;
            }

            return true;
        }

        private RtcmOnlineTransformationModel ParseRtcmOnlineTransformationModel(store store)
        {
            return new RtcmOnlineTransformationModel()
            {
                FileName = store.FileNameRTCMOnlineTransformation,
                UseRtcmOnlineTransformation = store.UseRTCMOnlineTrafo
            };
        }


        /// <summary>
        /// Writes a calibration file: the 4002 header, the GNSS settings block with
        /// includeengineset true, and the record at calibIndex. Returns false without writing when
        /// the file cannot be opened. Any exception while writing shows a warning with nStep and
        /// closes the file. The file is created new each time, so earlier content is replaced.
        /// </summary>
        public bool WriteCalibration(store st, int calibIndex)
        {
            bool ret = false;
            string mess = null;
            nStep = 0;
            if (!open())
            {
                return false;
            }

            nStep = 1;
            // Runs before the try, so an exception from it reaches the caller directly instead of
            // producing the warning below.
            st.EnsureDataIntegrity();
            try
            {
                nStep = 2;
                writeheader();
                writegpssettings(true);
                nStep = 15;
                nStep = 28;
                // When calibIndex is outside the list, nothing is written here and the file holds
                // only the header and settings block.
                WriteGpsCalibrationRecord(st.WRAP.CAL_GetList, calibIndex);
            }
            catch (Exception ex)
            {
                mess = "[" + nStep.ToString() + "] An exception: " + ex.Message +
                       " has been raised during a survey write to storage volume... write aborted";

                Model.Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(mess,
                    LanguageManager.GetTrText("ApplicationName"));
                close();
                ret = false;
                return ret;
            }

            // Flushes the BinaryWriter and closes the file, so all bytes written above are on disk
            // before true is returned.
            close();

            return (true);
        }
    }
}
