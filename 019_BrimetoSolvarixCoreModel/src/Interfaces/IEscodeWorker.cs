/*
 * Sets the contract for the worker that owns the escode list and the current position in it. It
 * carries flags for coding, construction and extend state, and calls to add, close, undo, redo and
 * record points. It also holds settable data for a pending section replace and a pending line
 * split, next to perform and reset methods. The ReplaceSectionType and LineSplitType it stores are
 * the same types that IEditfunctionWorker takes in its replace and split calls.
 */
using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IEscodeWorker
    {
        List<escode> Escodes { get; }

        int BeforeMoveEscodeIndex { get; set; }
        int EscodeIndex { get; set; }

        bool CodingSuspend { get; set; }
        bool ConstructionActive { get; set; }
        bool CodingActive { get; set; }
        bool CodingDisabled { get; set; }
        /// <summary>
        /// CodingGUIActive and CodingHasUnfinished have getters only, so their values come from the
        /// implementer's own state, unlike the settable flags around them.
        /// </summary>
        bool CodingGUIActive { get; }
        bool ExtendRequested { get; set; }
        bool CodingHasUnfinished { get; }
        IFeatureEndCallback FeatureEndCallback { get; set; }
        int FeatureEndGraphicID { get; set; }
        bool FeatureEndCollecedGIS { get; set; }

        void AskForText(escode escode);
        int ESCODE_maximumallowed { get; set; }

        bool ESCODE_HasIncompleteCodes { get; }
        int ESCODE_CountIncompleteCodes { get; }

        void ESCODE_restore_tempgfx();
        void ESCODE_CodingGUIshowing(bool showing);

        /// <summary>
        /// Restart the extend process for an existing coding operation
        /// </summary>
        void ESCODE_StartExtend(int gfxindex, int nodeindex, bool isendnode);
        void ESCODE_ProcessCircle1(object gfx, string tablename);
        void ESCODE_ProcessRect2(object gfx, string tablename);
        void ESCODE_RemoveCurrent();

        int ESCODE_Add(string newcodename);
        void ESCODE_ChangeState();
        void ESCODE_GraphicChanged(EscodeType newgraphic);
        void ESCODE_RequestPolyArcToggle();
        void ESCODE_RequestExtend();
        void ESCODE_EndClose(bool closeEscodeAutomatic);
        void ESCODE_AddGIS();

        /// <summary>
        /// Undo returns a bool while redo returns nothing, so only undo tells the caller how the
        /// request went.
        /// </summary>
        bool ESCODE_UndoRequested();
        void ESCODE_RedoRequested();
        void ESCODE_ClearExtendFlag();

        escode ESCODE_GetCurrentCode();
        /// <summary>
        /// List items on page just as item names
        /// </summary>
        List<string> ESCODE_ListItemsOnPage(string pgname);
        ProcessFeatureSaveResult ProcessFeatureSave(List<string> newfeats, bool intonew, string templateleafname);

        void ESCODE_RecordPoint(escoderecordtype rectype);
        void ESCODE_RecordPoint(escoderecordtype rectype, int index);
        void ESCODE_RecordPoint(escoderecordtype rectype, string UID);
        List<int> ESCODE_Close_AllOpenTypes();
        /// <summary>
        /// The property has only a getter, so callers can't swap the dictionary, though they can
        /// still change its entries.
        /// </summary>
        Dictionary<int, escode> GraphicGISList { get; }
        void ESCODE_ManagePointCode(GeneralSignal gs);

        ReplaceSectionType ReplaceSectionData { get; set; }
        List<escode> EscodeTempStore { get; set; }
        bool ReplaceSectionPending { get; set; }

        bool SplitPending { get; set; }
        LineSplitType LineSplitData { get; set; }

        /// <remarks>To debud the splitters and their lines, use the draw method on PenDraw with the drawnodes parameter set to true</remarks>
        int SplitLineEscodeIndex { get; set; }

        /// <summary>
        /// Both perform methods return bool, so callers can branch on whether the replace or split
        /// went through.
        /// </summary>
        bool PerformSectionReplace();
        void FillReplaceGraphicIFeature(escode fixedEscode);
        void ResetReplaceSectionDataAndFixedEscode();
        void ResetIFeatureEndAutoFields();
        bool PerformSplitLineAtNode(coord nodeCoord, bool insertInLine);
        void AddSplitLineGraphicIFeature(escode fixedEscode);

        void NodeIndexEventHandler(int index);

    }
}
