using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public partial class escode
    {
        public bool OKtoEndSectionReplace
        {
            get
            {
                int requiredPoints = GetRemainingNodesforGFx(CurrentGraphic);
                // A positive count from GetRemainingNodesforGFx makes the graphic type decide. Only arcs and circles may
                // end the section then, and only while none of their points is placed (RemainingNodes still equals that
                // count, as commitOnEndClose asks); any other graphic returns false.
                if (requiredPoints > 0)
                {
                    EscodeType graphic = CurrentGraphic;
                    if (graphic == EscodeType.Arc || graphic == EscodeType.Circle)
                        return RemainingNodes == requiredPoints;
                    return false;
                }

                // With no count from GetRemainingNodesforGFx, the feature type sets the minimum. Lines and areas need at
                // least two placed points, and every other feature needs one.
                EscodeFeature feature = definition.FeatureType;
                if (feature == EscodeFeature.Line || feature == EscodeFeature.Area)
                    return PointsPlaced >= 2;
                return PointsPlaced >= 1;
            }
        }
    }
}
