/*
 * Gathers settings as public mutable fields with defaults, such as arc element sizes of 0.2 and
 * 0.05, a blend arc radius of 100 and a lastExtendIndex of -1. Fields without initialisers start
 * at 0, false or the enum's zero value.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class StoreManager
    {
        public ResidualDistributionType distributionOfResiduals;
        public int pointindex;
        public int LayerIndex;
        public int LineStyleIndex;
        public int AreaStyleIndex;
        public double arcelementsize = 0.2;
        public double arcelementsizemin = 0.05;
        public int arcpixelsize = 3;
        public bool blendautoradius = false;
        public double blendarcradius = 100;
        public double blendelementscale = 0.2;
        public bool confirm_graphic_deletion = true;
        public int blendendcaps = 1;
        public int lastExtendIndex = -1;
        /// <summary>
        /// Only DeleteNode_CheckDependents defaults to true; the other three DeleteNode flags start
        /// false.
        /// </summary>
        public bool DeleteNode_CheckDependents = true;
        public bool DeleteNode_CheckRecursive;
        public bool DeleteNode_Recalculate;
        public bool DeleteNode_WithVerify;
        public double scalefactor = 0.0;
        public bool zoomLevelChanged = false;
    }
}
