/*
 * Numbers the position symbols from 0 to 22 with no gaps, across the blank line after
 * parallelsymbol too. Each member's value equals its place in the list, and there are 23 in all.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum PositionSymbols
    {
        Intersectionsymbol = 0,
        chainandoffsetsymbol = 1,
        walksymbol = 2,
        parallelsymbol = 3,

        bilaterationsymbol = 4,
        trilaterationsymbol = 5,
        normalsymbol = 6,
        freesymbol = 7,
        extendsymbol = 8,
        Cursorsymbol = 9,
        TotStnSymbol = 10,
        ResectionSymbol = 11,
        BearingSymbol = 12,
        TraverseSymbol = 13,
        GPSSymbol = 14,
        RoadwheelSymbol = 15,
        DGPSSymbol = 16,
        BackNodeSymbol = 17,
        VerifySymbol = 18,
        RotationSymbol = 19,
        InsertPointSymbol = 20,
        constructSymbol = 21,
        eccentricSymbol = 22
    }
}
