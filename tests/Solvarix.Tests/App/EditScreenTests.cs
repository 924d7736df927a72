using System;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The collect bar's construction and edit workflows (F2, F3, G3, G4, G5) on the tree project the device holds
    /// (NodeGisCameraScreenTests: the tree, node 0, at the map's centre 540,960). Each workflow's bar takes
    /// the nodes as map taps (the snap circle is about half a metre, so a node is tapped where it was
    /// made), its values in the distance keypad; leaving the map saves the project.
    /// </summary>
    [Collection("DependencyManager")]
    public class EditScreenTests
    {
        internal const string Collect = "click MainButton_1\nwait 1000\n";
        // A second point 100 px east of the tree by a free tap (E6), free mode off again.
        internal const string SecondPoint = "click MainButton_2\nwait 1000\ntap 640 960\nwait 1500\nclick MainButton_2\nwait 1000\n";
        internal const string Leave = "back\nwait 1000\nbutton positive\nwait 5000\n";

        [Fact]
        public void ChainAndOffset_F2_StoresThePointAtChainAndOffsetFromTheTwoNodes()
        {
            string dir = null;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + Collect + SecondPoint +
                "click MainButton_3\nwait 1500\n" +
                "click MainButton_0\nwait 1000\ntap 540 960\nwait 1000\nclick MainButton_1\nwait 1000\ntap 640 960\nwait 1000\n" +
                "click MainButton_2\nwait 1000\ntype editTextValue 50\nclick but_ok\nwait 1000\n" +
                "click MainButton_3\nwait 1000\ntype editTextValue 10\nclick but_ok\nwait 1000\n" +
                "click MainButton_4\nwait 1500\nclick MainButton_5\nwait 1000\n" + Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            Assert.Contains("[dialog] \"Chain\"", output);
            Assert.Contains("[dialog] \"Offset\"", output);
            // The new point lies 50 m along the line from the tree to the second point and 10 m to its right.
            var saved = HostRun.SavedProject(dir, "Trees");
            Assert.Single(saved.NodeList.OfType<ChainAndOffsetNodeModel>());
            var nodes = saved.NodeList.OfType<FreeNodeModel>().OrderBy(n => n.Index).ToList();
            Assert.Equal(3, nodes.Count);
            var (along, right) = AlongAndRight(nodes[0], nodes[1], nodes[2]);
            Assert.Equal(50.0, along, 2);
            Assert.Equal(10.0, right, 2);
        }

        [Fact]
        public void Bilateration_F3_ATapOnTheMapTakesTheOtherSide()
        {
            string dir = null;
            // Node 1 the tree, node 2 the second point, 60 m from each; the solution first stands left of the
            // line tree - second point, a tap on the map takes the other side; Accept stores it, Exit.
            HostRun.Run(NodeGisCameraScreenTests.OpenProject + Collect + SecondPoint +
                "click MainButton_5\nwait 1500\n" +
                "click MainButton_0\nwait 1000\ntap 540 960\nwait 1000\nclick MainButton_1\nwait 1000\ntap 640 960\nwait 1000\n" +
                "click MainButton_2\nwait 1000\ntype editTextValue 60\nclick but_ok\nwait 1000\n" +
                "click MainButton_3\nwait 1000\ntype editTextValue 60\nclick but_ok\nwait 1000\n" +
                "tap 300 300\nwait 1000\nclick MainButton_4\nwait 1500\nclick MainButton_5\nwait 1000\n" + Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            var saved = HostRun.SavedProject(dir, "Trees");
            Assert.False(Assert.Single(saved.NodeList.OfType<BilaterationNodeModel>()).LeftHandSide);
            var nodes = saved.NodeList.OfType<FreeNodeModel>().OrderBy(n => n.Index).ToList();
            Assert.Equal(3, nodes.Count);
            // Right of the line, halfway along it (both distances 60 m).
            var (length, _) = AlongAndRight(nodes[0], nodes[1], nodes[1]);
            var (along, right) = AlongAndRight(nodes[0], nodes[1], nodes[2]);
            Assert.Equal(length / 2, along, 2);
            Assert.Equal(Math.Sqrt(3600 - length * length / 4), right, 2);
        }

        [Fact]
        public void Bilateration_F3_CancelOnBackKeepsTheBarAfterAdd()
        {
            // With a solution, Back offers Accept, Discard and Cancel; after Cancel, Add stores the point and the
            // bar stays for the next one, as Add does without the dialog.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + Collect + SecondPoint +
                "click MainButton_5\nwait 1500\n" +
                "click MainButton_0\nwait 1000\ntap 540 960\nwait 1000\nclick MainButton_1\nwait 1000\ntap 640 960\nwait 1000\n" +
                "click MainButton_2\nwait 1000\ntype editTextValue 60\nclick but_ok\nwait 1000\n" +
                "click MainButton_3\nwait 1000\ntype editTextValue 60\nclick but_ok\nwait 1000\n" +
                "back\nwait 1000\nbutton negative\nwait 1000\nclick MainButton_4\nwait 1500\n",
                prepare: d => NodeGisCameraScreenTests.Device(d));

            Assert.Contains("[positive: Accept solution] [negative: Cancel] [neutral: Discard]", output);
            Assert.Contains("SolvarixButton #MainButton_0 \"Ref 1\"", HostRun.LastScreen(output, "MainActivity"));
        }

        [Fact]
        public void MoveNode_G3_TheTreeTakesTheTappedPosition()
        {
            string dir = null;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + Collect +
                "click MainButton_9\nwait 1500\ntap 540 960\nwait 1500\nclick MainButton_2\nwait 1500\n" +
                "click MainButton_2\nwait 1000\ntap 640 960\nwait 1500\n" + Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            Assert.Contains("[toast] Select point to move", output);
            Assert.Contains("[toast] Tap the new position of the node", output);
            // The tree's point now stands on a new node where tapped (some 92 m east); the old node stays, free.
            var saved = HostRun.SavedProject(dir, "Trees");
            var nodes = saved.NodeList.OfType<FreeNodeModel>().OrderBy(n => n.Index).ToList();
            Assert.Equal(2, nodes.Count);
            Assert.Equal(new[] { 1 }, Assert.IsType<PointGraphicModel>(Assert.Single(saved.GraphicModelList)).NodeIndices);
            Assert.InRange(nodes[1].Coordinate.X - nodes[0].Coordinate.X, 88.0, 96.0);
        }

        [Fact]
        public void SplitLine_G4_TheNodeTappedIsInsertedInTheLine()
        {
            string dir = null;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + Collect +
                "click MainButton_10\nwait 1500\ntap 594 960\nwait 1500\nclick MainButton_2\nwait 1500\n" +
                "click MainButton_2\nwait 1000\ntap 594 965\nwait 1500\n" + Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d, "photo", Fence); });

            Assert.Contains("[toast] Tap the line to split", output);
            Assert.Contains("[toast] Tap the position of the new node on the line", output);
            // The new node sits on the fence's first section, halfway between the tree and the middle node.
            var saved = HostRun.SavedProject(dir, "Trees");
            Assert.Equal(new[] { 0, 3, 1, 2 }, Assert.IsType<PolyMixGraphicModel>(saved.GraphicModelList[1]).NodeIndices);
            var nodes = saved.NodeList.OfType<FreeNodeModel>().OrderBy(n => n.Index).ToList();
            var (along, right) = AlongAndRight(nodes[0], nodes[1], nodes[3]);
            Assert.InRange(along, 40.0, 60.0);
            Assert.Equal(0.0, right, 2);
        }

        [Fact]
        public void ReplaceSection_G5_TheNewRouteTakesThePlaceOfTheSection()
        {
            string dir = null;
            // Start at the tree, end at the fence's last node; the route select bar's Done; the new route
            // by a free tap south of the middle node and the end node tapped; the feature strip's end.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + Collect +
                "click MainButton_8\nwait 1500\nclick MainButton_1\nwait 1000\ntap 540 960\nwait 1000\n" +
                "click MainButton_2\nwait 1000\ntap 740 960\nwait 1000\nclick MainButton_3\nwait 1500\nclick MainButton_2\nwait 1500\n" +
                "click MainButton_2\nwait 1000\ntap 640 1000\nwait 1500\nclick MainButton_2\nwait 1000\ntap 740 960\nwait 1500\n" +
                "click iFeatImbutEnd\nwait 1500\n" + Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d, "photo", Fence); });

            Assert.Contains("SolvarixButton #MainButton_2 \"Done\"", output);
            // The fence tree - middle - end now runs tree - new node - end; the new node some 37 m south of the middle one.
            var saved = HostRun.SavedProject(dir, "Trees");
            Assert.Equal(new[] { 0, 3, 2 }, Assert.IsType<PolyMixGraphicModel>(saved.GraphicModelList[1]).NodeIndices);
            var nodes = saved.NodeList.OfType<FreeNodeModel>().OrderBy(n => n.Index).ToList();
            Assert.InRange(nodes[1].Coordinate.Y - nodes[3].Coordinate.Y, 33.0, 41.0);
        }

        /// <summary>The distances of p along the line a-b and to its right.</summary>
        internal static (double, double) AlongAndRight(FreeNodeModel a, FreeNodeModel b, FreeNodeModel p)
        {
            double ux = b.Coordinate.X - a.Coordinate.X, uy = b.Coordinate.Y - a.Coordinate.Y, l = Math.Sqrt(ux * ux + uy * uy);
            double dx = p.Coordinate.X - a.Coordinate.X, dy = p.Coordinate.Y - a.Coordinate.Y;
            return ((dx * ux + dy * uy) / l, (dx * uy - dy * ux) / l);
        }

        /// <summary>
        /// A fence line, coded as the feature coding codes it, from the tree (node 0) through nodes 1 and 2
        /// where the map opened on the project puts the pixels 640,960 and 740,960 (as a free tap there stores them).
        /// </summary>
        internal static void Fence(ISolvarix s)
        {
            s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "FENCE", LayerName = "Vegetation", StyleName = "Hedge", EscodeFeature = EscodeFeature.Line, EscodeType = EscodeType.PolyLine });
            s.EscodeWorker.ESCODE_EndClose(false);
            s.EscodeWorker.ESCODE_Add("FENCE");
            s.Store.EnsureNodeExistsAndSendIndex(s.Store.coordAtIndex(0));
            s.Store.EnsureNodeExistsAndSendIndex(new coord(531075.9755, 5807466.1833, 0));
            s.Store.EnsureNodeExistsAndSendIndex(new coord(531168.2388, 5807466.7655, 0));
            s.EscodeWorker.ESCODE_EndClose(false);
        }
    }
}
