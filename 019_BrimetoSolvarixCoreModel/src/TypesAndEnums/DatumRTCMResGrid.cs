/*
 * Holds one grid block of datum offset data: grid origin and spacing, mean offsets, and three 4×4
 * arrays of latitude, longitude and height offsets, along with interpolation and quality codes.
 * Equality is by value. Equals and the == operator both end in IsEqual, which compares every field
 * except the finalizer-free plain data is all it holds. EqualExceptPayload compares a narrower set
 * that leaves out the message number, origins, mean offsets and offset arrays. GetHashCode mixes
 * only fields that IsEqual compares, so instances that compare equal hash alike.
 */
using System.Linq;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class DatumRTCMResGrid
    {
        public const int RTCMCoordSys_GridBlockSide = 4;
        /// <summary>
        /// 4 × 4 = 16 grid nodes, which is the length each offset array is allocated with.
        /// </summary>
        public const int RTCMCoordSys_GridBlockSize = RTCMCoordSys_GridBlockSide * RTCMCoordSys_GridBlockSide;

        public uint MessageNumber;
        public byte SystemIDNumber;
        public bool HorizontalShiftIndicator;
        public bool VerticalShiftIndicator;
        public double GridAreaLatOrigin;
        public double GridAreaLonOrigin;
        public double GridAreaLatSpacing;
        public double GridAreaLonSpacing;
        public double MeanLatOffset;
        public double MeanLonOffset;
        public double MeanHgtOffset;
        /// <summary>
        /// Each array starts as 16 zeros. IsEqual passes these arrays to SequenceEqual, which
        /// throws on a null argument, so replacing one with null breaks comparison.
        /// </summary>
        public double[] LatOffsets = new double[RTCMCoordSys_GridBlockSize];
        public double[] LonOffsets = new double[RTCMCoordSys_GridBlockSize];
        public double[] HgtOffsets = new double[RTCMCoordSys_GridBlockSize];
        public byte HorzInterpolationMethod;
        public byte VertInterpolationMethod;
        public byte HorzGridQualityIndicator;
        public byte VertGridQualityIndicator;
        public uint ModifiedJulianDate;

        ~DatumRTCMResGrid()
        {
        }

        public override bool Equals(object obj)
        {
            // The type pattern rejects null and other types. The != null check goes through the
            // overloaded operator, which returns true here without calling back into Equals.
            return obj is DatumRTCMResGrid objectToCompare && objectToCompare != null && IsEqual(objectToCompare);
        }

        public bool IsEqual(DatumRTCMResGrid p)
        {
            // Double.Equals treats NaN as equal to NaN, unlike ==. SequenceEqual requires the same
            // length and the same value at each index.
            return MessageNumber == p.MessageNumber &&
                GridAreaLatOrigin.Equals(p.GridAreaLatOrigin) &&
                GridAreaLonOrigin.Equals(p.GridAreaLonOrigin) &&
                MeanLatOffset.Equals(p.MeanLatOffset) &&
                MeanLonOffset.Equals(p.MeanLonOffset) &&
                MeanHgtOffset.Equals(p.MeanHgtOffset) &&
                LatOffsets.SequenceEqual(p.LatOffsets) &&
                LonOffsets.SequenceEqual(p.LonOffsets) &&
                HgtOffsets.SequenceEqual(p.HgtOffsets) &&
                SystemIDNumber == p.SystemIDNumber &&
                HorizontalShiftIndicator == p.HorizontalShiftIndicator &&
                VerticalShiftIndicator == p.VerticalShiftIndicator &&
                GridAreaLatSpacing.Equals(p.GridAreaLatSpacing) &&
                GridAreaLonSpacing.Equals(p.GridAreaLonSpacing) &&
                HorzInterpolationMethod == p.HorzInterpolationMethod &&
                VertInterpolationMethod == p.VertInterpolationMethod &&
                HorzGridQualityIndicator == p.HorzGridQualityIndicator &&
                VertGridQualityIndicator == p.VertGridQualityIndicator &&
                ModifiedJulianDate == p.ModifiedJulianDate;
        }

        /// <summary>
        /// Two blocks that differ only in message number, origin, mean offsets or node offsets
        /// still count as equal here.
        /// </summary>
        public bool EqualExceptPayload(DatumRTCMResGrid p)
        {
            return SystemIDNumber == p.SystemIDNumber &&
                HorizontalShiftIndicator == p.HorizontalShiftIndicator &&
                VerticalShiftIndicator == p.VerticalShiftIndicator &&
                GridAreaLatSpacing.Equals(p.GridAreaLatSpacing) &&
                GridAreaLonSpacing.Equals(p.GridAreaLonSpacing) &&
                HorzInterpolationMethod == p.HorzInterpolationMethod &&
                VertInterpolationMethod == p.VertInterpolationMethod &&
                HorzGridQualityIndicator == p.HorzGridQualityIndicator &&
                VertGridQualityIndicator == p.VertGridQualityIndicator &&
                ModifiedJulianDate == p.ModifiedJulianDate;
        }

        public static bool operator ==(DatumRTCMResGrid a, DatumRTCMResGrid b)
        {
            // When both are null they are equal. When exactly one is null they are unequal.
            // Otherwise the call goes to the virtual Equals.
            if (a is null && b is null)
            {
                return true;
            }

            return !(a is null || b is null) && a.Equals(b);
        }

        public static bool operator !=(DatumRTCMResGrid a, DatumRTCMResGrid b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Each double is truncated toward zero before it is weighted. For example, 12.9 and
            // 12.1 both add 12 × 251 = 3012. Such collisions are allowed, because only equal
            // objects must share a hash. Any field added to or removed from IsEqual should be
            // mirrored here.
            return (int)MessageNumber * 251
                + (int)GridAreaLatOrigin * 251
                + (int)GridAreaLonOrigin * 251
                + (int)MeanLatOffset * 251
                + (int)MeanLonOffset * 251
                + (int)MeanHgtOffset * 251
                + SequenceHashCode(LatOffsets)
                + SequenceHashCode(LonOffsets)
                + SequenceHashCode(HgtOffsets)
                + SystemIDNumber * 251
                + HorizontalShiftIndicator.GetHashCode()
                + VerticalShiftIndicator.GetHashCode()
                + (int)GridAreaLatSpacing * 251
                + (int)GridAreaLonSpacing * 251
                + HorzInterpolationMethod * 251
                + VertInterpolationMethod * 251
                + HorzGridQualityIndicator * 251
                + VertGridQualityIndicator * 251
                + (int)ModifiedJulianDate * 251;
        }

        private static int SequenceHashCode(double[] values)
        {
            // A null or empty array gives 0. Elements a and b give 31 × a.GetHashCode() +
            // b.GetHashCode(), and the unchecked block lets that wrap on overflow.
            int hash = 0;
            if (values != null)
            {
                foreach (double value in values)
                {
                    hash = unchecked(hash * 31 + value.GetHashCode());
                }
            }

            return hash;
        }
    }
}
