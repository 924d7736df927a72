/*
 * Writes and reads the node section of the binary format. A node list is split by exact runtime
 * type into thirteen blocks in a fixed order. Each block holds nodes that begin with a shared
 * header of index, GUID and time stamp, followed by fields specific to the type. The reader takes
 * an Int32 count before each block and appends every block to a single list. A read-back list is
 * therefore grouped by type and does not keep the order the nodes were written in. Both block
 * sequences must list the types at the same positions.
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Node;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerNodes
    {
        /// <summary>
        /// The node section holds one counted block per node type, in the order of the point
        /// types: bearing, bilateration, chain and offset, normal, construct, extend, hidden,
        /// free, GNSS, resection, total station, verify GNSS, verify total station. A node goes
        /// into the block of its exact type, so derived types are not written twice.
        /// </summary>
        public void WriteNodeModelList(PdnBinaryWriter bw, List<BaseNodeModel> nodes)
        {
            // A null list is treated as empty, so every block writer is still called in order.
            nodes = nodes ?? new List<BaseNodeModel>();

            // A node whose exact type is none of the thirteen listed here, including a subclass of
            // a listed type, matches no block and is not written.
            WriteBearingNodes(bw, OfExactType<BearingNodeModel>(nodes));
            WriteBilaterationNodes(bw, OfExactType<BilaterationNodeModel>(nodes));
            WriteChainAndOffsetNodes(bw, OfExactType<ChainAndOffsetNodeModel>(nodes));
            WriteNormalNodes(bw, OfExactType<NormalNodeModel>(nodes));
            WriteConstructNodes(bw, OfExactType<ConstructNodeModel>(nodes));
            WriteExtendNodes(bw, OfExactType<ExtendNodeModel>(nodes));
            WriteHiddenNodes(bw, OfExactType<HiddenNodeModel>(nodes));
            WriteFreeNodes(bw, OfExactType<FreeNodeModel>(nodes));
            WriteGnssNodes(bw, OfExactType<GnssNodeModel>(nodes));
            WriteSrtNodes(bw, OfExactType<ResectionNodeModel>(nodes));
            WriteTsNodes(bw, OfExactType<TotalStationNodeModel>(nodes));
            WriteVerifyGnssNodes(bw, OfExactType<VerifyGnssNodeModel>(nodes));
            WriteVerifyTsNodes(bw, OfExactType<VerifyTotalStationNodeModel>(nodes));
        }

        /// <summary>
        /// Reads the blocks WriteNodeModelList writes, each preceded by its count, into one list
        /// grouped by type.
        /// </summary>
        public List<BaseNodeModel> ReadNodeModelList(PdnBinaryReader br)
        {
            var nodes = new List<BaseNodeModel>();

            // Each count is read as the argument before its block reader runs, so the count is
            // consumed first. The order of these calls is the order of the blocks in the stream.
            nodes.AddRange(ReadBearingNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadBilaterationNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadChainAndOffsetNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadNormalNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadConstructNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadExtendNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadHiddenNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadFreeNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadGnssNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadSrtNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadTsNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadVerifyGnssNodes(br, br.ReadInt32()));
            nodes.AddRange(ReadVerifyTsNodes(br, br.ReadInt32()));

            return nodes;
        }

        private static List<T> OfExactType<T>(List<BaseNodeModel> nodes) where T : BaseNodeModel
        {
            // Comparing GetType() with typeof(T) excludes both nulls and subclasses. Because the
            // type is equal, Cast<T> cannot fail.
            return nodes.Where(x => x != null && x.GetType() == typeof(T)).Cast<T>().ToList();
        }

        /// <summary>
        /// The common header ReadBasedNode reads: index, GUID and 64-bit time stamp.
        /// </summary>
        private void WriteBasedNode(PdnBinaryWriter bw, BaseNodeModel node)
        {
            bw.Write(node.Index);
            bw.Write(node.Guid);
            bw.Write(node.TimeStamp);
        }

        private List<BearingNodeModel> ReadBearingNodes(PdnBinaryReader br, int ct)
        {
            var bnodes = new List<BearingNodeModel>();
            // A count of zero or less reads nothing and returns an empty list.
            while (ct > 0)
            {
                bnodes.Add(ReadBearingNode(br));
                --ct;
            }

            return bnodes;
        }
        private void WriteBearingNode(PdnBinaryWriter bw, BearingNodeModel bnode)
        {
            // The shared header comes first, then base, distance, Vang, azimuth and instrument
            // height, in the order the bearing reader expects.
            WriteBasedNode(bw, bnode);

            bw.Write(bnode.Base);
            bw.Write(bnode.Distance);
            bw.Write(bnode.Vang);
            bw.Write(bnode.Azimuth);
            bw.Write(bnode.InstrumentHeight);
        }

        private List<ConstructNodeModel> ReadConstructNodes(PdnBinaryReader br, int ct)
        {
            var ktnodes = new List<ConstructNodeModel>();
            while (ct > 0)
            {
                ktnodes.Add(ReadConstructNode(br));
                --ct;
            }

            return ktnodes;
        }

        private void WriteExtendNode(PdnBinaryWriter bw, ExtendNodeModel exnode)
        {
            // After the header come the two base values, the extend value and the slope, in that
            // fixed order.
            WriteBasedNode(bw, exnode);

            bw.Write(exnode.Base1);
            bw.Write(exnode.Base2);
            bw.Write(exnode.Extend);
            bw.Write(exnode.Slope);
        }

        private List<HiddenNodeModel> ReadHiddenNodes(PdnBinaryReader br, int ct)
        {
            var hnodes = new List<HiddenNodeModel>();
            while (ct > 0)
            {
                hnodes.Add(ReadHiddenNode(br));
                --ct;
            }

            return hnodes;
        }

        private void WriteFreeNode(PdnBinaryWriter bw, FreeNodeModel fnode)
        {
            // After the header come flags, ExtraIndex, PnrIndex, the two coordinates, VerRad and
            // ResectionIndex. The reader must take them in this order.
            WriteBasedNode(bw, fnode);

            bw.Write(fnode.Flags);
            bw.Write(fnode.ExtraIndex);
            bw.Write(fnode.PnrIndex);
            bw.WriteCoordinateXyz(fnode.Coordinate);
            bw.WriteCoordinateXyz(fnode.PinCoordinate);
            bw.Write(fnode.VerRad);
            bw.Write(fnode.ResectionIndex);
        }

        private List<ResectionNodeModel> ReadSrtNodes(PdnBinaryReader br, int ct)
        {
            var rnodes = new List<ResectionNodeModel>();
            while (ct > 0)
            {
                rnodes.Add(ReadResectionNode(br));
                --ct;
            }

            return rnodes;
        }
        /// <summary>
        /// Header record, then the counted observations.
        /// </summary>
        private ResectionNodeModel ReadResectionNode(PdnBinaryReader br)
        {
            // Reading the header creates the node as a ResectionNodeModel before its own fields
            // are filled in.
            ResectionNodeModel rnode = ReadBasedNode<ResectionNodeModel>(br);

            rnode.ResectionHeaderRecord = ReadSrtHeader(br);
            // The observation count follows the header record, matching WriteResectionNode, which
            // writes obs.Count right after WriteSrtHeader.
            int ct = br.ReadInt32();
            rnode.ResectionObsModels = new List<ResectionObsModel>();
            while (ct > 0)
            {
                rnode.ResectionObsModels.Add(ReadSrtData(br));
                --ct;
            }

            return rnode;
        }
        private void WriteResectionNode(PdnBinaryWriter bw, ResectionNodeModel rnode)
        {
            WriteBasedNode(bw, rnode);

            WriteSrtHeader(bw, rnode.ResectionHeaderRecord);
            // A null observation list is written as a count of 0, so the reader builds an empty
            // list instead of null.
            List<ResectionObsModel> obs = rnode.ResectionObsModels ?? new List<ResectionObsModel>();
            bw.Write(obs.Count);
            foreach (ResectionObsModel srtdata in obs)
                WriteSrtData(bw, srtdata);
        }

        private List<TotalStationNodeModel> ReadTsNodes(PdnBinaryReader br, int ct)
        {
            var tsnodes = new List<TotalStationNodeModel>();
            while (ct > 0)
            {
                tsnodes.Add(ReadTsNode(br));
                --ct;
            }

            return tsnodes;
        }
        /// <summary>
        /// Field order of WriteTsNode. A caller that has already read the header passes its node in.
        /// </summary>
        private TotalStationNodeModel ReadTsNode(PdnBinaryReader br, TotalStationNodeModel tsnode = null)
        {
            // Reads the shared header only when no node is passed in. A caller that passes a node
            // must already have consumed that node's header, or the fields below are read from the
            // wrong position.
            if (tsnode == null)
                tsnode = ReadBasedNode<TotalStationNodeModel>(br);

            // Six doubles and two Int32 values, ObexInd and InstNodeIndex, are interleaved. Each
            // read must match the type and position written by WriteTsNode.
            tsnode.D = br.ReadDouble();
            tsnode.Fb = br.ReadDouble();
            tsnode.H = br.ReadDouble();
            tsnode.Lr = br.ReadDouble();
            tsnode.ObexInd = br.ReadInt32();
            tsnode.StaffHt = br.ReadDouble();
            tsnode.V = br.ReadDouble();
            tsnode.InstNodeIndex = br.ReadInt32();

            return tsnode;
        }
    }
}
