/*
 * Keeps a polyrec's mode, left and right offsets, left and right vertical offsets and alignment as
 * two bytes and four floats, copied from the record or rebuilt from an ISurveyReader. Reading
 * takes mode, the two offsets, the two vertical offsets, then align, matching what Write produces.
 */
#region

using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.TypesAndEnums;

#endregion

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class compact_polyrec
    {
        public byte mode;
        public float leftoffset;
        public float rightoffset;
        public float leftvertoffset;
        public float rightvertoffset;
        public byte align;
        
        /// <summary>
        /// Casts each polyrec value to byte or float with no range checks, so stored values follow
        /// ordinary C# cast rules.
        /// </summary>
        public compact_polyrec(polyrec pr)
        {
            mode = (byte)pr.mode;
            
            leftoffset = (float)pr.leftoffset;
            rightoffset = (float)pr.rightoffset;

            leftvertoffset = (float)pr.leftvertoffset;
            rightvertoffset = (float)pr.rightvertoffset;

            align = (byte)pr.align;
        }
        
        public compact_polyrec(ISurveyReader sr)
        {
            mode = sr.ReadByte();
            
            leftoffset = sr.ReadFloat();
            rightoffset = sr.ReadFloat();

            leftvertoffset = sr.ReadFloat();
            rightvertoffset = sr.ReadFloat();

            // Align is read last as a single byte, matching its last position in Write.
            align = sr.ReadByte();
        }

        /// <summary>
        /// Writes the fields in the order the reading constructor takes them back.
        /// </summary>
        public void Write(ISurveyWriter sw)
        {
            sw.Write(mode);
            sw.Write(leftoffset);
            sw.Write(rightoffset);
            sw.Write(leftvertoffset);
            sw.Write(rightvertoffset);
            sw.Write(align);
        }
    }
}
