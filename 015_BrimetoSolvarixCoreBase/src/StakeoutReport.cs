/*
 * Collects stakeout results and writes them as an HTML report. Prepare scans the store's
 * calculated free nodes and reads each node's stakeout verify checks. Every check whose staked
 * node is found becomes an entry with the target coordinates, the staked-minus-target differences
 * and pass flags against the model's horizontal and vertical limits. Entries can also be added
 * directly, and all of them build up in one list for the life of the object. DoStakeoutResult then
 * builds the page from that list through GenerateStakeoutReport, saves it in the user folder and
 * can signal a viewer to open it, so Prepare must run first for store results to appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.Language;

namespace Brimeto.Solvarix.Core.Base
{
    public class StakeoutReport
    {
        /// <summary>
        /// One report row: the stakeout target's name, code and coordinates, the staked point's
        /// offsets from it, and two flags that decide whether the horizontal and vertical offsets
        /// are printed black or red.
        /// </summary>
        private struct StakeoutReportEntry
        {
            public string pointName;
            public string pointCode;
            public double   E;
            public double   N;
            public double   Ele;
            public double   dE;
            public double   dN;
            public double dH;
            public bool   goodH;
            public bool   goodV;
        }


        /// <summary>
        /// Needs these to generate output
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IFolderProvider.IFolderProvider _folderProvider;
        private readonly ICoordinateSystemManager  _coordinateSystemManager;
        private readonly IVersionInfo  _versionInfo;  //to get version info for report
        private readonly ISolvarix        _solvarix;
        /// <summary>
        /// Rows are kept in the order they were added, and nothing in the class removes them, so
        /// rows from every Prepare, AddStakeoutReportEntry and fakeEntry call all end up in the
        /// report.
        /// </summary>
        private readonly List<StakeoutReportEntry>  _entries;

        /// <summary>
        /// Every service except the passed interface is resolved from DependencyManager when the
        /// report is created. The interface supplies the store, the project name and the signal
        /// used to show the file.
        /// </summary>
        public StakeoutReport(ISolvarix iface)
        {
            _diagnostics     = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _versionInfo     = DependencyManager.Get<IVersionInfo>(); //to display version info
            _folderProvider   = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            _entries       = new List<StakeoutReportEntry>();
            _solvarix       = iface;
            _coordinateSystemManager       = DependencyManager.Get<ICoordinateSystemManager>();
        }

        /// <summary>
        /// Appends three fixed rows with the same coordinates and offsets. The first has goodH
        /// false, so its dE and dN cells render red, and the second has an empty code.
        /// </summary>
        public void fakeEntry()
        {
            AddStakeoutReportEntry("100", "Tree", 388947.553, 804991.621, 16.403, 0.35, 0.45, -0.02, false, true);
            AddStakeoutReportEntry("101", "", 388947.553, 804991.621, 16.403, 0.35, 0.45, -0.02, true, true);
            AddStakeoutReportEntry("102", "Flower", 388947.553, 804991.621, 16.403, 0.35, 0.45, -0.02, true, true);
        }

        /// <summary>
        /// Copies the values into a new entry and appends it with no checks, so duplicate names or
        /// codes give duplicate rows. The flags are stored as given and are not recomputed from the
        /// offsets.
        /// </summary>
        public void AddStakeoutReportEntry(string pointname, string pointcode,  double easting, double northing, double height, double deltaEasting, double deltaNorthing, double deltaHeight, bool goodH, bool goodV)
        {
            StakeoutReportEntry entry = new StakeoutReportEntry();
            entry.pointName = pointname;
            entry.pointCode = pointcode;
            entry.E = easting;
            entry.N= northing;
            entry.Ele = height;
            entry.dE = deltaEasting;
            entry.dN= deltaNorthing;
            entry.dH = deltaHeight;
            entry.goodH = goodH;
            entry.goodV = goodV;
            _entries.Add(entry);
        }

        /// <summary>
        /// Works in two passes: first it collects the indexes of usable free nodes, then it fetches
        /// each one again and turns its stakeout checks into entries. Returns the total entry
        /// count.
        /// </summary>
        public int Prepare()
        {
            List<int> calculatedNodes = new List<int>();
            freenode freenode;
            bool flag;
            double dE, dN, dH;
            var _store = _solvarix.Store;
            for (int y = 0; y < _store.NODE_FreenodeCount; y++)
            {
                freenode = (freenode)_store.NODE_GetData(y, Brimeto.Solvarix.Storage.Core.Types.PointType.FreeNode);
                // A node counts only if its data exists, its status is not negative and its state
                // is calc.
                if (freenode != null && freenode.status >= 0 && freenode.NodeState == nodestate.calc)
                { calculatedNodes.Add(y); }
            }
            foreach (int nodeIndex in calculatedNodes)
            {
                // The node is looked up again by the same index, and its common index keys the
                // verify collection.
                freenode = _store.GetAnyFreenode(nodeIndex);
                List<verifycheckrec> result = new List<verifycheckrec>();
                flag = false;
                // When the lookup reports failure, this node adds no rows and the loop moves on to
                // the next one.
                if (!_store.VERI_GetVerifyCollection((freenode as basenode).common_index, ref result, ref flag))
                    continue;
                foreach (verifycheckrec check in result)
                {
                    // Only STAKEOUT checks make rows; other verify types in the same collection
                    // are passed over.
                    if (check.flagtype == Brimeto.Solvarix.Storage.Core.Types.VerifyType.STAKEOUT)
                    {
                        // The verify collection is kept on the stakeout target (freenode); each
                        // check names the point staked for it.
                        var stakeNode = _store.GetAnyFreenode(check.nodeindex);
                        // A check whose staked node can no longer be found is dropped without any
                        // message.
                        if (stakeNode != null)
                        {
                            // Differences are the staked point minus the stakeout target, so a
                            // positive dE means the staked point lies east of the target. Both
                            // coordinates are read as they are stored, with no conversion.
                            dE = stakeNode.c.E - freenode.c.E;
                            dN = stakeNode.c.N - freenode.c.N;
                            dH = stakeNode.c.L - freenode.c.L;
                            // Each axis is tested on its own against the same horizontal limit,
                            // not against the combined distance. With a limit of 0.4, dE 0.35 and
                            // dN 0.45 give goodH false because dN is over, even though dE passes.
                            bool goodH = Math.Abs(dE) <= Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_Hlimit && Math.Abs(dN) <= Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_Hlimit;
                            // The height difference is checked against the separate vertical
                            // limit, and a value exactly at the limit still passes.
                            bool goodV = Math.Abs(dH) <= Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_Vlimit;
                            // The row shows the target point's name, code and coordinates, not
                            // those of the staked point.
                            AddStakeoutReportEntry(_store.GetPointNumberFromFreenode(freenode), _store.GetPointCodeFromFreenode(freenode), freenode.c.E, freenode.c.N, freenode.c.L, dE, dN, dH, goodH, goodV);
                        }
                    }
                }
            }
            // The count includes rows added before this call, so calling Prepare twice lists the
            // same checks twice.
            return _entries.Count;
        }

        public void DoStakeoutResult(bool showReport)
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: DoStakeoutResult ", IDiagnostics.Types.DiagnosticsLevel.Debug);
            var _element = GenerateStakeoutReport();
            // The file name is the project name with ".stakeout.html" added, inside MySolvarixDir. A
            // later run overwrites the earlier report for the same project.
            var fileName = System.IO.Path.Combine(_folderProvider.MySolvarixDir, _solvarix.ProjectName) + ".stakeout.html";
            // The doctype node goes first so the saved file begins with the HTML doctype, and the
            // element tree follows it as the root.
            System.Xml.Linq.XDocument xdocument = new System.Xml.Linq.XDocument();
            xdocument.AddFirst(new System.Xml.Linq.XDocumentType("html", null, null, null));
            xdocument.Add(_element);
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            // Without this setting, the writer would emit an XML declaration ahead of the doctype.
            settings.OmitXmlDeclaration = true;
            System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(fileName, settings);
            xdocument.Save( xmlWriter);
            // The writer is closed before the signal is sent, so the file is fully written when a
            // viewer opens it.
            xmlWriter.Close();
            xmlWriter.Dispose();
            //send event signal to viewer
            if (showReport)
                _solvarix.SendGeneralSignalPlus(this, GeneralSignalPlus.SHOW_HTML_FILE, fileName);
        }

        /// <summary>
        /// Builds the whole page as an XElement tree: title, project and date line, the results
        /// table with one row per entry, and a version footer. It writes nothing to disk itself.
        /// </summary>
        private System.Xml.Linq.XElement GenerateStakeoutReport()
        {
            _diagnostics.CommonDiagnostics("GNSS Stakout: GenerateStakeoutReport HTML ", IDiagnostics.Types.DiagnosticsLevel.Debug);
            var _element = new System.Xml.Linq.XElement("html", new System.Xml.Linq.XElement("head", new System.Xml.Linq.XElement("title", "Solvarix - " + LanguageManager.GetTrText("_StakeoutReport"))));
            System.Xml.Linq.XElement _bodyElement = new System.Xml.Linq.XElement("body", "");
            System.Xml.Linq.XElement _div = new System.Xml.Linq.XElement("div", new System.Xml.Linq.XAttribute("style", "position:absolute;top:20px;left:20px;width:800px;"));  //the page for all elements
            // The unit labels for the table header are read once from the coordinate system. For a
            // GRID horizontal unit, the header shows the degree abbreviation instead.
            string unitShortDistance = SolvarixString.getunitsShort(_coordinateSystemManager.crsHorizontalUnit);
            var _unitShortHeight = SolvarixString.getunitsShort(_coordinateSystemManager.crsVerticallUnit);
            if (_coordinateSystemManager.crsHorizontalUnit == Brimeto.Solvarix.Storage.Core.Types.DistUnitType.GRID)
            {
                unitShortDistance = SolvarixString.getunitsShort2(angleunittype.deg);
            }
            System.Xml.Linq.XElement _titleElement = new System.Xml.Linq.XElement("div", new System.Xml.Linq.XAttribute("style", "width:800px;"), new System.Xml.Linq.XElement("h2", new System.Xml.Linq.XAttribute("align", "left"), LanguageManager.GetTrText("_StakeoutReport")));
            _div.Add(_titleElement);
            // The left cell shows the last file name from the application manager, and the right
            // cell shows today's date in the current culture's short format.
            System.Xml.Linq.XElement _projDateTable = new System.Xml.Linq.XElement("div", new System.Xml.Linq.XAttribute("style", "width:800px;"),
                                                       new System.Xml.Linq.XElement("table",
                                                          new System.Xml.Linq.XElement("tr",
                                                             new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("align", "left"), new System.Xml.Linq.XAttribute("width", "400"), new System.Xml.Linq.XElement("strong", LanguageManager.GetTrText("_newproj1") + ": " + Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.lastfilename)),
                                                             new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("align", "right"), new System.Xml.Linq.XAttribute("width", "400"), new System.Xml.Linq.XElement("strong", DateTime.Now.ToShortDateString())))));
            _div.Add(_projDateTable);
            _div.Add(new System.Xml.Linq.XElement("br"));
            System.Xml.Linq.XElement _infoDiv = new System.Xml.Linq.XElement("div", new System.Xml.Linq.XAttribute("style", "width:800px;"));
            // The eight header cell widths add up to 100 percent. The second header row carries
            // unit labels only under the three difference columns.
            System.Xml.Linq.XElement _infoTable = new System.Xml.Linq.XElement("table",
                                                       new System.Xml.Linq.XElement("tr", new System.Xml.Linq.XElement("th", new System.Xml.Linq.XAttribute("align", "left"), new System.Xml.Linq.XAttribute("colspan", "6"), LanguageManager.GetTrText("_gpsobs"))),
                                                       new System.Xml.Linq.XElement("tr", new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("colspan", "10"), new System.Xml.Linq.XElement("hr"))),
                                                       new System.Xml.Linq.XElement("tr", new System.Xml.Linq.XAttribute("align", "center"),
                                                                                      new System.Xml.Linq.XElement("th", new System.Xml.Linq.XAttribute("width", "10%"), LanguageManager.GetTrText("_PointNumber")),
                                                                                      new System.Xml.Linq.XElement("th", new System.Xml.Linq.XAttribute("width", "10%"), LanguageManager.GetTrText("_gl_Code")),
                                                                                      new System.Xml.Linq.XElement("th", new System.Xml.Linq.XAttribute("width", "15%"), LanguageManager.GetTrText("_Easting")),
                                                                                      new System.Xml.Linq.XElement("th", new System.Xml.Linq.XAttribute("width", "15%"), LanguageManager.GetTrText("_Northing")),
                                                                                      new System.Xml.Linq.XElement("th", new System.Xml.Linq.XAttribute("width", "15%"), LanguageManager.GetTrText("_Elevation")),
                                                                                      new System.Xml.Linq.XElement("th", new System.Xml.Linq.XAttribute("width", "12%"), LanguageManager.GetTrText("sc_dE")),
                                                                                      new System.Xml.Linq.XElement("th", new System.Xml.Linq.XAttribute("width", "12%"), LanguageManager.GetTrText("sc_dN")),
                                                                                      new System.Xml.Linq.XElement("th", new System.Xml.Linq.XAttribute("width", "11%"), LanguageManager.GetTrText("sc_dh"))),
                                                       new System.Xml.Linq.XElement("tr", new System.Xml.Linq.XAttribute("align", "center"),
                                                                                      new System.Xml.Linq.XElement("th",""),
                                                                                      new System.Xml.Linq.XElement("th",""),
                                                                                      new System.Xml.Linq.XElement("th",""),
                                                                                      new System.Xml.Linq.XElement("th",""),
                                                                                      new System.Xml.Linq.XElement("th",""),
                                                                                      new System.Xml.Linq.XElement("th","[" + unitShortDistance + "]"),
                                                                                      new System.Xml.Linq.XElement("th","[" + unitShortDistance + "]"),
                                                                                      new System.Xml.Linq.XElement("th","[" + _unitShortHeight + "]")),
                                                       new System.Xml.Linq.XElement("tr", new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("colspan", "10"), new System.Xml.Linq.XElement("hr")))
                                                       );
            // The coordinate texts start as null because DisplayCoordinates takes them by ref and
            // fills them in.
            string dEText, dNText, dHText, eastingText = null, northingText = null, heightText = null;
            foreach (var entry in _entries)
            {
                // The coordinates are formatted with 3 decimals in the coordinate system units.
                // The three coordinate texts are written again for every row.
                SolvarixString.DisplayCoordinates(new coord(entry.E, entry.N, entry.Ele), _coordinateSystemManager.crsHorizontalUnit, _coordinateSystemManager.crsVerticallUnit, 3, ref eastingText, ref northingText, ref heightText);
                var horizontalUnit = _coordinateSystemManager.crsHorizontalUnit;
                var verticalUnit = _coordinateSystemManager.crsVerticallUnit;
                // With a GRID horizontal unit, the differences are formatted in the unit manager's
                // distance unit; otherwise they use the coordinate system's units.
                if (horizontalUnit == Brimeto.Solvarix.Storage.Core.Types.DistUnitType.GRID)
                {
                    horizontalUnit = Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit;
                }
                dEText = SolvarixString.DisplayDistance(entry.dE, horizontalUnit);
                dNText = SolvarixString.DisplayDistance(entry.dN, horizontalUnit);
                dHText = SolvarixString.DisplayDistance(entry.dH, verticalUnit);
                // dE and dN share the goodH flag, so both turn red when either axis is over the
                // limit, while dH follows goodV alone.
                _infoTable.Add(new System.Xml.Linq.XElement("tr",
                              new System.Xml.Linq.XAttribute("style", "text-decoration:none"),
                              new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("align", "center"), entry.pointName),
                              new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("align", "center"), entry.pointCode),
                              new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("align", "right"), eastingText),
                              new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("align", "right"), northingText),
                              new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("align", "right"), heightText),
                              new System.Xml.Linq.XElement("td", (entry.goodH ? new System.Xml.Linq.XAttribute("style", "color:black") : new System.Xml.Linq.XAttribute("style", "color:red")), new System.Xml.Linq.XAttribute("align", "right"), dEText),
                              new System.Xml.Linq.XElement("td", (entry.goodH ? new System.Xml.Linq.XAttribute("style", "color:black") : new System.Xml.Linq.XAttribute("style", "color:red")), new System.Xml.Linq.XAttribute("align", "right"), dNText),
                              new System.Xml.Linq.XElement("td", (entry.goodV ? new System.Xml.Linq.XAttribute("style", "color:black") : new System.Xml.Linq.XAttribute("style", "color:red")), new System.Xml.Linq.XAttribute("align", "right"), dHText)
                              ));
            }
            // Closing rule under the last row; with no entries, it sits directly below the
            // header's own rule.
            _infoTable.Add(new System.Xml.Linq.XElement("tr", new System.Xml.Linq.XElement("td", new System.Xml.Linq.XAttribute("colspan", "10"), new System.Xml.Linq.XElement("hr"))));
            _infoDiv.Add(_infoTable);
            _div.Add(_infoDiv);
            _div.Add(new System.Xml.Linq.XElement("br"));

            // The footer shows the translated creation text and the short version string, aligned
            // right.
            System.Xml.Linq.XElement _product = new System.Xml.Linq.XElement("div", new System.Xml.Linq.XAttribute("style", "width:800px;"), new System.Xml.Linq.XElement("h4", new System.Xml.Linq.XAttribute("align", "right"), LanguageManager.GetTrText("sc_created_android") + " " + _versionInfo.VersionShort));
            _div.Add(_product);
            _bodyElement.Add(_div);
            _element.Add(_bodyElement);
            // The caller adds the doctype and saves the tree to a file.
            return _element;
        }
    }
}
