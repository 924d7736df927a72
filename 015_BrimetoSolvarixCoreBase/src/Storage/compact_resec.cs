/*
 * Packs a resection result, meaning its header values and its observations, into a compact form
 * that is either built from a resnode or read from a binary stream, and writes it back out. Three
 * booleans share one byte through bit masks. The reader and Write walk the same field order, so a
 * field added to or moved in one must change in the other for stored records to read back.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class compact_resec
    {
        public List<compact_resobstype> resobs = new List<compact_resobstype>();
        public int Version;
        public StationCalcs calctype;
        public double theoht;
        public compact_coord c;
        public compact_coord c_sd;
        public String algname;
        public double scale_factor;
        public double orientation;
        public float scale_factor_sd;
        public float orientation_sd;
        /// <summary>
        /// Bit 0 holds freescale, bit 1 Isplacement and bit 2 coordvalid. It starts at zero, so
        /// every flag is false until set.
        /// </summary>
        private byte somefield;
        public compact_resec(resnode resn, store st)
        {
            this.Version = resn.resheader.Version;
            this.scale_factor = resn.resheader.scale_factor;
            this.calctype = resn.resheader.calctype;
            this.theoht = resn.resheader.theoht;
            this.c_sd = new compact_coord(resn.resheader.c_sd);
            this.orientation = resn.resheader.orientation;
            // The standard deviations are cast to float to match the compact fields, while
            // scale_factor and orientation stay double.
            this.scale_factor_sd = (float)resn.resheader.scale_factor_sd;
            this.orientation_sd = (float)resn.resheader.orientation_sd;
            // These go through the properties, which set bits of somefield; with freescale and
            // coordvalid true the byte becomes 1 | 4 = 5.
            this.freescale = resn.resheader.freescale;
            this.Isplacement = resn.resheader.Isplacement;
            this.coordvalid = resn.resheader.coordvalid;
            this.algname = resn.resheader.algname;
            this.c = new compact_coord(resn.resheader.c);
            foreach (resobstype resobold in resn.resobs)
            {
                this.resobs.Add(new compact_resobstype(resobold));
            }
        }
        public compact_resec(surveyreader sr)
        {
            // The flag byte is read first, matching the first value Write emits.
            this.somefield = sr.ReadByte();
            //bit: data
            // b 0 freescale
            // b 1 Isplacement
            // b 2 coordvalid
            int obsCount = sr.ReadInteger();
            // A zero count leaves resobs empty. Each observation reads its own record, so the
            // observations must come before Version in the stream.
            for (int i = 0; i < obsCount; i++)
            {
                this.resobs.Add(new compact_resobstype(sr));
            }
            this.Version = sr.ReadInteger();
            // The stored byte is turned back into the enum by the same converter class whose
            // ToByte Write uses.
            this.calctype = StationCalcsconv.ToStationCalcs(sr.ReadByte());
            this.theoht = sr.ReadDouble();
            this.c = sr.ReadCompactCoord();
            this.c_sd = sr.ReadCompactCoord();
            this.algname = sr.ReadString();
            this.scale_factor = sr.ReadDouble();
            this.orientation = sr.ReadDouble();
            this.scale_factor_sd = sr.ReadFloat();
            this.orientation_sd = sr.ReadFloat();
        }
        public bool freescale
        {
            get
            {
                return (this.somefield & 1) == 1;
            }
            set
            {
                if (value)
                {
                    this.somefield |= 1;
                }
                else
                {
                    // 254 has every bit set except bit 0, so only freescale is cleared and the
                    // other flags stay as they were.
                    this.somefield &= 254;
                }
            }
        }
        public bool Isplacement
        {
            get
            {
                return (this.somefield & 2) == 2;
            }
            set
            {
                if (value)
                {
                    this.somefield |= 2;
                }
                else
                {
                    this.somefield &= 253;
                }
            }
        }
        public bool coordvalid
        {
            get
            {
                return (this.somefield & 4) == 4;
            }
            set
            {
                if (value)
                {
                    this.somefield |= 4;
                }
                else
                {
                    this.somefield &= 251;
                }
            }
        }
        public void Write(surveywriter sw)
        {
            sw.Write(this.somefield);
            // The count goes before the observations so the reader knows how many times to loop.
            sw.Write(this.resobs.Count);
            foreach (compact_resobstype compact_resobstype in this.resobs)
            {
                compact_resobstype.Write(sw);
            }
            sw.Write(this.Version);
            sw.Write(StationCalcsconv.ToByte(this.calctype));
            sw.Write(this.theoht);
            sw.WriteCompactCoord(this.c);
            sw.WriteCompactCoord(this.c_sd);
            sw.Write(this.algname);
            sw.Write(this.scale_factor);
            sw.Write(this.orientation);
            sw.Write(this.scale_factor_sd);
            sw.Write(this.orientation_sd);
        }
    }
}
