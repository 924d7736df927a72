/*
 * Fills the "SolvaRix Generated" columns of a GIS record with values derived from one or more
 * graphics. These values include area, perimeter, the centroid in local and WGS84 form, RMS,
 * satellite counts, correction percentages, device details, identifiers and timestamps.
 * UpdateSolvarixGeneratedValue first calls getAreaAndPerimeter, which scans the graphics' nodes to
 * build GNSS statistics in the counter fields and in the GISData record. It then works out area,
 * perimeter and centroid through a chain of fallback paths. A switch over each generated column's
 * control type reads these results back from GISData and writes formatted text into the matching
 * record value. GISData chooses between two lazily created records by the SupportInVeKosBB setting
 * at every read, so all results go to whichever record is current during the call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.StringExtension.Type;
using Brimeto.Solvarix.Tools;


namespace Brimeto.Solvarix.Core.Base
{
    using Model = global::Brimeto.Solvarix.Core.Model.Model;

    public partial class GISSolvarixGeneratedFields
    {
        /// <summary>
        /// Source of the graphic store, coordinate system, GIS main access, project name and the
        /// SupportInVeKosBB switch; every computation in the class reads through it.
        /// </summary>
        private readonly ISolvarix solvarix;
        /// <summary>
        /// This service and the three below are resolved from DependencyManager in the constructor,
        /// not passed in, so they are whatever is registered when the object is built.
        /// </summary>
        private readonly IGraphicsFactory currentGraphicFactory;
        /// <summary>
        /// Receives exceptions caught while statistics or column values are generated, and the area
        /// reduction report text built by calculateMeasurmentValue.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics diagnostics;
        /// <summary>
        /// Supplies the projection and area-height reduction types used when a raw area is reduced
        /// and when the reduction report is written.
        /// </summary>
        private readonly ICoordinateSystemManager coordinateSystemManager;
        /// <summary>
        /// Maps fixed text ids to display strings for the observation method names returned by
        /// GetReadableMethodByIndex.
        /// </summary>
        private readonly ITranslationManager translationManager;
        /// <summary>
        /// Backing record for GISData while SupportInVeKosBB is off; it is created on the first
        /// read in that mode, not in the constructor.
        /// </summary>
        private GISBaseTypes gidDataBase;
        /// <summary>
        /// Backing record while SupportInVeKosBB is on; the two records are kept apart, so
        /// switching the setting does not carry values from one to the other.
        /// </summary>
        private GISInvekosTypes gisDataInvekos;

        /// <summary>
        /// Local centroid found by the last getAreaAndPerimeter run; the out-parameter overload
        /// publishes it to GISData.Centroid. It is not reset at the start of a run, so a run that
        /// finds no centroid on any path keeps the previous value.
        /// </summary>
        protected coord centroid;
        /// <summary>
        /// WGS84 form of centroid; every assignment is guarded by a validity check on the centroid,
        /// so an invalid centroid leaves the earlier earth coordinate in place.
        /// </summary>
        protected earthcoord centroidEarth;
        /// <summary>
        /// Per-node counters that are zeroed at the start of each getAreaAndPerimeter run and then
        /// accumulate over all graphics of that run. countAll counts every node index of a graphic,
        /// including indices whose freenode lookup returns null, and those are counted as
        /// uncorrected too.
        /// </summary>
        protected int countAll;
        protected int countGNSS;
        protected int countNTRIP;
        protected int countSBAS;
        protected int countRTX;
        protected int countUncorrected;
        /// <summary>
        /// Extremes of rms2D over GNSS nodes; each run resets them so that the first GNSS node read
        /// replaces both.
        /// </summary>
        protected double rmsMin = double.MaxValue;
        protected double rmsMax = double.MinValue;
        /// <summary>
        /// Satellite-count extremes over GNSS nodes. getAreaAndPerimeter sets the minimum to
        /// int.MaxValue and the maximum to int.MinValue before scanning, so they hold real values
        /// only once a GNSS node is read, which is why they reach GISData only when countGNSS is
        /// positive.
        /// </summary>
        protected int satsMax = int.MaxValue;
        protected int satsMin = int.MinValue;

        /// <summary>
        /// Keeps the solvarix instance and resolves the other services; neither GIS record exists
        /// until GISData is first read.
        /// </summary>
        public GISSolvarixGeneratedFields(ISolvarix solvarix)
        {
            this.solvarix = solvarix;

            currentGraphicFactory = DependencyManager.Get<IGraphicsFactory>();
            coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            translationManager = DependencyManager.Get<ITranslationManager>();
        }

        /// <summary>
        /// Creates the record type lazily; the variant depends on the solvarix setting at each read,
        /// so toggling it switches which instance is returned.
        /// </summary>
        public GISBaseTypes GISData
        {
            get
            {
                if (solvarix.SupportInVeKosBB)
                {
                    if (gisDataInvekos == null)
                        gisDataInvekos = new GISInvekosTypes();
                    return gisDataInvekos;
                }
                else
                {
                    if (gidDataBase == null)
                        gidDataBase = new GISBaseTypes();
                    return gidDataBase;
                }
            }
        }

        /// <summary>
        /// Reinitialises only the record chosen by the current setting, and the other record keeps
        /// its values. In InVeKoS mode the cast makes the call bind to the InitData of
        /// GISInvekosTypes at compile time.
        /// </summary>
        public void ResetData()
        {
            if (solvarix.SupportInVeKosBB)
                ((GISInvekosTypes)GISData).InitData();
            else
                GISData.InitData();
        }


        /// <summary>
        /// Gets the solvarix measured area value as string.
        /// </summary>
        /// <returns>Returns the area value formated based on the unit settings.</returns>
        public string GetAreaValue()
        {
            double area = 0;
            string strarea = string.Empty;

            // In InVeKoS mode the unit setting is ignored: the area is divided by 10000 and
            // truncated, not rounded, to four decimals, then printed in invariant culture.
            // Example: 123456.789 gives 12.3456789, which truncates to 12.3456 and prints as
            // "12.3456".
            if (solvarix.SupportInVeKosBB)
            {
                strarea = (Truncate(GISData.MeasuredArea / 10000, 4)).ToString("F4", NumberFormatInfo.InvariantInfo);
            }
            else
            {
                // With inch distance units the area is divided by a fixed factor and printed with
                // three decimals in invariant culture. Any other unit goes through
                // DisplayAreaHigh, which writes its text into strarea by ref.
                if (Model.Instance.UnitManager.distanceunit == DistUnitType.Inches)
                {
                    area = GISData.MeasuredArea / (41580.6770935959999640d);
                    strarea = area.ToString("F3", NumberFormatInfo.InvariantInfo);
                }
                else
                {
                    SolvarixString.DisplayAreaHigh(GISData.MeasuredArea, ref strarea, Model.Instance.UnitManager.distanceunit);
                }
            }

            return strarea;
        }

        /// <summary>
        /// Gets the solvarix measured perimeter value as string.
        /// </summary>
        /// <returns>Returns the perimeter value formated based on the unit settings.</returns>
        public string GetPerimeterValue()
        {
            string strperimeter;

            // Circumference is read from the current GISData record, so the text reflects the last
            // getAreaAndPerimeter run in the current mode.
            strperimeter = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(GISData.Circumference, Model.Instance.UnitManager.distanceunit);

            return strperimeter;
        }

        /// <summary>
        /// The penmaps generated value.
        /// </summary>
        /// <param name="gfxIDs"> The gfx id.</param>
        /// <param name="gisDefinitionModel"> The gis definition model.</param>
        /// <param name="gisRecordModel"> The gis record model.</param>
        /// <returns> The <see cref="bool"/>.</returns>
        public bool UpdateSolvarixGeneratedValue(List<int> gfxIDs, GisDefinitionModel gisDefinitionModel, GisRecordModel gisRecordModel, string gisIdentifier)
        {
            string solvarixGeneratedValue = null;
            //Get the centroid
            if (!this.getAreaAndPerimeter(gfxIDs, out MeasurementCounter mc, false))
            {
                // The inner call returns false only when no graphic id is non-negative; in that
                // case no column is touched.
                return false;
            }

            // The first pass ran with ForcePointLine false, which returns as soon as the main
            // paths finish, even with no valid centroid. If the centroid is still invalid, a
            // second pass with ForcePointLine true tries the GetCLAalways and coordinate-list
            // fallbacks. That pass recomputes every counter and record value from scratch.
            var centroid = GISData.Centroid;
            if (!centroid.IsValid())
            {
                if (!getAreaAndPerimeter(gfxIDs, out mc, true))
                {
                    return false;
                }
            }

            //create controls
            var solvarixGeneratedFields = this.CollectSolvarixGeneratedFields(gisDefinitionModel);

            // Null only when gisDefinitionModel is null. An empty list skips the loop, and the
            // method still returns true after the geometry has been computed.
            if (solvarixGeneratedFields == null)
            {
                return false;
            }

            // Each generated column is handled on its own: an exception in one case is logged by
            // the outer catch, and the loop moves on to the next column.
            foreach (var solvarixGenerteField in solvarixGeneratedFields)
            {
                try
                {
                    // Without a record model there is nowhere to write, so every column is
                    // skipped; the statistics and geometry have still been stored in GISData.
                    if (gisRecordModel == null) continue;
                    // The record value is matched by exact, case-sensitive equality between its
                    // name and the definition's column name. If none matches, gisRecord is null
                    // and no value is stored for that column.
                    var gisRecord =
                        gisRecordModel.GisRecordValueList.FirstOrDefault(x =>
                            string.Equals(x.Name, solvarixGenerteField.ColumnName));

                    // The control type was converted from the definition element's AdvancedType in
                    // CollectSolvarixGeneratedFields.
                    var gisType = solvarixGenerteField.GeneratedFieldIdentifier;
                    // Cleared before every switch so that a case with no result, or a control type
                    // with no case, is skipped rather than given the previous column's text.
                    solvarixGeneratedValue = null;
                    switch (gisType)
                    {
                        #region Area
                        case GIScontroltype.DataAreaValue:
                            {
                                // Area text depends on the InVeKoS setting and the distance unit,
                                // as GetAreaValue shows.
                                solvarixGeneratedValue = this.GetAreaValue();
                                break;
                            }

                        // This case and the next three produce null, which the check after the
                        // switch turns into a skip, so the record keeps whatever these columns
                        // already hold.
                        case GIScontroltype.DataAreaMeasurementMethodValue:
                            {
                                solvarixGeneratedValue = null;
                                break;
                            }

                        case GIScontroltype.DataAreaMethodValue:
                            {
                                solvarixGeneratedValue = null;
                                break;
                            }

                        case GIScontroltype.DataSouceSystemValue:
                            {
                                solvarixGeneratedValue = null;
                                break;
                            }

                        case GIScontroltype.DataCheckSumValue:
                            {
                                solvarixGeneratedValue = null;
                                break;
                            }

                        #endregion

                        #region Perimeter

                        case GIScontroltype.DataPerimeterValue:
                            {
                                // Perimeter text uses the current distance unit through
                                // DisplayDistance.
                                solvarixGeneratedValue = this.GetPerimeterValue();
                                break;
                            }

                        // Like the area method cases, both perimeter method cases yield null and
                        // leave their columns unchanged.
                        case GIScontroltype.DataPerimeterMeasurementMethodValue:
                            {
                                solvarixGeneratedValue = null;
                                break;
                            }

                        case GIScontroltype.DataPerimeterMethodValue:
                            {
                                solvarixGeneratedValue = null;
                                break;
                            }

                        #endregion

                        #region Centroid, always stored in local coordinates with meters.

                        // The Y column takes the easting and the X column below takes the northing
                        // of the local centroid, both formatted as distances in the current unit.
                        case GIScontroltype.CentroidYValue:
                            {
                                solvarixGeneratedValue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(this.GISData.Centroid.E, Model.Instance.UnitManager.distanceunit);
                                break;
                            }

                        case GIScontroltype.CentroidXValue:
                            {
                                solvarixGeneratedValue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(this.GISData.Centroid.N, Model.Instance.UnitManager.distanceunit);
                                break;
                            }

                        // Z is taken from the altitude of the WGS84 centroid, not from a component
                        // of the local centroid, and is formatted as a distance.
                        case GIScontroltype.CentroidZValue:
                            {
                                solvarixGeneratedValue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(this.GISData.CentroidLLA.alt, Model.Instance.UnitManager.distanceunit);
                                break;
                            }
                        #endregion

                        #region Centroid, always stored in Latitude Longitude coordinates with degree.
                        // Latitude is formatted with the dms display type, while longitude below
                        // uses ddd; both read the WGS84 centroid.
                        case GIScontroltype.CentroidLatitudeValue:
                            {
                                SolvarixStringExtension.DisplayAngle(this.GISData.CentroidLLA.lat, out solvarixGeneratedValue, displayangleunittype.dms);
                                break;
                            }

                        // This elevation column reads the L component of the local centroid,
                        // whereas the Z column reads the WGS84 altitude.
                        case GIScontroltype.CentroidLatitudeElevationValue:
                            {
                                solvarixGeneratedValue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(this.GISData.Centroid.L, Model.Instance.UnitManager.distanceunit);
                                break;
                            }

                        case GIScontroltype.CentroidLongitudeValue:
                            {
                                SolvarixStringExtension.DisplayAngle(this.GISData.CentroidLLA.lon, out solvarixGeneratedValue, displayangleunittype.ddd);
                                break;
                            }
                        #endregion

                        #region RMS
                        // A negative mean gives null, so the column keeps its earlier value.
                        // Otherwise the mean is printed with three decimals in invariant culture;
                        // for example, 0.01234 becomes "0.012".
                        case GIScontroltype.DataRmsValue:
                            {
                                if (this.GISData.MeanRMS < 0)
                                {
                                    solvarixGeneratedValue = null;
                                    break;
                                }
                                var value = this.GISData.MeanRMS;
                                solvarixGeneratedValue = value.ToString("F3", NumberFormatInfo.InvariantInfo);
                                break;
                            }

                        // The 3D mean follows the same rule: it is skipped when negative and
                        // otherwise printed with three decimals.
                        case GIScontroltype.DataRms3DValue:
                            {
                                if (this.GISData.MeanRMS3d < 0)
                                {
                                    solvarixGeneratedValue = null;
                                    break;
                                }
                                var value = this.GISData.MeanRMS3d;
                                solvarixGeneratedValue = value.ToString("F3", NumberFormatInfo.InvariantInfo);
                                break;
                            }
                        #endregion

                        #region SATellites

                        // MinSats and MaxSats are assigned by getAreaAndPerimeter only after at
                        // least one GNSS node was read. Otherwise the record's values from
                        // InitData or an earlier run are printed.
                        case GIScontroltype.DataMinSatellites:
                            {
                                var value = this.GISData.MinSats;
                                solvarixGeneratedValue = value.ToString();
                                break;
                            }

                        case GIScontroltype.DataMaxSatellites:
                            {
                                var value = this.GISData.MaxSats;
                                solvarixGeneratedValue = value.ToString();
                                break;
                            }

                        #endregion

                        #region Percent Ntrip, Sbas, Rtx, Uncorrected

                        // Each percentage is printed with two decimals in invariant culture. If no
                        // node had been counted, the stored value is NaN and prints as "NaN".
                        case GIScontroltype.DataNtripValue:
                            {
                                var value = GISData.PercentNTRIP;
                                solvarixGeneratedValue = value.ToString("F2", NumberFormatInfo.InvariantInfo);
                                break;
                            }

                        case GIScontroltype.DataSbasValue:
                            {
                                var value = GISData.PercentSBAS;
                                solvarixGeneratedValue = value.ToString("F2", NumberFormatInfo.InvariantInfo);
                                break;
                            }

                        case GIScontroltype.DataRtxValue:
                            {
                                var value = GISData.PercentRTX;
                                solvarixGeneratedValue = value.ToString("F2", NumberFormatInfo.InvariantInfo);
                                break;
                            }

                        case GIScontroltype.DataUncorrectedValue:
                            {
                                var value = GISData.PercentUncorrected;
                                solvarixGeneratedValue = value.ToString("F2", NumberFormatInfo.InvariantInfo);
                                break;
                            }

                        #endregion

                        #region Device

                        // Model and serial come from the last GNSS node whose extra data held a
                        // usable device name. If no node set them, the record keeps what it had
                        // from InitData or an earlier run.
                        case GIScontroltype.DeviceSerialNumberValue:
                            {
                                solvarixGeneratedValue = this.GISData.GNSS_SerialNumber;
                                break;
                            }

                        case GIScontroltype.DeviceModelValue:
                            {
                                solvarixGeneratedValue = this.GISData.GNSS_Model;
                                break;
                            }

                        // HDOP and PDOP are the values of the last GNSS node processed, not
                        // averages, and are printed with one decimal.
                        case GIScontroltype.DeviceHdopValue:
                            {
                                var value = GISData.GNSS_hdop;
                                solvarixGeneratedValue = value.ToString("F1", NumberFormatInfo.InvariantInfo);
                                break;
                            }

                        case GIScontroltype.DevicePdopValue:
                            {
                                var value = GISData.GNSS_pdop;
                                solvarixGeneratedValue = value.ToString("F1", NumberFormatInfo.InvariantInfo);
                                break;
                            }

                        // The correction text joins the quality name with a fix-type suffix. For
                        // example, quality RTKFIX with fixtype 3 gives "RTKFIX 3D", and a fixtype
                        // of 0 or less adds nothing.
                        case GIScontroltype.DeviceCorrectionsValue:
                            {
                                solvarixGeneratedValue = GISData.GNSS_correction;
                                break;
                            }

                        case GIScontroltype.DeviceQuallityValue:
                            {
                                solvarixGeneratedValue = GISData.GNSS_Quality;
                                break;
                            }

                        // The satellite count text is the sum of svsused and svsglosused from the
                        // last GNSS node.
                        case GIScontroltype.DeviceNumberOfSatelitesValue:
                            {
                                solvarixGeneratedValue = GISData.GNSS_satellite_count;
                                break;
                            }

                        #endregion

                        #region SolvaRixData

                        // Prefers the SolvarixGuid on the record model read for the first graphic,
                        // and falls back to the caller's gisIdentifier when that is empty. An
                        // exception is logged by the inner catch and leaves the value null, so the
                        // column is skipped.
                        case GIScontroltype.DataIdent:
                            {
                                try
                                {
                                    var rm = this.solvarix.GisMain.ReadGisRecordModelForGraphic(gfxIDs[0], false, false);

                                    if (!string.IsNullOrEmpty(rm.SolvarixGuid))
                                        solvarixGeneratedValue = rm.SolvarixGuid;
                                    else
                                        solvarixGeneratedValue = gisIdentifier;
                                }
                                catch (Exception e)
                                {
                                    if (diagnostics != null)
                                        diagnostics.CommonDiagnostics(e);
                                }
                                break;
                            }
                        // Takes the licensed user name as it stands, without formatting.
                        case GIScontroltype.DataUserName:
                            {
                                solvarixGeneratedValue = Model.Instance.LicensingManager.TidUserName;
                                break;
                            }

                        // A document date column that already holds text is left alone via
                        // continue, so it is written only on the first update that finds it empty.
                        // The value is local time in the current culture's default format.
                        case GIScontroltype.DataDocumentDate:
                            {
                                if (!string.IsNullOrEmpty(((GisRecordValueStringModel)gisRecord).Value)) continue;
                                var time = DateTime.Now;
                                solvarixGeneratedValue = time.ToString();
                                break;
                            }

                        // Same first-write rule, but the time is converted to UTC first. The
                        // default format carries no zone marker, so the local and UTC columns look
                        // alike.
                        case GIScontroltype.DataDocumentDataDate:
                            {
                                if (!string.IsNullOrEmpty(((GisRecordValueStringModel)gisRecord).Value)) continue;
                                var time = DateTime.Now;
                                time = time.ToUniversalTime();
                                solvarixGeneratedValue = time.ToString();
                                break;
                            }

                        // Unlike document dates, both storage date columns are overwritten on
                        // every update, with local time here and UTC in the next case.
                        case GIScontroltype.DataStorageDate:
                            {
                                var time = DateTime.Now;
                                solvarixGeneratedValue = time.ToString();
                                break;
                            }

                        case GIScontroltype.DataStorageDataDate:
                            {
                                var time = DateTime.Now;
                                time = time.ToUniversalTime();
                                solvarixGeneratedValue = time.ToString();
                                break;
                            }

                        // The first observation name comes from the first node index of the first
                        // graphic. The id list is used as passed, before negative ids are
                        // filtered, and FirstOrDefault yields index 0 for an empty node list.
                        case GIScontroltype.DataFirstObservationName:
                            {
                                solvarixGeneratedValue =
                                this.solvarix.Store.GetPointDataFromNodeIndexOrResectionFixed(
                                    this.solvarix.Store.GraphicModelList[gfxIDs.FirstOrDefault()].NodeIndices
                                        .FirstOrDefault());
                                break;
                            }

                        // Resolves the first node of the first graphic to a freenode and maps its
                        // type code to a translated method name; a null node gives null and the
                        // column is skipped.
                        case GIScontroltype.DataFirstObservationMethodName:
                            {
                                solvarixGeneratedValue = this.GetReadableMethodByIndex(this.GetMoreDataAtPointNumberMarkPnt(gfxIDs.FirstOrDefault()));
                                break;
                            }

                        // Same lookup as the first observation name, with false passed as the
                        // extra argument; it still starts from the first node index of the first
                        // graphic.
                        case GIScontroltype.DataLastObservationName:
                            {
                                solvarixGeneratedValue =
                                    this.solvarix.Store.GetPointDataFromNodeIndexOrResectionFixed(
                                        this.solvarix.Store.GraphicModelList[gfxIDs.FirstOrDefault()].NodeIndices
                                            .FirstOrDefault(), false);
                                break;
                            }

                        case GIScontroltype.DataProject:
                            {
                                solvarixGeneratedValue = this.solvarix.ProjectName;
                                break;
                            }

                            #endregion
                    }

                    // Null or empty results from any case are never written, so they cannot clear
                    // a column.
                    if (string.IsNullOrEmpty(solvarixGeneratedValue)) continue;

                    // Only string-valued record entries are written; any other record value model
                    // stays unchanged even when a value was generated.
                    if (gisRecord is GisRecordValueStringModel value1)
                    {
                        value1.Value = solvarixGeneratedValue;
                    }
                }
                catch (Exception e)
                {
                    if (diagnostics != null)
                        diagnostics.CommonDiagnostics(e);
                }
            }

            // True once geometry and the definition model were available, even if some columns
            // failed and were only logged.
            return true;
        }

        /// <summary>
        /// Gets the more data at point number mark point.
        /// </summary>
        /// <param name="gfxID">The graphic identifier.</param>
        /// <returns>return mordata at point number marked point. </returns>
        private freenode GetMoreDataAtPointNumberMarkPnt(int gfxID)
        {
            // FirstOrDefault gives index 0 when the graphic has no nodes; GetReadableMethodByIndex
            // then deals with whatever node that index yields, including null.
            int pntNum = this.solvarix.Store.GraphicModelList[gfxID].NodeIndices.FirstOrDefault();
            return this.solvarix.Store.GetBaseNode<freenode>(pntNum);
        }

        /// <summary>
        /// Gets the readable method by index.
        /// </summary>
        /// <param name="fn">The fn.</param>
        /// <returns>Returns the method readable formated.</returns>
        private string GetReadableMethodByIndex(freenode fn)
        {
            // A null node yields null, which makes the caller skip the column.
            if (fn == null) return null;
            // Maps the node's mytype code to a translation id, using the observation method named
            // in each case comment. Codes 19 and 20, and any code not listed other than 999, give
            // the unknown text.
            switch (fn.mytype)
            {
                case 0: // (snap) point observation
                    return this.translationManager.GetTranslationFromId("Snap");
                case 1: // (click) free (unknown)
                    return this.translationManager.GetTranslationFromId("aa_free");
                case 2: // bilateration
                    return this.translationManager.GetTranslationFromId("aa_Bilateration");
                case 3: // trilateration
                    return this.translationManager.GetTranslationFromId("trilat");
                case 4: // canauvare
                    return this.translationManager.GetTranslationFromId("aa_CanA");
                case 5: // line extend
                    return this.translationManager.GetTranslationFromId("_extend");
                case 6: // intersection
                    return this.translationManager.GetTranslationFromId("aa_Intersection");
                case 7: // normal (enter point N, E N,D)
                    return this.translationManager.GetTranslationFromId("aa_Normal");
                case 8: // p p p p parallel shift
                    return this.translationManager.GetTranslationFromId("para");
                case 9: // angle count wall
                    return this.translationManager.GetTranslationFromId("walk");
                case 10: // total station
                    return this.translationManager.GetTranslationFromId("aa_TStn");
                case 11: // roadwheel resection
                    return this.translationManager.GetTranslationFromId("aa_Resection");
                case 12: // roadwheel bearing
                    return this.translationManager.GetTranslationFromId("bearing");
                case 13: // roadwheel traverse
                    return this.translationManager.GetTranslationFromId("traverse");
                case 14: // gps
                    return this.translationManager.GetTranslationFromId("gps");
                case 15: // roadwheel
                    return this.translationManager.GetTranslationFromId("aa_Roadwheel");
                case 16: // roadwheel parallel
                    return this.translationManager.GetTranslationFromId("aa_RWpar");
                case 17: // gps control
                    return this.translationManager.GetTranslationFromId("gp_verify");
                case 18: // gps control
                    return this.translationManager.GetTranslationFromId("aa_gpsver");
                case 21: // gps remote control
                    return this.translationManager.GetTranslationFromId("construct");
                case 22: // gps remote control
                    return this.translationManager.GetTranslationFromId("eccentric");
                case 23: // hidden point
                    return this.translationManager.GetTranslationFromId("hiddenpoint");
                case 19: // gps remote control
                case 20: // gps remote control
                    return this.translationManager.GetTranslationFromId("_gl_Unknown");
            }

            // 999 returns the untranslated literal "Background" instead of a translation lookup.
            if (fn.mytype == 999)
                return "Background";

            return this.translationManager.GetTranslationFromId("_gl_Unknown");
        }

        /// <summary>
        /// Truncates the given value with the given accuracy
        /// </summary>
        /// <param name="value">The value of type double</param>
        /// <param name="digits">The amount of digits</param>
        /// <returns></returns>
        protected double Truncate(double value, int digits)
        {
            // Scales by 10 to the power of digits, drops the fraction with decimal.Truncate
            // (toward zero), then scales back. Example: 12.3456789 with 4 digits becomes
            // 123456.789, truncates to 123456 and returns 12.3456; -1.23456 returns -1.2345. The
            // cast to decimal throws OverflowException for NaN or for a scaled value outside
            // decimal's range.
            return (double)decimal.Truncate((decimal)(value * Math.Pow(10, digits))) / Math.Pow(10, digits);
        }

        private List<SolvarixGeneratedField> CollectSolvarixGeneratedFields(GisDefinitionModel gisDefinitionModel)
        {
            // Null tells the caller to stop; otherwise the result is a list, possibly empty.
            if (gisDefinitionModel == null)
            {
                return null;
            }

            var returnList = new List<SolvarixGeneratedField>();
            foreach (var definitionElement in gisDefinitionModel.DefinitionElementModelList)
            {
                var solvarixGenerated = definitionElement.GisType;
                var columnName = definitionElement.Name;

                // Only elements whose GisType equals "SolvaRix Generated", ignoring case, become
                // fields. Their AdvancedType is converted to the control type the switch
                // dispatches on, and their Name becomes the column matched against record values.
                if (string.IsNullOrEmpty(solvarixGenerated)) continue;
                if (string.Equals(solvarixGenerated, "SolvaRix Generated", StringComparison.OrdinalIgnoreCase))
                    returnList.Add(new SolvarixGeneratedField(columnName, GisType.GetGisControlType(definitionElement.AdvancedType)));
            }

            return returnList;
        }

        /// <summary>
        /// Wraps the ref overload and publishes its results to the current GISData: area,
        /// circumference, centroid, WGS84 centroid and graphic id. The record is updated even when
        /// the inner call returns false; area and circumference are then zero, and the centroid is
        /// whatever the fields held before.
        /// </summary>
        protected bool getAreaAndPerimeter(List<int> gfxID, out MeasurementCounter measurementCounter, bool ForcePointLine)
        {
            double measuredArea = 0;
            double circumference = 0;
            bool returnValue = getAreaAndPerimeter(gfxID, ref measuredArea, ref circumference, out measurementCounter, ForcePointLine);
            GISData.MeasuredArea = measuredArea;
            GISData.Circumference = circumference;
            GISData.Centroid = new coord(centroid);
            GISData.CentroidLLA = new earthcoord(centroidEarth);
            // GraphicId takes the first id as passed, before the inner call filters out negative
            // ids.
            if (gfxID.Count > 0)
            {
                GISData.GraphicId = gfxID[0];
            }

            return returnValue;
        }

        /// <summary>
        /// Computes area, circumference and centroid and, as a side effect, the GNSS statistics in
        /// the counter fields and GISData. Geometry is tried in order: the single graphic's CLA, a
        /// point-like single graphic's centre, polygons from line graphics, then with
        /// ForcePointLine the GetCLAalways result, and last a centroid from all exploded
        /// coordinates. Any list that still has ids after filtering returns true.
        /// </summary>
        protected bool getAreaAndPerimeter(List<int> gfxIDs, ref double measuredArea, ref double circumference, out MeasurementCounter measurementCounter, bool ForcePointLine)
        {
            measuredArea = 0D;
            circumference = 0D;
            measurementCounter = new MeasurementCounter();

            List<int> tmp = new List<int>();
            // The filtered list replaces the parameter variable only, so the caller's list keeps
            // its negative ids.
            tmp = gfxIDs.Where(x => x >= 0).ToList();
            gfxIDs = tmp;

            if (gfxIDs.Count < 1)
            {
                return false;
            }

            List<int> gfxIDList = new List<int>(gfxIDs);

            List<List<coord>> gfxCoordListAllIn1List = new List<List<coord>>();
            gfxCoordListAllIn1List.Clear();

            #region calculate area and perimeter to gfxops with jccarea

            // The counters and extreme values are reset on each call.
            countAll = countGNSS = countNTRIP = countSBAS = countRTX = countUncorrected = 0;
            rmsMin = double.MaxValue;
            rmsMax = double.MinValue;
            satsMin = int.MaxValue;
            satsMax = int.MinValue;

            // For each graphic: explode it into coordinate lists, scan its nodes once to learn
            // which correction modes had acceptable quality, then scan again to count nodes and
            // collect statistics.
            foreach (int gfxId in gfxIDList)
            {
                List<List<coord>> gfxCoordList = new List<List<coord>>();

                if (gfxId >= 0)
                {
                    var gfx = this.solvarix.Store.GFX_GetData(gfxId);
                    if (gfx != null)
                    {
                        var wrapper = this.currentGraphicFactory.GetGraphicWrapper(gfx);
                        if (wrapper != null)
                            gfxCoordList = wrapper.Exploded();

                        // These flags are set by the first scan when a GNSS node of this graphic
                        // had a correction mode with passing quality. The second scan uses them to
                        // classify nodes whose mode is Invalid.
                        bool isNtrip = false, isSbas = false, isRtx = false;

                        foreach (var nodeIndex in gfx.nodes)
                        {
                            var fn = this.solvarix.Store.GetAnyFreenode(nodeIndex);
                            if (fn == null)
                                continue;

                            // Only GNSS and GNSS control points are read as GPS nodes. If the cast
                            // or the record access fails, the exception is logged and the flags
                            // stay as they were.
                            if (fn.c.type == (int)PointType.GNSS || fn.c.type == (int)PointType.GNSScontrol)
                            {
                                try
                                {
                                    var gn = (gpsnode)this.solvarix.Store.MoreDataAtPointNumberOK(fn);
                                    var quality = gn.grec.quality;
                                    switch (gn.grec.CorrectionMode)
                                    {

                                        // Mode None is grouped with NTRIP here, but Automatic is
                                        // not, unlike in the counting scan below, so a node with
                                        // mode Automatic never sets a flag.
                                        case GpsCorrectionMode.None:
                                        case GpsCorrectionMode.NTRIP:
                                            if (!GoodForNtrip(quality))
                                                break;
                                            isNtrip = true;
                                            break;

                                        case GpsCorrectionMode.RtxOnInternetOrUse:
                                            if (!GoodForRTX(quality))
                                                break;
                                            isRtx = true;
                                            break;

                                        case GpsCorrectionMode.SbasWaas:
                                            if (!GoodForSBAS(quality))
                                                break;
                                            isSbas = true;
                                            break;
                                    }
                                }
                                catch (Exception e)
                                {
                                    diagnostics.CommonDiagnostics(e);
                                }
                            }
                        }

                        foreach (var nodedIndex in gfx.nodes)
                        {
                            var fn = this.solvarix.Store.GetAnyFreenode(nodedIndex);

                            // Nodes that are not GNSS points, or whose freenode is missing, are
                            // counted as uncorrected and still count toward countAll.
                            if (fn != null && (fn.c.type == (int)PointType.GNSS || fn.c.type == (int)PointType.GNSScontrol))
                            {
                                try
                                {
                                    var gn = (gpsnode)this.solvarix.Store.MoreDataAtPointNumberOK(fn);

                                    // Extremes and sums use rms2D, while only the 3D sum uses
                                    // rms3D; no 3D extremes are kept.
                                    if (gn.grec.rms2D < rmsMin)
                                        rmsMin = gn.grec.rms2D;

                                    if (gn.grec.rms2D > rmsMax)
                                        rmsMax = gn.grec.rms2D;

                                    // The sums are read back from the counter as MeanRMS and
                                    // MeanRMS3d after each graphic.
                                    measurementCounter.RmsMean += gn.grec.rms2D;
                                    measurementCounter.RmsMean3d += gn.grec.rms3D;

                                    var quality = gn.grec.quality;
                                    switch (gn.grec.CorrectionMode)
                                    {
                                        // A GNSS node lands in exactly one of NTRIP, RTX, SBAS or
                                        // uncorrected, based on its mode and whether its quality
                                        // passes the matching check.
                                        case GpsCorrectionMode.None:
                                        case GpsCorrectionMode.Automatic:
                                        case GpsCorrectionMode.NTRIP:
                                            if (GoodForNtrip(quality))
                                            {
                                                countNTRIP++;
                                                measurementCounter.CountNTRIP++;
                                            }
                                            else
                                            {
                                                countUncorrected++;
                                                measurementCounter.CountUncorrected++;
                                            }

                                            break;

                                        case GpsCorrectionMode.RtxOnInternetOrUse:
                                            if (GoodForRTX(quality))
                                            {
                                                countRTX++;
                                                measurementCounter.CountRTX++;
                                            }
                                            else
                                            {
                                                countUncorrected++;
                                                measurementCounter.CountUncorrected++;
                                            }

                                            break;

                                        case GpsCorrectionMode.SbasWaas:
                                            if (GoodForSBAS(quality))
                                            {
                                                countSBAS++;
                                                measurementCounter.CountSBAS++;
                                            }
                                            else
                                            {
                                                countUncorrected++;
                                                measurementCounter.CountUncorrected++;
                                            }

                                            break;

                                        // An Invalid mode borrows the graphic's flags: the node is
                                        // counted under the first of NTRIP, RTX and SBAS whose
                                        // flag is set and whose quality check passes, otherwise as
                                        // uncorrected. Example: with isRtx and isSbas set and
                                        // quality DGPS, GoodForRTX fails but GoodForSBAS passes,
                                        // so the node counts as SBAS.
                                        case GpsCorrectionMode.Invalid:
                                            if (isNtrip)
                                            {
                                                if (GoodForNtrip(quality))
                                                {
                                                    countNTRIP++;
                                                    measurementCounter.CountNTRIP++;
                                                    break;
                                                }
                                            }

                                            if (isRtx)
                                            {
                                                if (GoodForRTX(quality))
                                                {
                                                    countRTX++;
                                                    measurementCounter.CountRTX++;
                                                    break;
                                                }
                                            }

                                            if (isSbas)
                                            {
                                                if (GoodForSBAS(quality))
                                                {
                                                    countSBAS++;
                                                    measurementCounter.CountSBAS++;
                                                    break;
                                                }
                                            }

                                            countUncorrected++;
                                            measurementCounter.CountUncorrected++;
                                            break;

                                        default:
                                            countUncorrected++;
                                            measurementCounter.CountUncorrected++;
                                            break;
                                    }

                                    // Counts only GNSS nodes whose data was read without an
                                    // exception up to this point.
                                    countGNSS++;
                                    measurementCounter.CountGNSS++;

                                    if (gn.grec.svsused < satsMin)
                                        satsMin = gn.grec.svsused;

                                    if (gn.grec.svsused > satsMax)
                                        satsMax = gn.grec.svsused;

                                    // A negative obsextra_index means there is no extra record.
                                    // The device name is split on '|', and parts 1 and 2 become
                                    // model and serial, so at least three parts are needed.
                                    // Example: "a|M|S" gives model "M" and serial "S".
                                    if (gn.grec.obsextra_index >= 0)
                                    {
                                        var oe = ObservationExtraPropertyModel.Default;
                                        this.solvarix.Store.GetExtra(ref oe, gn.grec.obsextra_index);
                                        if (oe.DeviceNameGnss.Trim().Length > 0)
                                        {
                                            string[] tmpstrList = oe.DeviceNameGnss.Split('|');
                                            if (tmpstrList.Length >= 3)
                                            {
                                                this.GISData.GNSS_Model = tmpstrList[1].Trim();
                                                this.GISData.GNSS_SerialNumber = tmpstrList[2].Trim();
                                            }
                                        }
                                    }

                                    // These device values are overwritten for each GNSS node, so
                                    // the record ends with the last node's values across all
                                    // graphics.
                                    this.GISData.GNSS_hdop = gn.grec.hdop;
                                    this.GISData.GNSS_pdop = gn.grec.pdop;

                                    string strfixtype = "";
                                    // A positive fix type adds a suffix such as " 2D" or " 3D";
                                    // zero or less leaves the suffix empty.
                                    if (gn.grec.fixtype > 0)
                                    {
                                        strfixtype = string.Format(" {0}D", gn.grec.fixtype);
                                    }

                                    this.GISData.GNSS_correction = string.Format("{0}{1}", gn.grec.quality, strfixtype);
                                    this.GISData.GNSS_Quality = gn.grec.quality.ToString();
                                    this.GISData.GNSS_satellite_count = (gn.grec.svsused + gn.grec.svsglosused).ToString();
                                }
                                catch (Exception e)
                                {
                                    diagnostics.CommonDiagnostics(e);
                                }
                            }
                            else
                            {
                                countUncorrected++;
                                measurementCounter.CountUncorrected++;
                            }

                            countAll++;
                            measurementCounter.CountAll++;
                        }

                        // The check runs after each graphic, on counters accumulated over every
                        // graphic so far, so the extremes appear once any graphic has contributed
                        // a GNSS node.
                        if (countGNSS > 0)
                        {
                            this.GISData.MinRMS = rmsMin;
                            this.GISData.MaxRMS = rmsMax;
                            this.GISData.MaxSats = satsMax;
                            this.GISData.MinSats = satsMin;
                        }

                        // Means and percentages are rewritten after every graphic, so the final
                        // values cover the whole run. Example: 10 nodes with 6 NTRIP, 1 SBAS and 3
                        // uncorrected give 60, 10, 0 and 30 percent for NTRIP, SBAS, RTX and
                        // uncorrected.
                        this.GISData.MeanRMS = measurementCounter.MeanRMS;
                        this.GISData.MeanRMS3d = measurementCounter.MeanRMS3d;
                        // Percentages divide by the running totals of this call, which accumulate
                        // across its graphics. If countAll is still zero the results are NaN rather
                        // than an exception, since the division is floating point.
                        this.GISData.PercentNTRIP = (countNTRIP * 100D) / countAll;
                        this.GISData.PercentSBAS = (countSBAS * 100D) / countAll;
                        this.GISData.PercentRTX = (countRTX * 100D) / countAll;
                        this.GISData.PercentUncorrected = (countUncorrected * 100D) / countAll;

                        foreach (List<coord> tmplist in gfxCoordList)
                        {
                            gfxCoordListAllIn1List.Add(tmplist);
                        }
                    }
                }
            }

            // Set once a geometry path has produced results, so the paths after it are skipped.
            bool pathForUpdatedCoords = false;


            // With one graphic, its wrapper's CLA is tried first. If the CLA is valid, centroid,
            // length and area come from it, and the area is reduced for projection at the
            // centroid's position.
            if (gfxIDList.Count == 1)
            {
                var gfx = this.solvarix.Store.GFX_GetData(gfxIDList[0]);
                var wrapper = this.currentGraphicFactory.GetGraphicWrapper(gfx);
                if (wrapper != null)
                {
                    var cla = wrapper.GetCLA;

                    if (cla.Valid)
                    {
                        this.centroid = cla.Centroid;
                        if (this.centroid.IsValid())
                            this.centroidEarth = this.solvarix.CoordinateSystem.DeriveWGS84FromCoord(this.centroid);

                        circumference = cla.Length;
                        measuredArea = cla.Area;
                        // The reduction runs after the centroid is set so that it uses the new
                        // position; it depends on the configured projection reduction type.
                        measuredArea = tollim.ProjectionAreaReduction(coordinateSystemManager.projectionreductionType,
                            measuredArea, new coord(centroid.x, centroid.y, centroid.z));
                        // Logs the area reduction report for this CLA to diagnostics.
                        this.calculateMeasurementValue(cla);

                        pathForUpdatedCoords = true;
                    }

                    // A single point-like graphic without a valid CLA takes its centre point as
                    // the centroid and leaves area and circumference at zero.
                    if (!pathForUpdatedCoords && NoLine(gfxIDList[0]))
                    {
                        this.centroid.copyXYZfrom(gfx.GetCentrePoint(this.solvarix.Store));
                        if (this.centroid.IsValid())
                            this.centroidEarth = this.solvarix.CoordinateSystem.DeriveWGS84FromCoord(this.centroid);

                        pathForUpdatedCoords = true;
                    }
                }
            }

            // Otherwise polygons are built from every graphic that is not point-like. If building
            // fails, nothing changes here and the later steps decide the result.
            if (!pathForUpdatedCoords)
            {
                VceGeometrie v2GfxOperations = new VceGeometrie(solvarix);
                try
                {
                    List<int> finalvceGfxList = new List<int>();
                    foreach (var gfxId in gfxIDList)
                    {
                        if (!NoLine(gfxId))
                        {
                            finalvceGfxList.Add(gfxId);
                        }
                    }

                    if (v2GfxOperations.BuildPolygons(finalvceGfxList))
                    {
                        this.centroid = v2GfxOperations.GetCentroid();
                        if (this.centroid.IsValid())
                            this.centroidEarth = this.solvarix.CoordinateSystem.DeriveWGS84FromCoord(this.centroid);

                        circumference = v2GfxOperations.GetPerimeter();
                        measuredArea = v2GfxOperations.GetArea();
                        measuredArea = tollim.ProjectionAreaReduction(coordinateSystemManager.projectionreductionType,
                            measuredArea, new coord(centroid.x, centroid.y, centroid.z));

                        // check
                        var testprintString = calculateMeasurementValue(v2GfxOperations, finalvceGfxList);
                    }
                }
                finally
                {
                    // Disposal runs even when polygon building throws; there is no catch, so the
                    // exception still reaches the caller.
                    v2GfxOperations?.Dispose();
                }
            }

            // With ForcePointLine false the method returns here even if no centroid was found;
            // UpdateSolvarixGeneratedValue then calls again with true.
            if (centroid.IsValid() || !ForcePointLine)
            {
                return true;
            }

            // The forced path asks the single graphic for GetCLAalways. If that is valid, its
            // centroid, area and length are used, and the WGS84 centroid is derived only for a
            // centroid that is valid and non-zero.
            if (gfxIDList.Count == 1)
            {
                var gfx = this.solvarix.Store.GFX_GetData(gfxIDList[0]);
                var wrapper = this.currentGraphicFactory.GetGraphicWrapper(gfx);
                if (wrapper != null)
                {
                    var cla = wrapper.GetCLAalways;
                    if (cla.Valid)
                    {
                        this.centroid.copyXYZfrom(cla.Centroid);
                        if (this.centroid.IsValid())
                        {
                            if (this.centroid.IsNonZero())
                                this.centroidEarth = this.solvarix.CoordinateSystem.DeriveWGS84FromCoord(cla.Centroid);
                        }

                        measuredArea = cla.Area;
                        measuredArea = tollim.ProjectionAreaReduction(coordinateSystemManager.projectionreductionType,
                                measuredArea, new coord(centroid.x, centroid.y, centroid.z));
                        circumference = cla.Length;
                    }
                }
            }

            if (centroid.IsValid())
            {
                return true;
            }

            // Last resort: the exploded coordinates of all graphics are gathered into one list,
            // its length becomes the circumference, and Trigonometry.Centroid computes the
            // centroid and the area.
            List<CoordinateModel> coords = new List<CoordinateModel>();
            foreach (int gfxId in gfxIDList)
            {
                var gfx = this.solvarix.Store.GFX_GetData(gfxId);
                if (gfx != null)
                {
                    var wrapper = this.currentGraphicFactory.GetGraphicWrapper(gfx);
                    if (wrapper != null)
                    {
                        foreach (var cla in Parser.Parse(wrapper.Exploded()))
                        {
                            foreach (var coordinateModel in cla)
                            {
                                coords.Add(coordinateModel);
                            }
                        }
                    }
                }
            }

            // check again in specific case if the close is provided twice, just do not do it in the algorithm.
            double tmpperimerter = Trigonometry.CalculateLength(coords);

            circumference = tmpperimerter;

            // An open list is closed by appending its first point before the centroid is computed,
            // and its area is then set to zero. A list that is already closed keeps its area after
            // projection reduction. The length was measured before closing, so it leaves out the
            // closing segment. Example: A, B, C becomes A, B, C, A and reports area 0.
            if (coords.Count > 0 && !Brimeto.Solvarix.Mathematics.CoordinateCompare.IdenticalCoord(coords[0], coords[coords.Count - 1]))
            {
                coords.Add(coords[0]);
                centroid.copyXYZfrom(Parser.Parse(Trigonometry.Centroid(ref measuredArea, coords)));
                measuredArea = 0;
            }
            else
            {
                centroid.copyXYZfrom(Parser.Parse(Trigonometry.Centroid(ref measuredArea, coords)));
                measuredArea = tollim.ProjectionAreaReduction(coordinateSystemManager.projectionreductionType,
                    measuredArea, new coord(centroid.x, centroid.y, centroid.z));
            }

            // Only a valid centroid updates the WGS84 centroid; the method still returns true
            // either way.
            if (centroid.IsValid())
                centroidEarth = this.solvarix.CoordinateSystem.DeriveWGS84FromCoord(this.centroid);

            return true;

            #endregion

            // Graph points, arrows, walks, area ticks and area lines count as having no line
            // geometry and are kept out of polygon building. A missing graphic gives a null id,
            // matches no case and is treated as a line.
            bool NoLine(Int32 gfx_id)
            {
                Brimeto.Solvarix.Core.Model.Storage.graphics gfx = this.solvarix.Store.GFX_GetData(gfx_id);
                switch (gfx?.id)
                {
                    case GraphicType.GraphPoint:
                        return true;

                    case GraphicType.Arrow:
                        return true;

                    case GraphicType.Walk:
                        return true;

                    case GraphicType.AreaTick:
                        return true;

                    case GraphicType.AreaLine:
                        return true;
                }

                return false;
            }

        }

        /// <summary>
        /// Quality check for RTX mode: only RTKFLOAT, RTKFIX and SingleOlwbSolution pass, and any
        /// other quality makes an RTX node count as uncorrected.
        /// </summary>
        protected bool GoodForRTX(GpsQuality quality)
        {
            if (quality == GpsQuality.RTKFLOAT || quality == GpsQuality.RTKFIX || quality == GpsQuality.SingleOlwbSolution)
                return true;
            return false;
        }

        /// <summary>
        /// Quality check for SBAS mode: the two PPP qualities, WAAS_RefSta, Float, WAAS and DGPS
        /// pass, and any other quality makes an SBAS node count as uncorrected.
        /// </summary>
        protected bool GoodForSBAS(GpsQuality quality)
        {
            if (quality == GpsQuality.PPPfloat || quality == GpsQuality.PPPfix || quality == GpsQuality.WAAS_RefSta ||
                quality == GpsQuality.Float || quality == GpsQuality.WAAS || quality == GpsQuality.DGPS)
                return true;
            return false;
        }

        /// <summary>
        /// Feeds the polygon builder's centroid and raw area into the report builder.
        /// </summary>
        string calculateMeasurementValue(VceGeometrie vceGfx, List<int> gfxIDs)
        {
            return calculateMeasurmentValue(vceGfx.GetCentroid(), vceGfx.GetArea());
        }

        /// <summary>
        /// Feeds the CLA's centroid and raw area into the report builder.
        /// </summary>
        string calculateMeasurementValue(CLAitem cla)
        {
            return calculateMeasurmentValue(cla.Centroid, cla.Area);
        }

        /// <summary>
        /// Builds a text report of the area reduction: the reduction types, the centroid height,
        /// the raw and reduced areas and their difference. Each number has three decimals in the
        /// current culture and is right-aligned to 12 characters, and the report is sent to
        /// diagnostics. Example: raw 1000.000 reduced to 999.850 shows a Delta of -0.150.
        /// </summary>
        string calculateMeasurmentValue(coord centroid, double area_raw)
        {
            double area_raw2 = 0;
            double area_raw3 = 0;
            string tmpString = "\n";
            tmpString += "Area reduction\n------------------\n";
            tmpString += "Type     : " + coordinateSystemManager.areaHeightReductionType.ToString() + "\n";
            tmpString += "Proj.Red.: " + coordinateSystemManager.projectionreductionType.ToString() + "\n";

            // Any exception while formatting, reducing or logging is swallowed, and the text built
            // so far is returned.
            try
            {
                tmpString += "Height   : " + centroid.L.ToString("F3").PadLeft(12) + "\n";
                area_raw3 = area_raw;
                tmpString += "Raw area : " + area_raw3.ToString("F3").PadLeft(12) + "\n";
                area_raw2 = tollim.ProjectionAreaReduction(coordinateSystemManager.projectionreductionType, area_raw, centroid);
                tmpString += "Red. area: " + area_raw2.ToString("F3").PadLeft(12) + "\n";
                tmpString += "Delta    : " + (area_raw2 - area_raw3).ToString("F3").PadLeft(12) + "\n";
                diagnostics.CommonDiagnostics(tmpString);
            }
            catch
            {
            }

            return tmpString;
        }
    }
}
