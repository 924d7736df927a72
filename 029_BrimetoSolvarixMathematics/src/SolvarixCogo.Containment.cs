/*
 * Computes survey points from observations and tests whether a point lies in a box, a list or a
 * polygon. Bearing and Extend write an output point by applying a projection-reduced horizontal
 * distance along a direction. Bearing's direction comes from a bearing, and Extend's from the line
 * c1 to c2. iscoordinrect and iscoordinlist are direct comparisons. iscoordinpoly rejects points
 * outside the supplied bounds, then counts where polygon edges cross the vertical line through the
 * point.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Mathematics
{
	public static partial class SolvarixCogo
	{

		/// <summary>
		/// A distance or vertical angle of zero returns c equal to c1, with no offset and no height
		/// change.
		/// </summary>
		public static void Bearing(CoordinateModel c1, double bearing, double vang, double distance, double instht, out CoordinateModel c, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
		{
			double dy;
			double dx;
			double mathAngle;
			c = c1;
			if (distance != 0)
			{
				if (vang != 0)
				{
					// The vertical angle is measured from the zenith, so sin gives the horizontal
					// part and cos the vertical part.
					double horDist = distance * SolvarixMath.sin_degree(vang);
					// Turns a clockwise-from-north bearing into a counterclockwise-from-east
					// angle; bearing 30 gives 420, wrapped to 60, and bearing 90 gives 360 (east).
					mathAngle = 450 - bearing;
					if (mathAngle > 360)
					{
						mathAngle -= 360;
					}
					double reducedDist = ProjectionReduction.Reduction(projectionReductionType, horDist, c1, SolvarixUnits.DegreesToRadians(mathAngle), falseEasting, zoneOriginScale);
					dx = reducedDist * SolvarixMath.cos_degree(mathAngle);
					dy = reducedDist * SolvarixMath.sin_degree(mathAngle);
					c.Y += dy;
					// Height uses the unreduced slope distance plus the instrument height above
					// c1.
					c.Z = (instht + c1.Z) + distance * SolvarixMath.cos_degree(vang);
				}
				else
				{
					return;
				}
			}
			else
			{
				return;
			}
			// X offset is applied here, after the zero checks, because dx is only assigned on
			// that path.
			c.X += dx;
		}

		/// <summary>
		/// Bounds are inclusive, so a point on the rectangle's edge counts as inside.
		/// </summary>
		public static bool iscoordinrect(CoordinateModel c, RectangleBoxModel r)
		{
			if (c.X < r.MinimumCoordinateModel.X)
			{
				return false;
			}
			CoordinateModel maximumCoordinateModel = r.MaximumCoordinateModel;
			double x = maximumCoordinateModel.X;
			if (c.X > x)
			{
				return false;
			}
			double minimumCoordinateModel = r.MinimumCoordinateModel.Y;
			double y = maximumCoordinateModel.Y;
			if (c.Y < minimumCoordinateModel)
			{
				return false;
			}
			if (c.Y > y)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// An empty list gives false; XY matching is left to coincidentxy.
		/// </summary>
		public static bool iscoordinlist(CoordinateModel c, List<CoordinateModel> list)
		{
			foreach (CoordinateModel coordinateModel in list)
			{
				if (!SolvarixMath.coincidentxy(c, coordinateModel))
				{
					continue;
				}
				return true;
			}
			return false;
		}


		public static bool iscoordinpoly(CoordinateModel c, List<CoordinateModel> polyCoordinateModel, RectangleBoxModel polybounds)
		{
			double value;
			// polybounds must enclose the polygon, or points inside it are rejected here.
			if (c.X >= polybounds.MinimumCoordinateModel.X && c.X <= polybounds.MaximumCoordinateModel.X && c.Y >= polybounds.MinimumCoordinateModel.Y && c.Y <= polybounds.MaximumCoordinateModel.Y)
			{
				List<double> crossings = new List<double>();
				int i = 0;
				while (i < polyCoordinateModel.Count)
				{
					// The modulo closes the polygon from the last vertex back to the first.
					int next = (i + 1) % polyCoordinateModel.Count;
					// A vertex exactly on the vertical line is counted only when the next vertex
					// lies to its left, so a crossing through a vertex is not counted twice.
					if (polyCoordinateModel[i].X.Equals(c.X))
					{
						value = polyCoordinateModel[i].Y - c.Y;
						if (value.Equals(0))
						{
							return true;
						}
						if (polyCoordinateModel[next].X < c.X)
						{
							crossings.Add(value);
						}
					}
					else if (!polyCoordinateModel[next].X.Equals(c.X))
					{
						if (polyCoordinateModel[i].X < c.X)
						{
							if (polyCoordinateModel[next].X > c.X)
							{
								// Interpolates the edge's Y at c.X; for edge (0,0)-(4,8) and c.X
								// 1, fraction is 0.25 and the edge Y is 2.
								double fraction = (c.X - polyCoordinateModel[i].X) / (polyCoordinateModel[next].X - polyCoordinateModel[i].X);
								value = polyCoordinateModel[i].Y + (polyCoordinateModel[next].Y - polyCoordinateModel[i].Y) * fraction - c.Y;
								if (value.Equals(0))
								{
									return true;
								}
								crossings.Add(value);
							}
						}
						else if (polyCoordinateModel[next].X < c.X)
						{
							double fraction = (c.X - polyCoordinateModel[next].X) / (polyCoordinateModel[i].X - polyCoordinateModel[next].X);
							value = polyCoordinateModel[next].Y + (polyCoordinateModel[i].Y - polyCoordinateModel[next].Y) * fraction - c.Y;
							if (value.Equals(0))
							{
								return true;
							}
							crossings.Add(value);
						}
					}
					else
					{
						value = polyCoordinateModel[next].Y - c.Y;
						if (value.Equals(0))
						{
							return true;
						}
						if (polyCoordinateModel[i].X < c.X)
						{
							crossings.Add(value);
						}
					}
					i = i + 1;
				}
				crossings.Sort();
				// Each stored value is the edge's Y minus c.Y, and zero already returned true as
				// on-boundary. An odd number of crossings falls through to false. Otherwise an odd
				// count of crossings above the point means inside.
				if (crossings.Count % 2 == 0)
				{
					int above = 0;
					foreach (double crossing in crossings)
					{
						if (crossing <= 0)
						{
							continue;
						}
						above++;
					}
					return above % 2 != 0;
				}
			}
			return false;
		}

		public static void Extend(out CoordinateModel c, CoordinateModel c1, CoordinateModel c2, double xextend, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
		{
			double extendedX;
			double extendedY;
			// The extension length is reduced using both end points before it is applied.
			double single = ProjectionReduction.Reduction(projectionReductionType, xextend, c1, c2, falseEasting, zoneOriginScale);
			c = new CoordinateModel();
			if (!SolvarixMath.coincidentxy(c1, c2))
			{
				RotateRecord rotateRecord;
				// The rotation puts c1 at the origin with c2 on the horizontal axis, so X becomes
				// the distance from c1 along the line.
				SetRotate(c1.X, c1.Y, c2.X, c2.Y, out rotateRecord);
				c.X = rotateRecord.Hypotenuse + single;
				c.Y = 0;
				// Z comes from Interpolate between c1.Z at 0 and c2.Z at the segment length, taken
				// at the extended distance.
				c.Z = Interpolate(0, c1.Z, rotateRecord.Hypotenuse, c2.Z, c.X);
				RotateFromHor(c.X, c.Y, rotateRecord, out extendedX, out extendedY);
				c.X = extendedX;
				c.Y = extendedY;
			}
			else
			{
				// With no direction available, the extension is added along X from c1.
				c = CloneCoordinateModel(c1);
				c.X += single;
				c.Z = c1.Z;
			}
		}
	}
}
