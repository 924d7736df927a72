// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace
// Brimeto.Ssi.DriverCommon.Interfaces.Gnss, the transformation factory a driver hands to the receiver and the
// two-way mapping table drivers fill.
using System;
using System.Collections.Generic;
using TDDTransformation;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Gnss
{
    /// <summary>How the epoch of a reference frame is chosen (same names as TDDTransformation.RefrenceFrameEpoch).</summary>
    public enum ReferenceFrameEpoch
    {
        ObservationEpoch,
        ReferenceEpoch,
        UserDefinedEpoch
    }

    public class ReferenceSystemParams
    {
        public int ReferenceFrameId { get; set; }
        public string ReferenceFrameName { get; set; }
        public int ReferenceGlobalEpsgId { get; set; }
        public int ReferenceISOId { get; set; }
        public double ReferenceEpoch { get; set; }
    }

    public class TransformationParameters
    {
        public ReferenceSystemParams Source { get; set; }
        public ReferenceSystemParams Target { get; set; }
        public ReferenceSystemParams SourceGlobal { get; set; }
        public TectonicPlate TectonicPlate { get; set; }
    }

    public class TransformationResult
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Height { get; set; }
    }

    public interface ITransformationFactory
    {
        TransformationResult Transform(int sourceFrameID, in double srcEpoch, in double srcL, in double srcG, in double srcH, long gpsTime);

        IEnumerable<TectonicPlate> GetTectonicPlateNeighbours(in double latitude, in double longitude, in double height);
    }

    /// <summary>
    /// A two-way table between the values of TA and TB, filled once by the subclass (Fill) and reached through Map.
    /// </summary>
    public abstract class MappingTable<TMap, TA, TB> where TMap : MappingTable<TMap, TA, TB>, new()
    {
        private static TMap map;
        private static readonly object mapLock = new object();
        private readonly Dictionary<TA, TB> keyToValue = new Dictionary<TA, TB>();
        private readonly Dictionary<TB, TA> valueToKey = new Dictionary<TB, TA>();

        public static TMap Map
        {
            get
            {
                lock (mapLock)
                {
                    if (map == null)
                    {
                        TMap table = new TMap();
                        table.Fill();
                        map = table;
                    }
                    return map;
                }
            }
        }

        protected abstract void Fill();

        protected void Add(TA key, TB value)
        {
            keyToValue[key] = value;
            valueToKey[value] = key;
        }

        public TB MapKeyToValue(TA key)
        {
            TB value;
            if (!keyToValue.TryGetValue(key, out value))
                throw new KeyNotFoundException("No mapping for " + key);
            return value;
        }

        public TA MapValueToKey(TB value)
        {
            TA key;
            if (!valueToKey.TryGetValue(value, out key))
                throw new KeyNotFoundException("No mapping for " + value);
            return key;
        }
    }
}
