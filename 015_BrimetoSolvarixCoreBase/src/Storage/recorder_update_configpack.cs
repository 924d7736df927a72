/*
 * Captures a configuration update as a recorder item and replays it onto the coordinate-system and
 * GNSS setting managers. The update can hold a point-number format, coordinate-system selections
 * with an optional binary settings block, and a projection reduction type. A flags byte marks
 * which sections are present: 0x01 point-number format, 0x02 coordinate system, 0x04 binary block,
 * 0x08 reduction type. The package constructor sets those bits from the include switches, the
 * reader constructor reads the bits and then only the sections they mark, and Replay and
 * Description both branch on them.
 */
namespace Brimeto.Solvarix.Core.Base.Storage
{
	using Brimeto.Solvarix.Core.Model;
	using Brimeto.Solvarix.Core.Model.Interfaces;
	using Brimeto.Solvarix.Core.Model.TypesAndEnums;
	using Brimeto.Solvarix.DependencyInjection;
	using Brimeto.Solvarix.Storage.Core.Types;
	using System;

    public class recorder_update_configpack : recorderitem
    {
        /// <summary>
        /// Bit 0x04 counts only together with 0x02: the package constructor sets it only inside the
        /// coordinate-system branch, and the reader and Replay only look at it there.
        /// </summary>
        byte flags;
        /// <summary>
        /// These initializer values remain when the matching section is absent; the geodetic
        /// library, system, zone, datum and geoid values also remain for records older than version
        /// 9, which do not store them.
        /// </summary>
        byte PNformat = ptnoFormatconv.ToByte(PtnoFormat.SevenByte);
        string CoordSys_gpspresetselected = "UK Ordnance Survey";
        bool CoordSys_UseBrimetoGeodeticLibrary = true;
        string CoordSys_SystemSelected = "Germany/UTM";
        string CoordSys_ZoneSelected = "UTM Zone 32";
        string CoordSys_DatumSelected = "ETRF89 (Mol)";
        string CoordSys_GeoidSelected = "EGM96 (Global)";
        bool CoordSys_UseSolvarixProjection;
        int ReductionType;
        byte[] brimetobindata;
	    readonly ICoordinateSystemManager coordinateSystemManager;
	    readonly IGNSSSettingManager gNSSSettingManager ;

        /// <summary>
        /// Builds the record from a live package, copying and flagging only the sections whose
        /// include switch is true; e.g. PNformat and projection included gives flags 0x01|0x08 =
        /// 0x09.
        /// </summary>
        public recorder_update_configpack(configurationUpdatePackage cp)
        {
            this.coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            this.itemtype = recorderitemtype.configpack_update;
            this.flags = 0;
            this.indexval = -1;
            this.thedata = null;
            gNSSSettingManager = DependencyManager.Get<IGNSSSettingManager>();

            if (cp.PNformat_Include == true)
            {
                this.flags |= 0x01;
                this.PNformat = ptnoFormatconv.ToByte(cp.PNformat);
            }
            if (cp.CoordSys_Include == true)
            {
                this.flags |= 0x02;
                this.CoordSys_UseSolvarixProjection = cp.CoordSys_UseSolvarixProjection;
                this.CoordSys_GeoidSelected = cp.CoordSys_GeoidSelected;
                this.CoordSys_UseBrimetoGeodeticLibrary = cp.CoordSys_UseBrimetoGeodeticLibrary;
                this.CoordSys_DatumSelected = cp.CoordSys_DatumSelected;
                this.CoordSys_SystemSelected = cp.CoordSys_SystemSelected;
                this.CoordSys_ZoneSelected = cp.CoordSys_ZoneSelected;
                this.CoordSys_gpspresetselected = cp.CoordSys_gpspresetselected;
                // The binary block is flagged only when the package array is non-null and
                // non-empty; otherwise 0x04 stays clear and brimetobindata stays null.
                if (cp.CoordSys_brimetobin != null)
                {
                    if (cp.CoordSys_brimetobin.Length != 0)
                    {
                        this.flags |= 0x04;
                        // The bytes are copied into a new array, so later changes to the package's
                        // array do not reach this record.
                        this.brimetobindata = new byte[cp.CoordSys_brimetobin.Length];
                        for (Int32 bb = 0; bb < cp.CoordSys_brimetobin.Length; bb++)
                            this.brimetobindata[bb] = cp.CoordSys_brimetobin[bb];
                    }
                }
            }
            if (cp.CoordSys_ProjectionInclude == true)
            {
                this.flags |= 0x08;
                this.ReductionType = cp.CoordSys_ReductionType;
            }
        }

        /// <summary>
        /// Reads in the order base part, flags byte, then each flagged section; the field order
        /// must match what was written, and recordversion decides whether the version-9 coordinate
        /// fields are present.
        /// </summary>
        public recorder_update_configpack(surveyreader sr, byte recordversion)
            : base(sr)
        {
            this.coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            this.itemtype = recorderitemtype.configpack_update;
            this.flags = sr.ReadByte();
            this.indexval = -1;
            this.thedata = null;
            gNSSSettingManager = DependencyManager.Get<IGNSSSettingManager>();

            if ((this.flags & 0x01) == 0x01)
                this.PNformat = sr.ReadByte();
            if ((this.flags & 0x02) == 0x02)
            {
                this.CoordSys_UseSolvarixProjection = sr.ReadBoolean();
                this.CoordSys_gpspresetselected = sr.ReadString();
                if (recordversion >= 9)
                {
                    this.CoordSys_UseBrimetoGeodeticLibrary = sr.ReadBoolean();
                    this.CoordSys_SystemSelected = sr.ReadString();
                    this.CoordSys_ZoneSelected = sr.ReadString();
                    this.CoordSys_DatumSelected = sr.ReadString();
                    this.CoordSys_GeoidSelected = sr.ReadString();
                }
                // The binary block is read as a count followed by that many bytes; a count of 0 or
                // less leaves brimetobindata null.
                if ((this.flags & 0x04) == 0x04)
                {
                    Int32 cnt = sr.ReadInteger();
                    if(cnt > 0)
                    {
                        this.brimetobindata = new byte[cnt];
                        sr.ReadBytes(ref brimetobindata, cnt);
                    }
                }
            }
            if ((this.flags & 0x08) == 0x08)
                this.ReductionType = sr.ReadInteger();
        }

        /// <summary>
        /// Matches the whole flags byte, not single bits; 0x04 without 0x02, as in 0x05 or 0x0D, is
        /// labelled bad PJT, and any unlisted value such as 0x04 or anything above 0x0F gets the
        /// BAD text with the number.
        /// </summary>
        public override string Description
        {
            get
            {
                switch (flags)
                {
                    case 0x01:
                        return "Config Pack PN";
                    case 0x02:
                        return "Config Pack PJ";
                    case 0x03:
                        return "Config Pack PN/PJ";
                    case 0x05:
                        return "Config Pack PN/bad PJT";
                    case 0x06:
                        return "Config Pack PJT";
                    case 0x07:
                        return "Config Pack PN/PJT";
                    case 0x08:
                        return "Config Pack PJReduct";
                    case 0x09:
                        return "Config Pack PN/PJReduct";
                    case 0x0A:
                        return "Config Pack PJ/PJReduct";
                    case 0x0B:
                        return "Config Pack PN/PJ/PJReduct";
                    case 0x0D:
                        return "Config Pack PN/bad PJT/PJReduct";
                    case 0x0E:
                        return "Config Pack PJT/PJReduct";
                    case 0x0F:
                        return "Config Pack PN/PJT/PJReduct";
                    default:
                        return "BAD Config Pack [" + flags.ToString() + "]";
                }
            }
        }

        /// <summary>
        /// Applies the coordinate-system section, then the reduction section, and only after both
        /// calls EnforceProjChange, so that call sees both updates.
        /// </summary>
        public override bool Replay(ISolvarix pm, store st)
        {
            Boolean coordSysApplied = false;
            if (Constants.ReplayDiag)
                this.tempdiag("**recorder_configpack_update --HANDLED--");

            Int32 workflags = (this.flags & 0x02);
            if (workflags == 0x02)
            {
                // Projection is forced off on replay whatever the recorded
                // CoordSys_UseSolvarixProjection says.
                coordinateSystemManager.UseSolvarixProjection = false;
                coordSysApplied = false;
                coordinateSystemManager.UseBrimetoGeodeticLibrary = CoordSys_UseBrimetoGeodeticLibrary;
                gNSSSettingManager.gpspresetselected = CoordSys_gpspresetselected;
                gNSSSettingManager.Survey_SystemSelected = CoordSys_SystemSelected;
                gNSSSettingManager.Survey_ZoneSelected = CoordSys_ZoneSelected;
                gNSSSettingManager.Survey_DatumSelected = CoordSys_DatumSelected;
                gNSSSettingManager.Survey_GeoidSelected = CoordSys_GeoidSelected;
                // The binary block is written only inside the coordinate-system branch, so a
                // record flagged 0x04 without 0x02 gets no effect from it.
                if ((this.flags & 0x04) == 0x04)
                {
                    Model.Instance.ApplicationManager.iSolvarix.CoordinateSystem.WriteBrimetoCoordinateSystemSettings(this.brimetobindata);
                }
                coordSysApplied = true;
            }
            if ((this.flags & 0x08) == 0x08)
            {
                // ReductionType values 0 to 3 map to None, BOX, FIXEDAERA and AUTO; any other
                // value leaves the manager's current type unchanged, and the reduction switch
                // below is then set from that type.
                switch (ReductionType)
                {
                    case 0:
                        coordinateSystemManager.projectionreductionType = ProjectionReductionType.None;
                        break;
                    case 1:
                        coordinateSystemManager.projectionreductionType = ProjectionReductionType.BOX;
                        break;
                    case 2:
                        coordinateSystemManager.projectionreductionType = ProjectionReductionType.FIXEDAERA;
                        break;
                    case 3:
                        coordinateSystemManager.projectionreductionType = ProjectionReductionType.AUTO;
                        break;
                }
                // Reduction is on for every type but None; e.g. stored value 3 gives AUTO and
                // projectionreduction true.
                if (coordinateSystemManager.projectionreductionType != ProjectionReductionType.None)
                    coordinateSystemManager.projectionreduction = true;
                else
                    coordinateSystemManager.projectionreduction = false;
            }

            if (coordSysApplied == true)
                Model.Instance.ApplicationManager.iSolvarix.EnforceProjChange(false);


            // flags is a byte, so this is true for any non-zero value, even combinations
            // Description labels bad.
            if (this.flags > 0)
                return true;

            return false;
        }
    }
}
