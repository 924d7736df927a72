/*
 * Converts a live escode into a compact, field-for-field snapshot and rebuilds an escode from it,
 * so an escode's drawing state can be stored and restored. Eight boolean states are packed into
 * bits of one int. A ninth bit records only whether a GIS record was present, while the record
 * itself is carried by reference. The constructor taking an escode sets the bits, and AsEscode
 * reads the eight states back. compact_escode also keeps the definition and hands itself to a
 * surveywriter in Write. compact_escodeupdate keeps no definition, so its AsEscode needs the
 * definition and a graphics factory from the caller.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{// restore of escode database
    // flag bits: 1 polymix, 2 started, 4 valid, 8 close at end, 16 in freehand,
    // 32 allow redo, 64 extend at end, 128 extend close, 256 has GIS record

    public class compact_escode
    {
        /// <summary>
        /// Packed booleans using the bit layout in the comment above. A value of 0 means every
        /// state is false.
        /// </summary>
        private int m_flagholder = 0;
        /// <summary>
        /// The -1 defaults on this and the index fields below remain only on an instance made by
        /// the parameterless constructor.
        /// </summary>
        public int uniqueID = -1;
        public EscodeDefinition definition;
        public int remainingnodes = -1;
        public int MemPointsPlaced = (0);
        public int previousgfxindex = -1;
        public int redogfxindex = -1;
        public int undoindex = -1;
        public EscodeType currentgraphic;
        public int extend_gfx = -1;
        public int extend_node = -1;
        public string currentPointCode = string.Empty;
        /// <summary>
        /// Both lists start empty with capacity 0 and are filled in source order by the copying
        /// constructor.
        /// </summary>
        public List<escodepoint> points = new List<escodepoint>(0);
        public List<escodeURrecord> history = new List<escodeURrecord>(0);
        public object datarow;
        private GisRecordModel m_GisRecordModel;
        public GisRecordModel GisRecordModel
        {
            get { return m_GisRecordModel; }
            set { m_GisRecordModel = value; }
        }

        /// <summary>
        /// Leaves every field at its initializer and all flags at 0. The caller must set the fields
        /// before AsEscode reflects any real state.
        /// </summary>
        public compact_escode()
        {
        }

        public compact_escode(escode original_escode)
        {
            // A new EscodeDefinition is built from the original's rather than sharing the
            // reference. The GIS record at the end of the constructor is assigned directly
            // instead.
            definition = new EscodeDefinition(original_escode.definition);
            // Reset before OR-ing so the result depends only on original_escode. For example, a
            // started, valid escode that closes on end gives 2 | 4 | 8 = 14.
            m_flagholder = 0;

            if (original_escode.usepolymix) m_flagholder |= 1;
            if (original_escode.Started) m_flagholder |= 2;
            if (original_escode.Valid) m_flagholder |= 4;
            if (original_escode.CloseOnEnd) m_flagholder |= 8;
            if (original_escode.InFreehand) m_flagholder |= 16;
            if (original_escode.AllowRedo) m_flagholder |= 32;
            if (original_escode.extend_isend) m_flagholder |= 64;
            if (original_escode.extend_close) m_flagholder |= 128;
            // Only presence is recorded here. The record itself is stored by the last line of the
            // constructor.
            if (original_escode.GisRecordModel != null) m_flagholder |= 256;


            uniqueID = original_escode.UniqueID;
            remainingnodes = original_escode.RemainingNodes;
            extend_gfx = original_escode.extend_gfx;
            undoindex = original_escode.UndoIndex;
            redogfxindex = original_escode.RedoGFXindex;
            extend_node = original_escode.extend_node;
            currentPointCode = original_escode.CurrentPointCode;
            currentgraphic = original_escode.CurrentGraphic;
            MemPointsPlaced = original_escode.Mem_PointsPlaced;
            previousgfxindex = original_escode.PreviousGFXindex;
            // Each point is rebuilt with new, so this snapshot's list is separate from the
            // escode's list. The points themselves are re-created from NodeIndex and Graphic.
            foreach (escodepoint node in original_escode.ThePointsList)
            {
                points.Add(new escodepoint(node.NodeIndex, node.Graphic));
            }
            foreach (escodeURrecord record in original_escode.TheHistoryList)
            {
                // The three extendinfo values are flattened into constructor arguments.
                // TheSnapshotList is passed as it is.
                history.Add(new escodeURrecord(record.TheSnapshotList, record.Remaining, record.GraphicType, record.extendinfo.graphicIndex, record.extendinfo.nodeIndex, record.extendinfo.endnode));
            }
            GisRecordModel = original_escode.GisRecordModel;
        }

        /// <summary>
        /// Raw access to the packed bits as one number. Setting it replaces all nine flags at once.
        /// </summary>
        public int Flagholder
        {
            get { return m_flagholder; }
            set { m_flagholder = value; }
        }

        /// <summary>
        /// Gets the graphics factory from DependencyManager and unpacks the flags with the same
        /// masks the constructor used. Bit 256 is not read, because the GIS record comes back
        /// through the property instead. With Flagholder 14, Started, Valid and CloseOnEnd come out
        /// true and the other five states false. uniqueID is given both to the escode constructor
        /// and to SetUniqueID.
        /// </summary>
        public escode AsEscode(ISolvarix iface)
        {
            escode ret = new escode(iface, DependencyInjection.DependencyManager.Get<IGraphicsFactory>(), definition, uniqueID)
            {
                extend_isend = ((m_flagholder & 64) != 0),
                extend_close = ((m_flagholder & 128) != 0),

                CloseOnEnd = ((m_flagholder & 8) != 0),
                Valid = ((m_flagholder & 4) != 0),
                AllowRedo = ((m_flagholder & 32) != 0),
                InFreehand = ((m_flagholder & 16) != 0),
                CurrentPointCode = currentPointCode,
                SetUniqueID = uniqueID,
                usepolymix = ((m_flagholder & 1) != 0),
                Started = ((m_flagholder & 2) != 0),
                Mem_PointsPlaced = MemPointsPlaced,
                RemainingNodes = remainingnodes,
                extend_gfx = extend_gfx,
                RedoGFXindex = redogfxindex,
                CurrentGraphic = currentgraphic,
                UndoIndex = undoindex,
                extend_node = extend_node,
                PreviousGFXindex = previousgfxindex,
            };

            // Points and history are appended to the lists the new escode already holds after
            // construction, rebuilt element by element just as in the constructor.
            foreach (escodepoint node in points)
            {
                ret.ThePointsList.Add(new escodepoint(node.NodeIndex, node.Graphic));
            }
            foreach (escodeURrecord record in history)
            {
                ret.TheHistoryList.Add(new escodeURrecord(record.TheSnapshotList, record.Remaining, record.GraphicType, record.extendinfo.graphicIndex, record.extendinfo.nodeIndex, record.extendinfo.endnode));
            }
            ret.GisRecordModel = GisRecordModel;
            return ret;
        }
        /// <summary>
        /// All byte layout is decided by surveywriter.WriteCompactEscode, which receives the whole
        /// object.
        /// </summary>
        public void Write(surveywriter sw)
        {
            sw.WriteCompactEscode(this);
        }
    }


    /// <summary>
    /// The same snapshot as compact_escode, but with no definition field and no Write. Its AsEscode
    /// takes the definition and graphics factory from the caller instead of storing or looking them
    /// up.
    /// </summary>
    public class compact_escodeupdate
    {
        private int m_flagholder = 0;
        public int uniqueID = -1;
        public int remainingnodes = -1;
        public int MemPointsPlaced = (0);
        public int previousgfxindex = -1;
        public int redogfxindex = -1;
        public int undoindex = -1;
        public EscodeType currentgraphic;
        public int extend_gfx = -1;
        public int extend_node = -1;
        public string currentPointCode = string.Empty;
        public List<escodepoint> points = new List<escodepoint>(0);
        public List<escodeURrecord> history = new List<escodeURrecord>(0);
        public object datarow;
        private GisRecordModel m_GisRecordModel;
        public GisRecordModel GisRecordModel
        {
            get { return m_GisRecordModel; }
            set { m_GisRecordModel = value; }
        }

        public compact_escodeupdate()
        {
        }

        public compact_escodeupdate(escode original_escode)
        {
            // Bit packing matches compact_escode exactly, so a given Flagholder value means the
            // same states in both types.
            m_flagholder = 0;

            if (original_escode.usepolymix) m_flagholder |= 1;
            if (original_escode.Started) m_flagholder |= 2;
            if (original_escode.Valid) m_flagholder |= 4;
            if (original_escode.CloseOnEnd) m_flagholder |= 8;
            if (original_escode.InFreehand) m_flagholder |= 16;
            if (original_escode.AllowRedo) m_flagholder |= 32;
            if (original_escode.extend_isend) m_flagholder |= 64;
            if (original_escode.extend_close) m_flagholder |= 128;
            if (original_escode.GisRecordModel != null) m_flagholder |= 256;


            uniqueID = original_escode.UniqueID;
            remainingnodes = original_escode.RemainingNodes;
            extend_gfx = original_escode.extend_gfx;
            undoindex = original_escode.UndoIndex;
            redogfxindex = original_escode.RedoGFXindex;
            extend_node = original_escode.extend_node;
            currentPointCode = original_escode.CurrentPointCode;
            currentgraphic = original_escode.CurrentGraphic;
            MemPointsPlaced = original_escode.Mem_PointsPlaced;
            previousgfxindex = original_escode.PreviousGFXindex;
            foreach (escodepoint node in original_escode.ThePointsList)
            {
                points.Add(new escodepoint(node.NodeIndex, node.Graphic));
            }
            foreach (escodeURrecord record in original_escode.TheHistoryList)
            {
                history.Add(new escodeURrecord(record.TheSnapshotList, record.Remaining, record.GraphicType, record.extendinfo.graphicIndex, record.extendinfo.nodeIndex, record.extendinfo.endnode));
            }
            GisRecordModel = original_escode.GisRecordModel;
        }

        public int Flagholder
        {
            get { return m_flagholder; }
            set { m_flagholder = value; }
        }

        /// <summary>
        /// Unlike compact_escode.AsEscode, the graphics factory and definition come from the
        /// arguments. The flag unpacking and list copying are identical to that version.
        /// </summary>
        public escode AsEscode(ISolvarix iface, IGraphicsFactory graphicsFactory, EscodeDefinition definition)
        {
            escode ret = new escode(iface, graphicsFactory, definition, uniqueID)
            {
                extend_isend = ((m_flagholder & 64) != 0),
                extend_close = ((m_flagholder & 128) != 0),

                CloseOnEnd = ((m_flagholder & 8) != 0),
                Valid = ((m_flagholder & 4) != 0),
                AllowRedo = ((m_flagholder & 32) != 0),
                InFreehand = ((m_flagholder & 16) != 0),
                CurrentPointCode = currentPointCode,
                SetUniqueID = uniqueID,
                usepolymix = ((m_flagholder & 1) != 0),
                Started = ((m_flagholder & 2) != 0),
                Mem_PointsPlaced = MemPointsPlaced,
                RemainingNodes = remainingnodes,
                extend_gfx = extend_gfx,
                RedoGFXindex = redogfxindex,
                CurrentGraphic = currentgraphic,
                UndoIndex = undoindex,
                extend_node = extend_node,
                PreviousGFXindex = previousgfxindex,
            };

            foreach (escodepoint node in points)
            {
                ret.ThePointsList.Add(new escodepoint(node.NodeIndex, node.Graphic));
            }
            foreach (escodeURrecord record in history)
            {
                ret.TheHistoryList.Add(new escodeURrecord(record.TheSnapshotList, record.Remaining, record.GraphicType, record.extendinfo.graphicIndex, record.extendinfo.nodeIndex, record.extendinfo.endnode));
            }
            ret.GisRecordModel = GisRecordModel;
            return ret;
        }
    }
}
