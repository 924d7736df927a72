/*
 * Declares three editing workflows run from outside this interface: replacing a graphic section,
 * moving a node and splitting a line. Moving and splitting each have start and finish calls and a
 * settable active flag.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{

    public interface IEditfunctionWorker
    {
        void FindGFXObjectToEdit(ReplaceSectionType RSS, GeneralSignalPlus signal);
        void StartGFXReplace(ReplaceSectionType RSS);
        void ReplaceSelectGraphic(ReplaceSectionType RSS, GeneralSignalPlus signal);

        bool MoveNodeActive { get; set; }
        void MoveNode(MoveNodeType moveData);
        void StartMoveNode(bool moveNodeDuplicate);
        void FinishMoveNode(coord c, bool isGNSSPoint);

        bool SplitLineActive { get; set; }
        void StartSplitLine(LineSplitType RSSplit);
        void FinishSplitLine(coord node);
    }
}
