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
		/// Computes the point reached from c1 along a bearing and vertical angle; a zero distance
		/// or zero vertical angle returns c unchanged from c1.
		/// </summary>
		public static void Bearing(CoordinateModel c1, double bearing, double vang, double distance, double instht, out CoordinateModel c, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
		{
			double num;
			double num1;
			double num2;
			c = c1;
			if (distance != 0)
			{
				if (vang != 0)
				{
					// Horizontal component of the slope distance, e.g. 100 at vang 90 gives 100,
					// at vang 60 about 86.6.
					double single = distance * SolvarixMath.sin_degree(vang);
					// Converts a clockwise-from-north bearing to a counter-clockwise-from-east
					// angle, e.g. bearing 30 gives 420, then 60 after the wrap below.
					num2 = 450 - bearing;
					if (num2 > 360)
					{
						num2 -= 360;
					}
					// The horizontal distance is scaled for the projection before being split into
					// X and Y offsets.
					double single1 = ProjectionReduction.Reduction(projectionReductionType, single, c1, SolvarixUnits.DegreesToRadians(num2), falseEasting, zoneOriginScale);
					num1 = single1 * SolvarixMath.cos_degree(num2);
					num = single1 * SolvarixMath.sin_degree(num2);
					c.Y += num;
					// Height adds the instrument height to the start height.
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
			// X offset is applied here, after the zero checks, because num1 is only assigned on
			// that path.
			c.X += num1;
		}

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


		/// <summary>
		/// The bounding box is tested first; a point outside it returns false without walking the
		/// edges.
		/// </summary>
		public static bool iscoordinpoly(CoordinateModel c, List<CoordinateModel> polyCoordinateModel, RectangleBoxModel polybounds)
		{
			double value;
			if (c.X >= polybounds.MinimumCoordinateModel.X && c.X <= polybounds.MaximumCoordinateModel.X && c.Y >= polybounds.MinimumCoordinateModel.Y && c.Y <= polybounds.MaximumCoordinateModel.Y)
			{
				List<double> nums = new List<double>();
				int num = 0;
				while (num < polyCoordinateModel.Count)
				{
					// Wraps to vertex 0 so the closing edge is included.
					int num2 = (num + 1) % polyCoordinateModel.Count;
					if (polyCoordinateModel[num].X.Equals(c.X))
					{
						value = polyCoordinateModel[num].Y - c.Y;
						if (value.Equals(0))
						{
							// A point lying on a vertex or edge counts as inside.
							return true;
						}
						if (polyCoordinateModel[num2].X < c.X)
						{
							nums.Add(value);
						}
					}
					else if (!polyCoordinateModel[num2].X.Equals(c.X))
					{
						if (polyCoordinateModel[num].X < c.X)
						{
							if (polyCoordinateModel[num2].X > c.X)
							{
								double num3 = (c.X - polyCoordinateModel[num].X) / (polyCoordinateModel[num2].X - polyCoordinateModel[num].X);
								value = polyCoordinateModel[num].Y + (polyCoordinateModel[num2].Y - polyCoordinateModel[num].Y) * num3 - c.Y;
								if (value.Equals(0))
								{
									return true;
								}
								nums.Add(value);
							}
						}
						else if (polyCoordinateModel[num2].X < c.X)
						{
							double num4 = (c.X - polyCoordinateModel[num2].X) / (polyCoordinateModel[num].X - polyCoordinateModel[num2].X);
							value = polyCoordinateModel[num2].Y + (polyCoordinateModel[num].Y - polyCoordinateModel[num2].Y) * num4 - c.Y;
							if (value.Equals(0))
							{
								return true;
							}
							nums.Add(value);
						}
					}
					else
					{
						value = polyCoordinateModel[num2].Y - c.Y;
						if (value.Equals(0))
						{
							return true;
						}
						if (polyCoordinateModel[num].X < c.X)
						{
							nums.Add(value);
						}
					}
					num = num + 1;
				}
				nums.Sort();
				// An odd count of crossings returns false; otherwise the point is inside when an
				// odd number of crossings lie above it.
				if (nums.Count % 2 == 0)
				{
					int num6 = 0;
					foreach (double num7 in nums)
					{
						if (num7 <= 0)
						{
							continue;
						}
						num6++;
					}
					return num6 % 2 != 0;
				}
			}
			return false;
		}

		/// <summary>
		/// Extends the line c1 to c2 by the reduced distance past c2, interpolating height along
		/// the line.
		/// </summary>
		public static void Extend(out CoordinateModel c, CoordinateModel c1, CoordinateModel c2, double xextend, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
		{
			double extendedX;
			double extendedY;
			double single = ProjectionReduction.Reduction(projectionReductionType, xextend, c1, c2, falseEasting, zoneOriginScale);
			c = new CoordinateModel();
			if (!SolvarixMath.coincidentxy(c1, c2))
			{
				RotateRecord rotateRecord;
				SetRotate(c1.X, c1.Y, c2.X, c2.Y, out rotateRecord);
				c.X = rotateRecord.Hypotenuse + single;
				c.Y = 0;
				c.Z = Interpolate(0, c1.Z, rotateRecord.Hypotenuse, c2.Z, c.X);
				RotateFromHor(c.X, c.Y, rotateRecord, out extendedX, out extendedY);
				c.X = extendedX;
				c.Y = extendedY;
			}
			else
			{
				// When c1 and c2 coincide there is no direction, so the offset is applied along X.
				c = c1;
				c.X += single;
				c.Z = c1.Z;
			}
		}
	}
}
