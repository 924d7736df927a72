using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class StoreWrapper
    {
        /// <summary>
        /// Records the coordinate system now chosen (system, zone, datum, geoid and the geodetic
        /// library switch), the way SaveProjectReductionTypes records the reduction type.
        /// </summary>
        public void SaveCoordinateSystemChanges()
        {
            var pkg = new configurationUpdatePackage();
            pkg.CoordSys_Include = true;
            pkg.CoordSys_UseSolvarixProjection = coordinateSystemManager.UseSolvarixProjection;
            pkg.CoordSys_UseBrimetoGeodeticLibrary = coordinateSystemManager.UseBrimetoGeodeticLibrary;
            pkg.CoordSys_gpspresetselected = gnssSettingManager.gpspresetselected;
            pkg.CoordSys_SystemSelected = gnssSettingManager.Survey_SystemSelected;
            pkg.CoordSys_ZoneSelected = gnssSettingManager.Survey_ZoneSelected;
            pkg.CoordSys_DatumSelected = gnssSettingManager.Survey_DatumSelected;
            pkg.CoordSys_GeoidSelected = gnssSettingManager.Survey_GeoidSelected;
            pkg.CoordSys_brimetobin = gnssSettingManager.Survey_SystemCSIB;
            Recorder.Add(recorderitemtype.configpack_update, pkg, -1);
        }

        /// <summary>
        /// Records that the graphic uses newNode where it used originalNode.
        /// </summary>
        public void AddGFXnodereplaced(int originalNode, int newNode, int graphicIndex)
        {
            Recorder.AddGfxNodeReplaced(graphicIndex, originalNode, newNode, Store);
        }

        /// <summary>
        /// Records that the nodes from startnodeindex on and the bounds of their graphics were
        /// worked out again.
        /// </summary>
        public void AddRecalculatedNodesandBounds(int startnodeindex)
        {
            Recorder.AddRecalculatedNodesandBounds(startnodeindex, Store);
        }
    }
}
