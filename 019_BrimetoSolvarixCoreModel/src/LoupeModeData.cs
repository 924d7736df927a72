/*
 * Bundles a loupe-mode command with a selected node index, a message id and lists of node ids and
 * coordinates, all filled by the constructor.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class LoupeModeData
    {
        public enum LoupeModeCommand
        {
            none,
            Start,
            Next,
            Stop,
            Info,
            RestoreButtons
        }

        public LoupeModeCommand command;

        /// <summary>
        /// Starts at -1, but the constructor always overwrites it with sel.
        /// </summary>
        public int selected = -1; // node idx

        public messageid messageID;

        public List<int> nodeIds = new List<int>();

        public List<coord> nodeCoords = new List<coord>();

        public LoupeModeData(LoupeModeCommand cmd, int sel, messageid mesID, List<int> ids, List<coord> coords)
        {
            command = cmd;
            selected = sel;
            messageID = mesID;

            // Elements are added to this instance's own lists, so later adds or removes on the
            // caller's lists have no effect here; a null argument leaves the list empty.
            if (ids != null)
            {
                foreach (int id in ids)
                    nodeIds.Add(id);
            }

            if (coords != null)
            {
                foreach (coord c in coords)
                    nodeCoords.Add(c);
            }
        }
    }
}
