using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.PointData;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// The point numbering of the open project: the point data records (number, code, notes) the
    /// free nodes refer to by pnr_index, the number the next point gets (Currentnumber) and the
    /// range of numbers in use. Numbers are numeric, or free text for the alphanumeric formats.
    /// </summary>
    public class pointdata : IPointdata
    {
        private readonly ISolvarix iface;
        private readonly pointformat format;
        private readonly PointDataModel model;
        private readonly HashSet<string> range = new HashSet<string>();
        private PtnoFormat currentformat;

        public pointdata()
            : this(null)
        {
        }

        public pointdata(ISolvarix iface)
            : this(iface, null)
        {
        }

        /// <summary>
        /// Reads the records of a saved project; without one the format is the application's
        /// point number format and the record list starts empty.
        /// </summary>
        public pointdata(ISolvarix iface, PointDataModel pointDataModel)
        {
            this.iface = iface;
            this.model = pointDataModel;
            this.currentformat = pointDataModel?.PointDataFormat != null
                ? pointDataModel.PointDataFormat.Format
                : (PtnoFormat)Model.Model.Instance.ApplicationManager.pnformat;
            this.format = new numberformat(this.currentformat);
            if (pointDataModel?.PointDataFormat?.PointDataRecordModelList != null)
            {
                foreach (PointDataRecordModel r in pointDataModel.PointDataFormat.PointDataRecordModelList)
                {
                    pointdatarec pdr = new pointdatarec(r.Id ?? -1, r.IdString ?? "-1", r.PointCode ?? string.Empty,
                        r.Note1 ?? string.Empty, r.Note2 ?? string.Empty, r.Note3 ?? string.Empty, r.Strings,
                        r.PointKey ?? string.Empty, r.NodeIndex);
                    this.format.data.Add(pdr);
                    AddToRange(pdr.point_number_string, is_alphanumeric);
                }
            }
            // The next point takes the first free number after the highest one in use.
            this.Currentnumber = "1";
            this.Currentnumber = getnextfreenumber(false);
        }

        private IStore Store => iface?.Store;

        public PtnoFormat Currentformat
        {
            get => currentformat;
            set => currentformat = value;
        }

        public string Currentnumber
        {
            get => format.pointnumber;
            set => format.pointnumber = value;
        }

        public bool is_alphanumeric => format.isalphanumeric;

        public bool supportsCodePlus3Notes => format.supportsCodePlus3Notes;

        /// <summary>
        /// Checks Currentnumber: OK for a number the format can hold, Short for an empty one, Long
        /// for one longer than the format shows, Fail for a numeric format given no digits.
        /// </summary>
        public EditdataValues editdata()
        {
            pointdatarec pdr = format.GetPending(-1);
            return editdata(ref pdr);
        }

        public EditdataValues editdata(ref pointdatarec pdr)
        {
            string number = pdr?.point_number_string;
            if (string.IsNullOrWhiteSpace(number) || number == "-1")
            {
                return EditdataValues.Short;
            }
            if (number.Length > getdisplaymaxlength())
            {
                return EditdataValues.Long;
            }
            if (!is_alphanumeric && pointformat.RemoveNonNumeric(number).Length == 0)
            {
                return EditdataValues.Fail;
            }
            return EditdataValues.OK;
        }

        public pointdatarec GetPending(int nodeindex)
        {
            return format.GetPending(nodeindex);
        }

        /// <summary>
        /// Stores the pending record for the node under Currentnumber (the next free number when
        /// that one is taken) and moves Currentnumber on to the next free number, which the
        /// point-number fields are sent.
        /// </summary>
        public int AddPendingRecord(int nodeindex)
        {
            if (!NumberAvailable(Currentnumber, is_alphanumeric))
            {
                Currentnumber = getnextfreenumber(false);
            }
            string number = Currentnumber;
            int index = format.AddPendingRecord(nodeindex);
            if (index >= 0)
            {
                AddToRange(number, is_alphanumeric);
                Currentnumber = getnextfreenumber(true);
                iface?.SendPointNumberUpdate(Currentnumber, string.Empty);
            }
            return index;
        }

        public bool needsretrofit()
        {
            return format.needsretrofit();
        }

        public void doretrofit(int common_index)
        {
            format.doretrofit(common_index);
        }

        /// <summary>
        /// The point data as the project file keeps it; the text settings of the loaded project
        /// are kept, a new project gets the defaults of a new project file.
        /// </summary>
        public PointDataModel SavePointData()
        {
            PointDataModel ret = model ?? PdtFileWorker.CreatePointDataModel(null);
            ret.PointDataFormat ??= new PointDataFormatModel();
            ret.PointDataFormat.Format = currentformat;
            ret.PointDataFormat.PointDataRecordModelList = format.data.Select(p => new PointDataRecordModel
            {
                NodeIndex = p.node_index,
                PointCode = p.point_code,
                PointKey = p.point_key,
                Strings = new List<string>(p.strings),
                Note1 = p.note1,
                Note2 = p.note2,
                Note3 = p.note3,
                IdString = p.point_number_string,
                Id = p.point_number
            }).ToList();
            return ret;
        }

        public bool NumberAvailable(string testnumber, bool is_alphanumeric)
        {
            string key = RangeKey(testnumber, is_alphanumeric);
            return key.Length > 0 && !range.Contains(key);
        }

        /// <summary>
        /// The first free number from Currentnumber on (after it with usingincremval): the
        /// trailing digits are counted up, "A9" gives "A10", a number without digits gets "1"
        /// appended.
        /// </summary>
        public string getnextfreenumber(bool usingincremval)
        {
            string current = Currentnumber ?? string.Empty;
            if (!is_alphanumeric)
            {
                current = pointformat.RemoveNonNumeric(current);
            }
            int digits = 0;
            while (digits < current.Length && char.IsDigit(current[current.Length - 1 - digits]))
            {
                digits++;
            }
            string prefix = current.Substring(0, current.Length - digits);
            long number = digits > 0 && long.TryParse(current.Substring(current.Length - digits), out long n) ? n : 1;
            if (usingincremval)
            {
                number++;
            }
            string candidate = prefix + number.ToString();
            while (!NumberAvailable(candidate, is_alphanumeric))
            {
                number++;
                candidate = prefix + number.ToString();
            }
            return candidate;
        }

        public int AddRecord(pointdatarec pdr)
        {
            return format.AddRecord(pdr);
        }

        public string GetCode(int index, bool getCurrentCode)
        {
            return format.GetCode(index, getCurrentCode);
        }

        /// <summary>
        /// Sets the code the next point gets.
        /// </summary>
        public void PutCode(string thecode)
        {
            format.pendingrec.putcode(thecode);
        }

        public string getdisplaystrip(int index)
        {
            return format.getdisplaystrip(index);
        }

        public string getdisplaystripformatted(int index)
        {
            return AnyNumberFormatted(format.getdisplaystrip(index));
        }

        public string getpointnumberstring(int index, bool formatted)
        {
            return formatted ? getdisplaystripformatted(index) : getdisplaystrip(index);
        }

        public string getnumberstringcorrectformat(string anyformat)
        {
            return format.getnumberstringcorrectformat(anyformat);
        }

        public int getdisplaymaxlength()
        {
            return format.maxstringlength;
        }

        public int GetNextIndex()
        {
            return format.GetNextIndex();
        }

        public bool GetRecord(ref pointdatarec pdr, int index)
        {
            return format.GetRecord(ref pdr, index);
        }

        /// <summary>
        /// Replaces the record at index; the store is told the old and new record so the change is
        /// recorded for undo.
        /// </summary>
        public int ReplaceRecord(pointdatarec pdr, int index)
        {
            if (Store != null)
            {
                return format.ReplaceRecord(pdr, index, Store);
            }
            if (pdr == null || index < 0 || index >= format.data.Count)
            {
                return -1;
            }
            pointdatarec newpdr = new pointdatarec();
            newpdr.copyfrom(pdr);
            format.data[index] = newpdr;
            return index;
        }

        public void RemoveNumberFromRange(string number, bool is_alphanumeric)
        {
            range.Remove(RangeKey(number, is_alphanumeric));
        }

        public void AddToRange(string number, bool is_alphanumeric)
        {
            string key = RangeKey(number, is_alphanumeric);
            if (key.Length > 0)
            {
                range.Add(key);
            }
        }

        /// <summary>
        /// Moves the record at index to the node pdr names, without a change of number.
        /// </summary>
        public int SwitchRecordDifferentNode(pointdatarec pdr, int index)
        {
            return ReplaceRecord(pdr, index);
        }

        public List<string> GetNotes(int index)
        {
            return format.GetNotes(index);
        }

        public string GetNote(int noteindex, int index)
        {
            return format.GetNote(noteindex, index);
        }

        public string getpointnumberstringLeadSpaces(int index)
        {
            return getdisplaystrip(index).PadLeft(getdisplaymaxlength());
        }

        public int FindRecordIndex(string numberwanted)
        {
            return format.FindRecordIndex(numberwanted);
        }

        public string AnyNumberFormatted(string anynumber)
        {
            return format.getnumberstringcorrectformat(anynumber);
        }

        /// <summary>
        /// The form a number is kept in the range: the text for alphanumeric numbers, the value
        /// without leading zeros for numeric ones ("007" and "7" are one number).
        /// </summary>
        private static string RangeKey(string number, bool is_alphanumeric)
        {
            if (number == null || number == "-1")
            {
                return string.Empty;
            }
            if (is_alphanumeric)
            {
                return number.Trim();
            }
            string digits = pointformat.RemoveNonNumeric(number).TrimStart('0');
            return digits.Length == 0 && pointformat.RemoveNonNumeric(number).Length > 0 ? "0" : digits;
        }

        /// <summary>
        /// The record list and pending record of one point number format: numbers of up to 22
        /// characters with code and three notes; _220_AlphaNumeric and pnAlpha take free text.
        /// </summary>
        private class numberformat : pointformat
        {
            private readonly PtnoFormat formattype;

            public numberformat(PtnoFormat formattype)
            {
                this.formattype = formattype;
            }

            public override PtnoFormat getformattype() => formattype;

            public override string getformatnumber() => ((int)formattype).ToString();

            public override bool isalphanumeric => formattype == PtnoFormat._220_AlphaNumeric || formattype == PtnoFormat.pnAlpha;

            public override bool supportsCodePlus3Notes => true;

            public override bool islegacyformat => false;

            public override int maxstringlength => 22;

            public override long maxnumber() => long.MaxValue;

            public override string unvnumspec() => "D1";

            public override string getdisplaystrip(int index)
            {
                pointdatarec p = new pointdatarec();
                if (!GetRecord(ref p, index))
                {
                    return string.Empty;
                }
                return getnumberstringcorrectformat(p.point_number_string);
            }

            public override string getdisplaystrip(long somenumber) => somenumber.ToString();
        }
    }
}
