/*
 * Text size choices: seven scaled sizes (0-6) and four fixed point sizes (7-10). MaxValue aliases
 * Fixed12pt, so valid values run from 0 to 10.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum PNtextmode
    {
        Scaled0_05,
        Scaled0_1,
        Scaled0_2,
        Scaled0_4,
        Scaled0_6,
        Scaled0_8,
        Scaled1_0,
        Fixed8pt,
        Fixed9pt,
        Fixed10pt,
        Fixed12pt,

        MaxValue = Fixed12pt
    }
}
