/*
 * Declares the template workspace status, of which Active is the only one, and the General, Length
 * and Angle number types.
 */
namespace Brimeto.Connect.Maps.Model
{
    public enum TemplateWorkspaceStatus
    {
        Active
    }

    public enum TemplateNumberType
    {
        General,
        Length,
        Angle
    }
}
