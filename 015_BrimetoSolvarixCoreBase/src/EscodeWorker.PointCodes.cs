using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class EscodeWorker
    {
        /// <summary>
        /// Copies of the elements of polymix that run from the element starting at node fromindex
        /// to the element ending at node toindex, going round past the end when needed; empty
        /// when fromindex starts no element.
        /// </summary>
        private List<polymixelement> extractsection(graphicspolymix polymix, int fromindex, int toindex)
        {
            var section = new List<polymixelement>();
            int count = polymix.pmelist.Count;
            int start = polymix.pmelist.FindIndex(element => element.nodelist.Count > 0 && element.nodelist[0] == fromindex);
            if (start < 0) return section;
            for (int n = 0; n < count; n++)
            {
                var element = polymix.pmelist[(start + n) % count];
                section.Add(new polymixelement(element));
                if (element.nodelist.Count > 0 && element.nodelist[element.nodelist.Count - 1] == toindex) break;
            }
            return section;
        }

        /// <summary>
        /// The code at EscodeIndex, or null when no code is current.
        /// </summary>
        public escode ESCODE_GetCurrentCode()
        {
            if (Escodes == null || EscodeIndex < 0 || EscodeIndex >= Escodes.Count)
                return null;
            return Escodes[EscodeIndex];
        }

        /// <summary>
        /// Records for the code at list position index, as the UID form does for its name.
        /// </summary>
        public void ESCODE_RecordPoint(escoderecordtype rectype, int index)
        {
            if (index < 0 || index >= Escodes.Count) return;
            ESCODE_RecordPoint(rectype, Escodes[index].Name);
        }

        /// <summary>
        /// A code that is removed or disabled no longer stands as the code of single points.
        /// </summary>
        public void ESCODE_ManagePointCode(GeneralSignal gs)
        {
            switch (gs)
            {
                case GeneralSignal.CodeSignal_RemovedFeature:
                case GeneralSignal.CodeSignal_DisabledFeature:
                    nonfeaturePointCode = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Puts the section drawn with the fixed code into the graphic being replaced; on success the
        /// replace state and the saved codes are put back. False leaves the replace pending.
        /// </summary>
        public bool PerformSectionReplace()
        {
            if (!ReplaceSectionPending) return false;
            bool graphicinserted = false;
            int replacedindex = -1;
            if (!getConvertedRebuiltGraphic(ref graphicinserted, ref replacedindex)) return false;
            ResetReplaceSectionDataAndFixedEscode();
            return true;
        }

        /// <summary>
        /// Clears what the end of a feature left for the UI to act on (callback, graphic, GIS flag).
        /// </summary>
        public void ResetIFeatureEndAutoFields()
        {
            FeatureEndCallback = IFeatureEndCallback.none;
            FeatureEndGraphicID = -1;
            FeatureEndCollecedGIS = false;
        }
    }
}
