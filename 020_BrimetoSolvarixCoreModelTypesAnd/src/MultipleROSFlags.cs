/*
 * Two validity bits, angle 1 and distance 2; combined with OR they give 3.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum MultipleROSflags
    {
        ROS_ValidAngle = 1,
        ROS_ValidDistance = 2
    }
}
