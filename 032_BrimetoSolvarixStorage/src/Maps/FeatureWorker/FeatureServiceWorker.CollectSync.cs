/*
 * Works through locally pending feature changes and turns image values into download links.
 * CollectSyncContainer asks Update for the pending new, changed and deleted feature pairs, then
 * hands each pair to AddFeature, ChangeFeature or DeleteFeature in that order, reporting progress
 * at 50, 60, 70 and 80. GetGisModelValue splits a string value on '|' and passes each part to
 * UploadGeneratedImage. UploadGeneratedImage uploads the local file and its thumbnail and writes
 * the links into the shared result dictionary under the value's name.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.STDM;
using StdmConfigurationModel = Brimeto.Solvarix.Storage.STDM.StdmConfigurationModel;
using Polygon = FenraLor.Features.API.Polygon;
using Brimeto.Solvarix.Storage.Base;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public partial class FeatureServiceWorker : ProjectDataWorkerBase
    {
        private enum FeatureChangeType
        {
            New = 0,
            Changed = 1,
            Deleted = 2,
        }

        #region GenerateSyncContainer

        public async Task<bool> CollectSyncContainer(ProjectDataContainer container, Action<double> progress = null)
        {
            // The current user and the container are stored on the worker before
            // CheckConfiguration runs; if the check fails, false is returned and no progress is
            // reported at all.
            currentUser = await localMaps.GetCurrentUser();
            var hasChanges = false;
            ProjectDataContainer = container;
            if (!await CheckConfiguration())
                return false;

            try
            {
                // Update yields the pending pairs in three lists; progress 50 marks that
                // collection is done, before any feature is sent.
                var unSyncedDataContainer = await Update(container);
                progress?.Invoke(50);

                // When all three lists are empty, the method returns true at once and never
                // reports 70 or 80.
                if (unSyncedDataContainer.NewFeatures.Any() ||
                    unSyncedDataContainer.ChangedFeatures.Any() ||
                    unSyncedDataContainer.DeletedFeatures.Any())
                {
                    if (unSyncedDataContainer.NewFeatures.Any())
                    {
                        foreach (var featurePair in unSyncedDataContainer.NewFeatures)
                        {
                            // hasChanges becomes true as soon as any add, change or delete reports
                            // success; a false result does not stop the loop.
                            if (await AddFeature(featurePair))
                                hasChanges = true;
                        }
                    }

                    progress?.Invoke(60);
                    if (unSyncedDataContainer.ChangedFeatures.Any())
                        foreach (var featurePair in unSyncedDataContainer.ChangedFeatures)
                        {
                            if (await ChangeFeature(featurePair))
                                hasChanges = true;
                        }
                    progress?.Invoke(70);

                    if (unSyncedDataContainer.DeletedFeatures.Any())
                        foreach (var featurePair in unSyncedDataContainer.DeletedFeatures)
                        {
                            if (await DeleteFeature(featurePair))
                                hasChanges = true;
                        }
                }
                else
                    return true;
            }
            catch (Exception e)
            {
                // An exception skips the remaining loops; it is logged, and the method still
                // reports 80 and returns whatever hasChanges held so far.
                diagnostics.CommonDiagnostics(e, nameof(FeatureServiceWorker));
            }
            progress?.Invoke(80);
            return hasChanges;
        }

        private async Task GetGisModelValue(GisRecordValueModel value, bool initialized, IDictionary<string, object> result)
        {
            // The explicit cast means value must be a GisRecordValueStringModel; any other model
            // type throws InvalidCastException.
            GisRecordValueStringModel stringValue = (GisRecordValueStringModel)value;
            var s = stringValue.Value;
            List<string> referenceIds = new List<string>();
            // For example "a.jpg|b.jpg" uploads two images under the same name, and their links are
            // sent in one value separated by '|' in the same order.
            if (s.Contains('|'))
            {
                string[] splitted =
                    s.Split('|');
                referenceIds.AddRange(splitted.ToList());
            }
            else
            {
                referenceIds.Add(s);
            }
            // Parts are uploaded one after another, so links in result keep the order of the
            // parts; empty parts, as in "a.jpg||b.jpg", are skipped by UploadGeneratedImage.
            foreach (var referenceId in referenceIds)
            {
                await UploadGeneratedImage(referenceId, stringValue.Name, initialized, result);
            }
        }
        #endregion

        #region Internals Functions & Methods

        /// <summary>
        /// Adds the image's download link to result under name, after a '|' when the name already
        /// holds a link; empty references are ignored.
        /// </summary>
        private async Task UploadGeneratedImage(string imageValue, string name, bool initialized, IDictionary<string, object> result)
        {
            if (string.IsNullOrEmpty(imageValue))
                return;

            // The path is built for every value but is read only for local files, because "http"
            // values return before it is used.
            var imageFileName = Path.Combine(folderProvider.GetProjectMediaFolder(projectName), imageValue);
            // A value that already starts with "http" is added unchanged and nothing is uploaded.
            if (imageValue.StartsWith("http"))
            {
                result[name] = result.TryGetValue(name, out var links) ? links + "|" + imageValue : imageValue;
                return;
            }
            else if (!File.Exists(imageFileName))
            {
                // A missing local file is logged and leaves result unchanged for this part.
                diagnostics.CommonDiagnostics($"Image file does not exist: {imageFileName}");
                return;
            }

            // A new Guid is passed for every image, and it appears in the log when no reference or
            // no upload URL comes back.
            var uploadRef = Guid.NewGuid();
            var imageReferenceModel = await localMaps.CreateImageRef(projectId, uploadRef);
            if (imageReferenceModel != null &&
                !string.IsNullOrEmpty(imageReferenceModel.UploadUrl))
            {
                var successOne = await localMaps.UploadImage(imageFileName, imageReferenceModel.UploadUrl);
                // Example: parts "a.jpg" and "b.jpg" uploading to download links L1 and L2 leave
                // result[name] as "L1|L2"; a failed upload is logged and adds nothing, but the
                // thumbnail step still runs.
                if (successOne)
                    result[name] = result.TryGetValue(name, out var links) ? links + "|" + imageReferenceModel.DownloadUrl : imageReferenceModel.DownloadUrl;
                else
                    diagnostics.CommonDiagnostics($"Upload image \"{imageFileName}\" not successful!");

                // The thumbnail is created even when no thumbnail URL is given; the local
                // thumbnail file is deleted only after an upload attempt, and that upload's result
                // is not checked.
                var minFileName = CreateThumbnail(imageFileName, initialized);
                if (!string.IsNullOrEmpty(imageReferenceModel.ThumbnailUploadUrl))
                {
                    await localMaps.UploadImage(minFileName, imageReferenceModel.ThumbnailUploadUrl);
                    File.Delete(minFileName);
                }
            }
            else
                diagnostics.CommonDiagnostics($"UploadRef for image not generated: {uploadRef}:{imageValue}");
        }
        #endregion
    }
}
