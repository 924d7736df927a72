/*
 * Concrete projection model that carries two distance unit types, selected system, zone, datum and
 * geoid names, and an opaque byte array. Every value is stored as given with no cross-checks, so a
 * zone is accepted whatever system is selected. The strings and the byte array start null, and the
 * two DistUnitType fields start at that enum's default.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Projection
{
    public class TglProjectionPropertyModel : ProjectionPropertyModel
    {
        private DistUnitType baseDistanceUnitType;
        
        /// <summary>
        /// BaseDistanceUnitType
        /// </summary>
        public DistUnitType BaseDistanceUnitType { get => this.baseDistanceUnitType; set => this.baseDistanceUnitType = value; }
        
        /// <summary>
        /// Stored separately from BaseDistanceUnitType, so the two can differ, and no conversion
        /// between them happens here.
        /// </summary>
        private DistUnitType tglDistanceUnitType;
        
        /// <summary>
        /// TglDistanceUnitType
        /// </summary>
        public DistUnitType TglDistanceUnitType { get => this.tglDistanceUnitType; set => this.tglDistanceUnitType = value; }
        
        /// <summary>
        /// Like the zone, datum and geoid fields below, this is a free string with no check against
        /// any list of valid names.
        /// </summary>
        private string systemSelected;
        
        /// <summary>
        /// SystemSelected
        /// </summary>
        public string SystemSelected { get => this.systemSelected; set => this.systemSelected = value; }
        
        private string zoneSelected;
        
        /// <summary>
        /// ZoneSelected
        /// </summary>
        public string ZoneSelected { get => this.zoneSelected; set => this.zoneSelected = value; }
        
        private string datumSelected;
        
        /// <summary>
        /// DatumSelected
        /// </summary>
        public string DatumSelected { get => this.datumSelected; set => this.datumSelected = value; }
        
        private string geoidSelected;
        
        /// <summary>
        /// GeoidSelected
        /// </summary>
        public string GeoidSelected { get => this.geoidSelected; set => this.geoidSelected = value; }
        
        /// <summary>
        /// The setter stores the array reference itself, so later changes to the caller's array
        /// show up through this property.
        /// </summary>
        private byte[] brimetoSettings;
        
        /// <summary>
        /// BrimetoSettings
        /// </summary>
        public byte[] BrimetoSettings { get => this.brimetoSettings; set => this.brimetoSettings = value; }
    }
}
