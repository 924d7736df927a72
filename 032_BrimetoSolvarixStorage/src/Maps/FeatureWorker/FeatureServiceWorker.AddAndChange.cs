/*
 * Keeps one local feature in step with the remote feature service. AddFeature posts the feature as
 * new and ChangeFeature patches an existing one. Each first looks the feature up by its id and
 * hands the work to the other method when the lookup disagrees with the chosen operation. After a
 * successful write, both read the feature back, store its first returned tag in the GIS model,
 * clear the deletion status and mark any graphic model as Resource. Failures are logged through
 * diagnostics and returned as false rather than thrown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Types;
using FenraLor.Features.API;
using FenraLor.Features.SDK;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
	public partial class FeatureServiceWorker : ProjectDataWorkerBase
	{
		/// <summary>
		/// Posts a new feature and stores the version tag read back afterwards. A feature whose tag
		/// the lookup already finds is routed to ChangeFeature instead of being posted twice.
		/// </summary>
		private async Task<bool> AddFeature(SolvarixFeaturePair feature)
		{
			// The same id query serves both the existence check and the read-back after the write,
			// each fetching up to 1000 results in local coordinates.
			Query query = CreateIdQuery(feature.Feature.Id.Value);
			FeatureCollectionResponse response = await featureService.GetAllFeatures(projectId, query, 1000, CoordinateType.Local);
			FeatureCollection changes = CreateSingleCollection(FeatureExportMode.ADD);
			if (response.IsSuccessStatusCode && response.FeatureCollection.ETags.Count > 0)
			{
				diagnostics.CommonDiagnostics("FeatureServiceWorker", "Feature to add \"new\" does already exist: " + feature.GisModel.SolvarixGuid);
				return await ChangeFeature(feature);
			}
			changes.Features.Add(feature.Feature);
			FeatureCollectionResponse postResponse = await featureService.Post(projectId, changes);
			if (!postResponse.IsSuccessStatusCode)
			{
				diagnostics.CommonDiagnostics("FeatureServiceWorker", $"add new feature {feature.GisModel.SolvarixGuid} returned http: {postResponse.HttpStatusCode}");
				return false;
			}
			// The post response is not used for the tag; a second lookup fetches the tag the
			// server now holds for the new feature.
			response = await featureService.GetAllFeatures(projectId, query, 1000, CoordinateType.Local);
			if (!response.IsSuccessStatusCode || response.FeatureCollection.ETags.Count == 0)
			{
				diagnostics.CommonDiagnostics("FeatureServiceWorker", "could not get back new feature: " + feature.GisModel.SolvarixGuid);
				return false;
			}
			// Only the first tag is kept, so if the id query returns several, the rest are
			// ignored.
			feature.GisModel.SolvarixETag = response.FeatureCollection.ETags.Values.First();
			feature.GisModel.SolvarixDeleted = GisStatusModes.None;
			if (feature.GraphicModel != null)
			{
				feature.GraphicModel.GraphicsStatusModes = GraphicsStatusModes.Resource;
			}
			return true;
		}

		private async Task<bool> ChangeFeature(SolvarixFeaturePair feature)
		{
			Query query = CreateIdQuery(feature.Feature.Id.Value);
			FeatureCollectionResponse response = await featureService.GetAllFeatures(projectId, query, 1000, CoordinateType.Local);
			// A failed lookup or an empty tag set is treated as "not on the server" and handed to
			// AddFeature, which in turn hands back here only when the lookup finds the feature's tag.
			if (!response.IsSuccessStatusCode || response.FeatureCollection.ETags.Count == 0)
			{
				diagnostics.CommonDiagnostics("FeatureServiceWorker", "Feature to change does not exist: " + feature.GisModel.SolvarixGuid);
				return await AddFeature(feature);
			}
			string text = response.FeatureCollection.ETags.Values.First();
			// Without a stored tag, the edit cannot be matched to a server version, so it is
			// refused instead of being patched.
			if (feature.GisModel.SolvarixETag == null)
			{
				diagnostics.CommonDiagnostics("FeatureServiceWorker", "Feature to change has no eTag: " + feature.GisModel.SolvarixETag + " : " + text);
				return false;
			}
			// A stored tag that differs from the server's shows that the server copy is no longer
			// the version this model last read, so the local edit is not applied.
			if (!feature.GisModel.SolvarixETag.Equals(text))
			{
				diagnostics.CommonDiagnostics("FeatureServiceWorker", "Feature to change has different eTag: " + feature.GisModel.SolvarixETag + " : " + text);
				return false;
			}
			// The server copy's metadata is merged into the outgoing feature's metadata before the
			// patch is built.
			MergeMissingAttributes(response.FeatureCollection.Features.First().Metadata, feature.Feature.Metadata);
			FeatureCollection changes = CreateSingleCollection(FeatureExportMode.UPDATE);
			changes.Features.Add(feature.Feature);
			// The patch carries the stored tag, keyed by feature id, naming the version the edit
			// was based on.
			changes.ETags.Add(feature.Feature.Id.Value, feature.GisModel.SolvarixETag);
			FeatureCollectionResponse patchResponse = await featureService.Patch(projectId, changes);
			if (!patchResponse.IsSuccessStatusCode)
			{
				diagnostics.CommonDiagnostics("FeatureServiceWorker", $"change of {feature.GisModel.SolvarixGuid} returned http:{patchResponse.HttpStatusCode}");
				return false;
			}
			response = await featureService.GetAllFeatures(projectId, query, 1000, CoordinateType.Local);
			if (!response.IsSuccessStatusCode || response.FeatureCollection.ETags.Count == 0)
			{
				diagnostics.CommonDiagnostics("FeatureServiceWorker", "could not get back changed feature: " + feature.GisModel.SolvarixGuid);
				return false;
			}
			// The read-back tag replaces the stored one, so the next ChangeFeature compares
			// against the version after this patch.
			feature.GisModel.SolvarixETag = response.FeatureCollection.ETags.Values.First();
			feature.GisModel.SolvarixDeleted = GisStatusModes.None;
			if (feature.GraphicModel != null)
			{
				feature.GraphicModel.GraphicsStatusModes = GraphicsStatusModes.Resource;
			}
			return true;
		}
	}
}
