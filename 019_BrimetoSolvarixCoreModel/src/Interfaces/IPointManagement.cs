/*
 * Declares edits to one point chosen by node index: its number, its code and notes, its altitude
 * and its GPS antenna value. Only the point-number edit returns a result, an EditdataValues value.
 */
using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IPointManagement
    {
        EditdataValues EditPointNumber(string value, int nodeIdx);
        void EditPointCodeAndNotes(List<string> values, int nodeindex);
        void EditPointAltitude(double value, int nodeindex);
        void EditGPSAntenna(double value, int nodeindex);
    }


}
