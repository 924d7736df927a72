/*
 * Helpers for the feature worker that build an empty feature collection, copy attributes into a
 * dictionary, build a query that filters on one id, and create a thumbnail next to an image.
 * CreateSingleCollection reads the project's global CRS id from the shared ProjectDataContainer
 * and logs a diagnostic when that id is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Base;
using FenraLor.Features.API;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public partial class FeatureServiceWorker : ProjectDataWorkerBase
    {
        private FeatureCollection CreateSingleCollection(FeatureExportMode collectionType)
        {
            var featureCollection = new FeatureCollection();
            // Only the default collection type and UPDATE get ETags and a CRS; any other type
            // returns a bare, empty collection.
            if (collectionType != default(FeatureExportMode) && collectionType != FeatureExportMode.UPDATE)
            {
                return featureCollection;
            }

            featureCollection.ETags = new Dictionary<Guid, string>();
            // A missing CRS id does not stop the build: the collection is still returned with
            // ETags set but no Crs.
            if (!string.IsNullOrEmpty(ProjectDataContainer.ProjectInfoModel.GlobalCrsId))
            {
                featureCollection.Crs = new NamedCRS
                {
                    Properties = new Property
                    {
                        Name = ProjectDataContainer.ProjectInfoModel.GlobalCrsId
                    }
                };
            }
            else
            {
                diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker),
                    "CreateSingleCollection: GlobalCrsId missing!", default(DiagnosticsLevel));
            }

            return featureCollection;
        }

        /// <summary>
        /// Keys already in target keep their values; only keys absent from target are copied from
        /// source.
        /// </summary>
        private void MergeMissingAttributes(IDictionary<string, object> source, IDictionary<string, object> target)
        {
            foreach (var keyValuePair in source)
            {
                if (!target.ContainsKey(keyValuePair.Key))
                {
                    target.Add(keyValuePair);
                }
            }
        }

        private Query CreateIdQuery(Guid id)
        {
            return new Query
            {
                Filter = new Clause[1]
                {
                    new FilterCondition
                    {
                        // Matches on the "id" field using the default operator, with the Guid in
                        // its string form as the operand.
                        Field = "id",
                        Operator = default(FilterConditionOperator),
                        Operand = id.ToString()
                    }
                }
            };
        }

        private string CreateThumbnail(string imagePath, bool thumbnailOption)
        {
            // For example, "C:\img\photo.jpg" gives "C:\img\photo_thumb.jpg", in the same folder
            // with the same extension.
            var thumbnailPath = Path.Combine(Path.GetDirectoryName(imagePath), Path.GetFileNameWithoutExtension(imagePath)) + "_thumb" +
                       Path.GetExtension(imagePath);
            // Returns null when the handler reports that no thumbnail was created.
            return thumbnailHandler.CreateThumbnail(thumbnailOption, imagePath, thumbnailPath) ? thumbnailPath : null;
        }
    }
}
