using System;
using System.Collections.Generic;
using System.Drawing;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage {
	//
	// ################# DELETENODELIST RECORDERITEM ####################
	//
	/// <summary>
	/// Records list of nodes (and coords) to delete.
	/// </summary>
	public class recorder_deletelist_node : recorderitem {
		private List<compact_gfxnoderef> nodeRefs = new();

		/// <summary>
		/// Creating recorderitem.
		/// </summary>
		/// <param name="nilist">List of nodes to delete.</param>
		/// <param name="st"></param>
		public recorder_deletelist_node(List<int> nilist, store st) {
			// An index of -1 is stored because this item covers a list of nodes rather than one.
			itemtype = recorderitemtype.node_deletelist;
			indexval = -1;
			// create list
			int ncf = st.WRAP.NODE_ListCount(PointType.PROCESSED);
			foreach (int i in nilist) {
				if ((i >= 0) && (i < ncf)) {
					// Indices outside the processed node list are dropped silently, and the
					// coordinate is stored with each index so replay can find the node again.
					nodeRefs.Add(new compact_gfxnoderef(i, new compact_coord(st.coordAtIndex(i))));
				}
			}
			thedata = nodeRefs;
			description = "Delete " + nodeRefs.Count + " nodes";
		}

		/// <summary>
		/// Reading recorderitem from input surveyreader.
		/// </summary>
		/// <param name="sr"></param>
		public recorder_deletelist_node(surveyreader sr) : base(sr) {
			itemtype = recorderitemtype.node_deletelist;
			thedata = null;
			// The node count comes first, followed by that many node references, matching the
			// order SaveItem writes.
			int nn = sr.ReadInteger();
			for (int i = 0; i < nn; i++) {
				nodeRefs.Add(new compact_gfxnoderef(sr));
			}
			thedata = nodeRefs;
			description = "Delete " + nodeRefs.Count + " nodes";
		}

		/// <summary>
		/// (see base class function).
		/// </summary>
		/// <param name="sw"></param>
		public override void SaveItem(surveywriter sw) {
			base.SaveItem(sw);
			// The count is written first because the reading constructor uses it to know how many
			// node references follow.
			sw.Write(nodeRefs.Count);
			foreach (compact_gfxnoderef cnr in nodeRefs) {
				cnr.Write(sw);
			}
		}

		/// <summary>
		/// (see base class function).
		/// </summary>
		/// <param name="pm"></param>
		/// <param name="st"></param>
		/// <returns></returns>
		public override bool Replay(ISolvarix pm, store st) {
			bool diag = Constants.ReplayDiag;
			if (diag) {
				tempdiag("**recorder_deletelist_node --HANDLED--");
			}
			if (nodeRefs.Count > 0) {
				List<int> nlist = new(nodeRefs.Count);
				// find all nodes in list, adding node numbers to temporary list
				foreach (compact_gfxnoderef cc in nodeRefs) {
					// Nodes are matched by their saved coordinate rather than their saved index,
					// because indices can shift between recording and replay; nodes no longer
					// present are skipped.
					int ni = st.NodeExistsReverse(cc.c.AsCoord);
					if (ni >= 0) {
						nlist.Add(ni);
					}
				}
				// delete them
				if (nlist.Count > 0) {
					// All matched nodes are deleted in one call, and only when at least one was
					// found.
					st.REA_DeleteNodes_Entry(nlist);
				}
			}
			return false;
		}
	} // class

	//
	// ################# UPDATEPOINTDATA RECORDERITEM ####################
	//
	/// <summary>
	/// Records changes in pointdata values.
	/// </summary>
	public class recorder_update_pointdata : recorderitem {
		private readonly IDiagnostics.IDiagnostics diagnostics;
		/// <summary>
		/// Index of the node the point data belongs to.
		/// </summary>
		public int nodeIndex = -1;
		/// <summary>
		/// Coordinate new node will be assigned to.
		/// </summary>
		public compact_coord nodeC;
		/// <summary>
		/// Ptno format
		/// </summary>
		public byte pointFormat;
		/// <summary>
		/// Point data record previous values.
		/// </summary>
		public compact_pointdata pdrBefore;
		/// <summary>
		/// Point data record new values.
		/// </summary>
		public compact_pointdata pdrAfter;

		/// <summary>
		/// Creating recorderitem.
		/// </summary>
		/// <param name="origpdr"></param>
		/// <param name="newpdr"></param>
		/// <param name="pdrindex"></param>
		/// <param name="pformat"></param>
		/// <param name="nodeindex"></param>
		/// <param name="ncoord"></param>
		/// <param name="st"></param>
		public recorder_update_pointdata(pointdatarec origpdr, pointdatarec newpdr, int pdrindex, PtnoFormat pformat, 
				int nodeindex, coord ncoord, store st) {
					diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			itemtype = recorderitemtype.pointdata_update;
			pointFormat = ptnoFormatconv.ToByte(pformat);
			nodeC = new compact_coord(ncoord);
			indexval = pdrindex;
			nodeIndex = nodeindex;
			pdrBefore = new compact_pointdata(origpdr);
			pdrAfter = new compact_pointdata(newpdr);
		}

		/// <summary>
		/// For when node is moved, together with updatepointdata record.
		/// </summary>
		/// <param name="dummy">Unused, just for differentiation.</param>
		/// <param name="origpdr"></param>
		/// <param name="newpdr"></param>
		/// <param name="pdrindex"></param>
		/// <param name="pformat"></param>
		/// <param name="nodeindex"></param>
		/// <param name="ncoord"></param>
		/// <param name="st"></param>
		public recorder_update_pointdata(bool dummy, pointdatarec origpdr, pointdatarec newpdr, int pdrindex, PtnoFormat pformat, 
				int nodeindex, coord ncoord, store st) {
			diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			itemtype = recorderitemtype.pointdata_changenode;
			pointFormat = ptnoFormatconv.ToByte(pformat);
			nodeC = new compact_coord(ncoord);
			indexval = pdrindex;
			nodeIndex = nodeindex;
			pdrBefore = new compact_pointdata(origpdr);
			pdrAfter = new compact_pointdata(newpdr);
		}

		/// <summary>
		/// Reading recorderitem from input surveyreader.
		/// </summary>
		/// <param name="sr"></param>
		public recorder_update_pointdata(surveyreader sr) : base(sr) {
			diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			nodeIndex = -1;
			indexval = -1;
			nodeC = new compact_coord();
			pdrBefore = new compact_pointdata();
			pdrAfter = new compact_pointdata();
			thedata = null;
			itemtype = recorderitemtype.pointdata_update;
			pointFormat = 0;
			indexval = sr.ReadInteger();
			// A stored index of -999 marks a placeholder record written by SaveItem when the item
			// was incomplete, so nothing else follows it in the file and the fields keep their
			// defaults.
			if (indexval != -999) {
				nodeIndex = sr.ReadInteger();
				pointFormat = sr.ReadByte();
				nodeC = sr.ReadCompactCoord();
				pdrBefore = new compact_pointdata(sr);
				pdrAfter = new compact_pointdata(sr);
			}
			description = "Update point data [" + indexval + "]";
		}
		/// <summary>
		/// Reads the node-change variant; the layout is the same as the point data update record,
		/// only the item type differs.
		/// </summary>
		public recorder_update_pointdata(bool dummy, surveyreader sr) : base(sr) {
			diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			itemtype = recorderitemtype.pointdata_changenode;
			nodeIndex = -1;
			indexval = -1;
			nodeC = new compact_coord();
			pdrBefore = new compact_pointdata();
			pdrAfter = new compact_pointdata();
			thedata = null;
			pointFormat = 0;
			indexval = sr.ReadInteger();
			if (indexval != -999) {
				nodeIndex = sr.ReadInteger();
				pointFormat = sr.ReadByte();
				nodeC = sr.ReadCompactCoord();
				pdrBefore = new compact_pointdata(sr);
				pdrAfter = new compact_pointdata(sr);
			}
			description = "Update point data [" + indexval + "]";
		}

		/// <summary>
		/// (see base class function).
		/// </summary>
		/// <param name="sw"></param>
		public override void SaveItem(surveywriter sw) {
			base.SaveItem(sw);
			// The full record is written only when both indices are non-negative and every part is
			// present; otherwise only the -999 placeholder is written, which the reading
			// constructors recognise and stop on.
			if ((nodeIndex >= 0) && (indexval >= 0) && (pdrBefore != null) && (pdrAfter != null) && (nodeC != null)) {
				// The write order must match the reading constructors exactly: index, node index,
				// format byte, coordinate, previous values, new values.
				sw.Write(indexval);
				sw.Write(nodeIndex);
				sw.Write(pointFormat);
				sw.WriteCompactCoord(nodeC);
				pdrBefore.Write(sw);
				pdrAfter.Write(sw);
			} else {
				const int v = -999;  // dummy record
				sw.Write(v);
			}
			return;
		}

        /// <summary>
        /// The point data record of the node (its pnr_index) when the point system holds it, else
        /// -1; recordindex is set to the same value.
        /// </summary>
        private int CheckRecord(int nodeindex, store st, ref int recordindex)
        {
            recordindex = -1;
            Core.Model.Nodes.freenode fn = st.GetAnyFreenode(nodeindex);
            if (fn != null && fn.pnr_index >= 0 && st.Pointsystem != null)
            {
                pointdatarec pdr = new pointdatarec();
                if (st.Pointsystem.GetRecord(ref pdr, fn.pnr_index))
                {
                    recordindex = fn.pnr_index;
                }
            }
            return recordindex;
        }

        private int FindNodeIndex(store st)
        {
            int foundIndex = -1;
            // The saved index is trusted only when it is in range and the node there still sits at
            // the saved coordinate; otherwise the node is searched for by coordinate, and -1 means
            // neither worked.
            if ((nodeIndex >= 0) && (nodeIndex < st.WRAP.NODE_FreenodeCount) &&
                Mathematics.SolvarixMath.coincidentxyz(ModelTransistion.Parser.Parse(st.coordAtIndex(nodeIndex)), ModelTransistion.Parser.Parse(nodeC.AsCoord)))
            {
                foundIndex = nodeIndex;
            }
            if (foundIndex == -1)
            {
                foundIndex = st.NodeExistsReverse(nodeC.AsCoord);
            }
            return foundIndex;
        }

		/// <summary>
		/// (see base class function).
		/// </summary>
		/// <param name="pm"></param>
		/// <param name="st"></param>
		/// <returns></returns>
		public override bool Replay(ISolvarix pm, store st) {
			bool diag = Constants.ReplayDiag;
			if (diag) {
				tempdiag("**recorder_update_pointdata UNHANDLED");
			}
			if ((st.Pointsystem != null) && (st.Pointsystem.Currentformat != PtnoFormat.Unassigned)) {
				// Point numbers are applied only when they were recorded in the point format now
				// in use; any other case falls through to the inactive/invalid report below.
				if (ptnoFormatconv.ToByte(st.Pointsystem.Currentformat) == pointFormat) {
					// the point being updated is in the same format as current point format
					int index = this.FindNodeIndex(st);
					// find the point index to update
					if (index == -1) {
						// node not found
						diagnostics.CommonDiagnostics(Description, "UNHANDLED (No node)", IDiagnostics.Types.DiagnosticsLevel.Monitor);
						return false;
					}
					int kk = -1;
					// CheckRecord returns the point data record for the node, or -1 when none can
					// be found.
					int ii = CheckRecord(index, st, ref kk);
					// ii is the point data record of the node
					if (ii == -1) {
						// something went wrong here
						diagnostics.CommonDiagnostics(Description, "UNHANDLED (No record)", IDiagnostics.Types.DiagnosticsLevel.Monitor);
						return false;
					} else {
						// A new record is built from the saved new values and bound to the node
						// index found now, not the recorded one, so it points at the node as it is
						// after replay.
						pointdatarec pd = new pointdatarec(pdrAfter.point_number_string, index);
						pd.point_number = pdrAfter.point_number;
						pd.point_code = pdrAfter.point_code;
						pd.note3 = pdrAfter.note3;
						pd.note1 = pdrAfter.note1;
						pd.note2 = pdrAfter.note2;
						// The strings are copied one by one into the new record's own list.
						foreach (string s in pdrAfter.strings) {
							pd.strings.Add(s);
						}
						st.Pointsystem.ReplaceRecord(pd, ii);
						return true;
					}
				}
			}
			// no point system, or the point being updated is in a different format to the current point format
			diagnostics.CommonDiagnostics(Description, "UNHANDLED (Inactive/invalid)", IDiagnostics.Types.DiagnosticsLevel.Monitor);
			return false;
		}

	}  // class

}
