using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    /// <summary>
    /// Modal that shows which way round a graphic the section between the picked start and end
    /// nodes runs, lets the user swap it (closed areas only, an open line has one way) and hands
    /// the chosen winding on to the replace step.
    /// </summary>
    public partial class MBmodal_RouteSelect : MBmodal_Parent
    {
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly ITranslationManager translationManager;
        private readonly ReplaceSectionType replaceSection;
        private readonly RouteSelectMode routeSelectMode;
        private readonly bool isClosed;
        private List<M_buttonbarfunc> buttonList;

        public MBmodal_RouteSelect(ISolvarix iface, ReplaceSectionType RSS, RouteSelectMode mode, bool IsClosed)
         : base(iface)
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            translationManager = DependencyManager.Get<ITranslationManager>();

            diagnostics.CommonDiagnostics("Route select: start " + mode.ToString(), DiagnosticsLevel.Info);

            replaceSection = RSS;
            routeSelectMode = mode;
            isClosed = IsClosed;
            replaceSection.ReplaceIsClosedArea = IsClosed;

            SetMyFunction(toolboxtypes.EDIT, toolboxcategory.routeseltool);

            FillRoutes();

            buttonList = BuildButtonList();
            Intface.SendMainModalEvent("", buttonList, M_buttonbarfunc.NULL, false, EntryMode);
            Intface.SendFocusGraphic(true);
            ShowRoute();
        }

        public override string Name => translationManager.GetTranslationFromId("edit_replace");

        public override bool Recalculate() => false;

        public override bool HandleBack()
        {
            Intface.BroadcastMainButtonEvent(M_buttonbarfunc.Cancel);
            return true;
        }

        protected override void BroadcastHandler(object sender, MainButtonEventArgs e)
        {
            switch (e.func)
            {
                case M_buttonbarfunc.SR_TOGGLE:
                    // Only a closed area has a second way round.
                    if (isClosed)
                    {
                        replaceSection.reversewind = !replaceSection.reversewind;
                        ShowRoute();
                    }
                    break;

                // The step closes before the chosen winding goes on, as in the other edit steps.
                case M_buttonbarfunc.done:
                    Close(true);
                    Intface.SendFocusGraphic(false);
                    Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.ReplaceSectionNoSplit, replaceSection);
                    break;

                case M_buttonbarfunc.Cancel:
                    Close(true);
                    Intface.SendFocusGraphic(false);
                    break;
            }
        }

        protected override void CancelProcesses()
        {
            Intface.Store.cancelallselections();
            Store.killfocus();
        }

        public override void RedrawFocusGraphics()
        {
            ShowRoute();
        }

        public override void ReCreateButtons()
        {
            if (buttonList == null || buttonList.Count == 0)
            {
                buttonList = BuildButtonList();
            }

            Intface.SendMainModalEvent("", buttonList, M_buttonbarfunc.NULL, false, EntryMode);
            Intface.SendFocusGraphic(true);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.SR_TOGGLE, replaceSection.reversewind);
        }

        private List<M_buttonbarfunc> BuildButtonList()
        {
            return Intface.prepare_MB_List(isClosed ? M_buttonbarfunc.SR_TOGGLE : M_buttonbarfunc.NULL,
                M_buttonbarfunc.done, M_buttonbarfunc.Cancel);
        }

        /// <summary>
        /// Fills the standard and reversed node runs from the start node to the end node along
        /// the graphic. On a closed area the standard run follows the node order and the reversed
        /// one goes the other way round; an open line has only the run between the two.
        /// </summary>
        private void FillRoutes()
        {
            replaceSection.StandardNodes.Clear();
            replaceSection.ReversedNodes.Clear();

            graphics gfx = Intface.Store.GFX_GetData(replaceSection.GFXindex);
            if (gfx == null || gfx.nodes == null) return;

            var ring = new List<int>(gfx.nodes);
            // A closed ring repeats its first node at the end; it is walked without the repeat.
            if (isClosed && ring.Count > 1 && ring[0] == ring[ring.Count - 1])
            {
                ring.RemoveAt(ring.Count - 1);
            }

            int start = ring.IndexOf(replaceSection.StartNodeIndex);
            int end = ring.IndexOf(replaceSection.EndNodeIndex);
            if (start < 0 || end < 0) return;

            if (isClosed)
            {
                replaceSection.StandardNodes.AddRange(Walk(ring, start, end, 1));
                replaceSection.ReversedNodes.AddRange(Walk(ring, start, end, -1));
            }
            else
            {
                replaceSection.StandardNodes.AddRange(Walk(ring, start, end, start <= end ? 1 : -1));
            }
        }

        private static List<int> Walk(List<int> ring, int start, int end, int step)
        {
            var run = new List<int>();
            int n = ring.Count;
            int i = start;
            run.Add(ring[i]);
            while (i != end)
            {
                i = ((i + step) % n + n) % n;
                run.Add(ring[i]);
            }
            return run;
        }

        /// <summary>
        /// Draws the run that the current winding picks.
        /// </summary>
        private void ShowRoute()
        {
            var run = replaceSection.reversewind && isClosed ? replaceSection.ReversedNodes : replaceSection.StandardNodes;

            Store.newfocus(48);
            var coords = new List<coord>();
            foreach (int nodeIndex in run)
            {
                coord c = new coord(0, 0, 0);
                if (Intface.Store.coordAtIndex(ref c, nodeIndex))
                {
                    coords.Add(c);
                }
            }

            if (coords.Count > 0)
            {
                Store.addtofocus(coords, Kolor.Red, true);
            }

            Intface.IsNodeIndex = false;
            Intface.CurrentGraphicID = -1;
            Intface.RedrawMap(RedrawMapMode.No_Invalidate_Selection);
        }
    }
}
