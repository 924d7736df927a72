/*
 * Declares reading single byte, float and boolean values for a survey.
 */
namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface ISurveyReader
    {
        byte ReadByte();
        float ReadFloat();
        bool ReadBoolean();
    }
}
