/*
 * Provides test doubles for the tools tests. TargetStore stands in for IStore through
 * DispatchProxy: it answers the few members the tests need and returns a default for everything
 * else. The two value classes implement the coordinate-system and GNSS settings interfaces as
 * plain settable properties. A test fills a dictionary of coordinates by index, passes it to
 * TargetStore.Create, and sets only the settings it needs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Solvarix.Tests.Tools
{
    /// <summary>
    /// A project store holding only target coordinates by index and one set of observation
    /// settings (the defaults) at index 0. Every other member answers its type's default.
    /// </summary>
    public class TargetStore : DispatchProxy
    {
        /// <summary>
        /// Create replaces this with the caller's own dictionary, not a copy, so entries the caller
        /// adds later are still found.
        /// </summary>
        private Dictionary<int, coord> _targets = new Dictionary<int, coord>();

        /// <summary>
        /// DispatchProxy.Create builds a generated class that derives from TargetStore and
        /// implements IStore. The cast through object reaches the field on that instance.
        /// </summary>
        public static IStore Create(Dictionary<int, coord> targets)
        {
            IStore store = Create<IStore, TargetStore>();
            ((TargetStore)(object)store)._targets = targets;
            return store;
        }

        /// <summary>
        /// Every IStore member arrives here by name, property getters as get_ methods. Ref and out
        /// results are handed back by writing into args.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            switch (targetMethod.Name)
            {
                case "get_ObservationExtraPropertyModelList":
                    // Returns a new one-element list on each read.
                    return new List<ObservationExtraPropertyModel> { ObservationExtraPropertyModel.Default };
                // For the two-argument GetExtra, the first argument is the out value. It is always
                // set to the default settings, whatever else is passed, and the call reports
                // success.
                case "GetExtra" when args.Length == 2:
                    args[0] = ObservationExtraPropertyModel.Default;
                    return true;
                // Matches only the coordAtIndex overload whose first parameter is by-ref; args[1]
                // is the index. An unknown index returns false and leaves args[0] as it was
                // passed.
                case "coordAtIndex" when args.Length == 2 && targetMethod.GetParameters()[0].ParameterType.IsByRef:
                    if (!_targets.TryGetValue((int)args[1], out coord c))
                        return false;
                    args[0] = c;
                    return true;
            }
            Type returnType = targetMethod.ReturnType;
            // Void and reference-typed members return null. Value types return their default
            // instance, for example false for bool and 0 for int.
            return returnType == typeof(void) || !returnType.IsValueType ? null : Activator.CreateInstance(returnType);
        }
    }

    /// <summary>
    /// The coordinate-system settings as plain values.
    /// </summary>
    public class CoordinateSystemManagerValues : ICoordinateSystemManager
    {
        /// <summary>
        /// No logic here: every property keeps what a test assigns and starts at its type's
        /// default.
        /// </summary>
        public bool checkCoordSystemDatabase { get; set; }
        public double latitude_default { get; set; }
        public double longitude_default { get; set; }
        public IProjection current_projection { get; set; }
        public datumrec current_datum { get; set; }
        public ICoordinateSystem coordinateSystem { get; set; }
        public ProjectionReductionType projectionreductionType { get; set; }
        public AreaHeightReductionType areaHeightReductionType { get; set; }
        public double areaReductionHeight { get; set; }
        public bool projectionreduction { get; set; }
        public string presetfile { get; set; }
        public string datumfile { get; set; }
        public string geoidpresetfile { get; set; }
        public bool UseSolvarixProjection { get; set; }
        public bool UseBrimetoGeodeticLibrary { get; set; }
        public bool ENegate { get; set; }
        public bool NNegate { get; set; }
        public DistUnitType crsHorizontalUnit { get; set; }
        public DistUnitType crsVerticallUnit { get; set; }
        public IDistributionOfResiduals DistributionOfResidualsTS { get; set; }
        public IDistributionOfResiduals DistributionOfResidualsGNSS { get; set; }
    }
}

namespace Solvarix.Tests.Tools
{
    /// <summary>
    /// The GNSS settings as plain values.
    /// </summary>
    public class GnssSettingValues : Brimeto.Solvarix.Core.Model.Interfaces.IGNSSSettingManager
    {
        /// <summary>
        /// Like the class above, these are plain properties with no side effects.
        /// </summary>
        public bool gpscalibdiags { get; set; }
        public string gpspresetselected { get; set; }
        public string defaultpreset { get; set; }
        public int gpscalibsession { get; set; }
        public int lastgpscalibsession { get; set; }
        public Brimeto.Solvarix.Core.Model.TypesAndEnums.gpscalibrec current_gpscalibrec { get; set; }
        public string Survey_SystemSelected { get; set; }
        public string Survey_ZoneSelected { get; set; }
        public string Survey_DatumSelected { get; set; }
        public string Survey_GeoidSelected { get; set; }
        public byte[] Survey_SystemCSIB { get; set; }
        public string LastSurvey_SystemSelected { get; set; }
        public bool saveLastUsedCRSSystem { get; set; }
    }
}
