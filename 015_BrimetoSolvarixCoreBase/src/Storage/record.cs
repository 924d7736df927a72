/*
 * Defines recorder items that mark where an import or a process starts and ends, plus a
 * configuration pack. Each item can be built live, read back from a surveyreader, written with
 * SaveItem, described and replayed. The base class reads and writes its common part first, and
 * each reader constructor must then take the remaining fields in exactly the order SaveItem writes
 * them. The marker items change nothing on replay and return false. The config pack keeps bit
 * flags in packtype, and those flags decide which sections are read, written, described and
 * applied on replay.
 */
namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Holds the imported file name in thedata and the import ID in indexval. Both are stored after
    /// the base part.
    /// </summary>
    public class recorder_importstart : recorderitem
    {
        public recorder_importstart(string impFilename, int importID) : base(recorderitemtype.importstart, impFilename, importID) { }

        public recorder_importstart(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.importstart;
            // The order is string, then integer, which matches SaveItem. Swapping these would
            // misread every later item in the stream.
            thedata = sr.ReadString();
            indexval = sr.ReadInteger();
        }

        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);

            // thedata is cast to string so that the string form is written, which pairs with
            // ReadString in the reader constructor.
            sw.Write((string)thedata);
            sw.Write(indexval);
        }
        public override string Description
        {
            get
            {
                // A null file name gives the "Unknown file" wording rather than empty quotes.
                if (thedata != null)
                    return "Import start [" + indexval.ToString() + "] '" + thedata + "'";
                else
                    return "Import start [" + indexval.ToString() + "] - Unknown file";
            }
        }

        /// <summary>
        /// Changes neither pm nor st and returns false on both paths. When ReplayDiag is on, it
        /// first logs an UNHANDLED diagnostic.
        /// </summary>
        public override bool Replay(Model.Interfaces.ISolvarix pm, store st)
        {
            if (Model.Constants.ReplayDiag == false)
                return false;

            tempdiag("**recorder_importstart UNHANDLED");
            return false;
        }
    }

    public class recorder_importend : recorderitem
    {
        /// <summary>
        /// An import end has no file name, so null goes to the base. Only the import ID is written
        /// after the base part.
        /// </summary>
        public recorder_importend(int importID) : base(recorderitemtype.importend, null, importID) { }

        public recorder_importend(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.importend;
            indexval = sr.ReadInteger();
        }
        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);

            sw.Write(indexval);
        }

        public override string Description
        {
            get
            {
                return "Import end [" + indexval.ToString() + "]";
            }
        }

        public override bool Replay(Model.Interfaces.ISolvarix pm, store st)
        {
            if (Model.Constants.ReplayDiag == false)
                return false;

            tempdiag("**recorder_importend UNHANDLED");
            return false;
        }
    }

    public class recorder_processstart : recorderitem
    {
        /// <summary>
        /// Holds the process name in thedata. indexval is always 0 and is never written to the
        /// stream.
        /// </summary>
        public recorder_processstart(string processname) : base(recorderitemtype.processstart, processname, 0) { }

        public recorder_processstart(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.processstart;
            thedata = sr.ReadString();
            // indexval is not in the stream, so it is set to 0 here to match the live constructor.
            indexval = 0;
        }

        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);

            sw.Write((string)thedata);
        }

        public override string Description
        {
            get
            {
                if (thedata != null)
                    return "Process start '" + thedata.ToString() + "'";
                else
                    return "Process start  - Unknown process";
            }
        }

        public override bool Replay(Model.Interfaces.ISolvarix pm, store st)
        {
            if (Model.Constants.ReplayDiag == false)
                return false;

            tempdiag("**recorder_processstart UNHANDLED");
            return false;
        }
    }

    public class recorder_processend : recorderitem
    {
        /// <summary>
        /// Has the same stored layout and replay behaviour as recorder_processstart. Only the item
        /// type and the description wording differ.
        /// </summary>
        public recorder_processend(string processname) : base(recorderitemtype.processend, processname, 0) { }

        public recorder_processend(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.processend;
            thedata = sr.ReadString();
            indexval = 0;
        }

        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);

            sw.Write((string)thedata);
        }

        public override string Description
        {
            get
            {
                if (thedata != null)
                    return "Process end '" + thedata.ToString() + "'";
                else
                    return "Process end  - Unknown process";
            }
        }

        public override bool Replay(Model.Interfaces.ISolvarix pm, store st)
        {
            if (Model.Constants.ReplayDiag == false)
                return false;

            tempdiag("**recorder_processend UNHANDLED");
            return false;
        }
    }

    public class recorder_configpack : recorderitem
    {
        /// <summary>
        /// Both managers are fetched from DependencyManager in each constructor. Replay writes the
        /// coordinate system values into them.
        /// </summary>
        private readonly Model.Interfaces.ICoordinateSystemManager coordsysmanager;
        private readonly Model.Interfaces.IGNSSSettingManager ignssettingmanager;

        /// <summary>
        /// Bit flags for the sections this pack carries: 0x01 point number format, 0x02 coordinate
        /// system strings, 0x04 binary coordinate system data (nested inside the 0x02 section), and
        /// 0x08 units. For example, a pack with point number format and units has 0x01 | 0x08 =
        /// 0x09.
        /// </summary>
        byte packtype = 0;
        /// <summary>
        /// The initial values below are the defaults used when a section is absent, or when an
        /// older record lacks a field.
        /// </summary>
        byte ptnoformatflag = Model.TypesAndEnums.ptnoFormatconv.ToByte(Brimeto.Solvarix.Storage.Core.Types.PtnoFormat.iid);
        byte distanceunit = Model.TypesAndEnums.distunittypeconv.ToByte(Brimeto.Solvarix.Storage.Core.Types.DistUnitType.Inches); // cannot change the value on the fly for compatability with previous versions
        byte angleunit = Model.TypesAndEnums.angleunittypeconv.ToByte(Brimeto.Solvarix.Mathematics.Types.angleunittype.DMS); // cannot change the value on the fly for compatability with previous versions
        bool coordinatesystem_UseSolvarixProjection;
        string coordinatesystem_projectionsystem = "UK Ordnance Survey";
        bool coordinatesystem_CoordSys_UseBrimetoGeodeticLibrary = true;
        string coordatesystem_systemstring = "Germany/UTM";
        string coordatesystem_zonestring = "UTM Zone 32";
        string coordinatesystem_datumstring = "ETRF89 (Mol)";
        string coordinatesystem_geoidstring = "EGM96 (Global)";
        byte[] coordsys_GgTrimbGpsXmlbin;

        public recorder_configpack(configurationpackage cp)
        {
            coordsysmanager = DependencyInjection.DependencyManager.Get<Model.Interfaces.ICoordinateSystemManager>();
            itemtype = recorderitemtype.configpack;
            ignssettingmanager = DependencyInjection.DependencyManager.Get<Model.Interfaces.IGNSSSettingManager>();
            indexval = -1;
            thedata = null;


            // Each Include flag on cp sets its bit and copies that section's values. Sections that
            // are not included keep the field defaults.
            if (cp.PNformat_Include)
            {
                packtype |= (byte)0x01;
                ptnoformatflag = Model.TypesAndEnums.ptnoFormatconv.ToByte(cp.PNformat);
            }
            if (cp.CoordSys_Include)
            {
                packtype |= (byte)0x02;

                coordinatesystem_UseSolvarixProjection = cp.CoordSys_UseSolvarixProjection;
                coordinatesystem_projectionsystem = cp.CoordSys_gpspresetselected;
                coordinatesystem_CoordSys_UseBrimetoGeodeticLibrary = cp.CoordSys_UseBrimetoGeodeticLibrary;
                coordinatesystem_geoidstring = cp.CoordSys_GeoidSelected;
                coordinatesystem_datumstring = cp.CoordSys_DatumSelected;
                coordatesystem_zonestring = cp.CoordSys_ZoneSelected;
                coordatesystem_systemstring = cp.CoordSys_SystemSelected;

                // The 0x04 bit is set only for a non-null, non-empty array. The bytes are copied
                // element by element, so later changes to cp's array do not reach this pack.
                if (cp.CoordSys_brimetobin != null && cp.CoordSys_brimetobin.Length > 0)
                    if (cp.CoordSys_brimetobin.Length > 0)
                    {
                        packtype |= (byte)0x04;
                        coordsys_GgTrimbGpsXmlbin = new byte[cp.CoordSys_brimetobin.Length];
                        for (int i = 0; i < cp.CoordSys_brimetobin.Length; i++)
                        {
                            coordsys_GgTrimbGpsXmlbin[i] = cp.CoordSys_brimetobin[i];
                        }
                    }
            }
            if (cp.CoordSys_UnitInclude)
            {
                packtype |= (byte)0x08;
                // Units are stored as bytes through the converters, and Replay turns them back
                // with FromByte.
                distanceunit = Model.TypesAndEnums.distunittypeconv.ToByte(cp.CoordSys_distanceunit);
                angleunit = Model.TypesAndEnums.angleunittypeconv.ToByte(cp.CoordSys_angleunit);
            }
        }

        /// <summary>
        /// recordversion selects the field layout. The pack has no indexval or thedata of its own,
        /// so both are reset just as in the live constructor.
        /// </summary>
        public recorder_configpack(surveyreader sr, byte recordversion) : base(sr)
        {
            coordsysmanager = DependencyInjection.DependencyManager.Get<Model.Interfaces.ICoordinateSystemManager>();
            itemtype = recorderitemtype.configpack;
            ignssettingmanager = DependencyInjection.DependencyManager.Get<Model.Interfaces.IGNSSSettingManager>();
            indexval = -1;
            thedata = null;

            // packtype comes first. The sections follow in bit order 0x01, 0x02 (with 0x04 inside
            // it) and 0x08, the same order SaveItem uses.
            packtype = sr.ReadByte();

            if ((packtype & (byte)0x01) == (byte)0x01)
            {
                ptnoformatflag = sr.ReadByte();
            }
            if ((packtype & (byte)0x02) == (byte)0x02)
            {
                coordinatesystem_UseSolvarixProjection = sr.ReadBoolean();
                coordinatesystem_projectionsystem = sr.ReadString();

                // Records older than version 9 lack the library flag and the four system, zone,
                // datum and geoid strings, so those keep their defaults. SaveItem always writes
                // them, so saving again produces the longer layout.
                if (recordversion >= 9)
                {
                    coordinatesystem_CoordSys_UseBrimetoGeodeticLibrary = sr.ReadBoolean();
                    coordatesystem_systemstring = sr.ReadString();
                    coordatesystem_zonestring = sr.ReadString();
                    coordinatesystem_datumstring = sr.ReadString();
                    coordinatesystem_geoidstring = sr.ReadString();
                }
                // The binary data is read only inside the 0x02 section. A packtype with 0x04 but
                // without 0x02 therefore reads no bytes, which is the same as SaveItem.
                if ((packtype & (byte)0x04) == (byte)0x04)
                {
                    int length = sr.ReadInteger();
                    // When the length is 0, no array is allocated and the field stays null.
                    if (length > 0)
                    {
                        coordsys_GgTrimbGpsXmlbin = new byte[length];
                        sr.ReadBytes(ref coordsys_GgTrimbGpsXmlbin, length);
                    }
                }
            }
            if ((packtype & (byte)0x08) == (byte)0x08)
            {
                distanceunit = sr.ReadByte();
                angleunit = sr.ReadByte();
            }
        }

        public override string Description
        {
            get
            {
                // Labels: PN is point format, PJ is projection, PJT is projection with binary
                // data, and UN is units. 0x04 without 0x02 is labelled "bad PJT". For example,
                // 0x0B = 0x01 + 0x02 + 0x08 gives "PN/PJ/UN". The values 0x00, 0x04, 0x0C and
                // anything above 0x0F fall through to the BAD text.
                switch (packtype)
                {
                    case (byte)0x01:
                        return "Config Pack PN";
                    case (byte)0x02:
                        return "Config Pack PJ";
                    case (byte)0x03:
                        return "Config Pack PN/PJ";
                    case (byte)0x05:
                        return "Config Pack PN/bad PJT";
                    case (byte)0x06:
                        return "Config Pack PJT";
                    case (byte)0x07:
                        return "Config Pack PN/PJT";
                    case (byte)0x08:
                        return "Config Pack UN";
                    case (byte)0x09:
                        return "Config Pack PN/UN";
                    case (byte)0x0A:
                        return "Config Pack PJ/UN";
                    case (byte)0x0B:
                        return "Config Pack PN/PJ/UN";
                    case (byte)0x0D:
                        return "Config Pack PN/bad PJT/UN";
                    case (byte)0x0E:
                        return "Config Pack PJT/UN";
                    case (byte)0x0F:
                        return "Config Pack PN/PJT/UN";
                }
                return "BAD Config Pack [" + packtype.ToString() + "]";
            }
        }

        public override void SaveItem(surveywriter sw)
        {
            base.SaveItem(sw);

            // packtype is written before any section, so the reader knows which sections follow.
            sw.Write(packtype);

            if ((packtype & (byte)0x01) == (byte)0x01)
            {
                sw.Write(ptnoformatflag);
            }
            if ((packtype & (byte)0x02) == (byte)0x02)
            {
                sw.Write(coordinatesystem_UseSolvarixProjection);
                sw.Write(coordinatesystem_projectionsystem);
                sw.Write(coordinatesystem_CoordSys_UseBrimetoGeodeticLibrary);

                sw.Write(coordatesystem_systemstring);
                sw.Write(coordatesystem_zonestring);
                sw.Write(coordinatesystem_datumstring);
                sw.Write(coordinatesystem_geoidstring);

                if ((packtype & (byte)0x04) == (byte)0x04)
                {
                    // The length is written before the bytes so that the reader can size its array
                    // before ReadBytes.
                    sw.Write(coordsys_GgTrimbGpsXmlbin.Length);
                    sw.Write(coordsys_GgTrimbGpsXmlbin, coordsys_GgTrimbGpsXmlbin.Length);
                }
            }
            if ((packtype & (byte)0x08) == (byte)0x08)
            {
                sw.Write(distanceunit);
                sw.Write(angleunit);
            }
        }

        public override bool Replay(Model.Interfaces.ISolvarix pm, store st)
        {
            if (Model.Constants.ReplayDiag == true)
                tempdiag("**recorder_configpack --HANDLED--");

            // Becomes true only when a coordinate system section was applied. It defers
            // EnforceProjChange until the units have also been set.
            bool forceEnforce = false;

            if ((packtype & (byte)0x02) == (byte)0x02)
            {
                // These two manager settings take fixed values on replay. The projection and
                // selection strings that follow come from the pack.
                coordsysmanager.UseSolvarixProjection = false;
                coordsysmanager.UseBrimetoGeodeticLibrary = true;

                ignssettingmanager.gpspresetselected = coordinatesystem_projectionsystem;
                ignssettingmanager.Survey_GeoidSelected = coordinatesystem_geoidstring;
                ignssettingmanager.Survey_DatumSelected = coordinatesystem_datumstring;
                ignssettingmanager.Survey_ZoneSelected = coordatesystem_zonestring;
                ignssettingmanager.Survey_SystemSelected = coordatesystem_systemstring;

                // The binary coordinate system data is applied only when 0x04 is set together with
                // 0x02.
                if ((packtype & (byte)0x04) == (byte)0x04)
                    Model.Model.Instance.ApplicationManager.iSolvarix.CoordinateSystem.WriteBrimetoCoordinateSystemSettings(coordsys_GgTrimbGpsXmlbin);

                forceEnforce = true;
            }

            if ((packtype & (byte)0x08) == (byte)0x08)
            {
                Model.Model.Instance.UnitManager.distanceunit = Model.TypesAndEnums.distunittypeconv.FromByte(distanceunit);
                Model.Model.Instance.UnitManager.angleunit = Model.TypesAndEnums.angleunittypeconv.FromByte(angleunit);
            }

            // Runs once at the end, after the coordinate system and the units are both in place,
            // with abandoning not allowed.
            if (forceEnforce == true)
                Model.Model.Instance.ApplicationManager.iSolvarix.EnforceProjChange(/*allowabandon*/ false);

            // Any set bit counts as handled, including a units-only pack such as 0x08. A packtype
            // of 0 returns false.
            return packtype > 0 ? true : false;
        }
    }

}
