namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// Distance units. METRES, FEET (international foot) and USFEET (US survey foot) are 0, 1 and 2.
    /// Members are the names the code reads.
    /// </summary>
    public enum DistUnitType
    {
        METRES = 0,
        // The survey statics of a project file hold the unit by name (ini|HorizontalUnits=Feet) and
        // are read with Enum.TryParse, so the names those files spell stay.
        Meters = METRES,
        FEET = 1,
        Feet = FEET,
        USFEET = 2,
        Inches = 3,
        NotSet = 4,
        Undefined = 5,
        CENTIMETERS = 6,
        MilesStatuteNoFraction = 7,
        Miles = 8,
        ConversionToFoot = 9,
        Metric = 10,
        INTL_METER = 11,
        GRID = 12,
        USMileFeet = 13,
        Grad = 14,
        Link = 15,
        UsSurveyInches = 16,
        InternationalFeetAndInches = 17,
        Degrees = 18,
        FootGB = 19,
    }
}
