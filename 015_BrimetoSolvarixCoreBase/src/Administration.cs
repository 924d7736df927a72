using System;
using System.IO;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Base
{
    /// <summary>
    /// Project administration of the engine: finds projects whose last session ended without a
    /// save. Such a project has changes in its recording (&lt;project&gt;.rec, started again by each
    /// save) next to its .pdt; the recording can be replayed over the .pdt it started from
    /// (store.LoadSurvey with the recording as repair name).
    /// </summary>
    public class Administration : IAdministration
    {
        public RepairTestResult TestIfRepairIsRequired(SolvarixProjectModel solvarixProjectModel, out string repairName, bool withUi)
        {
            repairName = string.Empty;
            if (solvarixProjectModel == null)
            {
                return RepairTestResult.DoNotRepair;
            }
            string name = string.IsNullOrEmpty(solvarixProjectModel.PdtFilePath) ? solvarixProjectModel.Name : solvarixProjectModel.PdtFilePath;
            return TestIfRepairNeeded(name, ref repairName, withUi);
        }

        /// <summary>
        /// filename is a project name (in the projects folder) or a .pdt path. Repair when its
        /// recording exists, is readable and was started from the .pdt as it is now (same size and
        /// last write time); RepairNotAvailable when a recording is there but does not fit; otherwise
        /// DoNotRepair. repairname gets the recording's path when a repair is possible.
        /// </summary>
        public RepairTestResult TestIfRepairNeeded(string filename, ref string repairname, bool withUI)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return RepairTestResult.DoNotRepair;
            }

            string pdtFile = filename;
            if (!Path.IsPathRooted(pdtFile))
            {
                var folderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
                pdtFile = Path.Combine(folderProvider.MySolvarixDir, filename);
            }
            if (!pdtFile.EndsWith(".pdt", StringComparison.OrdinalIgnoreCase))
            {
                pdtFile += ".pdt";
            }

            string recFile = Path.ChangeExtension(pdtFile, ".rec");
            if (!File.Exists(recFile))
            {
                return RepairTestResult.DoNotRepair;
            }

            var info = new recordinginfo(recFile);
            if (info.recordversion != recordinginfo.RECORDVERSION || !File.Exists(pdtFile))
            {
                return RepairTestResult.RepairNotAvailable;
            }
            // A recording that holds no change since its session start (every save starts one)
            // has nothing to replay.
            if (new recorder().TestAnyRecording(recFile) == 0)
            {
                return RepairTestResult.DoNotRepair;
            }

            var pdt = new FileInfo(pdtFile);
            DateTime written = pdt.LastWriteTime;
            DateTime recorded = info.survey_lastwriteDT;
            bool sameFile = (ulong)pdt.Length == info.survey_filesize
                && written.Year == recorded.Year && written.Month == recorded.Month && written.Day == recorded.Day
                && written.Hour == recorded.Hour && written.Minute == recorded.Minute && written.Second == recorded.Second;
            if (!sameFile)
            {
                return RepairTestResult.RepairNotAvailable;
            }

            repairname = recFile;
            return RepairTestResult.Repair;
        }
    }
}
