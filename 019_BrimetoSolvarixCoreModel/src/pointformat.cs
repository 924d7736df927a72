/*
 * Keeps an in-memory list of point records plus one pending record that is being edited, and turns
 * those records into display and export strings. Callers fill the pending record through
 * pointnumber, code, key and the note or code methods with a negative index, then commit it with
 * AddPendingRecord, which returns the record's list position. Methods that take an index of zero
 * or more read a record through GetRecord and write it back through ReplaceRecord, which tells the
 * given store about the old and new record first. Its virtual members return the base format's
 * values and behaviour, and subclasses can override them; with supportsCodePlus3Notes false here,
 * the code and note methods return empty results and ignore writes.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using System.Resources;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;

namespace Brimeto.Solvarix.Core.Model
{
    public partial class pointformat
    {
        /// <summary>
        /// The working record: the pointnumber, code and key properties read and write it, and a
        /// negative index in the code and note methods refers to it instead of a list entry.
        /// </summary>
        public pointdatarec pendingrec = new pointdatarec();
        public pointdatarec workspace = new pointdatarec();
        /// <summary>
        /// Committed records, addressed by their position in the list; the indexes returned by
        /// AddRecord and AddPendingRecord are positions in this list.
        /// </summary>
        public List<pointdatarec> data = new List<pointdatarec>();

        public pointformat() { }

        public bool hasdata()
        {
            return data.Count > 0;
        }

        public virtual long maxnumber()
        {
            // Nine digits, the same width as the D9 padding in unvnumspec and maxstringlength.
            return 999999999;
        }

        public virtual string unvnumspec()
        {
            // The double negation means suppresszeros true gives "D1" (42 prints as "42") and
            // false gives "D9" (42 prints as "000000042").
            if (!(!Model.Instance.ApplicationManager.suppresszeros))
            {
                return "D1";
            }

            return "D9";
        }

        public virtual string LSnumspec
        {
            // Right-aligns the value in a field nine characters wide.
            get { return "{0,9:d}"; }
        }

        public virtual int maxstringlength
        {
            get { return 9; }
        }

        public virtual bool supportsCodePlus3Notes
        {
            get { return false; }
        }

        public virtual bool supportsNumber
        {
            get { return true; }
        }

        public virtual bool usetinyfont
        {
            get { return false; }
        }

        public virtual bool islegacyformat
        {
            get { return true; }
        }

        public virtual bool isalphanumeric
        {
            get { return false; }
        }

        public string pointnumber
        {
            get
            {
                // Numeric formats render the parsed number with unvnumspec's padding; alphanumeric
                // formats return the stored text unchanged.
                if (!(isalphanumeric))
                    return pendingrec.point_number.ToString(unvnumspec());
                else
                    return pendingrec.point_number_string;
            }
            set
            {
                // Alphanumeric values are kept as typed and point_number is not updated.
                if (isalphanumeric)
                {
                    pendingrec.point_number_string = value;
                    return;
                }
                else
                {
                    pendingrec.point_number_string = RemoveNonNumeric(value);
                }

                // Int64.Parse throws on an empty string, non-digit text or a value beyond Int64
                // range; each of these leaves point_number at -1.
                try
                {
                    pendingrec.point_number = Int64.Parse(pendingrec.point_number_string);
                }
                catch 
                {
                    pendingrec.point_number = -1;
                }
            }
        }

        public string code
        {
            get { return pendingrec.point_code; }
            set { pendingrec.point_code = value; }
        }

        public virtual string key
        {
            get { return pendingrec.point_key; }
            set { pendingrec.point_key = value; }
        }

        public void resetdata()
        {
            // Empties the list in place rather than replacing it, so a reference returned earlier
            // by GetList stays valid.
            if (!(data == null))
                data.Clear();
        }

        public List<pointdatarec> GetList()
        {
            return data;
        }

        public virtual Boolean editdata(ref pointdatarec pdr)
        {
            return false;
        }

        public virtual string getformatnumber()
        {
            return "0";
        }

        public virtual PtnoFormat getformattype()
        {
            return PtnoFormat.XMPFormat;
        }

        /// <summary>
        /// Builds one quoted export line for the record at index, or returns an empty string for a
        /// negative index or a missing record. Old pen-map mode emits a per-format code, number,
        /// code and key, and adds note1 only for UKFormat. For example, UK, number "12", code "A",
        /// key "K", note1 "n" gives 0,"7,12,A,K,n". Otherwise the header uses getformatnumber and
        /// is followed by code, key, the three notes and then each extra string.
        /// </summary>
        public virtual string getunvstring(int index, bool oldpenmapmode)
        {
            string header = string.Empty;
            string ns;
            string middle = string.Empty;
            string trailer = string.Empty;
            int maxlen;

            if (index < 0)
                return string.Empty;

            pointdatarec p = new pointdatarec();
            if (!GetRecord(ref p, index))
                return string.Empty;
            if (oldpenmapmode)
            {
                // Any format that is not listed in the switch keeps "14", the same value that
                // ISROFormat sets.
                ns = "14";

                switch (getformattype())
                {
                    case PtnoFormat.KooljibinFormat:
                        ns = "3";
                        break;
                    case PtnoFormat.SchlemmerFormat:
                        ns = "6";
                        break;
                    case PtnoFormat.DutchFormat:
                        ns = "9";
                        break;
                    case PtnoFormat.UKFormat:    // 201
                        ns = "7";
                        break;
                    case PtnoFormat.ISROFormat:        // 220
                        ns = "14";
                        break;
                }
                header = "0,\"" + ns + "," + p.point_number_string;
                switch (getformattype())
                {
                    case PtnoFormat.UKFormat:
                        trailer = "," + p.point_code + "," + p.point_key + "," + p.note1;
                        break;
                    default:
                        trailer = "," + p.point_code + "," + p.point_key;
                        break;
                }
                return header + trailer + "\"";
            }
            else
            {
                header = "0,\"" + getformatnumber() + "," + p.point_number_string;
                trailer = "," + p.point_code + "," + p.point_key + "," + p.note1 + "," + p.note2 + "," + p.note3;
                // The loop variable is used as the index into the record's extra strings, each
                // written with a leading comma.
                for (maxlen=0;maxlen<p.strings.Count;maxlen++)
                {
                    middle = middle + "," + p.getstring(maxlen);
                }

                return header + trailer + middle + "\"";
            }
        }

        public virtual string getnumberstring(int index)
        {
            string s = string.Empty;

            // Negative indexes give an empty string without calling getdisplaystrip, which itself
            // returns empty in the base format.
            if (index >= 0)
                s = getdisplaystrip(index);
            return s;
        }

        public virtual string getnumberstringcorrectformat(string anyformat)
        {
            if (anyformat == null)
                return string.Empty;
            // The literal "-1" is treated as no number, the same value the pointnumber setter
            // stores when parsing fails.
            if (anyformat == "-1")
                return string.Empty;

            // Alphanumeric text is returned as given; numeric text goes through RemoveNonNumeric
            // and then FormatString, which returns it unchanged in the base format.
            if (isalphanumeric)
            {
                return anyformat;
            }

            anyformat = RemoveNonNumeric(anyformat);
            return FormatString(anyformat);
        }

        public virtual string getnumberstringLS(int index, int maxlength)
        {
            string s = string.Empty;
            string format;
            pointdatarec p;
            
            if (index < 0)
                return s;
            // Builds a pattern such as "{0,6:d}" for a maxlength of 6. The argument is the number
            // string, so "42" comes out right-aligned as "    42".
            format = "{0," + maxlength.ToString() + ":d}";
            p = new pointdatarec();
            if (GetRecord(ref p, index))
                s = string.Format(format, p.point_number_string);
            return s;
        }

        public virtual string getbasestring(int index)
        {
            string s = string.Empty;
            pointdatarec pdr;

            // Always returns at least a comma, so the caller gets two comma-separated fields even
            // when there is no record.
            if (index < 0)
            {
                s = ",";
                return s;
            }

            pdr = new pointdatarec();
            if (GetRecord(ref pdr, index))
            {
                s = pdr.point_number_string + "," + pdr.getcode();
                return s;
            }
            s = ",";
            return s;

        }

        public virtual string FormatString(string ss)
        {
            return ss;
        }

        public virtual string getdisplaystrip(int index)
        {
            return string.Empty;
        }

        public virtual string getdisplaystrip(Int64 somenumber)
        {
            return string.Empty;
        }

        public virtual string getcodingdisplay(ref pointdatarec pdr)
        {
            string s = string.Empty;
            // An empty code and a code of a single space both display as nothing.
            if (pdr.point_code != string.Empty)
            {
                if (pdr.point_code != " ")
                    s = pdr.point_code;
            }
            return s;
        }

        public int AddRecord(pointdatarec pdr)
        {
            pointdatarec newpdr;

            // Returns -1 when pdr or the list is null. Otherwise it stores a new record filled by
            // copyfrom, so the caller's object is never the one placed in the list, and returns
            // the new position.
            if (pdr != null)
            {
                if (data != null)
                {
                    newpdr = new pointdatarec();
                    newpdr.copyfrom(pdr);
                    data.Add(newpdr);
                    return data.Count - 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Copies the pending record's fields into pdr and sets its node index. Extra strings are
        /// appended, not replaced, and null entries are skipped, which is why callers pass a newly
        /// created record.
        /// </summary>
        public void populatewithcurrent(ref pointdatarec pdr, int nodeindex)
        {
            pdr.point_number = pendingrec.point_number;
            pdr.point_number_string = pendingrec.point_number_string;
            pdr.point_code = pendingrec.point_code;
            pdr.point_key = pendingrec.point_key;
            pdr.note1 = pendingrec.note1;
            pdr.note2 = pendingrec.note2;
            pdr.note3 = pendingrec.note3;
            pdr.node_index = nodeindex;
            foreach (string s in pendingrec.strings)
            {
                if (s != null)
                    pdr.strings.Add(s);
            }
        }

        public int GetNextIndex()
        {
            // Returns the position the next added record will take, or -1 when there is no list.
            if (data == null)
                return -1;
            return data.Count;
        }



        /// <summary>
        /// Returns a filled copy of the pending record without adding it to the list or changing
        /// it.
        /// </summary>
        public pointdatarec GetPending(int nodeindex)
        {
            pointdatarec pdr = new pointdatarec();
            populatewithcurrent(ref pdr, nodeindex);
            return pdr;
        }

        public int AddPendingRecord(int nodeindex)
        {
            pointdatarec pdr = new pointdatarec();

            populatewithcurrent(ref pdr, nodeindex);
            try
            {
                data.Add(pdr);
                int i = data.Count - 1;
                // After a commit, only the notes are cleared, and only for formats that support
                // them. Number, code and key stay in the pending record for the next entry.
                if (supportsCodePlus3Notes)
                {

                    pendingrec.note1 = string.Empty;
                    pendingrec.note2 = string.Empty;
                    pendingrec.note3 = string.Empty;
                }
                return i;
            }
            catch
            {
            }
            return -1;
        }

        public int ReplaceRecord(pointdatarec pdr, int index, Brimeto.Solvarix.Core.Model.Interfaces.IStore store)
        {
            pointdatarec newpdr;
            if (pdr != null)
            {
                if (index >= 0)
                {
                    if (index < data.Count)
                    {
                        pointdatarec oldpdr = new pointdatarec();
                        // The store is told about the change only when an existing record could be
                        // read at that index. It receives the old and the new record before the
                        // list changes.
                        if (GetRecord(ref oldpdr, index))
                        {
                            store.POINTDATA_RecordChange(oldpdr, pdr, index);
                        }

                        newpdr = new pointdatarec();
                        newpdr.copyfrom(pdr);
                        // Removing and then inserting at the same index keeps every other record
                        // at its position.
                        data.RemoveAt(index);
                        data.Insert(index, newpdr);

                        return index;
                    }
                }
            }
            return -1;
        }

        public bool GetRecord(ref pointdatarec pdr, int index)
        {
            pointdatarec p;

            // Fills the caller's record instead of returning the stored object. It returns false
            // when the index is out of range or the slot holds null.
            if (index < data.Count && index >= 0)
            {
                p = data[index];
                if (p != null)
                {
                    pdr.copyfrom(p);
                    return true;
                }
            }
            return false;
        }

        public int FindRecordIndex(string wantednumber)
        {
            // Returns the first record whose number string equals the wanted text exactly
            // (case-sensitive), or -1 if none does.
            for (int i=0;i<data.Count;i++)
            {
                if (data[i].point_number_string.Equals(wantednumber))
                    return i;
            }
            return -1;
        }

        public virtual bool needsretrofit()
        {
            return false;
        }

        public virtual void doretrofit(int nodecommonindex)
        {
        }

        public virtual string GetExtra(coord nodecoord, int index)
        {
            return string.Empty;
        }

        public virtual string GetCode(int index, bool getCurrentCode)
        {
            if (supportsCodePlus3Notes)
            {
                // A negative index reads the pending record only when getCurrentCode is true;
                // otherwise it falls through to an empty result.
                if (index >= 0)
                {
                    pointdatarec p = new pointdatarec();
                    if (GetRecord(ref p, index))
                    {
                        return p.getcode();                                             // found it, send it back
                    }
                }
                else if (getCurrentCode)
                {
                    return pendingrec.getcode();                                        // not validated, send current string
                }
            }

            return string.Empty;                                                            // no can do
        }

        public virtual void PutCode(string thecode, int index, Brimeto.Solvarix.Core.Model.Interfaces.IStore store)
        {
            pointdatarec p;

            if (supportsCodePlus3Notes)
            {
                if (index < 0)                              // negative numbers are "working set"
                {
                    pendingrec.putcode(thecode);
                    return;
                }
                // Works on a filled copy and commits it through ReplaceRecord so the store sees
                // the change. An index with no record is silently ignored.
                p = new pointdatarec();
                if (GetRecord(ref p,index))
                {
                    p.putcode(thecode);

                    ReplaceRecord(p, index, store);
                }
            }
        }

        public virtual string GetNote(int noteindex, int index)
        {
            if (supportsCodePlus3Notes)
            {
                // Unlike GetCode, any negative index reads the pending record's note.
                if (index >= 0)
                {
                    pointdatarec p = new pointdatarec();
                    if (GetRecord(ref p, index))
                    {
                        return p.getnote(noteindex);                                             // found it, send it back
                    }
                }
                else
                {
                    return pendingrec.getnote(noteindex);                                        // not validated, send current string
                }
            }

            return string.Empty;                                                            // no can do
        }

        public virtual void PutNote(int noteindex, string thenote, int index, Brimeto.Solvarix.Core.Model.Interfaces.IStore store)
        {
            pointdatarec p;

            if (supportsCodePlus3Notes)
            {
                if (index < 0)                              // negative numbers are "working set"
                {
                    pendingrec.putnote(noteindex, thenote);
                    return;
                }
                // Uses the same read, change and replace pattern as PutCode, so the store is
                // notified with both versions of the record.
                p = new pointdatarec();
                if (GetRecord(ref p,index))
                {
                    p.putnote(noteindex, thenote);

                    ReplaceRecord(p, index, store);
                }
            }
        }

        public virtual List<string> GetNotes(int index)
        {
            pointdatarec p;
            // The result holds exactly three notes in order 1 to 3, or is empty when notes are
            // unsupported or the record is not found.
            List<string> notes = new List<string>(3);

            if (supportsCodePlus3Notes)
            {
                if (index >= 0)
                {
                    p = new pointdatarec();
                    if (GetRecord(ref p, index))
                    {
                        notes.Add(p.getnote(1));
                        notes.Add(p.getnote(2));
                        notes.Add(p.getnote(3));
                        return notes;
                    }
                }
                else
                {
                    notes.Add(pendingrec.getnote(1));
                    notes.Add(pendingrec.getnote(2));
                    notes.Add(pendingrec.getnote(3));
                    return notes;
                }
            }

            return notes;                                                                           // no can do
        }
        public virtual void PutNotes(List<string> thenotes, int index, Brimeto.Solvarix.Core.Model.Interfaces.IStore store)
        {
            pointdatarec p;

            if (supportsCodePlus3Notes)
            {
                if (index < 0)                  // negative numbers are "working set"
                {
                    // Only the first three list entries are used. A shorter list leaves the
                    // remaining notes unchanged, and extra entries are ignored.
                    if (thenotes.Count > 0)
                        pendingrec.putnote(1, thenotes[0]);
                    if (thenotes.Count > 1)
                        pendingrec.putnote(2, thenotes[1]);
                    if (thenotes.Count > 2)
                        pendingrec.putnote(3, thenotes[2]);
                    return;
                }
                p = new pointdatarec();
                // Each note is applied to one copy and committed with a single ReplaceRecord call,
                // so the store gets one change event for all three notes.
                if (GetRecord(ref p, index))
                {
                    if (thenotes.Count > 0)
                        p.putnote(1, thenotes[0]);
                    if (thenotes.Count > 1)
                        p.putnote(2, thenotes[1]);
                    if (thenotes.Count > 2)
                        p.putnote(3, thenotes[2]);

                    ReplaceRecord(p, index, store);
                }
            }
        }
    }
}
