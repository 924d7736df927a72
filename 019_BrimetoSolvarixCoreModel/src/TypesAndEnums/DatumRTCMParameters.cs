/*
 * Holds one set of datum transformation parameters as public mutable fields, with value equality
 * over them. Equals passes any instance of this class to IsEqual, which compares every field
 * except the four name and key strings. The == operator settles reference and null cases before
 * calling Equals. GetHashCode reads the same fields that IsEqual compares, so instances that
 * compare equal get equal hashes.
 */
using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class DatumRTCMParameters
    {
        public int MessageNumber;
        public byte SourceNameCounter;
        public string SourceName = "";
        public string SourceKey = "";
        public byte TargetNameCounter;
        public string TargetName = "";
        public string TargetKey = "";
        public byte SystemIDNumber;
        public byte InvolvedTransformationMessages;
        public byte PlateNumber;
        public RTCMDatumCalcType ComputationIndicator;
        public RTCMHeightIndType HeightIndicator;
        public double ValidAreaLatOrigin;
        public double ValidAreaLonOrigin;
        public double ValidAreaLatExtents;
        public double ValidAreaLonExtents;
        public double dX;
        public double dY;
        public double dZ;
        public double rX;
        public double rY;
        public double rZ;
        public double SF;
        public double MoloBadekasX;
        public double MoloBadekasY;
        public double MoloBadekasZ;
        /// <summary>
        /// Only the source axes have non-zero defaults; the target axes start at zero until
        /// assigned.
        /// </summary>
        public double SourceSemiMajorAxis = 6378137;
        public double SourceSemiMinorAxis = 6356752.3142;
        public double TargetSemiMajorAxis;
        public double TargetSemiMinorAxis;
        public byte Horz7PQualityIndicator;
        public byte Vert7PQualityIndicator;

        ~DatumRTCMParameters()
        {
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for null or any other type, so both cases fall through to
            // false.
            var datum = obj as DatumRTCMParameters;
            if (datum != null)
            {
                return IsEqual(datum);
            }
            return false;
        }

        /// <summary>
        /// SourceName, SourceKey, TargetName and TargetKey are not compared, so two instances that
        /// differ only in those strings are equal. Calling this directly with a null argument
        /// throws on the first field access.
        /// </summary>
        public bool IsEqual(DatumRTCMParameters p)
        {
            // double.Equals treats NaN as equal to NaN, unlike ==, so two instances holding NaN in
            // the same field still compare equal.
            if (MessageNumber == p.MessageNumber &&
                SourceNameCounter == p.SourceNameCounter &&
                TargetNameCounter == p.TargetNameCounter &&
                SystemIDNumber == p.SystemIDNumber &&
                InvolvedTransformationMessages == p.InvolvedTransformationMessages &&
                PlateNumber == p.PlateNumber &&
                ComputationIndicator == p.ComputationIndicator &&
                HeightIndicator == p.HeightIndicator &&
                ValidAreaLatOrigin.Equals(p.ValidAreaLatOrigin) &&
                ValidAreaLonOrigin.Equals(p.ValidAreaLonOrigin) &&
                ValidAreaLatExtents.Equals(p.ValidAreaLatExtents) &&
                ValidAreaLonExtents.Equals(p.ValidAreaLonExtents) &&
                dX.Equals(p.dX) &&
                dY.Equals(p.dY) &&
                dZ.Equals(p.dZ) &&
                rX.Equals(p.rX) &&
                rY.Equals(p.rY) &&
                rZ.Equals(p.rZ) &&
                SF.Equals(p.SF) &&
                MoloBadekasX.Equals(p.MoloBadekasX) &&
                MoloBadekasY.Equals(p.MoloBadekasY) &&
                MoloBadekasZ.Equals(p.MoloBadekasZ) &&
                SourceSemiMajorAxis.Equals(p.SourceSemiMajorAxis) &&
                SourceSemiMinorAxis.Equals(p.SourceSemiMinorAxis) &&
                TargetSemiMajorAxis.Equals(p.TargetSemiMajorAxis) &&
                TargetSemiMinorAxis.Equals(p.TargetSemiMinorAxis) &&
                Horz7PQualityIndicator == p.Horz7PQualityIndicator &&
                Vert7PQualityIndicator == p.Vert7PQualityIndicator)
            {
                return true;
            }
            return false;
        }

        public static bool operator ==(DatumRTCMParameters a, DatumRTCMParameters b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            // The object casts make these null tests use reference comparison instead of calling
            // this operator again.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            // Both sides are non-null here, so a.Equals(b) cannot be reached with a null receiver.
            return a.Equals(b);
        }

        public static bool operator !=(DatumRTCMParameters a, DatumRTCMParameters b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Each double is truncated to int before weighting, so dX values of 1.2 and 1.9 both
            // add 1 * 251 and give the same hash while IsEqual still tells them apart. Every term
            // has the same weight, so swapped values between fields also collide.
            return MessageNumber * 251 + SourceNameCounter * 251 + TargetNameCounter * 251 + SystemIDNumber * 251 + InvolvedTransformationMessages * 251 + PlateNumber * 251 + (byte)ComputationIndicator * 251 + (byte)HeightIndicator * 251 + (int)ValidAreaLatOrigin * 251 + (int)ValidAreaLonOrigin * 251 + (int)ValidAreaLatExtents * 251 + (int)ValidAreaLonExtents * 251 + (int)dX * 251 + (int)dY * 251 + (int)dZ * 251 + (int)rX * 251 + (int)rY * 251 + (int)rZ * 251 + (int)SF * 251 + (int)MoloBadekasX * 251 + (int)MoloBadekasY * 251 + (int)MoloBadekasZ * 251 + (int)SourceSemiMajorAxis * 251 + (int)SourceSemiMinorAxis * 251 + (int)TargetSemiMajorAxis * 251 + (int)TargetSemiMinorAxis * 251 + Horz7PQualityIndicator * 251 + Vert7PQualityIndicator * 251;
        }
    }
}
