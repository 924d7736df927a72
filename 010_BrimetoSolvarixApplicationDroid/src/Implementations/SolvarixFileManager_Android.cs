/*
 * Fills a caller-supplied UNV data object from the survey file at the given path, using a
 * surveyreader with a new store built over a new Solvarix instance.
 */
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Storage.Pdt11;
using PdnWorker = Brimeto.Solvarix.Storage.Pdt11.PdnWorker;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public class SolvarixFileManager_Android : ISolvarixFileManager
    {
        public void DeserializeDataForUNV(string path, ref UNVPDTData unvData)
        {
            // A fresh store is made on each call, so nothing is shared between reads.
            var storeObject = new store(new Brimeto.Solvarix.Core.Base.Solvarix());

            var surveyReader = new surveyreader(path);
            // The file is always read as the current format whatever its actual version.
            surveyReader.ReadSurveyForUNVData(storeObject, ref unvData, PdnWorker.PdnVersion.CurrentVersion);
        }
    }
}
