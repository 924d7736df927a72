/*
 * Names five actions as enum values, such as measuring a point or taking a picture.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum FunctionType
    {
        MeasurePoint,
        OpenIFeature,
        TakePicture,
        KeyReactGnss,
        KeyCameraTakePicture
    }
}
