/*
 * Stores unit settings behind IUnitManager as plain get/set properties: a distance unit that
 * starts as METRES and an angle unit that starts as DMS. Two flags, lastlatminus and lastlonminus,
 * start false and are stored apart from each other and from the units.
 */
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class UnitManager : IUnitManager
    {
        private DistUnitType distanceUnit = DistUnitType.METRES;

        private angleunittype angleUnit = angleunittype.DMS;

        /// <summary>
        /// Only stored here; nothing in this class sets these flags from coordinate values.
        /// </summary>
        private bool lastLatMinus;

        private bool lastLonMinus;

        public DistUnitType distanceunit
        {
            get
            {
                return distanceUnit;
            }
            set
            {
                distanceUnit = value;
            }
        }

        public angleunittype angleunit
        {
            get
            {
                return angleUnit;
            }
            set
            {
                angleUnit = value;
            }
        }

        public bool lastlatminus
        {
            get
            {
                return lastLatMinus;
            }
            set
            {
                lastLatMinus = value;
            }
        }

        public bool lastlonminus
        {
            get
            {
                return lastLonMinus;
            }
            set
            {
                lastLonMinus = value;
            }
        }
    }
}
