/*
 * Reads a ".xtt" text file that sits beside a store file and uses it to fill the selection lists
 * of definition elements typed as "tree". ReadAll loads or reloads the worker's single tree store
 * through LoadTreeStore, then asks GetTreeSelection for each matching element. GetTreeSelection
 * finds the tree through TreeIndex and GetTreeAtIndex. The store field is kept between calls and
 * reused, so each ReadAll replaces the trees loaded by the previous call. The store is a list of
 * trees keyed by table and column name, and each tree is a list of hierarchy and name pairs parsed
 * from the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    /// <summary>
    /// TemplateXttFileWorker
    /// </summary>
    public partial class TemplateXttFileWorker
    {
        /// <summary>
        /// diagnostics
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;

        /// <summary>
        /// Trees loaded from the xtt file
        /// </summary>
        private GIStreestore treeStore;

        /// <summary>
        /// TemplateXttFileWorker
        /// </summary>
        /// <param name="diagnostics">diagnostics</param>
        public TemplateXttFileWorker(Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics)
        {
            // The diagnostics object is passed on to every tree store this worker creates, and
            // LoadMe uses it to report entry counts it cannot parse.
            this.diagnostics = diagnostics;
        }

        /// <summary>
        /// Fills the selection lists of the tree elements from the xtt file beside the store
        /// </summary>
        /// <param name="storeName">file path</param>
        /// <param name="list">definitions to fill</param>
        /// <returns>false if there is nothing to fill or no trees were loaded</returns>
        public bool ReadAll(string storeName, ref List<GisDefinitionModel> list)
        {
            // An empty or null list returns before any file access, so the store keeps whatever
            // the previous call loaded.
            if (list == null || list.Count == 0)
            {
                return false;
            }
            // After this call the store field is always set: either loaded from the file or
            // created empty. Its Count is therefore zero when there was no xtt file or when the
            // file held fewer than three lines.
            this.LoadTreeStore(storeName);
            if (this.treeStore == null || this.treeStore.Count <= 0)
            {
                return false;
            }
            foreach (GisDefinitionModel definition in list)
            {
                // Definitions that are null, have no element list or have no name are skipped. The
                // definition name serves as the table name and the element name as the column name
                // for the tree lookup.
                if (definition != null && !(definition.DefinitionElementModelList == null) && !string.IsNullOrEmpty(definition.Name))
                {
                    string name = definition.Name;
                    foreach (GisDefinitionElementModel element in definition.DefinitionElementModelList)
                    {
                        // GisType is lowercased, so "Tree" and "TREE" match too. Only string-list
                        // elements receive a Selection, and it replaces any earlier one, even with
                        // an empty list when no tree matches.
                        string text = (element.GisType == null) ? null : element.GisType.ToLower();
                        if (!string.IsNullOrEmpty(text) && text.Equals("tree") && element is GisDefinitionStringListElementModel)
                        {
                            ((GisDefinitionStringListElementModel)element).Selection = this.GetTreeSelection(name, element.Name);
                        }
                    }
                }
            }
            // Returns true once trees exist, even if no element was a tree element.
            return true;
        }

        /// <summary>
        /// Gets the names of the tree for a table and column
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="columnName">column name</param>
        /// <returns>names of the tree entries</returns>
        private List<string> GetTreeSelection(string tableName, string columnName)
        {
            // Never returns null: a missing store or an unmatched table and column pair both give
            // a new empty list.
            if (treeStore == null)
            {
                return new List<string>();
            }
            // TreeIndex gives -1 when nothing matches, and GetTreeAtIndex turns that into null,
            // which leads to the empty result below.
            int index = this.treeStore.TreeIndex(tableName, columnName);
            GIStreelist treeAtIndex = this.treeStore.GetTreeAtIndex(index);
            if (treeAtIndex == null)
            {
                return new List<string>();
            }
            var result = new List<string>();
            foreach (GIStreeinfo it in treeAtIndex)
            {
                // Entries with an empty name are left out. The others keep the order in which they
                // appeared in the file.
                if (it != null && it.Name != "")
                {
                    result.Add(it.Name);
                }
            }
            return result;
        }

        /// <summary>
        /// Load specs
        /// </summary>
        /// <param name="storefullname">full path of the store</param>
        private void LoadTreeStore(string storefullname)
        {
            // With a null or empty store name both parts stay empty, so the path checked below is
            // just ".xtt", relative to the working directory.
            string directoryName = string.Empty;
            string fileNameWithoutExtension = string.Empty;
            if (!string.IsNullOrEmpty(storefullname))
            {
                directoryName = Path.GetDirectoryName(storefullname);
                fileNameWithoutExtension = Path.GetFileNameWithoutExtension(storefullname);
            }
            // For example, "/data/roads.db" gives "/data/roads.xtt": the same folder, with the
            // extension swapped.
            string xttPath = Path.Combine(directoryName, fileNameWithoutExtension + ".xtt");
            if (File.Exists(xttPath))
            {
                // The first call builds the store, whose constructor rebuilds this same path and
                // loads it. Later calls reuse the store, and LoadMe empties it before reading.
                // Either way SchemaName ends up empty, because LoadMe resets it.
                if (this.treeStore == null)
                {
                    this.treeStore = new GIStreestore(this.diagnostics, directoryName, fileNameWithoutExtension);
                }
                else
                {
                    this.treeStore.LoadMe(xttPath);
                }
                return;
            }
            // Without an xtt file any existing store is discarded; a new one is created empty,
            // named after the store or "tempschema" when no name is known.
            this.treeStore = null;
            this.EnsureTreeStore(fileNameWithoutExtension);
        }

        /// <summary>
        /// Creates a store only when none is held, so it never replaces trees that are already
        /// loaded. The store it creates has a name but no trees.
        /// </summary>
        private void EnsureTreeStore(string schemaName)
        {
            if (this.treeStore != null)
            {
                return;
            }
            if (schemaName == "")
            {
                this.treeStore = new GIStreestore(this.diagnostics, "tempschema");
                return;
            }
            this.treeStore = new GIStreestore(this.diagnostics, schemaName);
        }

        /// <summary>
        /// GIStreestore
        /// </summary>
        public class GIStreestore : List<GIStreelist>
        {
            /// <summary>
            /// Diagnostics Object
            /// </summary>
            private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;

            /// <summary>
            /// SchemaName
            /// </summary>
            private string schemaName = "";

            /// <summary>
            /// SchemaName
            /// </summary>
            public string SchemaName
            {
                get
                {
                    return this.schemaName;
                }
                set
                {
                    this.schemaName = value;
                }
            }

            /// <summary>
            /// GIStreestore
            /// </summary>
            /// <param name="diagnostics">diagnostics</param>
            /// <param name="schemaname">schemaname</param>
            public GIStreestore(Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics, string schemaname)
            {
                // Builds a named store with no trees, so Count is zero until LoadMe is called.
                this.diagnostics = diagnostics;
                this.SchemaName = schemaname;
            }

            /// <summary>
            /// GIStreestore
            /// </summary>
            /// <param name="diagnostics">diagnostics</param>
            /// <param name="path">folder of the xtt file</param>
            /// <param name="schemaname">schema name</param>
            public GIStreestore(Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics, string path, string schemaname)
            {
                // Strips a trailing ".xsd" or ".xml" in any letter case before adding ".xtt". For
                // example, "roads.XSD" in folder "/data" gives "/data/roads.xtt", while "roads"
                // also gives "/data/roads.xtt".
                this.diagnostics = diagnostics;
                string text = "";
                if (schemaname.ToLower().EndsWith(".xsd") || 
                    schemaname.ToLower().EndsWith(".xml"))
                {
                    text = Path.Combine(path, schemaname.Substring(0, schemaname.Length - 4) + ".xtt");
                }
                else
                {
                    text = Path.Combine(path, schemaname + ".xtt");
                }
                // This constructor does not set SchemaName, and LoadMe clears it, so a store built
                // this way has an empty SchemaName.
                this.LoadMe(text);
            }

            /// <summary>
            /// TreeIndex
            /// </summary>
            /// <param name="tablename">tablename</param>
            /// <param name="columnname">columnname</param>
            /// <returns>index of the matching tree, or -1</returns>
            public int TreeIndex(string tablename, string columnname)
            {
                // Scans the trees in list order and returns the position of the first one whose
                // table and column both compare equal under the culture-sensitive CompareTo. For
                // duplicate pairs the first wins. With trees (roads,type) and (rivers,class),
                // TreeIndex("rivers","class") returns 1.
                int treeIndex = 0;
                using (List<GIStreelist>.Enumerator enumerator = GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GIStreelist current = enumerator.Current;
                        var isMatch = false;
                        if (current.TableName.CompareTo(tablename) == 0 &&
                            current.ColumnName.CompareTo(columnname) == 0)
                        {
                            isMatch = true;
                        }
                        if (isMatch)
                        {
                            return treeIndex;
                        }
                        treeIndex++;
                    }
                }
                return -1;
            }

            /// <summary>
            /// GetTreeAtIndex
            /// </summary>
            /// <param name="index">index</param>
            /// <returns>the tree, or null</returns>
            public GIStreelist GetTreeAtIndex(int index)
            {
                // Negative indexes, including the -1 from TreeIndex, and indexes at or past Count
                // give null instead of throwing.
                if (index < 0)
                {
                    return null;
                }
                if (index < Count)
                {
                    return this[index];
                }
                return null;
            }

            /// <summary>
            /// LoadMe
            /// </summary>
            /// <param name="fullfilename">fullfilename</param>
            /// <returns>true if at least one tree was loaded</returns>
            public bool LoadMe(string fullfilename)
            {
                // Each existing tree is emptied in place before the store is cleared, so tree
                // lists handed out earlier by GetTreeAtIndex also lose their names and entries.
                var result = false;
                using (List<GIStreelist>.Enumerator enumerator = GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GIStreelist current = enumerator.Current;
                        current.TableName = "";
                        current.ColumnName = "";
                        current.Clear();
                    }
                }
                SchemaName = "";
                Clear();
                // A missing file leaves the store empty and returns false.
                if (!File.Exists(fullfilename))
                {
                    return result;
                }
                List<string> lines = Brimeto.Solvarix.StringExtension.SolvarixStringExtension.ReadTextListFromFile(fullfilename);
                string columnname = "";
                string entryLine = "";
                string heirarchy = "";
                string name = "";
                int counting = 0;
                int lineIndex = 0;
                // Reads records made of a table line, a column line, a count line and then that
                // many entry lines. A new record starts only while at least three lines remain, so
                // one or two trailing lines are ignored. For example, "roads", "type", "2",
                // "01@@Main", "0101@@Side" gives one tree (roads,type) with two entries.
                while (lineIndex + 2 < lines.Count)
                {
                    string tablename = lines[lineIndex++];
                    columnname = lines[lineIndex++];
                    GIStreelist item = new GIStreelist(tablename, columnname);
                    try
                    {
                        // The line is consumed before parsing, so when parsing fails the error is
                        // reported and the tree gets no entries. The next line is then read as the
                        // following table name.
                        counting = int.Parse(lines[lineIndex++]);
                    }
                    catch (System.Exception ex)
                    {
                        this.diagnostics.CommonDiagnostics(ex, "");
                        counting = 0;
                    }
                    // A zero or negative count reads no entries. If the file ends early, the
                    // remaining iterations do nothing.
                    for (int entry = 0; entry < counting; entry++)
                    {
                        if (lineIndex < lines.Count)
                        {
                            entryLine = lines[lineIndex++];
                            int separator = entryLine.IndexOf("@@");
                            // A line without "@@", or one that starts with it (empty hierarchy),
                            // is skipped but still counts toward this record's entries.
                            if (separator <= 0)
                            {
                                continue;
                            }
                            heirarchy = entryLine.Substring(0, separator);
                            // A line ending in "@@" gives an empty name, which drops the entry
                            // below.
                            if (entryLine.Length <= separator + 2)
                            {
                                name = "";
                            }
                            else
                            {
                                name = entryLine.Substring(separator + 2);
                            }
                            // An entry is kept only if its hierarchy has at least two characters
                            // and its name is not empty. For example, "0@@X" is dropped while
                            // "01@@X" is kept.
                            if (heirarchy.Length > 1 && name.Length > 0)
                            {
                                GIStreeinfo info = new GIStreeinfo(heirarchy, name);
                                item.Add(info);
                            }
                        }
                    }
                    // The tree is added even when it has no entries, and any record read makes the
                    // result true.
                    Add(item);
                    result = true;
                }
                return result;
            }
        }

        /// <summary>
        /// GIStreeElement
        /// </summary>
        public class GIStreeElement
        {
            /// <summary>
            /// heirarchy
            /// </summary>
            public string heirarchy = "";

            /// <summary>
            /// name
            /// </summary>
            public string name = "";

            /// <summary>
            /// GIStreeElement
            /// </summary>
            public GIStreeElement()
            {
                this.heirarchy = "";
                this.name = "";
            }

            /// <summary>
            /// GIStreeElement
            /// </summary>
            /// <param name="item_heirarchy">item heirarchy</param>
            /// <param name="item_name">item name</param>
            public GIStreeElement(string item_heirarchy, string item_name)
            {
                this.heirarchy = item_heirarchy;
                this.name = item_name;
            }
        }

        /// <summary>
        /// GIStreeinfo
        /// </summary>
        public partial class GIStreeinfo : System.IComparable
        {
            /// <summary>
            /// Element holding heirarchy and name
            /// </summary>
            private GIStreeElement element;

            /// <summary>
            /// GIStreeinfo
            /// </summary>
            /// <param name="item_heirarchy">item heirarchy</param>
            /// <param name="item_name">item name</param>
            public GIStreeinfo(string item_heirarchy, string item_name)
            {
                // Hierarchy and name are both stored in one element, which the properties below
                // read and write.
                this.element = new GIStreeElement(item_heirarchy, item_name);
            }

            /// <summary>
            /// Gets the element, creating an empty one if needed
            /// </summary>
            private GIStreeElement Element
            {
                get
                {
                    if (this.element != null)
                    {
                        return this.element;
                    }
                    this.element = new GIStreeElement();
                    return this.element;
                }
            }

            /// <summary>
            /// Heirarchy
            /// </summary>
            public string Heirarchy
            {
                get
                {
                    return this.Element.heirarchy;
                }
                set
                {
                    this.Element.heirarchy = value;
                }
            }

            /// <summary>
            /// Name
            /// </summary>
            public string Name
            {
                get
                {
                    return this.Element.name;
                }
                set
                {
                    this.Element.name = value;
                }
            }

            /// <summary>
            /// Orders by heirarchy, then by name
            /// </summary>
            public int CompareTo(object obj)
            {
                // A null or non-tree-info argument returns 1, so this item sorts after it.
                // Otherwise the hierarchy decides by ordinal comparison, and the name decides only
                // on a tie. For example, ("01","B") sorts after ("01","A"), and ("0101","A") sorts
                // after ("01","Z") because "01" is a prefix of "0101".
                if (!(obj is GIStreeinfo other))
                {
                    return 1;
                }
                int result = string.CompareOrdinal(this.Heirarchy, other.Heirarchy);
                return result != 0 ? result : string.CompareOrdinal(this.Name, other.Name);
            }
        }

        /// <summary>
        /// GIStreelist
        /// </summary>
        public class GIStreelist : List<GIStreeinfo>
        {
            /// <summary>
            /// TableName
            /// </summary>
            private string tableName = "";

            /// <summary>
            /// ColumnName
            /// </summary>
            private string columnName = "";

            /// <summary>
            /// TableName
            /// </summary>
            public string TableName
            {
                get
                {
                    return this.tableName;
                }
                set
                {
                    this.tableName = value;
                }
            }

            /// <summary>
            /// ColumnName
            /// </summary>
            public string ColumnName
            {
                get
                {
                    return this.columnName;
                }
                set
                {
                    this.columnName = value;
                }
            }

            /// <summary>
            /// GIStreelist
            /// </summary>
            /// <param name="Tablename">Tablename</param>
            /// <param name="Columnname">Columnname</param>
            public GIStreelist(string Tablename, string Columnname)
            {
                // The table and column set here are the key that TreeIndex matches against, and
                // LoadMe blanks them when it reloads.
                this.TableName = Tablename;
                this.ColumnName = Columnname;
            }
        }
    }
}
