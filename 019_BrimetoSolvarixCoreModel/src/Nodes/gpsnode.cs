/*
 * Holds a GNSS observation in two forms: gpsnode, whose full gpsrec carries the data, and
 * compact_gpsrec with compact_earthcoord, which narrow values to float or byte to use less memory.
 * In the compact form the projection and quality enums become byte codes through their converter
 * classes, and four booleans share one bit-field byte. compact_gpsrec(gpsrec) packs a full record.
 * gpsnode(compact_gpsrec) unpacks it again, restoring the stored fields and setting the fields the
 * compact form lacks to fixed values. A round trip therefore loses precision, and it loses those
 * unstored values.
 */
using System;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Model.Nodes {
    /// <summary>GPS/RTK observation</summary>
    public class gpsnode : basenode {
        /// <summary>
        /// Created here so that every constructor fills an existing record field by field instead
        /// of needing to allocate one.
        /// </summary>
        public gpsrec grec = new gpsrec();

        public gpsnode() { }

        /// <summary>Copy ctor</summary>
        public gpsnode(gpsnode g) {
            // Copies g.grec into this node's own record rather than assigning the reference;
            // inherited basenode fields such as common_index keep their defaults.
            grec.CopyFrom(g.grec);
        }

        /// <summary>Reconstructor.</summary>
        public gpsnode(compact_gpsrec cg) {

            // Values come back as they were packed, so precision lost to the float and byte
            // narrowing in compact_gpsrec is not recovered.
            grec.projproc = cg.projproc;

            grec.rmstype = cg.rmstype;
            grec.svsglosused = cg.svsglosused;
            grec.svsused = cg.svsused;
            grec.UTCtime = cg.UTCtime;
            grec.basecoord = cg.basecoord.AsCoord;
            grec.antvoff = cg.antvoff;
            grec.sensor_offset = cg.sensor_offset;
            grec.sensor_useref = cg.sensor_useref;
            // The byte code is turned back into a GpsQuality through the same converter family
            // that produced it.
            grec.quality = gpsqualityconv.Togpsquality(cg.quality);
            grec.resid = cg.resid.AsCoord;
            grec.preset = cg.preset;
            grec.projection = projectiontypeconv.Toprojectiontype(cg.projection);
            // compact_gpsrec stores no limit or age flags, so withinlimits, ageok and pointageok
            // are always restored as true.
            grec.withinlimits = true;
            grec.sdlat = cg.sdlat;
            grec.rms1D = cg.rms1D;
            grec.wgs84 = cg.wgs84.AsEarthCoord;
            grec.sdlon = cg.sdlon;
            grec.sdalt = cg.sdalt;
            grec.ageok = true;
            grec.antht = cg.antht;
            grec.baseht = cg.baseht;
            grec.baseid = cg.baseid;
            grec.pdop = 0;
            grec.pointageok = true;
            grec.sdtot = cg.sdtot;
            grec.pdop = cg.pdop;
            // Read from bit 1 of the compact record's flag byte.
            grec.validcoord = cg.validcoord;
            // vdop, hdop and diffage have no compact field and return as 0; covar gets a freshly
            // constructed instance.
            grec.vdop = 0;
            grec.covar = new covar();
            grec.datum = cg.datum;
            grec.diffage = 0;
            grec.fixtype = cg.fixtype;
            grec.rms2D = cg.rms2D;
            grec.rms3D = cg.rms3D;
            grec.basenodeindex = cg.basenodeindex;
            grec.collectionmode = cg.collectionmode;
            grec.hrms = cg.hrms;
            grec.newc = cg.newc.AsCoord;
            grec.geoidsep = cg.geoidsep;
            grec.hdop = 0;
            grec.newobs = cg.newobs.AsEarthCoord;
            grec.obcount = cg.obcount;
            grec.sensor_use = cg.sensor_use;
            grec.sensor_addoffset = cg.sensor_addoffset;
            grec.sensor_reflevel = cg.sensor_reflevel;
        }

        /// <summary>Type of node</summary>
        public override PointType CurrentPointType => PointType.GNSS;
    }


    public partial class compact_earthcoord {
#pragma warning disable 1591
        /// <summary>
        /// Latitude and longitude stay double, and only altitude is narrowed to float.
        /// </summary>
        public double lat, lon;
        public float alt;
#pragma warning restore 1591

        /// Nodes' doubles are changed into floats to reduce memory usage

#pragma warning disable 1591
        /// Constructor
        public compact_earthcoord(double latit, double longit, double altit) {
            lat = latit;
            lon = longit;
            // The cast rounds to single precision, about 7 significant digits, so an altitude of
            // 123.456789012 is stored as roughly 123.45679.
            alt = (float)altit;
        }

        /// Return the value as an earthcoord class
        public earthcoord AsEarthCoord => new earthcoord(lat, lon, alt);
#pragma warning restore 1591
    }

    /// <summary>
    /// Packed copy of a gpsrec: measurements are floats, counts and modes are bytes, enums are byte
    /// codes, and four booleans live in BOOLHOLDER.
    /// </summary>
    public class compact_gpsrec
    {
#pragma warning disable 1591
        public ProjectionProcessor projproc;

        /// <summary>
        /// Bit field behind validcoord (1), sensor_use (2), sensor_addoffset (4) and sensor_useref
        /// (8).
        /// </summary>
        protected byte BOOLHOLDER;

        public float antht, antvoff;
        public float baseht;
        public int baseid, basenodeindex;
        public byte collectionmode;
        public float geoidsep;
        public byte obcount;
        public byte rmstype;
        public float hrms;
        public float rms1D, rms2D, rms3D;
        public float sdlat, sdlon, sdalt, sdtot, pdop;
        public byte svsglosused, svsused;
        public double UTCtime;
        public float sensor_offset, sensor_reflevel;

        public compact_coord basecoord = new compact_coord();
        public string datum = "";
        public string preset = "";

        /// <summary>
        /// Holds the converter's byte code, starting as the code for ProjectionType.none.
        /// </summary>
        public byte projection = projectiontypeconv.ToByte(ProjectionType.none);
        public compact_coord newc = new compact_coord(), resid = new compact_coord();

        public compact_earthcoord newobs = new compact_earthcoord(0, 0, 0),
            wgs84 = new compact_earthcoord(0, 0, 0);

        public byte quality = gpsqualityconv.ToByte(GpsQuality.None);
        public byte fixtype = 3;

        /// Constructor
        public compact_gpsrec() {
        }

        /// Reconstructor
        public compact_gpsrec(gpsrec fullgpsrec) {
            // The coordinate fields are given new instances before copying because CopyFrom below
            // writes into them and needs non-null targets.
            basecoord = new compact_coord();
            datum = "";
            preset = "";

            projection = projectiontypeconv.ToByte(ProjectionType.none);
            newc = new compact_coord();
            resid = new compact_coord();

            newobs = new compact_earthcoord(0, 0, 0);
            wgs84 = new compact_earthcoord(0, 0, 0);

            quality = gpsqualityconv.ToByte(GpsQuality.None);
            fixtype = 3;


            projproc = fullgpsrec.projproc;
            // In the default unchecked context a (byte) cast keeps only the low 8 bits, so an
            // obcount of 300 would be stored as 44.
            rmstype = (byte)fullgpsrec.rmstype;
            // A (float) cast rounds to single precision, so an hrms of 0.0123456789 is kept as
            // about 0.01234568.
            hrms = (float)fullgpsrec.hrms;
            rms1D = (float)fullgpsrec.rms1D;
            rms2D = (float)fullgpsrec.rms2D;
            resid.CopyFrom(fullgpsrec.resid);
            newobs.CopyFrom(fullgpsrec.newobs);
            preset = fullgpsrec.preset;
            projection = projectiontypeconv.ToByte(fullgpsrec.projection);
            wgs84.CopyFrom(fullgpsrec.wgs84);
            obcount = (byte)fullgpsrec.obcount;
            sensor_offset = (float)fullgpsrec.sensor_offset;
            // This and the other flag assignments go through the properties below, which set or
            // clear single bits in BOOLHOLDER.
            sensor_useref = fullgpsrec.sensor_useref;
            sensor_use = fullgpsrec.sensor_use;
            sensor_addoffset = fullgpsrec.sensor_addoffset;
            rms3D = (float)fullgpsrec.rms3D;
            sdlat = (float)fullgpsrec.sdlat;
            quality = gpsqualityconv.ToByte(fullgpsrec.quality);
            fixtype = (byte)fullgpsrec.fixtype;
            antht = (float)fullgpsrec.antht;
            antvoff = (float)fullgpsrec.antvoff;
            UTCtime = fullgpsrec.UTCtime;
            validcoord = fullgpsrec.validcoord;
            svsglosused = (byte)fullgpsrec.svsglosused;
            svsused = (byte)fullgpsrec.svsused;
            baseid = fullgpsrec.baseid;
            basenodeindex = fullgpsrec.basenodeindex;
            sdtot = (float)fullgpsrec.sdtot;
            pdop = (float)fullgpsrec.pdop;
            collectionmode = (byte)fullgpsrec.collectionmode;
            datum = fullgpsrec.datum;
            basecoord.CopyFrom(fullgpsrec.basecoord);
            baseht = (float)fullgpsrec.baseht;
            sdlon = (float)fullgpsrec.sdlon;
            sdalt = (float)fullgpsrec.sdalt;
            geoidsep = (float)fullgpsrec.geoidsep;
            newc.CopyFrom(fullgpsrec.newc);
            sensor_reflevel = (float)fullgpsrec.sensor_reflevel;


        }

        /// flags.
        /// <remarks>Flags</remarks>
        public bool validcoord {
            // True only when this flag's own bit is set, whatever the other bits hold.
            get => (BOOLHOLDER & 1) == 1;
            set {
                if (value == false) {
                    // 0xFF - 1 is 0xFE, and the AND clears only bit 1; for example, 5 (validcoord
                    // and sensor_addoffset) becomes 4.
                    BOOLHOLDER &= 0xFF - 1;
                } else BOOLHOLDER |= 1;
            }
        }

        /// <remarks>Flags</remarks>
        public bool sensor_use {
            get => (BOOLHOLDER & 2) == 2;
            set {
                if (value == false) {
                    // 0xFF - 2 is 0xFD, which clears only the sensor_use bit; setting ORs the bit
                    // in, so repeating a set leaves the byte unchanged.
                    BOOLHOLDER &= 0xFF - 2;
                } else BOOLHOLDER |= 2;
            }
        }

        /// <remarks>Flags</remarks>
        public bool sensor_addoffset {
            get => (BOOLHOLDER & 4) == 4;
            set {
                if (value == false) {
                    // 0xFF - 4 is 0xFB, which clears only the sensor_addoffset bit.
                    BOOLHOLDER &= 0xFF - 4;
                } else BOOLHOLDER |= 4;
            }
        }

        /// <remarks>Flags</remarks>
        public bool sensor_useref {
            get => (BOOLHOLDER & 8) == 8;
            set {
                if (value == false) {
                    // 0xFF - 8 is 0xF7; for example, 15 (all four flags set) becomes 7.
                    BOOLHOLDER &= 0xFF - 8;
                } else BOOLHOLDER |= 8;
            }
        }

#pragma warning restore 1591
    }



}
