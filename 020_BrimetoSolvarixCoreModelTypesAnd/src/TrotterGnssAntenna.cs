/*
 * Antenna choices: Intern at 0 and four models at 1-4.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum TrotterGnssAntenna
    {
        Intern = 0,
        ASH111660 = 1,
        ASH111661 = 2,
        SPGARover = 3,
        Zephyr3Rover = 4
    }
}
