namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// Distance units. METRES, FEET (international foot) and USFEET (US survey foot) are 0, 1 and 2.
    /// Members are the names the code reads; where it reads one under several spellings, the other
    /// spellings stand for the same value.
    /// </summary>
    public enum DistUnitType
    {
        METRES = 0,
        Metres = METRES,
        Meters = METRES,
        meters = METRES,
        METER = METRES,
        Meter = METRES,
        Metre = METRES,
        Meter_unit = METRES,
        eMeter = METRES,
        vum = METRES,
        FEET = 1,
        Feet = FEET,
        Foot = FEET,
        InternationalFeet = FEET,
        IntFoot = FEET,
        INTLFT = FEET,
        eFootInternat = FEET,
        USFEET = 2,
        USFeet = USFEET,
        USfeet = USFEET,
        USFT = USFEET,
        USFoot = USFEET,
        UsSurveyFeet = USFEET,
        USSurveyFoot = USFEET,
        usSurveyFt = USFEET,
        eSurveyFootUS = USFEET,
        vusft = USFEET,
        Inches = 3,
        inches = Inches,
        inch = Inches,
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
