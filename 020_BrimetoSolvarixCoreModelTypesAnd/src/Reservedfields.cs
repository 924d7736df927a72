using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum Reservedfields
    {
        /// <summary>
        /// User fields are numbered below 100. Reserved fields begin at ReservedFieldLimit, so
        /// FlagField is 100 and ReservedTimefield is 105.
        /// </summary>
        ReservedFieldLimit = 100,
        FlagField = ReservedFieldLimit, // Flags..
        Graphicsfield = ReservedFieldLimit + 1, // Graphics
        GlobalIndexfield = ReservedFieldLimit + 2, // global index for DB record for aliasing/linking table
        Indexfield = ReservedFieldLimit + 3, // index increments within graphics
        ReservedDatefield = ReservedFieldLimit + 4, // Date
        ReservedTimefield = ReservedFieldLimit + 5 // Time
    }
}
