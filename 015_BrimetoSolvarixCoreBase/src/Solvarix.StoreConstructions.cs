/*
 * Three handlers take an untyped payload, cast it to their expected input type, add a node to
 * Store, report its index, make it the current graphic and redraw the map at once. A null or
 * wrongly typed payload stores nothing and logs a note-level diagnostic. The extend and chain
 * handlers also send a focus signal when split-line editing is active.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        public void StoreExtend(object data)
        {
            // A null payload fails this pattern as well, so it takes the diagnostic branch.
            if ((data as ExtendType) is ExtendType e)
            {
                var index = Store.AddExtend(e.cx, e.p1, e.p2, e.d1, e.slopeextend, e.suppressPn);

                // Only the extend path records its index on the shared StoreManager singleton.
                Model.Model.Instance.StoreManager.lastExtendIndex = index;

                Store.SendIndexForNewNode(index);

                IsNodeIndex = true;

                CurrentGraphicID = index;

                RedrawMap(RedrawMapMode.RedrawGraphicnow);

                if (EditFunctionWorker.SplitLineActive)
                    SendGeneralSignalPlus(this, GeneralSignalPlus.FocusOnNode, e.cx);
            }
            else
            {
                _diagnostics.CommonDiagnostics("PointNumberAlert_Handler", "Extend casting exception", DiagnosticsLevel.Note);
            }
        }

        public void StoreConstruction(object data)
        {
            if ((data as ConstructionType) is ConstructionType c)
            {
                // Unlike extend, construction neither updates lastExtendIndex nor sends a focus
                // signal.
                var index = Store.Addconstruct(c.c, c.cd1, c.cd2, c.suppressPn);

                Store.SendIndexForNewNode(index);

                IsNodeIndex = true;

                CurrentGraphicID = index;

                RedrawMap(RedrawMapMode.RedrawGraphicnow);
            }
            else
            {
                _diagnostics.CommonDiagnostics("PointNumberAlert_Handler", "Construction casting exception", DiagnosticsLevel.Note);
            }
        }


        public void StoreChainAndOffset(object data)
        {
            if (data as ChainAndOffsetType is ChainAndOffsetType c)
            {
                // The current graphic takes the value SendIndexForNewNode returns, not AddChain's
                // result directly.
                var index = Store.SendIndexForNewNode(Store.AddChain(c.cint, c.p1, c.memchain, c.p2, c.memoff, c.sense, 0d, c.suppressPN));

                IsNodeIndex = true;

                CurrentGraphicID = index;

                RedrawMap(RedrawMapMode.RedrawGraphicnow);

                if (EditFunctionWorker.SplitLineActive)
                    SendGeneralSignalPlus(this, GeneralSignalPlus.FocusOnNode, c.cint);
            }
            else
            {
                _diagnostics.CommonDiagnostics("PointNumberAlert_Handler", "ChainAndOffset casting exception", DiagnosticsLevel.Note);
            }
        }
    }
}
