/*
 * Holds one resection observation in compact form, built from a resobstype or read from a binary
 * stream, and writes it back in the same field order. Angles, staff height and offsets are kept as
 * float while Dist stays double. Six booleans are packed into the low bits of one byte through
 * masks. The reader and Write must list fields in the same order, so any change to one has to be
 * made in the other.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class compact_resobstype
    {
        public int target_number;
        public float Hz_Ang;
        public float V_Ang;
        public double Dist;
        public float Staffht;
        public float lroffset;
        public float fboffset;
        public int flags;
        public int obsextra_index;
        public compact_coord c;
        public compact_coord d;
        public compact_coord nach;
        public int mainindex;
        /// <summary>
        /// Bits 0 to 5 hold Hz_Frozen, Level_Frozen, valid, dxystatus, dignore and dzstatus. No
        /// property touches bits 6 and 7, so whatever the reader loads there is written back
        /// unchanged.
        /// </summary>
        private byte somefield;
        public compact_resobstype(Brimeto.Solvarix.Core.Model.TypesAndEnums.resobstype resobold)
        {
            this.target_number = resobold.target_number;
            // If the source values are double, these casts round them to float precision, about
            // seven significant digits, while Dist is copied without a cast.
            this.Hz_Ang = (float)resobold.Hz_Ang;
            this.V_Ang = (float)resobold.V_Ang;
            this.Dist = resobold.Dist;
            this.Staffht = (float)resobold.Staffht;
            this.lroffset = (float)resobold.lroffset;
            this.fboffset = (float)resobold.fboffset;
            this.flags = resobold.flags;
            this.c = new compact_coord(resobold.c);
            this.d = new compact_coord(resobold.d);
            this.nach = new compact_coord(resobold.nach);
            this.obsextra_index = resobold.obsextra_index;
            this.mainindex = resobold.mainindex;
            // The byte starts at zero and each property sets one bit, so with Hz_Frozen and valid
            // true and the rest false the byte ends up 1 | 4 = 5.
            this.Hz_Frozen = resobold.Hz_Frozen;
            this.Level_Frozen = resobold.Level_Frozen;
            this.valid = resobold.valid;
            this.dxystatus = resobold.dxystatus;
            this.dignore = resobold.dignore;
            this.dzstatus = resobold.dzstatus;
        }
        public compact_resobstype(surveyreader sr)
        {
            // The flag byte comes first in the record but is stored in somefield only after the
            // other fields are read.
            byte b = sr.ReadByte();
            //bit: data
            // b 0 Hz_Frozen
            // b 1 Level_Frozen
            // b 2 valid
            // b 3 dxystatus
            // b 4 dignore
            // b 5 dzstatus
            this.target_number = sr.ReadInteger();
            this.Hz_Ang = sr.ReadFloat();
            this.V_Ang = sr.ReadFloat();
            this.Dist = sr.ReadDouble();
            this.Staffht = sr.ReadFloat();
            this.lroffset = sr.ReadFloat();
            this.fboffset = sr.ReadFloat();
            this.flags = sr.ReadInteger();
            this.obsextra_index = sr.ReadInteger();
            // The three coordinates are read in the order c, d, nach, which Write repeats.
            this.c = sr.ReadCompactCoord();
            this.d = sr.ReadCompactCoord();
            this.nach = sr.ReadCompactCoord();
            this.mainindex = sr.ReadInteger();
            // Assigning the raw byte sets all six flag properties at once, without going through
            // their setters.
            this.somefield = b;
        }
        public bool Hz_Frozen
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
                    this.somefield &= 254;
                }
            }
        }
        public bool Level_Frozen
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
        public bool valid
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
        public bool dxystatus
        {
            get
            {
                return (this.somefield & 8) == 8;
            }
            set
            {
                if (value)
                {
                    this.somefield |= 8;
                }
                else
                {
                    // 247 is every bit except 8, so clearing dxystatus leaves bits such as valid
                    // (4) and dignore (16) in place; the masks 239 and 223 below do the same for
                    // 16 and 32.
                    this.somefield &= 247;
                }
            }
        }
        public bool dignore
        {
            get
            {
                return (this.somefield & 16) == 16;
            }
            set
            {
                if (value)
                {
                    this.somefield |= 16;
                }
                else
                {
                    this.somefield &= 239;
                }
            }
        }
        public bool dzstatus
        {
            get
            {
                return (this.somefield & 32) == 32;
            }
            set
            {
                if (value)
                {
                    this.somefield |= 32;
                }
                else
                {
                    this.somefield &= 223;
                }
            }
        }
        public void Write(surveywriter sw)
        {
            // The byte is written first, ahead of target_number, which is where the reader expects
            // it.
            sw.Write(this.somefield);
            sw.Write(this.target_number);
            sw.Write(this.Hz_Ang);
            sw.Write(this.V_Ang);
            sw.Write(this.Dist);
            sw.Write(this.Staffht);
            sw.Write(this.lroffset);
            sw.Write(this.fboffset);
            sw.Write(this.flags);
            sw.Write(this.obsextra_index);
            sw.WriteCompactCoord(this.c);
            sw.WriteCompactCoord(this.d);
            sw.WriteCompactCoord(this.nach);
            sw.Write(this.mainindex);
        }
    }
}
