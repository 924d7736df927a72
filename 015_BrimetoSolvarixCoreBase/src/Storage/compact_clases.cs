/*
 * Holds compact forms of three survey records: a placed symbol, a polymix element and a point's
 * descriptive data. Each form can be built from an in-memory model object, read from a
 * surveyreader, and written to a surveywriter. The readers and the symbol writer step through
 * PDTS_section states, and each reader consumes fields in exactly the order its Write emits them,
 * so any change to one side must be made to the other. The symbol keeps its two alignments packed
 * into one byte, and point data uses a flag byte to say which optional strings follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;

using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Compact record of a placed symbol: point mode, symbol name, height, width, rotation, packed
    /// alignment bits and the anchor points of its box, stored as floats, bytes and compact_coord
    /// values.
    /// </summary>
    public class compact_symbolrec
    {
        /// <summary>
        /// Stored as one byte. Write emits it before entering its step loop, and the reading
        /// constructor reads it before its own loop, so the SY_POINTMODE state only advances in
        /// both.
        /// </summary>
        public byte pointmode = 1;
        public string name = "";
        public float ht = 1;
        public float wd = 1;
        public float rot = 0;
        /// <summary>
        /// Bits 0-1 hold the horizontal alignment (0 Near, 1 Center, 2 Far) and bits 2-3 the
        /// vertical one (0 Near, 8 Center, 12 Far). For example, Center and Far pack to 1 | 12 =
        /// 13.
        /// </summary>
        private byte _textbits = 0;
        /// <summary>
        /// Both constructors assign a list here, empty when there are no points, so Write can take
        /// its Count without a null check.
        /// </summary>
        private List<compact_coord> _pointsOfbox = null;
        /// <summary>
        /// Masks the low two bits. Any value other than 1 or 2, including the unused 3, reads as
        /// Near. With bits 13, 13 &amp; 3 = 1 gives Center.
        /// </summary>
        public StringAlignment getXalign
        {
            get
            {
                byte ta = (byte)(_textbits & 3);
                if (ta == 2) return StringAlignment.Far;
                if (ta == 1) return StringAlignment.Center;
                return StringAlignment.Near;
            }
        }
        /// <summary>
        /// Masks bits 2-3. 8 is Center and 12 is Far; 0 and the unused 4 read as Near. With bits
        /// 13, 13 &amp; 12 = 12 gives Far.
        /// </summary>
        public StringAlignment getYalign
        {
            get
            {
                byte ta = (byte)(_textbits & 12);
                if (ta == 8) return StringAlignment.Center;
                if (ta == 12) return StringAlignment.Far;
                return StringAlignment.Near;
            }
        }
        /// <summary>
        /// Captures a placed symbol: its point mode, the name, size, rotation and alignment of its
        /// definition (packed into the text bits the getters read) and its anchor points.
        /// </summary>
        public compact_symbolrec(int pointmode, macrorec srec, List<coord> anchors)
        {
            this.pointmode = (byte)pointmode;
            name = srec.name;
            ht = (float)srec.ht;
            wd = (float)srec.wd;
            rot = (float)srec.rot;
            // Uses the same codes the getters decode, so an alignment survives the round trip. Any
            // alignment that is neither Far nor Center is stored as 0, which is Near.
            byte xbits = (byte)(srec.xalign == StringAlignment.Far ? 2 : srec.xalign == StringAlignment.Center ? 1 : 0);
            byte ybits = (byte)(srec.yalign == StringAlignment.Far ? 12 : srec.yalign == StringAlignment.Center ? 8 : 0);
            _textbits = (byte)(xbits | ybits);
            // A null anchor list gives an empty point list, which Write later emits as a zero
            // count.
            _pointsOfbox = new List<compact_coord>(anchors == null ? 0 : anchors.Count);
            if (anchors != null)
            {
                foreach (coord anchor in anchors)
                {
                    _pointsOfbox.Add(new compact_coord(anchor));
                }
            }
        }

        /// <summary>
        /// Rebuilds a symbol from a stream in the same order Write produces it: point mode, name,
        /// height, width, rotation, text bits, a one-byte point count, then that many compact
        /// coordinates.
        /// </summary>
        public compact_symbolrec(surveyreader sr)
        {
            pointmode = sr.ReadByte();
            bool fin = false;
            byte np = 0;
            int ip = 0;
            // The step loop starts at SY_POINTMODE even though the byte was already read, and that
            // state only moves on to the name.
            PDTS_section step = PDTS_section.SY_POINTMODE;

            while (!fin)
            {
                switch (step)
                {
                    case PDTS_section.SY_POINTMODE: step = PDTS_section.SY_NAME_TEXT; break;
                    case PDTS_section.SY_NAME_TEXT:
                        {
                            name = sr.ReadString();
                            step = PDTS_section.SY_HEIGHT;
                        }
                        break;
                    case PDTS_section.SY_HEIGHT:
                        {
                            ht = sr.ReadFloat();
                            step = PDTS_section.SY_WIDTH;
                        }
                        break;
                    case PDTS_section.SY_WIDTH:
                        {
                            wd = sr.ReadFloat();
                            step = PDTS_section.SY_ROTANGLE;
                        }
                        break;
                    case PDTS_section.SY_ROTANGLE:
                        {
                            rot = sr.ReadFloat();
                            step = PDTS_section.SY_TEXTBITS;
                        }
                        break;
                    case PDTS_section.SY_TEXTBITS:
                        {
                            _textbits = sr.ReadByte();
                            step = PDTS_section.SY_POLY_NUMPTS;
                        }
                        break;
                    case PDTS_section.SY_POLY_NUMPTS:
                        {
                            // The count is a single byte, so at most 255 points can be described.
                            // A count of 0 passes through the loop condition straight to SY_END
                            // and leaves an empty list.
                            np = sr.ReadByte();
                            _pointsOfbox = new List<compact_coord>(np);
                            step = PDTS_section.SY_POLY_POINTS;
                        }
                        break;
                    case PDTS_section.SY_POLY_POINTS:
                        {
                            // Resets the index and goes to the condition first, so no coordinate
                            // is read when np is 0.
                            ip = 0;
                            step = PDTS_section.SY_POLY_CYCLE_CONDITION;
                        }
                        break;
                    case PDTS_section.SY_POLY_CYCLE_START:
                        {
                            _pointsOfbox.Add(sr.ReadCompactCoord());
                            step = PDTS_section.SY_POLY_CYCLE_ITERATION;
                        }
                        break;
                    case PDTS_section.SY_POLY_CYCLE_ITERATION:
                        {
                            ip++;
                            step = PDTS_section.SY_POLY_CYCLE_CONDITION;
                        }
                        break;
                    case PDTS_section.SY_POLY_CYCLE_CONDITION:
                        {
                            // Loop test: with np = 2 it reads a point at ip 0 and at ip 1, then
                            // stops when ip reaches 2.
                            if (ip >= np)
                                step = PDTS_section.SY_END;
                            else
                                step = PDTS_section.SY_POLY_CYCLE_START;
                        }
                        break;
                    case PDTS_section.SY_END: { fin = true; }
                        break;
                }
            }
        }
        /// <summary>
        /// Writes the symbol in the order the reading constructor expects. The point mode byte
        /// comes first, outside the step loop.
        /// </summary>
        public void Write(surveywriter sw)
        {
            sw.Write(pointmode);
            byte np = 0;
            PDTS_section step = PDTS_section.SY_POINTMODE;
            bool fin = false;

            while (!fin)
            {
                switch (step)
                {
                    case PDTS_section.SY_POINTMODE: { 
                        step = PDTS_section.SY_NAME_TEXT; 
                    } break;

                    case  PDTS_section.SY_NAME_TEXT: { 
                        sw.Write(name); 
                        step = PDTS_section.SY_HEIGHT; 
                    } break;

                    case PDTS_section.SY_HEIGHT: { 
                        sw.Write(ht); 
                        step = PDTS_section.SY_WIDTH; 
                    } break;
                     case PDTS_section.SY_WIDTH: { 
                        sw.Write(wd); 
                        step = PDTS_section.SY_ROTANGLE; 
                    } break;
                    case PDTS_section.SY_ROTANGLE: { 
                        sw.Write(rot); 
                        step = PDTS_section.SY_TEXTBITS; 
                    } break;
                    case PDTS_section.SY_TEXTBITS: { 
                        sw.Write(_textbits); 
                        step = PDTS_section.SY_POLY_NUMPTS; 
                    } break;
                    case PDTS_section.SY_POLY_NUMPTS: {
                        // The count is written as one byte to match the single ReadByte on the
                        // reading side.
                        np = (byte)_pointsOfbox.Count;
                        sw.Write(np); 
                        step = PDTS_section.SY_POLY_POINTS; 
                    } break;
                    case PDTS_section.SY_POLY_POINTS: {
                        // Emits the points in one pass rather than through cycle states. The
                        // stream is the same sequence of compact coordinates the reader's cycle
                        // consumes.
                        foreach (compact_coord pt in _pointsOfbox)
                        {
                            sw.WriteCompactCoord(pt);
                        }
                        step = PDTS_section.SY_END;
                    } break;

                    case PDTS_section.SY_END: { fin = true; } break;
                }
            }
        }

    }
    /// <summary>
    /// Compact form of a polymix element: a type byte and a list of node references, each carrying
    /// a node index and a compact copy of that node's coordinate.
    /// </summary>
    public class compact_polymixelement
    {
        public byte pmtype;
        /// <summary>
        /// Stays null when the element has no nodes, in both constructors. Write treats null as a
        /// count of zero.
        /// </summary>
        public List<compact_gfxnoderef> nodelist;
        
        /// <summary>
        /// Converts a model element. It looks up each node's coordinate in the given store, so the
        /// store must resolve every index in pme.nodelist.
        /// </summary>
        public compact_polymixelement(polymixelement pme, store st)
        {
            pmtype = polymixtypeconv.ToByte(pme.pmtype);
            int np = 0;

            bool fin = false;

            PDTS_section step11 = PDTS_section.PM_PMTYPE;
            int ip = 0;
            while (!fin)
            {
                switch (step11)
                {
                    case PDTS_section.PM_PMTYPE:
                        step11 = PDTS_section.PM_NODELIST_NUM;
                        break;
                    case PDTS_section.PM_NODELIST_NUM:
                        // The node count is taken from the model list, and the loop below copies
                        // that many entries.
                        np = pme.nodelist.Count;
                        step11 = PDTS_section.PM_NODELIST_CONTENT;
                        break;
                    case PDTS_section.PM_NODELIST_CONTENT:
                        {
                            // With no nodes the list is left null and the machine ends at once.
                            if (np <= 0)
                            {
                                step11 = PDTS_section.PM_END;
                            }
                            else
                            {
                                nodelist = new List<compact_gfxnoderef>(np);
                                ip = 0;
                                step11 = PDTS_section.PM_POLY_CYCLE_CONDITION;
                            }
                        }
                        break;
                    case PDTS_section.PM_POLY_CYCLE_START:
                        {
                            // Pairs the node index with its coordinate as the store holds it at
                            // the time of conversion.
                            int nd = pme.nodelist[ip];
                            nodelist.Add(new compact_gfxnoderef(nd, new compact_coord(st.coordAtIndex(nd))));
                            step11 = PDTS_section.PM_POLY_CYCLE_ITERATION;
                        }
                        break;
                    case PDTS_section.PM_POLY_CYCLE_ITERATION:
                        {
                            ip++;
                            step11 = PDTS_section.PM_POLY_CYCLE_CONDITION;
                        }
                        break;
                    case PDTS_section.PM_POLY_CYCLE_CONDITION:
                        {
                            if (ip >= np)
                                step11 = PDTS_section.PM_END;
                            else
                                step11 = PDTS_section.PM_POLY_CYCLE_START;
                        }
                        break;
                    case PDTS_section.PM_END: { fin = true; }
                        break;
                }
            }
        }
        /// <summary>
        /// Reads the type byte, an integer node count, then that many node references, mirroring
        /// Write.
        /// </summary>
        public compact_polymixelement(surveyreader sr)
        {
            pmtype = sr.ReadByte();
            int np = 0, ip=0;
            bool fin = false;

            PDTS_section step11 = PDTS_section.PM_PMTYPE;
            
            while (!fin)
            {
                switch (step11)
                {
                    case PDTS_section.PM_PMTYPE:
                        step11 = PDTS_section.PM_NODELIST_NUM;
                        break;
                    case PDTS_section.PM_NODELIST_NUM:
                        // Unlike the symbol's one-byte count, this count is a full integer,
                        // matching sw.Write(np) with an int.
                        np = sr.ReadInteger();
                        step11 = PDTS_section.PM_NODELIST_CONTENT;
                        break;
                    case PDTS_section.PM_NODELIST_CONTENT:
                        {
                            // A zero or negative count reads no node references and leaves
                            // nodelist null.
                            if (np <= 0)
                            {
                                step11 = PDTS_section.PM_END;
                            }
                            else
                            {
                                nodelist = new List<compact_gfxnoderef>(np);
                                ip = 0;
                                step11 = PDTS_section.PM_POLY_CYCLE_CONDITION;
                            }
                        }
                        break;
                    case PDTS_section.PM_POLY_CYCLE_START:
                        {
                            // Each node reference reads its own fields from the stream, so the
                            // order of reads is set by compact_gfxnoderef.
                            nodelist.Add(new compact_gfxnoderef(sr));
                            step11 = PDTS_section.PM_POLY_CYCLE_ITERATION;
                        }
                        break;
                    case PDTS_section.PM_POLY_CYCLE_ITERATION:
                        {
                            ip++;
                            step11 = PDTS_section.PM_POLY_CYCLE_CONDITION;
                        }
                        break;
                    case PDTS_section.PM_POLY_CYCLE_CONDITION:
                        {
                            if (ip >= np)
                                step11 = PDTS_section.PM_END;
                            else
                                step11 = PDTS_section.PM_POLY_CYCLE_START;
                        }
                        break;
                    case PDTS_section.PM_END: { fin = true; }
                        break;
                }
            }
        }
        /// <summary>
        /// Writes the type byte, the node count (0 when nodelist is null), then each node
        /// reference. When the count is 0, nothing more is written.
        /// </summary>
        public void Write(surveywriter sw)
        {
            sw.Write(pmtype);
            int np = 0;
            if (nodelist != null)
            {
                np = nodelist.Count;
            }
            sw.Write(np);
            if (np > 0)
            {
                foreach (compact_gfxnoderef nd in nodelist)
                {
                    nd.Write(sw);
                }
            }
        }
    }
    /// <summary>
    /// Compact form of a point's descriptive data: number, number text, code, three notes and a
    /// list of extra strings. Only non-empty strings are written, and a flag byte marks which ones
    /// are present.
    /// </summary>
    public class compact_pointdata
    {
        /// <summary>
        /// The defaults -1 and "-1" together act as the "no data" marker. Write stops after these
        /// two fields when both still hold them, and the reader stops at the same place.
        /// </summary>
        public long point_number = -1L;
        public string point_number_string = "-1";
        public string point_code = "";
        public string note1 = "";
        public string note2 = "";
        public string note3 = "";

        public List<string> strings = new List<string>(0);

        /// <summary>
        /// Resolved through DependencyManager in every constructor. It is only used to log read and
        /// write steps when Constants.REAdiag1 is set.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diag;
        public compact_pointdata()
        {
            diag = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
        }
        /// <summary>
        /// A null pdr leaves every field at its default, so Write will emit only the number and the
        /// "-1" marker.
        /// </summary>
        public compact_pointdata(pointdatarec pdr)
        {
            diag = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

            if (pdr != null)
            {
                point_number = pdr.point_number;
                point_number_string = pdr.point_number_string;
                point_code = pdr.point_code;
                note1 = pdr.note1;
                note2 = pdr.note2;
                note3 = pdr.note3;

                foreach (string s in pdr.strings)
                {
                    strings.Add(s);
                }
            }
        }
        /// <summary>
        /// Reads the number and number text, then stops if they are the marker pair. Otherwise it
        /// reads the flag byte and, for each set bit, the string it stands for. Absent strings
        /// become "".
        /// </summary>
        public compact_pointdata(surveyreader sr)
        {
            diag = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            // Flag bits: 1 code, 2 note1, 4 note2, 8 note3, 16 extra strings. For example, 5 means
            // a code and note2 follow, in that order.
            byte stringbytes = 0;
            string point_code_local, point_note1, point_note2, point_note3, _string;
            byte _strings_number = 0;
            int stringcount = 0;

            bool fin = false;
            PDTS_section step9 = PDTS_section.PT_POINTNUMBER;

            while (!fin)
            {
                switch(step9) {
                    // Reached only for the marker record. Reading ends with the remaining fields
                    // at their defaults and no flag byte consumed.
                    case PDTS_section.PT_POINT_ERROR:
                        {
                            step9 = PDTS_section.PT_END;
                        }
                        break;
                    case PDTS_section.PT_POINTNUMBER:
                        {
                            point_number = sr.ReadInt64();
                            step9 = PDTS_section.PT_POINTSTRING;
                        }
                        break;
                    case PDTS_section.PT_POINTSTRING:
                        {
                            point_number_string = sr.ReadString();
                            if (Constants.REAdiag1)
                            {
                                diag.tpdiagwriteClocked("READ[1]:" + point_number_string);
                            }
                            // Continues when either field differs from the marker, the same test
                            // under which Write goes on to emit the flag byte. For example, number
                            // 7 with text "-1" still reads the flags.
                            if ((point_number_string.Equals("-1") == false) || (point_number >= 0))
                            {
                                step9 = PDTS_section.PT_BIT_SET;
                            }
                            else
                            {
                                step9 = PDTS_section.PT_POINT_ERROR;
                            }
                        }
                        break;
                    case PDTS_section.PT_BIT_SET:
                        {
                            stringbytes = sr.ReadByte();
                            if (Constants.REAdiag1)
                            {
                                diag.tpdiagwriteClocked("READ[2]:" + stringbytes.ToString());
                            }
                            step9 = PDTS_section.PT_POINTCODE;
                        }
                        break;
                    case PDTS_section.PT_POINTCODE:
                        {
                            // Each optional string is read only when its bit is set, so the reads
                            // stay aligned with what Write emitted.
                            if ((stringbytes & 1) == 1)
                            {
                                point_code_local = sr.ReadString();
                                point_code = point_code_local;
                                if (Constants.REAdiag1)
                                {

                                    diag.tpdiagwriteClocked("READ[3]:" + point_code_local.ToString());
                                }
                            }
                            else
                            {
                                point_code = "";
                                if (Constants.REAdiag1)
                                {

                                    diag.tpdiagwriteClocked("XXXX[3]");
                                }
                            }
                            step9 = PDTS_section.PT_NOTE1;
                        }
                        break;
                    case PDTS_section.PT_NOTE1:
                        {
                            if ((stringbytes & 2) == 2)
                            {
                                point_note1 = sr.ReadString();
                                note1 = point_note1;
                                if (Constants.REAdiag1)
                                {
                                    diag.tpdiagwriteClocked("READ[4]:" + point_note1.ToString());
                                }
                            }
                            else
                            {
                                note1 = "";
                                if (Constants.REAdiag1)
                                {
                                    diag.tpdiagwriteClocked("XXXX[4]");
                                }
                            }
                            step9 = PDTS_section.PT_NOTE2;
                        }
                        break;
                    case PDTS_section.PT_NOTE2:
                        {
                            if ((stringbytes & 4) == 4)
                            {
                                point_note2 = sr.ReadString();
                                note2 = point_note2;
                                if (Constants.REAdiag1)
                                {
                                    diag.tpdiagwriteClocked("READ[5]:" + point_note2.ToString());
                                }
                            }
                            else
                            {
                                note2 = "";
                                if (Constants.REAdiag1)
                                {
                                    diag.tpdiagwriteClocked("XXXX[5]");
                                }
                            }
                            step9 = PDTS_section.PT_NOTE3;
                        }
                        break;
                    case PDTS_section.PT_NOTE3:
                        {
                            if ((stringbytes & 8) == 8)
                            {
                                point_note3 = sr.ReadString();
                                note3 = point_note3;
                                if (Constants.REAdiag1)
                                {
                                    diag.tpdiagwriteClocked("READ[6]:" + point_note3.ToString());
                                }
                            }
                            else
                            {
                                note3 = "";
                                if (Constants.REAdiag1)
                                {
                                    diag.tpdiagwriteClocked("XXXX[6]");
                                }
                            }
                            step9 = PDTS_section.PT_STRINGS_NUMBER;
                        }
                        break;
                    case PDTS_section.PT_STRINGS_NUMBER:
                        {
                            // Bit 16 means a one-byte count of extra strings follows. Without it,
                            // reading ends after note3 and the list stays empty.
                            if ((stringbytes & 16) == 16)
                            {
                                _strings_number = sr.ReadByte();
                                // Starts at 8 only to number the diagnostic lines after READ[7].
                                // It has no effect on what is read.
                                stringcount = 8;
                                if (Constants.REAdiag1)
                                {
                                    diag.tpdiagwriteClocked("READ[7]:" + _strings_number.ToString());
                                }
                                step9 = PDTS_section.PT_STRINGS_CONDITION;
                            }
                            else
                            {
                                if (Constants.REAdiag1)
                                {
                                    diag.tpdiagwriteClocked("XXXX[7]:");
                                }
                                step9 = PDTS_section.PT_END;
                            }
                        }
                        break;
                    case PDTS_section.PT_ADD_STRINGS:
                        {
                            _string = sr.ReadString();
                            if (Constants.REAdiag1)
                            {
                                diag.tpdiagwriteClocked("READ[" + stringcount.ToString() + "]" + _string.ToString());
                            }
                            stringcount = stringcount + 1;
                            strings.Add(_string);
                            // Counts down the remaining strings. With a count of 3 it reads three
                            // strings and the condition ends at 0. A count byte of 0 reads none.
                            _strings_number--;
                            step9 = PDTS_section.PT_STRINGS_CONDITION;
                        }
                        break;
                    case PDTS_section.PT_STRINGS_CONDITION:
                        {
                            if (_strings_number <= 0)
                                step9 = PDTS_section.PT_END;
                            else
                                step9 = PDTS_section.PT_ADD_STRINGS;
                        }
                        break;
                    case PDTS_section.PT_END: { fin = true; }
                        break;
                }
            }
        }
        /// <summary>
        /// Writes the number and its text, then stops for the marker pair. Otherwise it writes the
        /// flag byte, each non-empty string in bit order, and, when extra strings exist, their
        /// count and the strings.
        /// </summary>
        public void Write(surveywriter sw)
        {
            sw.Write(point_number);
            sw.Write(point_number_string);
            if (Constants.REAdiag1)
            {
                diag.tpdiagwriteClocked("WRITE[1]:" + point_number_string);
            }
            // Ends the record with no flag byte, which matches the reader's jump to PT_POINT_ERROR
            // for the same pair.
            if (point_number_string.Equals("-1") && (point_number < 0L))
            {
                return;
            }

            byte stringbytes = 0;
            // Empty strings are left out of the flags and the stream. After a round trip, an empty
            // field is read back as "".
            if (point_code != "") stringbytes |= 1;
            if (note1 != "") stringbytes |= 2;
            if (note2 != "") stringbytes |= 4;
            if (note3 != "") stringbytes |= 8;
            if (strings.Count > 0) stringbytes |= 16;

            sw.Write(stringbytes);
            if (Constants.REAdiag1)
            {
                diag.tpdiagwriteClocked("WRITE[2]:" + stringbytes.ToString());
            }

            if (point_code != "")
            {
                sw.Write(point_code);
            }
            if (Constants.REAdiag1)
            {
                diag.tpdiagwriteClocked("WRITE[3]:" + point_code.ToString());
            }

            if (note1 != "")
            {
                sw.Write(note1);
                if (Constants.REAdiag1)
                {
                    diag.tpdiagwriteClocked("WRITE[4]:" + note1.ToString());
                }
            }
            else if (Constants.REAdiag1)
            {
                diag.tpdiagwriteClocked("WXxxx[4]:");
            }

            if (note2 != "")
            {
                sw.Write(note2);
                if (Constants.REAdiag1)
                {
                    diag.tpdiagwriteClocked("WRITE[5]:" + note2.ToString());
                }
            }
            else if (Constants.REAdiag1)
            {
                diag.tpdiagwriteClocked("WXxxx[5]:");
            }

            if (note3 != "")
            {
                sw.Write(note3);
                if (Constants.REAdiag1)
                {
                    diag.tpdiagwriteClocked("WRITE[6]:" + note3.ToString());
                }
            }
            else if (Constants.REAdiag1)
            {
                diag.tpdiagwriteClocked("WXxxx[6]:");
            }

            // Without extra strings bit 16 is clear, so no count byte is written and the reader
            // ends after note3.
            if (strings.Count <= 0)
            {
                if (Constants.REAdiag1)
                {
                    diag.tpdiagwriteClocked("WXxxx[7]:");
                }
                return;
            }

            // The count has to fit in one byte, so at most 255 strings are written. With 300
            // strings, the count is 255 and only the first 255 follow, so the rest are not
            // written.
            byte _strings_number = (byte)Math.Min(strings.Count, byte.MaxValue);
            sw.Write(_strings_number);
            if (Constants.REAdiag1)
            {
                diag.tpdiagwriteClocked("WRITE[7]:" + _strings_number.ToString());
            }
            // Only numbers the diagnostic lines, continuing after WRITE[7] as the reader does.
            int stringcount = 8;
            foreach (string _string in strings.Take(_strings_number))
            {
                sw.Write(_string);
                if (Constants.REAdiag1)
                {
                    diag.tpdiagwriteClocked("WRITE[" + stringcount.ToString() + "]:" + _string.ToString());
                }
                stringcount = stringcount + 1;
            }
        }
    }
}
