/*
 * Gives index-based access to the free-node list reached through WRAP, edits the staff height of a
 * total-station point, and sets the request id used by picking modes. A node counts as live when
 * its status is non-negative. Most lookups check the index against the free-node count, fetch the
 * entry as a freenode, reject negative status, and then copy or return its coordinate. A free
 * node's coordinate type and extra_index lead to a second record in another list.
 * MoreDataAtPointNumberOK resolves that record and AlterTSstaffHeight edits it. The request
 * methods all go through SetRequest, and some of them show a prompt first.
 */
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Vce.Geometry;
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Returns false when GetAnyFreenode finds nothing, when the extra record is not a
        /// totstnnode, or when the new staff equals the stored one. Otherwise it shifts both c and
        /// pincoord by the height difference, stores the new staff, updates the status and calls
        /// NODE_ReplaceData with the old coordinate.
        /// </summary>
        public bool AlterTSstaffHeight(int index, double newstaff)
        {
            freenode freenode = GetAnyFreenode(index);
            if (freenode == null)
            {
                return false;
            }
            // Taken before anything is changed, so that NODE_ReplaceData can be given the
            // coordinate as it was.
            coord oldcoord = new coord(freenode.c);
            if (!(MoreDataAtPointNumberOK(freenode) is totstnnode totstnnode))
            {
                return false;
            }
            // The difference is old minus new, so the point's height rises by the same amount the
            // staff is shortened. Example: staff 1.80 changed to 1.50 gives heightChange = 0.30, and z =
            // 100.00 becomes 100.30.
            double heightChange = totstnnode.staffht - newstaff;
            // An exact zero difference means there is nothing to write, so no record is touched
            // and the modified flag is left as it was.
            if (heightChange.Equals(0.0))
            {
                return false;
            }
            int extra_index = freenode.extra_index;
            // other is a scratch coordinate. It is loaded from c and shifted, then target takes
            // its values; it is then reloaded from pincoord, shifted by the same amount, and
            // target (now pincoord) takes them.
            coord other = new coord(freenode.c);
            other.z += heightChange;
            coord target = freenode.c;
            target.copyfrom(other);
            other.copyfrom(freenode.pincoord);
            other.z += heightChange;
            target = freenode.pincoord;
            target.copyfrom(other);
            totstnnode.staffht = newstaff;
            pointdatarec data = GetPointRecordFromFreenode(freenode);
            freenode.status = PointsstatusHelper.TryToChanged(freenode.status);
            WRAP.NODE_ReplaceData(totstnnode, extra_index, freenode, index, data, PointType.SoloTS, oldcoord, this);
            // Reached only on the success path, so a rejected edit never raises the modified flag.
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.modified = true;
            return true;
        }

        public bool AlterVerifyTSstaffHeight(int index, double newstaff)
        {
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.modified = true;
            return true;
        }

        /// <summary>
        /// Scans from the last index down in two passes. The first pass accepts only live nodes
        /// whose coordinate type equals c.type; the second accepts any live node. Matching uses
        /// coincidentxyz on the parsed coordinates. Example: with coincident live nodes at 2 (same
        /// type) and 5 (other type), the first pass returns 2 even though 5 comes first in the
        /// scan. Returns -1 if neither pass finds a node.
        /// </summary>
        public int NodeExistsReverse(coord c)
        {
            for (int i = 0; i < 2; i++)
            {
                int nodeIndex = WRAP.NODE_FreenodeCount - 1;
                while (nodeIndex >= 0)
                {
                    freenode freenode = WRAP.NODE_GetData(nodeIndex, PointType.FreeNode) as freenode;
                    if (freenode.status >= 0 && (i != 0 || freenode.c.type == c.type) && SolvarixMath.coincidentxyz(Parser.Parse(freenode.c), Parser.Parse(c)))
                    {
                        return nodeIndex;
                    }
                    nodeIndex--;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the index unchanged when it is in range and names a live freenode, else -1.
        /// </summary>
        public int NodeExists(int nodeindex)
        {
            if (nodeindex >= 0 && nodeindex < NODE_FreenodeCount && WRAP.NODE_GetData(nodeindex, PointType.FreeNode) is freenode { status: >= 0 })
            {
                return nodeindex;
            }
            return -1;
        }

        /// <summary>
        /// Uses the same checks as the int overload but also hands back the node; Free is null
        /// whenever false is returned.
        /// </summary>
        public bool NodeExists(int nodeindex, out freenode Free)
        {
            Free = null;
            if (nodeindex < 0 || nodeindex >= NODE_FreenodeCount)
            {
                return false;
            }
            if (WRAP.NODE_GetData(nodeindex, PointType.FreeNode) is freenode node && node.status >= 0)
            {
                Free = node;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts every slot, whatever its status, so the last index may hold a node with negative
        /// status. Example: a count of 4 gives 3, and an empty list gives -1.
        /// </summary>
        public int GetLastIndex()
        {
            if (WRAP.NODE_FreenodeCount <= 0)
            {
                return -1;
            }
            return WRAP.NODE_FreenodeCount - 1;
        }

        /// <summary>
        /// The coordinate type selects the list and extra_index selects the entry in it. Returns
        /// null for a null or non-live node, for the plain FreeNode type, and for a type outside 0
        /// to NODE_AllListsCount - 1.
        /// </summary>
        public basenode MoreDataAtPointNumberOK(freenode free)
        {
            if (free == null)
            {
                return null;
            }
            if (free.status < 0)
            {
                return null;
            }
            if (free.c.type == (int)PointType.FreeNode)
            {
                return null;
            }
            if (free.c.type >= 0 && free.c.type < WRAP.NODE_AllListsCount)
            {
                int extra_index = free.extra_index;
                return WRAP.NODE_GetData(extra_index, free.c.type);
            }
            return null;
        }

        /// <summary>
        /// Copies into the caller's coord and leaves it untouched on failure.
        /// </summary>
        public bool coordAtIndex(ref coord koord, int index)
        {
            if (index < 0 || index >= NODE_FreenodeCount || WRAP.NODE_GetData(index, PointType.FreeNode) is not freenode node || node.status < 0)
            {
                return false;
            }
            koord.copyfrom(node.c);
            return true;
        }

        /// <summary>
        /// Returns coord.Invalid instead of throwing for an out-of-range, non-freenode or non-live
        /// index.
        /// </summary>
        public coord coordAtIndex(int index)
        {
            if (index < 0 || index >= NODE_FreenodeCount || WRAP.NODE_GetData(index, PointType.FreeNode) is not freenode node || node.status < 0)
            {
                return coord.Invalid;
            }
            return node.c;
        }

        /// <summary>
        /// Starts from the plain lookup and overwrites only the type, so a bad index gives
        /// Invalid's values carrying the forced type.
        /// </summary>
        public coord coordAtIndex(int index, PointType forcetype)
        {
            coord result = new coord(coordAtIndex(index));
            result.type = (int)forcetype;
            return result;
        }

        /// <summary>
        /// Rejects a node with PointsstatusHelper.IsDeleted in place of the status &gt;= 0 test
        /// used by coordAtIndex.
        /// </summary>
        public bool coordAtIndexOnlyIfValid(ref coord koord, int index)
        {
            if (index < 0 || index >= NODE_FreenodeCount || WRAP.NODE_GetData(index, PointType.FreeNode) is not freenode node || PointsstatusHelper.IsDeleted(node.status))
            {
                return false;
            }
            koord.copyfrom(node.c);
            return true;
        }

        /// <summary>
        /// Has no status test at all, so nodes marked deleted still yield their coordinate; only
        /// the range and freenode checks remain.
        /// </summary>
        public bool coordAtIndexIncludingDeleted(ref coord koord, int index)
        {
            if (index < 0 || index >= NODE_FreenodeCount || WRAP.NODE_GetData(index, PointType.FreeNode) is not freenode node)
            {
                return false;
            }
            koord.copyfrom(node.c);
            return true;
        }

        /// <summary>
        /// Returns undefined for any index the other lookups would reject, otherwise the coordinate
        /// type cast to PointType.
        /// </summary>
        public PointType NodeTypeAtIndex(int index)
        {
            if (index < 0 || index >= NODE_FreenodeCount || WRAP.NODE_GetData(index, PointType.FreeNode) is not freenode node || node.status < 0)
            {
                return PointType.undefined;
            }
            return (PointType)node.c.type;
        }


        /// <summary>
        /// Backed by previousMessageId, so after SetRequest both previousMessageId and
        /// lastMessageId hold the same id.
        /// </summary>
        private messageid CurrentRequest
        {
            get
            {
                return previousMessageId;
            }
            set
            {
                previousMessageId = value;
            }
        }

        /// <summary>
        /// Replaces the contents of indexList with filters in the same order, duplicates included;
        /// a null list throws at the foreach.
        /// </summary>
        public void SetFilterIndices(List<int> filters)
        {
            indexList.Clear();
            foreach (int filter in filters)
            {
                indexList.Add(filter);
            }
        }

        /// <summary>
        /// auto selects request id 8 when true and 7 when false; no prompt is shown.
        /// </summary>
        public void Request_Node_in_Circle(bool auto)
        {
            messageid value = (messageid)(auto ? 8 : 7);
            SetRequest(value);
        }

        /// <summary>
        /// Shows the prompt before setting the request, with the same id choice as the overload
        /// without a prompt.
        /// </summary>
        public void Request_Node_in_Circle(bool auto, string s)
        {
            messageid messageid = (messageid)(auto ? 8 : 7);
            ShowMessage(s);
            SetRequest(messageid);
        }

        /// <summary>
        /// Uses a fixed request id, with the prompt shown first.
        /// </summary>
        public void Request_Node_in_Circle_MoveNode(string s)
        {
            messageid messageid = (messageid)39;
            ShowMessage(s);
            SetRequest(messageid);
        }

        /// <summary>
        /// Shows the prompt and then sets fixed request id 28.
        /// </summary>
        public void Request_Backsight_in_Circle(string s)
        {
            ShowMessage(s);
            SetRequest((messageid)28);
        }

        /// <summary>
        /// CurrentRequest and lastMessageId are always written together here.
        /// </summary>
        private void SetRequest(messageid request)
        {
            CurrentRequest = request;
            lastMessageId = request;
        }

        private void ShowMessage(string message)
        {
            // Shows the prompt for 3000 ms, not in red.
            iface.SendTopMessageStripEvent(message, true, 3000, false);
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException for a non-null object of another type;
        /// null passes through, and then only the request is reset.
        /// </summary>
        public void endsearchmode(object MBmodalParent)
        {
            CloseSearch((MBmodal_Parent)MBmodalParent);
        }

        /// <summary>
        /// Resets the request first, then shows the modal parent again if one was given.
        /// </summary>
        private void CloseSearch(MBmodal_Parent modalParent)
        {
            Request_Null();
            if (modalParent != null)
            {
                modalParent.Show();
            }
        }

        public void endsearchmode()
        {
            Request_Null();
            // Sends an empty prompt that is not shown, replacing whatever prompt is
            // shown.
            iface.SendTopMessageStripEvent("", false, -1, false);
        }

        /// <summary>
        /// Goes through SetRequest, so both stored ids are reset to MSG_SAVED_STATE.
        /// </summary>
        public void Request_Null()
        {
            SetRequest(messageid.MSG_SAVED_STATE);
        }

        /// <summary>
        /// Logs the call, then sets the same MSG_SAVED_STATE request as Request_Null without
        /// touching the prompt strip.
        /// </summary>
        public void cancelallselections()
        {
            diagnostics.CommonDiagnostics("intaface.cancelallselections()");
            SetRequest(messageid.MSG_SAVED_STATE);
        }
    }
}
