/*
 * Runs a modal step that lets the user step through candidate graphics, or free nodes when fixing
 * lines, while the current one flashes on the map until one is kept or all are dropped. The
 * constructor builds one description per entry, chooses the button bar, restricts map options and
 * starts the flash timer. BroadcastHandler turns button presses into index moves or into closing
 * the modal. The timer callback runs on a System.Timers thread and toggles the highlight of the
 * current entry. Keeping an entry sends its index on to the requesting workflow and then to the
 * optional callback; clearing all reports -1 instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Interfaces;
using System.Timers;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
#pragma warning disable S3881 // "IDisposable" should be implemented correctly
    public partial class MBmodal_GraphicSelect : MBmodal_Parent
#pragma warning restore S3881 // "IDisposable" should be implemented correctly
    {
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly ITranslationManager translationManager;
        /// <summary>
        /// Drives the flashing; each Elapsed callback switches the timer off while it works and on
        /// again at the end, so ticks never overlap.
        /// </summary>
        private readonly Timer flashTimer = new Timer();
        /// <summary>
        /// Tells the next tick whether to highlight or unhighlight the current entry.
        /// </summary>
        private bool highlightOn;
        private readonly GFXselfunc selectionFunction;
        /// <summary>
        /// Holds graphic model indices, except for LineFixing, where the entries are free node
        /// indices.
        /// </summary>
        private readonly List<int> graphicIndices = new List<int>();
        /// <summary>
        /// Kept parallel to graphicIndices: every input entry adds exactly one description, with
        /// "Unknown" used when nothing is found.
        /// </summary>
        private readonly List<twostr> descriptions = new List<twostr>();
        private int currentIndex;
        /// <summary>
        /// The entry to unhighlight on the next tick after a move; -1 means there is nothing to
        /// unhighlight.
        /// </summary>
        private int previousIndex;
        /// <summary>
        /// Optional callback that gets the list position (not the graphic index) and whether
        /// everything was cleared.
        /// </summary>
        private readonly Action<int, bool> selectionHandler;
        /// <summary>
        /// Caller-supplied payload that KeepCurrentSelection casts according to the selection
        /// function.
        /// </summary>
        private object selectionData;

        public MBmodal_GraphicSelect(ISolvarix intface, List<int> graphicsList, GFXselfunc outFunction, Action<int, bool> handler, object data = null)
                        : base(intface)
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
#pragma warning disable S1699 // Constructors should only call non-overridable methods
            flashTimer.Elapsed += new ElapsedEventHandler(this.OnFlashTimerElapsed);
#pragma warning restore S1699 // Constructors should only call non-overridable methods
            // Slow initial flash of 500 ms; moving the selection restarts it faster.
            flashTimer.Interval = 500;
            flashTimer.Enabled = false;
            translationManager = DependencyManager.Get<ITranslationManager>();
            selectionFunction = outFunction;
            selectionHandler = handler;
            selectionData = data;
            var indices = new List<int>();
            foreach (int k in graphicsList)
            {
                graphicIndices.Add(k);
                if (outFunction == GFXselfunc.LineFixing)
                {
                    // For LineFixing, k is treated as a free node index rather than a graphic
                    // index.
                    freenode node = intface.Store.GetAnyFreenode(k);
                    if (node != null)
                    {
                        var rt1 = intface.Store.GetFormattedPointIDfromFreenode(node);
                        var lay = translationManager.GetTranslationFromId("_gfxPoint");
                        // With no formatted point ID, falls back to the first point graphic on
                        // this node and shows that graphic's layer and list index instead.
                        if (rt1.Equals(string.Empty))
                        {
                            // The shared list is cleared each pass so that only node k is
                            // searched.
                            indices.Clear();
                            indices.Add(k);
                            if (GetPointLayerandIds(indices, out string outlay, out string outremote))
                            {
                                lay = outlay;
                                rt1 = outremote;
                            }
                        }
                        descriptions.Add(new twostr(lay + " <" + rt1 + ">", Brimeto.Solvarix.Tools.SolvarixString.getnodename(node.mytype)));
                    }
                    else
                        descriptions.Add(new twostr("Unknown", "Unknown"));
                    // Skips the graphic model lookup below, which applies only to the other
                    // selection functions.
                    continue;
                }
                int ct = intface.Store.GraphicModelList.Count;
                // An out-of-range index gives a null model and so an "Unknown" description rather
                // than an exception.
                BaseGraphicModel gfx = (k < 0) || (k >= ct) ? null : intface.Store.GraphicModelList[k];
                if (gfx is object)
                    descriptions.Add(new twostr(Brimeto.Solvarix.Tools.SolvarixString.getgfxname(gfx.Id), intface.Store.GetLayer(gfx.LayerIndex).Name));
                else
                    descriptions.Add(new twostr("Unknown", "Unknown"));
            }
            SetMyFunction(toolboxtypes.GraphicSelect, toolboxcategory.GraphicsAndProces);
            List<M_buttonbarfunc> buttonList;
            // PointGenation never offers Clear_All_Selections; Next and Previous are offered only
            // when there are at least two entries to move between.
            if (outFunction == GFXselfunc.PointGenation)
            {
                if (graphicsList.Count < 2)
                    buttonList = Intface.prepare_MB_List(M_buttonbarfunc.none, M_buttonbarfunc.none, M_buttonbarfunc.Clear_Other_Selections);
                else
                    buttonList = Intface.prepare_MB_List(M_buttonbarfunc.Next_Selection, M_buttonbarfunc.Previous_Selection, M_buttonbarfunc.Clear_Other_Selections);
            }
            else
            {
                if (graphicsList.Count < 2)
                    buttonList = Intface.prepare_MB_List(M_buttonbarfunc.none, M_buttonbarfunc.none, M_buttonbarfunc.Clear_Other_Selections, M_buttonbarfunc.Clear_All_Selections);
                else
                    buttonList = Intface.prepare_MB_List(M_buttonbarfunc.Next_Selection, M_buttonbarfunc.Previous_Selection, M_buttonbarfunc.Clear_Other_Selections, M_buttonbarfunc.Clear_All_Selections);
            }
            // The map restriction is lifted again in CancelProcesses and
            // PrepareForExternalForcedClose.
            Intface.MapOptionRestrict = true;
            Intface.SendMainModalEvent("", buttonList, M_buttonbarfunc.none, false, EntryMode);
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.DrawSelectionPoints, true);
            // Expects at least one entry, since the display reads descriptions[currentIndex] with
            // currentIndex at 0.
            UpdateSelectionDisplay();
            flashTimer.Enabled = true;
            highlightOn = true;
        }

        /// <summary>
        /// The old entry is unhighlighted only once after a move, because previousIndex is then
        /// reset to -1.
        /// </summary>
        private void OnFlashTimerElapsed(object sender, ElapsedEventArgs e)
        {
            flashTimer.Enabled = false;
            if (previousIndex != -1)
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.UnhighlightGraphic, graphicIndices[previousIndex]);
            if (highlightOn)
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.HighlightGraphic, graphicIndices[currentIndex], true);
            else
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.UnhighlightGraphic, graphicIndices[currentIndex], true);
            highlightOn = !highlightOn;
            previousIndex = -1;
            // Speeds back down after a move: 300 ms becomes 400, then 500, and then stays there,
            // since 500 is not below 499.
            if (flashTimer.Interval < 499)
                flashTimer.Interval = flashTimer.Interval + 100;
            flashTimer.Enabled = true;
        }

        public override string Name
        {
            get { return translationManager.GetTranslationFromId("_modalName14"); }
        }

        public override bool Recalculate() => false;

        /// <summary>
        /// Stops flashing and lifts the map restriction but leaves the store selections alone,
        /// unlike CancelProcesses.
        /// </summary>
        public override void PrepareForExternalForcedClose()
        {
            flashTimer.Enabled = false;
            Intface.MapOptionRestrict = false;
        }

        /// <summary>
        /// Other button functions are ignored.
        /// </summary>
        protected override void BroadcastHandler(object sender, MainButtonEventArgs fe)
        {
            switch (fe.func)
            {
                case M_buttonbarfunc.Next_Selection:
                    NextSelection();
                    break;
                case M_buttonbarfunc.Previous_Selection:
                    PreviousSelection();
                    break;
                case M_buttonbarfunc.Clear_Other_Selections:
                    KeepCurrentSelection();
                    break;
                case M_buttonbarfunc.Clear_All_Selections:
                    ClearAllSelections();
                    break;
            }
        }

        protected override void ClearHandlers()
        {
        }

        protected override void CancelProcesses()
        {
            // inactivation of local data
            Intface.MapOptionRestrict = false;
            // Drops the selections and forces a full redraw so that no highlight stays on the map.
            Store.cancelallselections();
            Intface.RedrawMap(RedrawMapMode.Complete);
            flashTimer.Enabled = false;
        }

        protected override void CleanupResources()
        {
        }

        /// <summary>
        /// Moves backwards and wraps; with three entries the index goes 0 to 2, then 1, then 0.
        /// </summary>
        private void NextSelection()
        {
            flashTimer.Enabled = false;
            // A shorter first interval gives a quick flash on the newly chosen entry; the callback
            // then slows it back to 500 ms.
            flashTimer.Interval = 300;
            highlightOn = true;
            // Saved so the next tick unhighlights the entry that was just left.
            previousIndex = currentIndex;
            if (currentIndex > 0)
                currentIndex--;
            else if (currentIndex == 0)
                currentIndex = graphicIndices.Count - 1;
            UpdateSelectionDisplay();
            flashTimer.Enabled = true;
        }

        /// <summary>
        /// Moves forwards through the list and wraps from the last entry to 0, the opposite
        /// direction to NextSelection.
        /// </summary>
        private void PreviousSelection()
        {
            flashTimer.Enabled = false;
            flashTimer.Interval = 300;
            highlightOn = true;
            previousIndex = currentIndex;
            if (currentIndex < graphicIndices.Count - 1)
                currentIndex++;
            else
                currentIndex = 0;
            UpdateSelectionDisplay();
            flashTimer.Enabled = true;
        }

        /// <summary>
        /// Finds the first point graphic standing on one of the given node indices and gives its
        /// layer name and its graphic index; false when no point graphic uses them.
        /// </summary>
        private bool GetPointLayerandIds(List<int> indices, out string layer, out string ids)
        {
            layer = string.Empty;
            ids = string.Empty;
            var gfxList = Intface.Store.GraphicModelList;
            for (int i = 0; i < gfxList.Count; i++)
            {
                // Skips point graphics without node indices and matches when any of the point's
                // nodes is among the given indices.
                if (gfxList[i] is PointGraphicModel point && point.NodeIndices != null && point.NodeIndices.Any(indices.Contains))
                {
                    layer = Intface.Store.GetLayer(point.LayerIndex).Name;
                    // This is the position in GraphicModelList, not a point ID.
                    ids = i.ToString();
                    return true;
                }
            }
            return false;
        }

        private void ClearAllSelections()
        {
            flashTimer.Enabled = false;
            // false the snaptool in case
            Intface.SnapPointsOverSelectionBar = false;
            // Stops flashing before closing so that no tick runs against the closed modal.
            CloseModal(true, false, false);
            // send signal to dehighlight
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.ClearGraphicHighlights, null);
            // reset
            var handler1 = selectionHandler;
            if (handler1 == null)
                return;
            // -1 with true tells the callback that nothing was chosen.
            handler1(-1, true);
        }

        private void KeepCurrentSelection()
        {
            // stop the flashing
            flashTimer.Enabled = false;
            // false the snaptool in case
            Intface.SnapPointsOverSelectionBar = false;
            CloseModal(true, false, false);
            var tfunc = selectionFunction;
            // ReplaceSection and LineSplit put the chosen index into the caller's payload and send
            // it by signal; every other function uses SendGFXselectionMade.
            if (tfunc == GFXselfunc.ReplaceSection)
            {
                (selectionData as ReplaceSectionType).GFXindex = graphicIndices[currentIndex];
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.GraphicSelectionsForReplaceSection, selectionData);
            }
            else if (tfunc == GFXselfunc.LineSplit)
            {
                (selectionData as LineSplitType).GFXindices = new List<int>() { graphicIndices[currentIndex] };
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.GraphicSelectionsForLineSplit, selectionData);
            }
            else
            {
                // For LineFixing this value is a free node index.
                Intface.SendGFXselectionMade(this, selectionFunction, graphicIndices[currentIndex]);
            }
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.ClearGraphicHighlights, null);

            var handlera = selectionHandler;
            if (handlera == null)
            {
                return;
            }
            else
            {
                // Passes the list position, not graphicIndices[currentIndex].
                handlera(currentIndex, false);
            }

        }

        private void UpdateSelectionDisplay()
        {
            // With two or more entries shows the 1-based position, a translated word and the
            // count; currentIndex 1 of 3 gives "2", the word and "3".
            if (graphicIndices.Count >= 2)
                Intface.SendUpdateGFXselect((currentIndex + 1).ToString() + " " + translationManager.GetTranslationFromId("_messx95") + " " + graphicIndices.Count.ToString(), descriptions[currentIndex]);
            else
                Intface.SendUpdateGFXselect("", descriptions[currentIndex]);
        }
    }

    /// <summary>
    /// Holds two display strings; the modal fills Main with the item name and Detail with its layer
    /// or node type.
    /// </summary>
    public class twostr
    {
        public string Main = "";
        public string Detail = "";

        public twostr(string A, string B)
        {
            Main = A;
            Detail = B;
        }
    }
}
