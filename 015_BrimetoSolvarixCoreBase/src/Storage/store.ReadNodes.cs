/*
 * Converts stored node models into node objects held in per-point-type lists, then checks the
 * nodes' cross-references. readallnodes walks the point-type indices, fetches the matching list
 * from WRAP.NODE_ListForReadPDN, and appends the models of the matching model class after
 * converting them with Parser. Construct nodes go through PrapareConstructNode, which also fills
 * their two construction records. Once all lists are filled, CheckAllMeas compares each node's
 * required indices with the number of loaded free nodes and logs a warning for each node that has
 * one out of range. prepareToVerify separately converts verify-object models into a
 * verifycollection.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Model.Verify;
using Brimeto.Solvarix.Storage.Core.Types;
using basenode = Brimeto.Solvarix.Core.Model.Nodes.basenode;
using bearingnode = Brimeto.Solvarix.Core.Model.Nodes.bearingnode;
using bilatnode = Brimeto.Solvarix.Core.Model.Nodes.bilatnode;
using chainnode = Brimeto.Solvarix.Core.Model.Nodes.chainnode;
using constructnode = Brimeto.Solvarix.Tools.constructnode;
using extendnode = Brimeto.Solvarix.Core.Model.Nodes.extendnode;
using freenode = Brimeto.Solvarix.Core.Model.Nodes.freenode;
using gpsnode = Brimeto.Solvarix.Core.Model.Nodes.gpsnode;
using hiddenpointnode = Brimeto.Solvarix.Core.Model.Nodes.hiddenpointnode;
using normalnode = Brimeto.Solvarix.Core.Model.Nodes.normalnode;
using Parser = Brimeto.Solvarix.ModelTransistion.Parser;
using resnode = Brimeto.Solvarix.Core.Model.Nodes.resnode;
using totstnnode = Brimeto.Solvarix.Core.Model.Nodes.totstnnode;
using verifygpsnode = Brimeto.Solvarix.Core.Model.Nodes.verifygpsnode;
using verifytotstnnode = Brimeto.Solvarix.Core.Model.Nodes.verifytotstnnode;
using verifyobject = Brimeto.Solvarix.Core.Model.TypesAndEnums.verifyobject;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Expects nodes to hold models of mixed kinds. Each kind is picked out by its runtime
        /// model class and keeps its order from the input list. Items are appended with AddRange,
        /// so entries already in a list stay, and a second call with the same input adds them
        /// again.
        /// </summary>
        private void readallnodes(List<BaseNodeModel> nodes)
        {
            // The loop walks every PointType value from 0 through 23 (hidden points), the lists
            // the writer stores, so each kind's cache is filled at most once per call.
            for (var i = 0; i < 24; i++)
            {
                var type = (PointType)i;
                // The same integer that is cast to PointType for the switch selects the list, so
                // list i is the one for the PointType whose numeric value is i.
                var cache = WRAP.NODE_ListForReadPDN(i);
                switch (type)
                {
                    case PointType.Normal:
                        // Filtering with an is-check before Cast keeps Cast from failing on models
                        // of other kinds, and ToList runs every conversion before anything is
                        // added to the list.
                        var normalNodes = nodes
                            .Where(baseNode => baseNode is NormalNodeModel)
                            .Cast<NormalNodeModel>().Select(node => Parser.Parse(node)).ToList();

                        cache.AddRange(normalNodes);
                        break;
                    case PointType.Extend:
                        var extendList = nodes.Where(baseNode => baseNode is ExtendNodeModel)
                            .Cast<ExtendNodeModel>().Select(node => Parser.Parse(node)).ToList();

                        cache.AddRange(extendList);
                        break;
                    case PointType.Resection:
                        var resectionList = nodes.Where(baseNode => baseNode is ResectionNodeModel)
                            .Cast<ResectionNodeModel>().Select(node => Parser.Parse(node)).ToList();

                        cache.AddRange(resectionList);
                        break;
                    case PointType.Bilateration:
                        var bilatList = nodes.Where(baseNode => baseNode is BilaterationNodeModel)
                            .Cast<BilaterationNodeModel>().Select(node => Parser.Parse(node)).ToList();

                        cache.AddRange(bilatList);
                        break;
                    // Construct nodes are not handed straight to Parser.Parse, because
                    // PrapareConstructNode must also convert their two construction records.
                    case PointType.Construct:
                        var constList = nodes.Where(baseNode => baseNode is ConstructNodeModel)
                            .Cast<ConstructNodeModel>().Select(node => PrapareConstructNode(node))
                            .ToList();

                        cache.AddRange(constList);
                        break;
                    case PointType.FreeNode:
                        var freeList = nodes.Where(baseNode => baseNode is FreeNodeModel)
                            .Cast<FreeNodeModel>().Select(node => Parser.Parse(node)).ToList();

                        cache.AddRange(freeList);
                        break;
                    case PointType.HiddenPoint:
                        var hiddenList = nodes.Where(baseNode => baseNode is HiddenNodeModel)
                            .Cast<HiddenNodeModel>().Select(node => Parser.Parse(node)).ToList();
                        cache.AddRange(hiddenList);
                        break;
                    // Point types with an empty case, and any index that matches no case, leave
                    // their list exactly as it was.
                    case PointType.MeridionalEnd:
                        break;
                    case PointType.GNSS:
                        var gpsList = nodes
                            .Where(baseNode => baseNode is GnssNodeModel)
                            .Cast<GnssNodeModel>().Select(node => Parser.Parse(node))
                            .ToList();

                        cache.AddRange(gpsList);
                        break;
                    case PointType.Chain:
                        var chainList = nodes.Where(baseNode => baseNode is ChainAndOffsetNodeModel)
                            .Cast<ChainAndOffsetNodeModel>().Select(node => Parser.Parse(node)).ToList();

                        cache.AddRange(chainList);
                        break;
                    case PointType.Meridional:
                        break;
                    case PointType.Sight:
                        break;
                    case PointType.SightHH:
                        break;
                    case PointType.Bearing:
                        var bearList = nodes.Where(baseNode => baseNode is BearingNodeModel)
                            .Cast<BearingNodeModel>().Select(node => Parser.Parse(node)).ToList();
                        cache.AddRange(bearList);                        
                        break;
                    case PointType.Bisector:
                        break;
                    case PointType.CompletedNeighbourhoodPoint:
                        break;
                    case PointType.Resection_For_Trans:
                        break;
                    case PointType.TotalStation:
                        var totalStationList = nodes.Where(baseNode => baseNode is TotalStationNodeModel)
                            .Cast<TotalStationNodeModel>().Select(node => Parser.Parse(node))
                            .ToList();
                        cache.AddRange(totalStationList);                        
                        break;
                    case PointType.VerifyGPS:
                        var verifyGpsList = nodes.Where(baseNode => baseNode is VerifyGnssNodeModel)
                            .Cast<VerifyGnssNodeModel>().Select(node => Parser.Parse(node))
                            .ToList();
                        cache.AddRange(verifyGpsList);
                        break;
                    case PointType.VerifyTotalStaion:
                        var verifyTotalStationList = nodes.Where(baseNode => baseNode is VerifyTotalStationNodeModel)
                            .Cast<VerifyTotalStationNodeModel>().Select(node => Parser.Parse(node)).ToList();
                        cache.AddRange(verifyTotalStationList);                        
                        break;
                }
            }

            // Runs only after every list has been filled, because the check reads the free-node
            // count and all other lists from WRAP.
            CheckAllMeas();
        }

        /// <summary>
        /// Reports every loaded measured node that refers to a node outside the loaded free-node
        /// list.
        /// </summary>
        private void CheckAllMeas()
        {
            List<basenode> freeNodes = WRAP.NODE_ListForReadPDN((int)PointType.FreeNode);
            // A missing free-node list counts as zero loaded free nodes, and then every node that
            // requires any index at all is reported.
            int count = freeNodes == null ? 0 : freeNodes.Count;
            // Walks indices 1 through 23 and skips the free-node list, since that list's length is
            // the bound the other lists are checked against.
            for (var i = 1; i < 24; i++)
            {
                if (i == (int)PointType.FreeNode)
                {
                    continue;
                }

                List<basenode> cache = WRAP.NODE_ListForReadPDN(i);
                // A point type whose list is absent is passed over rather than treated as an
                // error.
                if (cache == null)
                {
                    continue;
                }

                foreach (basenode node in cache)
                {
                    // A required index is valid only if it is below the free-node count. With 5
                    // free nodes loaded, indices 0 to 4 pass and a node requiring index 5 is
                    // reported. Null entries are skipped, and the check only logs, so nothing is
                    // removed from the list.
                    if (node != null && node.RequiredNodes.Any(index => index >= count))
                    {
                        diagnostics.CommonDiagnostics("CheckAllMeas", $"node {node.common_index} ({(PointType)i}) refers to a node that is not loaded", DiagnosticsLevel.Warning);
                    }
                }
            }
        }

        private constructnode PrapareConstructNode(ConstructNodeModel node)
        {
            // The generic parse fills the shared construct fields. The two construction records
            // are then converted separately by ParseConstructRec and attached as con1 and con2.
            var tmp = Parser.Parse<constructnode>(node);

            tmp.con1 = ParseConstructRec(node.ConstructionModel1);
            tmp.con2 = ParseConstructRec(node.ConstructionModel2);

            return tmp;
        }

        private StoreWrapper.verifycollection prepareToVerify(List<VerifyObjectModel> models)
        {
            var cache =
                new StoreWrapper.verifycollection();
            // Models are converted in input order and appended to a fresh collection, so an empty
            // list yields an empty collection.
            cache.AddRange(models.Select(model => Parser.Parse(model)).ToList());

            return cache;
        }
    }
}
