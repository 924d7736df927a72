/*
 * Clears downloaded project folders from the Connect cache, and turns a local project's pdt file
 * into a template unv file before the project is created on Connect. CreateSolvarixProjectModel
 * checks the pdt path and calls CreateTemplateUnv. It then reports 0.9 progress and awaits
 * CreateProjectOnConnectAsync with the same callback. CreateTemplateUnv splits the pdt into a new
 * temp folder and keeps the .pdn output. It reads coordinate system data from that file and writes
 * $Template.unv into MySolvarixDir. The temp folder and the .pdn are deleted whether it succeeds,
 * fails or throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Connect.Client.Models;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.unv;
using Brimeto.Solvarix.Storage;
using Brimeto.Connect.Client;
using Brimeto.Connect;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Sync;

using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    /// <summary>
    /// Implementation of IRepository
    /// </summary>
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        #region IRepository Method

        /// <summary>
        /// Clean Cache Folder Brimeto Connect Downloaded pbn Project folders
        /// </summary>
        public void CleanUpCache()
        {
            // Only subdirectories are removed; files lying directly in BrimetoConnectDir stay.
            var dirs = Directory.GetDirectories(folderProvider.BrimetoConnectDir);

            for (int i = 0; i < dirs.Count(); i++)
            {
                // Each folder is deleted recursively; if one delete throws, the loop stops and the
                // remaining folders stay.
                Directory.Delete(dirs[i], true);
            }
        }

        /// <summary>
        /// Create Solvarix Project
        /// </summary>
        /// <param name="solvarixProjectModel"></param>
        /// <param name="progressChanged"></param>
        /// <param name="createReport"></param>
        /// <param name="uploadOptionModel"></param>
        /// <returns></returns>
        public async Task<CreationStatus> CreateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double>? progressChanged, bool createReport, UploadOptionModel? uploadOptionModel = null)
        {
            // A null or empty path returns the same FailedProcessor status as a failed template
            // step, so callers cannot tell the two apart.
            if (string.IsNullOrEmpty(solvarixProjectModel.PdtFilePath))
                return CreationStatus.FailedProcessor;

            // Makeing template unv file from the pdt's pdn, then the project goes up to Connect
            if (!CreateTemplateUnv(solvarixProjectModel))
                return CreationStatus.FailedProcessor;

            // Progress jumps to 0.9 once the local template exists, and the callback is passed on
            // to the Connect step.
            progressChanged?.Invoke(0.9);

            return await CreateProjectOnConnectAsync(solvarixProjectModel, uploadOptionModel, progressChanged);
        }

        /// <summary>
        /// Create the template unv file from the project's pdt file
        /// </summary>
        /// <param name="cloudModel"></param>
        /// <returns></returns>
        private bool CreateTemplateUnv(SolvarixProjectModel cloudModel)
        {
            string? PdtFileName__Path = null;
            // A GUID-named folder under TempPath keeps the split output of one run apart from any
            // other run.
            var FoldNewName = Path.Combine(folderProvider.TempPath, Guid.NewGuid().ToString());


            try
            {
                Directory.CreateDirectory(FoldNewName);
                // create multiple files from a pdt file
                var outputFile = new OneFile(diagnostics).One2Many(cloudModel.PdtFilePath, new List<string> { ".pdn" }, FoldNewName, null);
                // A null or empty result counts as a failed split; the finally block still removes
                // the temp folder.
                if ((outputFile == null) || (outputFile.Count == 0))
                    return false;

                foreach (var file in outputFile)
                {
                    var ext = Path.GetExtension(file);
                    if (string.IsNullOrEmpty(ext))
                        ext = string.Empty;

                    // The match is case-sensitive, so a ".PDN" file would be deleted. With several
                    // .pdn files the last one wins, and the earlier ones go when the folder is
                    // deleted.
                    if (ext.Equals($".pdn"))
                        PdtFileName__Path = file;
                    else
                    {
                        if (!string.IsNullOrEmpty(file))
                            File.Delete(file);
                    }
                }

                if (string.IsNullOrEmpty(PdtFileName__Path))
                    return false;

                if (!System.IO.File.Exists(PdtFileName__Path))
                    return false;

                // Deserialize data for UNV from PDN, and make an UNV file
                UNVPDTData? uNVPDTData = new UNVPDTData();
                // The object is passed by ref and may be replaced, which is why it is checked for
                // null afterwards.
                solvarixFileManager.DeserializeDataForUNV(PdtFileName__Path, ref uNVPDTData);

                // The default comment is written into the caller's model before the null check, so
                // the model is changed even when this method returns false.
                if (string.IsNullOrEmpty(cloudModel.SolvarixProjectLocalModel.Comment))
                    cloudModel.SolvarixProjectLocalModel.Comment = "auto generated from field";

                if (uNVPDTData == null)
                    return false;

                // int.Parse throws on a non-numeric ZoneGroupID or DatumID. The exception leaves
                // the method after the finally cleanup instead of returning false.
                var unv = new UnvReadWrite
                {
                    ZoneGroup = new csmZoneGroup
                    {
                        zoneGroupName = uNVPDTData.ZoneGroup,
                        zoneGroupSystemId = int.Parse(uNVPDTData.ZoneGroupID)
                    },
                    Zone = new csmZone
                    {
                        zoneName = uNVPDTData.Zone,
                        zoneSystemId = uNVPDTData.ZoneID
                    },
                    Datum = new csmDatum
                    {
                        datumName = uNVPDTData.Datum,
                        datumSystemId = int.Parse(uNVPDTData.DatumID)
                    },
                    TemplateName = uNVPDTData.TemplateName,
                    DescriptionComments = cloudModel.SolvarixProjectLocalModel.Comment
                };

                // A geoid is set only when both its name and its ID are present; otherwise the unv
                // carries none.
                if (!string.IsNullOrEmpty(uNVPDTData.Geoid))
                {
                    if (!string.IsNullOrEmpty(uNVPDTData.GeoidID))
                    {
                        unv.Geoid = new csmGeoid
                        {
                            geoidName = uNVPDTData.Geoid,
                            geoidSystemId = int.Parse(uNVPDTData.GeoidID),
                        };
                    }
                }

                // Making Unv parameters
                unv.SetHeaderParameter();

                //Makeing template unv file
                unv.WriteUnv(Path.Combine(folderProvider.MySolvarixDir, "$Template.unv"));
            }
            finally
            {
                // Runs on every exit, including the early false returns and exceptions.
                if (!string.IsNullOrEmpty(PdtFileName__Path))
                    File.Delete(PdtFileName__Path);

                // The recursive delete also removes any other split output that was not deleted
                // above.
                Directory.Delete(FoldNewName, true);
            }

            // Reached only after WriteUnv has finished without an exception.
            return true;
        }

        #endregion

    }
}
