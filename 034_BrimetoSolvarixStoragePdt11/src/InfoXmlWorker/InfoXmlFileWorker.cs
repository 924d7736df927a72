/*
 * Reads and writes a project's info XML file at the path given to the constructor, mapping it to
 * and from a ProjectInfoModel. Reading looks up each child of the root by the element names held
 * in the string fields. It parses the location, view rectangle and WGS view from delimited text
 * and the dates with DateTimeOffset.TryParse, and missing or malformed pieces become null, zero or
 * default values rather than errors. Writing first fills empty model members through AddExtraInfo.
 * It then rebuilds the whole document under a SolvarixInfoFile root, overwrites the file, and
 * reports not started, running and finished through the diagnostics service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.StringExtension.Type;

namespace Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker
{
    /// <summary>
    /// Reading and writing both use the single file path fixed at construction, so one instance
    /// serves one project file.
    /// </summary>
    [SuppressMessage("Microsoft.Organization", "MA0001:StringComparisonIgnoreCase",
        Justification = "<Pending>")]
    public class InfoXmlFileWorker
    {
        private const string ContextString = nameof(InfoXmlFileWorker);
        private readonly IDiagnostics.IDiagnostics diagnostics;
        private readonly string infoXmlPath;
        /// <summary>
        /// These element names are shared by the reader and the writer. Changing one changes both
        /// what is looked up and what is written, so files saved under the old name would no longer
        /// be read for that member.
        /// </summary>
        private readonly string description = "Description";
        private readonly string tags = "Tags";
        private readonly string location = "Location";
        private readonly string view = "View";
        private readonly string viewWgs = "ViewWGS";
        private readonly string creationDate = "CreationDate";
        private readonly string lastModified = "LastModified";
        private readonly string lastModifiedBy = "LastModifiedBy";
        private readonly string globalCrsId = "GlobalCrsId";
        private readonly string symphonyProjectId = "SymphonyProjectId";

        public InfoXmlFileWorker(IDiagnostics.IDiagnostics diagnostics, string infoXmlPath)
        {
            this.diagnostics = diagnostics;
            this.infoXmlPath = infoXmlPath;
        }

        /// <summary>
        /// Wraps the parameterless reader with a status. It returns NotFound when the file is
        /// absent and Success with the parsed model. Any exception thrown while loading or parsing
        /// the XML is logged and gives Error, with the out value set to null.
        /// </summary>
        public FileReadStatusType ReadProjectInfoModel(out ProjectInfoModel projectInfoModel)
        {
            if (!File.Exists(infoXmlPath))
            {
                projectInfoModel = null;
                return FileReadStatusType.NotFound;
            }

            try
            {
                projectInfoModel = ReadProjectInfoModel();
                if (projectInfoModel != null)
                {
                    return FileReadStatusType.Success;
                }
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "Error loading project info", DiagnosticsLevel.Error);
            }

            projectInfoModel = null;
            return FileReadStatusType.Error;
        }

        /// <summary>
        /// Returns an empty model instead of null when the path is empty or the file is missing.
        /// XML that cannot be parsed still throws from XDocument.Load.
        /// </summary>
        public ProjectInfoModel ReadProjectInfoModel()
        {
            if (string.IsNullOrEmpty(infoXmlPath) || !File.Exists(infoXmlPath))
            {
                return new ProjectInfoModel();
            }

            XElement rootElement = XDocument.Load(infoXmlPath).Root;
            if (rootElement == null)
            {
                return new ProjectInfoModel();
            }

            // Text members are copied as found, so a missing Description, Tags or LastModifiedBy
            // element leaves null. The coordinate helpers give a zeroed location or a null list on
            // bad input.
            ProjectInfoModel projectInfoModel = new()
            {
                Description = rootElement.Element(description)?.Value,
                Tags = rootElement.Element(tags)?.Value,
                Location = GetEarthCoordinateModelFromString(rootElement.Element(location)?.Value),
                View = GetCoordinateFromString(rootElement.Element(view)?.Value),
                ViewWgs = GetEarthCoordinateModelListFromString(rootElement.Element(viewWgs)?.Value)
            };
            // A missing or unparsable date leaves the out value at default(DateTimeOffset).
            // WriteProjectInfoModel treats that value as no date and writes an empty element.
            // TryParse here uses the current culture, while the writer emits the round-trip "o"
            // format.
            DateTimeOffset.TryParse(rootElement.Element(creationDate)?.Value, out var creationDateEpoch);
            projectInfoModel.CreationDate = creationDateEpoch;
            DateTimeOffset.TryParse(rootElement.Element(lastModified)?.Value, out var lastModifiedEpoch);
            projectInfoModel.LastModified = lastModifiedEpoch;
            projectInfoModel.LastModifiedBy = rootElement.Element(lastModifiedBy)?.Value;
            // Unlike the text members above, these two come back as empty strings instead of null,
            // through GetStringFromXmlElement.
            projectInfoModel.GlobalCrsId = GetStringFromXmlElement(rootElement, globalCrsId);
            projectInfoModel.SymphonyProjectId =
                GetStringFromXmlElement(rootElement, symphonyProjectId);

            return projectInfoModel;
        }

        private string GetStringFromXmlElement(XElement rootElement, string elementName)
        {
            var valueString = rootElement.Element(elementName)?.Value;
            if (!string.IsNullOrEmpty(valueString))
            {
                return valueString;
            }

            return string.Empty;
        }

        /// <summary>
        /// Replaces null or empty members of the caller's model in place, so the object passed to
        /// WriteProjectInfoModel is itself changed. Lists are replaced only when they are null or
        /// empty. A View holding a single point is kept and then written as an empty string,
        /// because the list writers need at least two entries.
        /// </summary>
        private void AddExtraInfo(ProjectInfoModel projectInfoModel)
        {
            if (string.IsNullOrEmpty(projectInfoModel.Description))
            {
                projectInfoModel.Description = string.Empty;
            }

            if (string.IsNullOrEmpty(projectInfoModel.Tags))
            {
                projectInfoModel.Tags = string.Empty;
            }

            if (projectInfoModel.Location == null)
            {
                projectInfoModel.Location = new EarthCoordinateModel();
            }

            if (projectInfoModel.View == null || !projectInfoModel.View.Any())
            {
                // Two default points give the list writers the bottom-left and top-right pair they
                // need, so an absent view is written as the default points' values instead of an
                // empty string.
                projectInfoModel.View = new List<CoordinateModel>() { new CoordinateModel(), new CoordinateModel() };
            }

            if (projectInfoModel.ViewWgs == null || !projectInfoModel.ViewWgs.Any())
            {
                projectInfoModel.ViewWgs = new List<EarthCoordinateModel>()
                    { new EarthCoordinateModel(), new EarthCoordinateModel() };
            }

            if (string.IsNullOrEmpty(projectInfoModel.LastModifiedBy))
            {
                projectInfoModel.LastModifiedBy = string.Empty;
            }

            if (string.IsNullOrEmpty(projectInfoModel.GlobalCrsId))
            {
                projectInfoModel.GlobalCrsId = string.Empty;
            }

            if (string.IsNullOrEmpty(projectInfoModel.SymphonyProjectId))
            {
                projectInfoModel.SymphonyProjectId = string.Empty;
            }
        }

        public void WriteProjectInfoModel(ProjectInfoModel projectInfo)
        {
            // With no model or no path, nothing is written. The not-started entry records the
            // destination path so the skipped write can be traced.
            if (projectInfo == null || string.IsNullOrEmpty(infoXmlPath))
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    { "FileType", "_INFO.xml" },
                    { "Action", "writing file" },
                    { "Status", "not started" },
                    { "DestinationPath", infoXmlPath }
                });

                return;
            }

            diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
            {
                { "FileType", "_INFO.xml" },
                { "Action", "writing file" },
                { "Status", "running" }
            });

            // Runs before any element is built, so every string member is non-null and both view
            // lists hold two entries when they are serialized.
            AddExtraInfo(projectInfo);
            // A new document is built each time instead of loading the existing file, so any
            // element not listed here is dropped on save. Because project starts with no children,
            // each GetOrCreateXElement call below creates a new child, in this fixed order.
            XDocument xDocument = new();
            XElement project = new("SolvarixInfoFile");
            GetOrCreateXElement(project, description).Value = projectInfo.Description;
            GetOrCreateXElement(project, tags).Value = projectInfo.Tags;
            // Example: an altitude of 12.3456 is written with three decimals as 12.346, after the
            // latitude and longitude parts.
            GetOrCreateXElement(project, location).Value = GetEarthCoordinateString(projectInfo.Location);
            // Example: corners (1, 2) and (3.5, 4) give "1.000, 2.000, 3.500, 4.000", which
            // GetCoordinateFromString splits on the commas back into the same two points.
            GetOrCreateXElement(project, view).Value = GetCoordinateModelListString(projectInfo.View);
            GetOrCreateXElement(project, viewWgs).Value = GetGeodeticCoordinateModelListString(projectInfo.ViewWgs);
            // The element is created even for a default date, so the file keeps the same shape.
            // Only a set date gets a value, in the round-trip "o" form that includes the offset.
            XElement creationDateElement = GetOrCreateXElement(project, creationDate);
            if (projectInfo.CreationDate != default)
            {
                creationDateElement.Value = projectInfo.CreationDate.ToString("o");
            }

            XElement lastModifiedElement = GetOrCreateXElement(project, lastModified);
            if (projectInfo.LastModified != default)
            {
                lastModifiedElement.Value = projectInfo.LastModified.ToString("o");
            }

            GetOrCreateXElement(project, lastModifiedBy).Value = projectInfo.LastModifiedBy;
            GetOrCreateXElement(project, globalCrsId).Value = projectInfo.GlobalCrsId;
            GetOrCreateXElement(project, symphonyProjectId).Value = projectInfo.SymphonyProjectId;

            xDocument.Add(project);
            // Save overwrites any existing file. If it throws, the exception reaches the caller
            // and the finished entry is not logged.
            xDocument.Save(infoXmlPath);

            diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
            {
                { "FileType", "_INFO.xml" },
                { "Action", "writing file" },
                { "Status", "finished" }
            });
        }

        /// <summary>
        /// Parses "latitude;longitude;altitude" and ignores any extra parts. An empty string, or
        /// one with fewer than three parts, logs an Error and returns a new, unpopulated model.
        /// Each value that fails to parse becomes 0 on its own, so one bad field does not discard
        /// the others.
        /// </summary>
        private EarthCoordinateModel GetEarthCoordinateModelFromString(string earthLocation)
        {
            EarthCoordinateModel xmlLocalOriginGps = new();
            if (string.IsNullOrEmpty(earthLocation))
            {
                diagnostics.CommonDiagnostics(ContextString, "EarthCoordinate is empty or null",
                    DiagnosticsLevel.Error);

                return xmlLocalOriginGps;
            }

            var localOriginCoordList = earthLocation.Split(';').ToList();
            if (localOriginCoordList.Count < 3)
            {
                diagnostics.CommonDiagnostics(ContextString, "EarthCoordinate is not there", DiagnosticsLevel.Error);

                return xmlLocalOriginGps;
            }

            // The reset keeps the result at 0, whatever ConvertToAngle left in the ref variable
            // when it reports failure.
            var latitude = 0.0;
            if (!SolvarixStringExtension.ConvertToAngle(ref latitude, localOriginCoordList[0],
                    displayangleunittype.degs))
            {
                latitude = 0;
            }

            var longitude = 0.0;
            if (!SolvarixStringExtension.ConvertToAngle(ref longitude, localOriginCoordList[1],
                    displayangleunittype.dms))
            {
                longitude = 0;
            }

            var altitude = 0.0;
            // Altitude is read with getdouble instead of an angle parser, and it gets the same
            // reset to 0 on failure.
            if (!SolvarixStringExtension.getdouble(localOriginCoordList[2], ref altitude))
            {
                altitude = 0;
            }

            xmlLocalOriginGps.Latitude = latitude;
            xmlLocalOriginGps.Longitude = longitude;
            xmlLocalOriginGps.Altitude = altitude;

            return xmlLocalOriginGps;
        }

        private string GetEarthCoordinateString(EarthCoordinateModel earthCoordinate)
        {
            // Latitude, longitude and altitude joined with ';', in the forms
            // GetEarthCoordinateModelFromString reads them.
            return GetDisplayGeodeticString(earthCoordinate.Latitude, displayangleunittype.degs) + ";"
                   + GetDisplayGeodeticString(earthCoordinate.Longitude, displayangleunittype.dms) + ";"
                   + earthCoordinate.Altitude.ToString("F3", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses "x1, y1, x2, y2" as the bottom-left corner followed by the top-right corner.
        /// Empty input, or fewer than four comma-separated parts, gives null, which AddExtraInfo
        /// later replaces with two default points on write. The spaces after the commas survive the
        /// split, but NumberStyles.Any allows leading white space, so " 2.000" still parses.
        /// </summary>
        private List<CoordinateModel> GetCoordinateFromString(string viewCoord)
        {
            if (string.IsNullOrEmpty(viewCoord))
            {
                return null;
            }

            var viewCoordinateList = viewCoord.Split(',').ToList();
            if (viewCoordinateList.Count < 4)
            {
                return null;
            }

            CoordinateModel viewBottomLeft = new()
            {
                X = GetValueFromString(viewCoordinateList[0]),
                Y = GetValueFromString(viewCoordinateList[1])
            };
            CoordinateModel viewTopRight = new()
            {
                X = GetValueFromString(viewCoordinateList[2]),
                Y = GetValueFromString(viewCoordinateList[3])
            };
            return new List<CoordinateModel>() { viewBottomLeft, viewTopRight };
        }

        /// <summary>
        /// Returns an empty string when the list has fewer than two items or a null in its first
        /// two slots, and ignores any items past the second. Invariant culture makes the decimal
        /// separator '.', which matches the invariant parse in GetValueFromString.
        /// </summary>
        private string GetCoordinateModelListString(List<CoordinateModel> viewCoordinates)
        {
            if (viewCoordinates is not { Count: >= 2 } || viewCoordinates[0] == null || viewCoordinates[1] == null)
            {
                return string.Empty;
            }

            return viewCoordinates[0].X.ToString("F3", CultureInfo.InvariantCulture) + ", "
                                                                                     + viewCoordinates[0].Y.ToString(
                                                                                         "F3",
                                                                                         CultureInfo.InvariantCulture)
                                                                                     + ", "
                                                                                     + viewCoordinates[1].X.ToString(
                                                                                         "F3",
                                                                                         CultureInfo.InvariantCulture)
                                                                                     + ", "
                                                                                     + viewCoordinates[1].Y.ToString(
                                                                                         "F3",
                                                                                         CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads four ';'-separated values: the bottom-left latitude and longitude, then the
        /// top-right latitude and longitude. Latitudes are parsed as degs and longitudes as dms,
        /// and a value that fails to parse becomes 0. Empty input, or fewer than four parts, gives
        /// null.
        /// </summary>
        private List<EarthCoordinateModel> GetEarthCoordinateModelListFromString(string viewCoord)
        {
            if (string.IsNullOrEmpty(viewCoord))
            {
                return null;
            }

            var viewCoordinateList = viewCoord.Split(';').ToList();
            if (viewCoordinateList.Count < 4)
            {
                return null;
            }

            var specifierDegrees = displayangleunittype.degs;
            EarthCoordinateModel viewBottomLeft = new()
            {
                Latitude = GetGeodeticValueFromString(viewCoordinateList[0], displayangleunittype.degs, 0),
                Longitude = GetGeodeticValueFromString(viewCoordinateList[1], displayangleunittype.dms, 0)
            };
            EarthCoordinateModel viewTopRight = new()
            {
                Latitude = GetGeodeticValueFromString(viewCoordinateList[2], specifierDegrees, 0),
                Longitude = GetGeodeticValueFromString(viewCoordinateList[3], displayangleunittype.dms, 0)
            };
            return new List<EarthCoordinateModel>() { viewBottomLeft, viewTopRight };
        }

        /// <summary>
        /// Joins the four corner values with ';', showing latitudes as dms and longitudes as ddd.
        /// It guards against short lists or null entries the same way as the plain view writer.
        /// </summary>
        private string GetGeodeticCoordinateModelListString(List<EarthCoordinateModel> viewCoordinates)
        {
            if (viewCoordinates is not { Count: >= 2 } || viewCoordinates[0] == null || viewCoordinates[1] == null)
            {
                return string.Empty;
            }

            return GetDisplayGeodeticString(viewCoordinates[0].Latitude, displayangleunittype.dms) + ";"
                                                                                                  + GetDisplayGeodeticString(
                                                                                                      viewCoordinates[0]
                                                                                                          .Longitude,
                                                                                                      displayangleunittype
                                                                                                          .ddd) + ";"
                                                                                                  + GetDisplayGeodeticString(
                                                                                                      viewCoordinates[1]
                                                                                                          .Latitude,
                                                                                                      displayangleunittype.dms)
                                                                                                  + ";"
                                                                                                  + GetDisplayGeodeticString(
                                                                                                      viewCoordinates[1]
                                                                                                          .Longitude,
                                                                                                      displayangleunittype.ddd);
        }

        /// <summary>
        /// Returns valueDefault only when ConvertToAngle reports failure, and every caller here
        /// passes 0.
        /// </summary>
        private double GetGeodeticValueFromString(string geodeticValue, displayangleunittype type, double valueDefault)
        {
            var value = 0.0;
            if (SolvarixStringExtension.ConvertToAngle(ref value, geodeticValue, type))
            {
                return value;
            }

            return valueDefault;
        }

        /// <summary>
        /// The model value goes through SolvarixUnits.DegreesToRadians before DisplayAngle formats
        /// it in the requested unit type.
        /// </summary>
        private string GetDisplayGeodeticString(double geodeticValue, displayangleunittype type)
        {
            SolvarixStringExtension.DisplayAngle(SolvarixUnits.DegreesToRadians(geodeticValue), out var result, type);
            return result;
        }

        /// <summary>
        /// Try to parse string to double 
        /// </summary>
        /// <param name="valueString">string value</param>
        /// <param name="valueDefault">return a default value if an error occurs</param>
        /// <returns>double value</returns>
        private double GetValueFromString(string valueString, double valueDefault = 0)
        {
            // NumberStyles.Any with invariant culture accepts surrounding white space, a sign,
            // thousands separators and an exponent. Values written with F3 and ", " separators
            // therefore read back unchanged.
            return double.TryParse(valueString, NumberStyles.Any, CultureInfo.InvariantCulture, out var value)
                ? value
                : valueDefault;
        }

        /// <summary>
        /// Returns the first child with this name if one exists; otherwise it appends a new empty
        /// child. Repeated calls for the same name therefore reuse one element.
        /// </summary>
        private XElement GetOrCreateXElement(XElement visualizationElement, string elementName)
        {
            var element = visualizationElement.Element(elementName);
            if (element != null)
            {
                return element;
            }

            var result = new XElement(elementName);
            visualizationElement.Add(result);
            return result;
        }
    }
}
