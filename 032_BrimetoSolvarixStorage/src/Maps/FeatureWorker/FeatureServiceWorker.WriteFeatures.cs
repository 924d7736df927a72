/*
 * Sorts the project's GIS records into new, changed and deleted groups and builds one map feature
 * per grouped record for export. WriteFeaturesAsync reads the GIS and graphic lists of
 * ProjectDataContainer, fills the three lists of the UpdateContainer, then passes each list to
 * CreateFeatureCollection with its export mode. CreateFeatureCollection edits the pairs in place,
 * attaching a built Feature or leaving it unset when geometry or metadata cannot be resolved.
 * DeleteFeature takes one such pair, looks up the server copy by id and sends the delete only when
 * the stored eTag matches. The current user is fetched once and kept on the instance for later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenraLor.Features.API;
using FenraLor.Features.SDK;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;
using System.Collections.Concurrent;
using BaseGraphicModel = Brimeto.Solvarix.Storage.Core.Model.Graphic.BaseGraphicModel;
using Brimeto.Solvarix.Storage.Core.Interface;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.IDiagnostics.Types;
using MapFeature = FenraLor.Features.API.Feature;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public partial class FeatureServiceWorker : ProjectDataWorkerBase
    {
        /// <summary>
        /// The record's own status decides its group first; only when it is plain success or an
        /// unlisted value do its graphics decide. For example, a record with graphic ids [3, 7],
        /// where graphic 3 is MAPPED_EXPORT_SUCCESSFULLY and graphic 7 is MODIFIED, yields one
        /// ChangedFeatures pair holding graphic 7.
        /// </summary>
        private async Task WriteFeaturesAsync(UpdateContainer groupedCollection)
        {
            foreach (var gis in ProjectDataContainer.GisDataModelList)
            {
                switch (gis.SolvarixDeleted)
                {
                    case GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_NEW:
                        // Pairs built from the record alone carry no graphic;
                        // CreateFeatureCollection later fills in the record's first graphic.
                        groupedCollection.NewFeatures.Add(new(gis));
                        break;

                    case GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_MODIFIED:
                        groupedCollection.ChangedFeatures.Add(new(gis));
                        break;

                    // Disabled, deleted and changed records all go to the delete group.
                    case GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_DISABLED:
                    case GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_DELETED:
                    case GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_CHANGED:
                        groupedCollection.DeletedFeatures.Add(new(gis));
                        break;

                    case GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY:
                    default:
                        // use graphic commit state to decide
                        bool handled = false;

                        // Graphics are checked in list order, and only the first with an
                        // actionable status places the record. If none does, or the list is empty,
                        // the record is added to no group and nothing is exported for it.
                        foreach (var graphicId in gis.SolvarixGraphicIdList)
                        {
                            // A listed graphic id that is missing from GraphicModelList is
                            // skipped.
                            if (graphicId < 0 || graphicId >= this.ProjectDataContainer.GraphicModelList.Count) continue;
                            var graphic = this.ProjectDataContainer.GraphicModelList[graphicId];
                            var status = graphic.GraphicsStatusModes;

                            switch (status)
                            {
                                case GraphicsStatusModes.MAPPED_EXPORT_SUCCESSFULLY_NEW:
                                    groupedCollection.NewFeatures.Add(new(gis, graphic));
                                    handled = true;
                                    break;

                                case GraphicsStatusModes.MAPPED_EXPORT_SUCCESSFULLY_MODIFIED:
                                    groupedCollection.ChangedFeatures.Add(new(gis, graphic));
                                    handled = true;
                                    break;

                                case GraphicsStatusModes.MAPPED_EXPORT_SUCCESSFULLY_CHANGED:
                                case GraphicsStatusModes.MAPPED_EXPORT_SUCCESSFULLY_DISABLED:
                                case GraphicsStatusModes.MAPPED_EXPORT_SUCCESSFULLY_DELETED:
                                    groupedCollection.DeletedFeatures.Add(new(gis, graphic));
                                    handled = true;
                                    break;

                                case GraphicsStatusModes.MAPPED_EXPORT_SUCCESSFULLY:
                                    break;

                                default:
                                    break;
                            }  // switch on graphics model

                            // The break inside the inner switch only leaves the switch, so this
                            // flag is what stops the loop after the first placement.
                            if (handled)
                                break;

                        }  // for each graphic
                        break;
                }
            } // GIS model list

            // Each group is awaited before the next starts, so building runs in ADD, UPDATE,
            // DELETE order and never in parallel.
            await this.CreateFeatureCollection(groupedCollection.NewFeatures, FeatureExportMode.ADD);
            await this.CreateFeatureCollection(groupedCollection.ChangedFeatures, FeatureExportMode.UPDATE);
            await this.CreateFeatureCollection(groupedCollection.DeletedFeatures, FeatureExportMode.DELETE);
        }

        /// <summary>
        /// Returns nothing; its result is the Feature, and possibly the GraphicModel, written back
        /// into each pair of tupleList.
        /// </summary>
        private async Task CreateFeatureCollection(List<SolvarixFeaturePair> tupleList, FeatureExportMode mode)
        {
            // ADD and UPDATE stamp the user's id into metadata, so the user is loaded on the first
            // call and reused by every later call on this instance.
            if (this.currentUser == null)
                this.currentUser = await this.localMaps.GetCurrentUser();

            foreach (var pair in tupleList)
            {
                // Without a parseable SolvarixGuid a fresh id is used, which fits only ADD; for
                // UPDATE and DELETE it is logged, yet processing still continues with the new id.
                Guid guid;
                if (!Guid.TryParse(pair.GisModel.SolvarixGuid, out guid))
                {
                    guid = Guid.NewGuid();
                    if (mode == FeatureExportMode.UPDATE ||
                        mode == FeatureExportMode.DELETE)
                        this.diagnostics.CommonDiagnostics(
                            "CreateSingleCollection",
                            "Guid missing for export type changed or deleted",
                            DiagnosticsLevel.UNUSUAL);
                }

                // The geometry comes from the paired graphic, or from the record's first graphic
                // when none was paired. Records without resolvable geometry are skipped, so their
                // pair keeps a null Feature.
                BaseGraphicModel graphicModel = pair.GraphicModel ?? this.GetFirstGraphic(pair.GisModel.SolvarixGraphicIdList);
                if (graphicModel == null)
                {
                    this.diagnostics.CommonDiagnostics(
                        "CreateSingleCollection",
                        "no geometry there for " +
                        pair.GisModel.SolvarixGuid, DiagnosticsLevel.UNUSUAL);
                    continue;
                }

                // The fallback graphic is stored back into the pair so that DeleteFeature can
                // later set that graphic's status to SAVED.
                if (pair.GraphicModel == null)
                    pair.GraphicModel = graphicModel;

                // Item1 supplies the metadata and Item2 the geometry; a null result skips the pair
                // like a missing graphic does.
                var parsed = this.GetFeatureMetadata(graphicModel, pair.GisModel);
                if (parsed == null)
                {
                    this.diagnostics.CommonDiagnostics(
                        "CreateSingleCollection",
                        "no geometry or metadata for " +
                        pair.GisModel.SolvarixGuid, DiagnosticsLevel.UNUSUAL);
                    continue;
                }

                var feature = new MapFeature
                {
                    Id = guid,
                    Metadata = parsed.Item1
                };

                // DELETE features carry only the id and metadata with the deleted flag, with no
                // geometry or properties. ADD adds geometry, properties, the new flag and the
                // collecting user. UPDATE adds geometry, properties and the updating user.
                switch (mode)
                {
                    case FeatureExportMode.DELETE:
                        feature.Metadata.Add(this.isDeletedKey, true);
                        break;

                    case FeatureExportMode.ADD:
                        feature.Geometry = parsed.Item2;
                        // Properties are fetched after Id and Metadata are set, because the
                        // feature itself is passed in.
                        feature.Properties = await this.GetFeatureProperties(
                            feature,
                            pair.GisModel);
                        feature.Metadata.Add(this.isNewKey, true);
                        feature.Metadata.Add(this.collectedByKey, this.currentUser.Id);
                        break;

                    case FeatureExportMode.UPDATE:
                        feature.Geometry = parsed.Item2;
                        feature.Properties = await this.GetFeatureProperties(
                            feature,
                            pair.GisModel);
                        feature.Metadata.Add(this.updatedByKey, this.currentUser.Id);
                        break;

                    default:
                        break;
                }  // switch type

                // The feature is attached before the eTag checks, so those checks only log and
                // never keep a pair from getting its Feature.
                pair.Feature = feature;

                // An UPDATE pair is expected to hold a stored eTag and the other modes are not. A
                // stored eTag always logs, a second message follows for ADD or DELETE, and an
                // UPDATE without one logs its own message.
                if (!string.IsNullOrEmpty(pair.GisModel.SolvarixETag))
                {
                    this.diagnostics.CommonDiagnostics(
                        string.Format(
                            "add eTag disabled: {0} : {1}",
                            pair.GisModel.SolvarixId,
                            pair.GisModel.SolvarixETag), DiagnosticsLevel.UNUSUAL);
                    if (mode != FeatureExportMode.UPDATE)
                        this.diagnostics.CommonDiagnostics(
                            "CreateSingleCollection",
                            string.Format(
                                "eTag false available for new or changed feature {0}",
                                feature.Id), DiagnosticsLevel.UNUSUAL);
                }
                else
                {
                    if (mode == FeatureExportMode.UPDATE)
                        this.diagnostics.CommonDiagnostics(
                            "CreateSingleCollection",
                            string.Format(
                                "mandatory eTag missing for {0}",
                                feature.Id), DiagnosticsLevel.UNUSUAL);
                }
            }  // for each gis
        }

        /// <summary>
        /// Returns true only after the server accepted the delete and the local records were
        /// updated. It dereferences pair.Feature and casts its Id to Guid, so the pair must already
        /// hold a Feature built by CreateFeatureCollection.
        /// </summary>
        private async Task<bool> DeleteFeature(SolvarixFeaturePair pair)
        {
            // The lookup by id asks for up to 1000 features in global coordinates; only the
            // returned eTags are used.
            var queryResult =
                await this.featureService.GetAllFeatures(
                    this.projectId,
                    this.CreateIdQuery((Guid)pair.Feature.Id),
                    1000,
                    CoordinateType.Global
                );

            // The collection is built up front but is sent only once both checks below pass.
            FeatureCollection deleteCollection = this.CreateSingleCollection(FeatureExportMode.DELETE);

            // A failed lookup and an empty eTag set are treated alike: the feature counts as
            // absent and nothing is sent.
            if (queryResult.IsSuccessStatusCode == false ||
                queryResult.FeatureCollection.ETags.Count == 0)
            {
                this.diagnostics.CommonDiagnostics("FeatureServiceWorker", "Feature to delete does not exist: " + pair.GisModel.SolvarixGuid, DiagnosticsLevel.UNUSUAL);
                return false;
            }

            // here we check the delta saved to preserve changes by the web client if any.
            string recentETag = queryResult.FeatureCollection.ETags.Values.First();
            // Deletion goes ahead only when the locally stored eTag equals the server's current
            // one; a mismatch, or no stored eTag, means the server copy changed since the last sync
            // or is unknown here, so the feature is kept and false is returned.
            if (string.Equals(pair.GisModel.SolvarixETag, recentETag) == false)
            {
                this.diagnostics.CommonDiagnostics("FeatureServiceWorker", "Feature to delete has different eTag: " + pair.GisModel.SolvarixETag + " : " + recentETag, DiagnosticsLevel.UNUSUAL);

                return false;
            }

            deleteCollection.Features.Add(pair.Feature);

            // The delete request holds just this one feature, built in DELETE mode with its
            // deleted flag.
            var httpResponse = await this.featureService.Delete(this.projectId, deleteCollection);

            if (httpResponse.IsSuccessStatusCode == false)
            {
                this.diagnostics.CommonDiagnostics("FeatureServiceWorker", string.Format("delete of {0} returned http:{1}", pair.GisModel.SolvarixGuid, httpResponse.HttpStatusCode), DiagnosticsLevel.UNUSUAL);
                return false;
            }

            // Local statuses change only after the server reports success, so a failed delete
            // leaves the records as they were for another attempt.
            pair.GisModel.SolvarixDeleted = GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_EXPORTED;

            if (pair.GraphicModel != null)
                pair.GraphicModel.GraphicsStatusModes = GraphicsStatusModes.SAVED;

            return true;

        }

        /// <summary>
        /// Chooses which fields and metadata keys CreateFeatureCollection sets on each feature.
        /// </summary>
        private enum FeatureExportMode
        {
            ADD,

            UPDATE,

            DELETE
        }
    }
}
