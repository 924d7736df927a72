/*
 * Holds one shared string constant, the fixed file name "$Template.unv", for other code to
 * reference.
 */
namespace Brimeto.Solvarix.unv
{

    public static class UnvNames
    {
        public const string UnvTemplateFileName = "$Template.unv";
    }
}
