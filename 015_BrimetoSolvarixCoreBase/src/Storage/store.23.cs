using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Pdt11;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Empties the store: recording, node, graphic and construction lists, focus, spatial
        /// index and the open project's containers. The point system stays; it is replaced when
        /// the next project is read.
        /// </summary>
        public void Clear()
        {
            WRAP.Clear();
            WRAP.NODE_ClearAllLists();
            WRAP.GFX_ClearList();
            WRAP.CNST_ClearList();
            spatialNodeIndex.Clear();
            killfocus();
            M21Result.Clear();
            lastgfxrendered = -1;
            LastNodeRendered = -1;
            ProjectDataContainer = null;
            ProjectInfoModel = null;
            templateController = null;
        }

        /// <summary>
        /// Names the opened project and forgets what was drawn of the previous one, so the map
        /// draws every node and graphic of this project again.
        /// </summary>
        private void SetProjectNameAndResetExtents(string projectName)
        {
            iface.ProjectName = projectName;
            lastgfxrendered = -1;
            LastNodeRendered = -1;
        }

        /// <summary>
        /// Creates a new project from the named template as MySolvarixDir/projectName.pdt (project
        /// file, _INFO.xml and the project's copy of the template) with the coordinate system, area
        /// reduction and map source now chosen. The store itself is not changed; the project is
        /// opened with LoadSurvey.
        /// </summary>
        public async Task CreateEmptyProject(string projectName, string templateName, string comments, string tags)
        {
            PdtFileWorker pdtFileWorker = new PdtFileWorker(diagnostics, folderProvider, projectName, folderProvider.MySolvarixDir);
            await pdtFileWorker.CreateNew(templateName, comments, tags, WMSConfigSource,
                gnssSettingManager.Survey_SystemSelected, gnssSettingManager.Survey_ZoneSelected,
                gnssSettingManager.Survey_DatumSelected, gnssSettingManager.Survey_GeoidSelected,
                csMgr.areaReductionHeight, csMgr.areaHeightReductionType, csMgr.UseBrimetoGeodeticLibrary,
                gnssSettingManager.Survey_SystemCSIB, csMgr.projectionreductionType, null);
        }
    }
}
