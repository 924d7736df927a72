/*
 * Loads and saves GIS records as an XML data set, using a list of GIS definitions as the schema
 * that decides which record elements are accepted and how each field's text is typed. Reading
 * parses the file, maps each child of the root to a table definition by its decoded element name,
 * and builds one value per defined field. Writing does the reverse, turning each record model into
 * an element under a NewDataSet root and overwriting the file. Element names pass through
 * EncodeToXmlValidString and DecodeFromXmlValidString so that table and field names which are not
 * valid XML names can be stored and recovered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.DataXmlWorker
{
    //! Read and write gis data records into the _DATA.xml file
    public class DataXmlFileWorker
    {
        private readonly string _dataXmlPath;
        /// <summary>
        /// Acts as the schema for reading: only tables named here are read, and only their defined
        /// fields are turned into values, in definition order.
        /// </summary>
        private readonly List<GisDefinitionModel> _gisDefinitionModelList;

        private const string ClassName = "DataXmlFileWorker";
        private readonly IDiagnostics.IDiagnostics _diagnostics;

        /// <summary>
        /// The definition list is kept by reference, so changes the caller makes to it later affect
        /// subsequent reads.
        /// </summary>
        public DataXmlFileWorker(IDiagnostics.IDiagnostics diagnostics, string dataXmlPath,
            List<GisDefinitionModel> gisDefinitionModelList)
        {
            _diagnostics = diagnostics;
            _dataXmlPath = dataXmlPath;
            _gisDefinitionModelList = gisDefinitionModelList;
        }

        //! Read Gis data model list from file _DATA.xml
        public List<GisRecordModel> ReadGisDataModelList()
        {
            // Returns null, not an empty list, when the path is empty, the file does not exist or
            // there is no root; an empty list means the file was read but held no matching
            // records.
            if (string.IsNullOrEmpty(_dataXmlPath) == false)
            {
                if (File.Exists(_dataXmlPath))
                {
                    var webXml = LoadXmlDocument(_dataXmlPath);
                    var dataXml = webXml.Root;
                    if (dataXml != null)
                    {
                        var records = new List<GisRecordModel>();
                        // Only direct children of the root are treated as records; children whose
                        // name matches no definition come back as null and are dropped.
                        foreach (var element in dataXml.Elements())
                        {
                            var record = ReadGisRecordModel(element);

                            if (record != null)
                            {
                                records.Add(record);
                            }

                            ;
                        }

                        return records;
                    }

                    ;
                }

                ;
            }

            ;
            return null;
        }

        private XDocument LoadXmlDocument(string path)
        {
            XDocument webXml = null;
            var settings = new XmlReaderSettings();
            // Turning off character checking lets files containing characters outside the XML
            // character range load instead of throwing.
            settings.CheckCharacters = false;
            using (var xmlReader = XmlReader.Create(path, settings))
            {
                // Positions the reader on the root element, skipping the declaration and any
                // leading whitespace or comments before the document is built.
                xmlReader.MoveToContent();
                webXml = XDocument.Load(xmlReader);
            }

            return webXml;
        }

        //! Write Gis data model list into file _DATA.xml
        public void WriteGisDataModelList(List<GisRecordModel> gisModelDataList)
        {
            // A "running" entry is logged first and "finished" only after the save succeeds, so an
            // exception from Save leaves only the "running" entry.
            _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                                               {
                                                   {"FileType", "_DATA.xml"}, {"Action", "writing file"},
                                                   {"Status", "running"}
                                               });

            var doc = new XDocument();
            doc.Declaration = new XDeclaration("1.0", string.Empty, "yes");
            // The declaration keeps version 1.0 and standalone "yes" but no encoding attribute
            // value of its own.
            doc.Declaration.Encoding = null;

            var dsElement = new XElement("NewDataSet");
            var records = new List<XElement>();

            // Records for which CreateGisRecordElement returns null are left out.
            foreach (var model in gisModelDataList)
            {
                var record = CreateGisRecordElement(model);
                if (record != null)
                {
                    records.Add(record);
                }
            }

            dsElement.Add(records);
            doc.Add(dsElement);
            // Overwrites any existing file at the configured path.
            doc.Save(_dataXmlPath);

            _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                                               {
                                                   {"FileType", "_DATA.xml"},
                                                   {"Action", "writing file"},
                                                   {"Status", "finished"}
                                               });
        }

        //! Gis xml elementre(r) -> Gis modell_fromXml
        private GisRecordModel ReadGisRecordModel(XElement recordElement)
        {
            // Element names were encoded when written, so decoding recovers the table name; for
            // example "Road_x0020_Segment" becomes "Road Segment".
            string tableName = DecodeFromXmlValidString(recordElement.Name.LocalName);
            // The match is an exact, case-sensitive comparison, and if two definitions share a
            // name only the first is used.
            var gisDefinitionModel = _gisDefinitionModelList.FirstOrDefault(g => string.Equals(g.Name, tableName));
            if (gisDefinitionModel == null)
            {
                return null;
            }

            // Missing bookkeeping elements get fallback values: an absent or unparsable id becomes
            // -1, an absent graphics list becomes an empty list, and an absent guid or ETag is
            // null.
            var gisRecordModel = new GisRecordModel
                                 {
                                     TableName = tableName,
                                     SolvarixId = GetIntValue(recordElement, "SolvaRix_Id"),
                                     SolvarixGraphicIdList = GetIntList(recordElement, "SolvaRix_Graphics_Id"),
                                     SolvarixGuid = GetElementText(recordElement, "SolvaRix_Guid"),
                                     SolvarixETag = GetElementText(recordElement, "SolvaRix_ETag"),
                                     SolvarixDeleted = GetStatusMode(recordElement, "SolvaRix_Deleted"),
                                     GisRecordValueList = new List<GisRecordValueModel>()
                                 };

            // A record with no stored guid receives a fresh one here, so it is written back with
            // that guid on the next save.
            if (string.IsNullOrEmpty(gisRecordModel.SolvarixGuid))
            {
                gisRecordModel.SolvarixGuid = Guid.NewGuid().ToString();
            }

            ;

            // Values are built from the definition rather than from the XML children, so every
            // defined field yields exactly one entry even when its element is missing, and extra
            // elements are ignored.
            foreach (var gisDefinitionElementModel in gisDefinitionModel.DefinitionElementModelList)
            {
                var fieldName = EncodeToXmlValidString(gisDefinitionElementModel.Name);
                var gisXmlElement = recordElement.Element(fieldName);
                // new char[1] is an array holding one '\0', so this strips trailing NUL
                // characters; a missing element gives null.
                var value = (gisXmlElement == null) ? default : gisXmlElement.Value.TrimEnd(new char[1]);
                // Definition kinds other than these four add no value to the record.
                if (gisDefinitionElementModel is GisDefinitionLongElementModel)
                {
                    long? longValue = default(long?);
                    if (string.IsNullOrEmpty(value) == false)
                    {
                        // TryParse sets parsed to 0 when it fails, so non-empty text that is not a
                        // number becomes 0, while empty or missing text stays null.
                        long.TryParse(value, out long parsed);
                        longValue = parsed;
                    }

                    gisRecordModel.GisRecordValueList.Add(new GisRecordValueLongModel
                                                          {Name = gisDefinitionElementModel.Name, Value = longValue});
                }
                else if (gisDefinitionElementModel is GisDefinitionStringElementModel)
                {
                    string stringValue = string.Empty;
                    if (string.IsNullOrEmpty(value) == false)
                    {
                        stringValue = value;
                    }

                    gisRecordModel.GisRecordValueList.Add(new GisRecordValueStringModel
                                                          {Name = gisDefinitionElementModel.Name, Value = stringValue});
                }
                else if (gisDefinitionElementModel is GisDefinitionDecimalElementModel)
                {
                    double? doubleValue = default;
                    if (string.IsNullOrEmpty(value) == false)
                    {
                        // Invariant culture matches the writer, so "1234.5" and "1.5E3" parse the
                        // same on any machine; unparsable text becomes 0.
                        double.TryParse(value, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture,
                            out double parsed);
                        doubleValue = parsed;
                    }

                    gisRecordModel.GisRecordValueList.Add(new GisRecordValueDoubleModel
                                                          {Name = gisDefinitionElementModel.Name, Value = doubleValue});
                }
                else if (gisDefinitionElementModel is GisDefinitionBoolElementModel)
                {
                    bool? boolValue = null;
                    if (string.IsNullOrEmpty(value) == false)
                    {
                        // bool.TryParse ignores case, so the lowercase "true"/"false" written by
                        // the writer parse; other text becomes false.
                        bool.TryParse(value, out bool parsed);
                        boolValue = parsed;
                    }

                    gisRecordModel.GisRecordValueList.Add(new GisRecordValueBoolModel
                                                          {Name = gisDefinitionElementModel.Name, Value = boolValue});
                }
            }

            return gisRecordModel;
        }

        //! Gis modell -> Gis elementre(r)_toXml
        private XElement CreateGisRecordElement(GisRecordModel recordModel)
        {
            // The table name is encoded so names with spaces or colons still form a legal element
            // name, and reading can decode it back.
            var record = new XElement(EncodeToXmlValidString(recordModel.TableName));

            // Negative ids, including the -1 used on read for a missing id, are omitted, so a
            // record without an id round-trips without one.
            if (recordModel.SolvarixId >= 0)
            {
                record.Add(CreateIntElement("SolvaRix_Id", recordModel.SolvarixId));
            }

            if (recordModel.SolvarixGraphicIdList != null && recordModel.SolvarixGraphicIdList.Any())
            {
                record.Add(CreateIntListElement("SolvaRix_Graphics_Id", recordModel.SolvarixGraphicIdList));
            }

            if (string.IsNullOrEmpty(recordModel.SolvarixGuid) == false)
            {
                record.Add(CreateStringElement("SolvaRix_Guid", recordModel.SolvarixGuid));
            }

            if (string.IsNullOrEmpty(recordModel.SolvarixETag) == false)
            {
                record.Add(CreateStringElement("SolvaRix_ETag", recordModel.SolvarixETag));
            }

            // The deleted status is always written as its integer value, unlike the other
            // bookkeeping fields.
            record.Add(CreateStatusModeElement("SolvaRix_Deleted", recordModel.SolvarixDeleted));

            foreach (var gisRecordValueModel in recordModel.GisRecordValueList)
            {
                if (gisRecordValueModel is GisRecordValueLongModel longModel)
                {
                    string fieldName = EncodeToXmlValidString(gisRecordValueModel.Name);
                    // A null long formats as an empty string, so null values produce no element at
                    // all.
                    string text = longModel.Value.ToString();
                    if (string.IsNullOrEmpty(text) == false)
                    {
                        if (string.IsNullOrEmpty(fieldName) == false)
                        {
                            record.Add(new XElement(fieldName, text));
                        }
                        else
                        {
                            // An empty field name would make an invalid element, so the value is
                            // skipped and only a debug message is logged.
                            _diagnostics.CommonDiagnostics("WriteGisDataModel", "elementName is empty!", DiagnosticsLevel.Debug);
                        }

                        ;
                    }

                    ;
                }
                else if (gisRecordValueModel is GisRecordValueStringModel stringModel)
                {
                    string fieldName = EncodeToXmlValidString(gisRecordValueModel.Name);
                    string text = stringModel.Value;
                    if (string.IsNullOrEmpty(text) == false)
                    {
                        if (string.IsNullOrEmpty(fieldName) == false)
                        {
                            record.Add(new XElement(fieldName, text));
                        }
                        else
                        {
                            _diagnostics.CommonDiagnostics("WriteGisDataModel", "elementName is empty!", DiagnosticsLevel.Debug);
                        }

                        ;
                    }

                    ;
                }
                else if (gisRecordValueModel is GisRecordValueDoubleModel doubleModel)
                {
                    string fieldName = EncodeToXmlValidString(gisRecordValueModel.Name);
                    string text = ((doubleModel.Value.HasValue == false) ? string.Empty
                                                                         : doubleModel.Value.Value.ToString(
                                                                            CultureInfo.InvariantCulture));
                    if (string.IsNullOrEmpty(text) == false)
                    {
                        if (string.IsNullOrEmpty(fieldName) == false)
                        {
                            record.Add(new XElement(fieldName, text));
                        }
                        else
                        {
                            _diagnostics.CommonDiagnostics("WriteGisDataModel", "elementName is empty!", DiagnosticsLevel.Debug);
                        }

                        ;
                    }

                    ;
                }
                else if (gisRecordValueModel is GisRecordValueBoolModel boolModel)
                {
                    string fieldName = EncodeToXmlValidString(gisRecordValueModel.Name);
                    // Lowercasing turns "True" into "true", the usual XML boolean spelling.
                    string text = ((boolModel.Value.HasValue == false) ? string.Empty : boolModel.Value.ToString().ToLower());
                    if (string.IsNullOrEmpty(text) == false)
                    {
                        if (string.IsNullOrEmpty(fieldName) == false)
                        {
                            record.Add(new XElement(fieldName, text));
                        }
                        else
                        {
                            _diagnostics.CommonDiagnostics("WriteGisDataModel", "elementName is empty!", DiagnosticsLevel.Debug);
                        }

                        ;
                    }
                }
                else
                {
                    // Value kinds outside the four handled here are left out of the element and
                    // only reported at debug level.
                    _diagnostics.CommonDiagnostics(ClassName, $"WriteGisDataModel: not possible to handle {gisRecordValueModel}",
                        DiagnosticsLevel.Debug);
                }

                ;
            }

            ;
            return record;
        }

        //! Gets the integer list embedded in a string element
        private List<int> GetIntList(XElement parentElement, string elementName)
        {
            // A missing or empty element yields an empty list rather than null.
            string text = GetElementText(parentElement, elementName);
            if (!string.IsNullOrEmpty(text))
            {
                // Each comma-separated part is parsed separately and unparsable parts are skipped;
                // for example "3,5,x,7" gives [3, 5, 7].
                var parts = text.Split(',').ToList();
                var indexList = new List<int>();
                foreach (string part in parts)
                {
                    bool success = int.TryParse(part, out int result);
                    if (success)
                    {
                        indexList.Add(result);
                    }

                    ;
                }

                return indexList;
            }
            else
            {
                return new List<int>();
            }
        }

        //! Saves an integer list as part of a string element
        private XElement CreateIntListElement(string elementName, List<int> values)
        {
            // Produces the comma-separated form GetIntList reads back; for example [3, 5, 7]
            // becomes "3,5,7".
            string text = string.Join(",", values);
            return CreateStringElement(elementName, text);
        }

        //! Gets the text of element or null
        private string GetElementText(XElement parentElement, string elementName)
        {
            // Only the first child with this exact name is considered.
            var valueElement = parentElement.Element(elementName);
            if (valueElement != null)
            {
                return valueElement.Value;
            }

            ;
            return null;
        }

        //! Creates a string element
        private XElement CreateStringElement(string elementName, string value) { return new XElement(elementName, value); }

        //! Gets the int vale of an element
        private int GetIntValue(XElement parentElement, string elementName)
        {
            string text = GetElementText(parentElement, elementName);
            if (!string.IsNullOrEmpty(text))
            {
                bool success = int.TryParse(text, out int result);
                if (success)
                {
                    return result;
                }

                ;
            }

            ;
            // -1 marks a missing, empty or non-integer element for all callers, which
            // CreateGisRecordElement relies on when it omits negative ids.
            return -1;
        }

        //! Creates an int element
        private XElement CreateIntElement(string elementName, int value)
        {
            string stringValue = value.ToString();
            return CreateStringElement(elementName, stringValue);
        }

        //! Gets the GisStatusModes from element
        private GisStatusModes GetStatusMode(XElement parentElement, string elementName)
        {
            // A missing element gives -1, which the cast turns into a GisStatusModes value of -1
            // whether or not the enum names one.
            int intValue = GetIntValue(parentElement, elementName);
            try
            {
                var gisStatusModess = (GisStatusModes) intValue;
                return gisStatusModess;
            }
            catch
            {
                // ignored
            }

            return GisStatusModes.GIS_UNKNOWN;
        }

        //! Crestes a GisStatusModes element
        private XElement CreateStatusModeElement(string elementName, GisStatusModes statusMode)
        {
            int intValue = (int) statusMode;
            return CreateIntElement(elementName, intValue);
        }

        //! Replace unvalid token XML parser
        public string EncodeToXmlValidString(string name)
        {
            // XmlConvert.EncodeName escapes characters not allowed in XML names, for example "a b"
            // becomes "a_x0020_b", and a null or empty result is normalised to an empty string.
            string text = XmlConvert.EncodeName(name);
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            ;
            // EncodeName leaves colons in place because they are legal in qualified names, so they
            // are escaped by hand; "a:b" becomes "a_x003A_b", which DecodeName turns back into
            // "a:b".
            if (text.Contains(":"))
            {
                text = text.Replace(":", "_x003A_");
            }

            ;

            return text;
        }

        //! Set back encoded xml to original name
        public string DecodeFromXmlValidString(string name)
        {
            // Undoes both the EncodeName escapes and the hand-escaped colon, since all use the
            // same _xHHHH_ form.
            string originalName = XmlConvert.DecodeName(name);
            return originalName;
        }
    }
}
