/*
 * Station types 0-8 plus STATIONTYPE_UNKNOWN at -1. An unassigned field holds 0 and so reads as
 * STATIONTYPE_REFOBS, not as unknown.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum StationFlags
    {
        STATIONTYPE_UNKNOWN = -1,
        STATIONTYPE_REFOBS = 0,
        STATIONTYPE_FREE = 1,
        STATIONTYPE_SETCHECK = 2,
        STATIONTYPE_COORD = 3,
        STATIONTYPE_PLACE = 4,
        STATIONTYPE_MAKECHECK = 5,
        STATIONTYPE_TRAVFORE = 6,
        STATIONTYPE_TRAVBACK = 7,
        STATIONTYPE_PADEMPTY = 8
    }
}
