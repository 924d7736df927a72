/*
 * Declares a store of point data records addressed by integer index. It also holds a current
 * number format and current number, pending records per node, number ranges, codes and notes, and
 * export to a PointDataModel.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Core.Model.PointData;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IPointdata
    {
        EditdataValues editdata();

        /// <summary>
        /// The ref overload can read and write the caller's own pointdatarec, while the
        /// parameterless overload has no record to work on.
        /// </summary>
        EditdataValues editdata(ref pointdatarec pdr);

        pointdatarec GetPending(int nodeindex);
        int AddPendingRecord(int nodeindex);

        bool needsretrofit();

        PtnoFormat Currentformat { get; set; }

        string Currentnumber { get; set; }

        PointDataModel SavePointData();

        /// <summary>
        /// The alphanumeric flag is passed explicitly here and to the range methods, separately
        /// from the get-only is_alphanumeric property.
        /// </summary>
        bool NumberAvailable(string testnumber, bool is_alphanumeric);

        string getnextfreenumber(bool usingincremval);

        int AddRecord(pointdatarec pdr);

        void doretrofit(int common_index);

        string GetCode(int index, bool getCurrentCode);
        void PutCode(string thecode);

        bool is_alphanumeric { get; }

        bool supportsCodePlus3Notes { get; }

        string getdisplaystrip(int index);
        string getdisplaystripformatted(int index);

        string getpointnumberstring(int index, bool formatted);

        string getnumberstringcorrectformat(string anyformat);

        int getdisplaymaxlength();

        int GetNextIndex();

        /// <summary>
        /// Reports success as a bool and hands the record back through the ref parameter, so
        /// callers should check the result before using the record.
        /// </summary>
        bool GetRecord(ref pointdatarec pdr, int index);

        /// <summary>
        /// Replacing a record and switching it to a different node both take the record by value
        /// with a target index and return an int.
        /// </summary>
        int ReplaceRecord(pointdatarec pdr, int index);

        void RemoveNumberFromRange(string number, bool is_alphanumeric);
        void AddToRange(string number, bool is_alphanumeric);

        int SwitchRecordDifferentNode(pointdatarec pdr, int index);

        List<string> GetNotes(int index);
        string GetNote(int noteindex, int index);

        string getpointnumberstringLeadSpaces(int index);

        int FindRecordIndex(string numberwanted);

        string AnyNumberFormatted(string anynumber);
    }
}
