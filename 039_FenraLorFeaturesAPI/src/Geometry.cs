/*
 * Defines an abstract geometry base and one subclass per shape, each holding its coordinates as
 * nested double arrays whose depth grows with the shape: one position for a point, arrays of
 * positions for lines, and further levels for rings and parts. Text form, equality and hashing all
 * go through the AsWKT text, so two geometries that produce the same text compare equal and hash
 * alike.
 */
using System;
using FenraLor.Features.API.Utilities;

namespace FenraLor.Features.API
{
	public abstract class Geometry
	{
		public abstract string Type { get; }

		public override string ToString() => this.AsWKT();

		/// <summary>
		/// Value equality by text. The same reference short-circuits to true and a null argument is
		/// unequal. Otherwise the two AsWKT strings must match exactly, which keeps this consistent
		/// with GetHashCode.
		/// </summary>
		public bool Equals(Geometry that)
		{
			if (ReferenceEquals(this, that))
				return true;

			return that != null && this.ToString() == that.ToString();
		}

		public override int GetHashCode()
			=> ToString().GetHashCode();

		/// <summary>
		/// Makes a deep copy of the geometry.
		/// </summary>
		public Geometry Clone() => GeometryExtensions.Clone(this);
	}

	public class Point : Geometry
	{
		public override string Type => nameof(Point);

		public double[] Coordinates { get; set; }
	}

	public class MultiPoint : Geometry
	{
		public override string Type => nameof(MultiPoint);

		public double[][] Coordinates { get; set; }
	}

	public class LineString : Geometry
	{
		public override string Type => nameof(LineString);

		public double[][] Coordinates { get; set; }

	}

	public class MultiLineString : Geometry
	{
		public override string Type => nameof(MultiLineString);

		public double[][][] Coordinates { get; set; }
	}

	public class Polygon : Geometry
	{
		public override string Type => nameof(Polygon);

		public double[][][] Coordinates { get; set; }
	}

	public class MultiPolygon : Geometry
	{
		public override string Type => nameof(MultiPolygon);

		public double[][][][] Coordinates { get; set; }
	}



	public class GeometryCollection : Geometry
	{
		public override string Type => nameof(GeometryCollection);

		public Geometry[] Geometries { get; set; }
	}
}
