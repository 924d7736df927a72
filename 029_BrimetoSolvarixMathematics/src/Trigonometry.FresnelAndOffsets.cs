/*
 * Computes Fresnel sine and cosine integrals and builds offset points for coordinate polylines.
 * Fresnel picks a power series for small arguments and a continued fraction for larger ones, and
 * reports non-convergence through its return code. The offset helpers rotate points into a local
 * frame where a segment lies along the x axis, place the offset point there, and rotate it back.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
	public static partial class Trigonometry
	{
		/// <summary>
		/// Returns 0 on success, -1 if the series and -2 if the continued fraction fails to
		/// converge in 100 steps; the sums use the argument (pi/2)t², and odd symmetry handles
		/// negative x.
		/// </summary>
		public static int Fresnel(double x, out double s, out double c)
		{
			Complex one = new Complex(1.0, 0.0);
			c = 0.0;
			s = 0.0;
			double ax = Math.Abs(x);

			// Below 1E-15, C(x) is approximately x and S(x) is approximately 0.
			if (ax < Math.Sqrt(1E-30))
			{
				s = 0.0;
				c = ax;
			}
			else if (ax <= 1.5)
			{
				double sum = 0.0;
				double sums = 0.0;
				double sumc = ax;
				double sign = 1.0;
				double fact = Math.PI / 2.0 * ax * ax;
				bool odd = true;
				double term = ax;
				int n = 3;
				int k = 1;
				// Each term is ax·fact^k/k!/(2k+1); odd k feed S and even k feed C, and the sign
				// flips after each S term so both series alternate.
				for (; k <= 100; k++)
				{
					term *= fact / k;
					sum += sign * term / n;
					double test = Math.Abs(sum) * 6E-08;
					if (odd)
					{
						sign = -sign;
						sums = sum;
						sum = sumc;
					}
					else
					{
						sumc = sum;
						sum = sums;
					}
					// Stops once the term drops below 6E-08 relative to the sum it was just added
					// to.
					if (term < test)
					{
						break;
					}
					odd = !odd;
					n += 2;
				}
				if (k > 100)
				{
					return -1;
				}
				s = sums;
				c = sumc;
			}
			else
			{
				double pix2 = Math.PI * ax * ax;
				Complex b = new Complex(1.0, -pix2);
				// Lentz's method starts cc at a tiny value's reciprocal to avoid dividing by zero.
				Complex cc = new Complex(1.0 / 1E-30, 0.0);
				Complex d = one / b;
				Complex h = d;
				int n = -1;
				int k = 2;
				for (; k <= 100; k++)
				{
					n += 2;
					double a = -n * (n + 1);
					b += new Complex(4.0, 0.0);
					d = one / (a * d + b);
					cc = b + new Complex(a, 0.0) / cc;
					Complex del = cc * d;
					h *= del;
					if (Math.Abs(del.Real - 1.0) + Math.Abs(del.Imaginary) < 6E-08)
					{
						break;
					}
				}
				if (k > 100)
				{
					return -2;
				}
				// Combines h with the phase factor into C + iS, giving c and s as its real and
				// imaginary parts.
				h = new Complex(ax, -ax) * h;
				Complex cs = new Complex(Math.Cos(0.5 * pix2), Math.Sin(0.5 * pix2));
				cs *= h;
				cs = one - cs;
				cs = new Complex(0.5, 0.5) * cs;
				c = cs.Real;
				s = cs.Imaginary;
			}

			if (x < 0.0)
			{
				c = -c;
				s = -s;
			}
			return 0;
		}

		private static void AddVerticalOffset(int index, double offset, ref List<CoordinateModel> coordinates)
		{
			try
			{
				if (index < 0 || index >= coordinates.Count)
				{
					return;
				}
				CoordinateModel coordinateModel = coordinates[index];
				coordinateModel.Z += offset;
				// Writes the changed element back at the same position.
				coordinates.RemoveAt(index);
				coordinates.Insert(index, coordinateModel);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns false if either neighbour coincides with now in plan, or if the corner angle
		/// would make the cotangent blow up; c keeps now's Z.
		/// </summary>
		public static bool getoffset(out CoordinateModel c, double xyoffset, CoordinateModel last, CoordinateModel now, CoordinateModel next)
		{
			c = new CoordinateModel
			{
				X = 0.0,
				Y = 0.0,
				Z = now.Z
			};

			if (SolvarixMath.coincidentxy(last, now))
			{
				return false;
			}
			if (SolvarixMath.coincidentxy(next, now))
			{
				return false;
			}

			SolvarixCogo.SetRotate(last.X, last.Y, now.X, now.Y, out RotateRecord rotateRecord);
			SolvarixCogo.RotateToHor(next.X, next.Y, rotateRecord, out double tx, out double ty);
			double angle = SolvarixCogo.FindDegAngle(rotateRecord.Hypotenuse, 0.0, tx, ty);
			// Example: an angle of 0 gives 90°, so cos is 0 and the point lies exactly xyoffset
			// perpendicular from now.
			angle = 90.0 - angle / 2.0;
			double sin = SolvarixMath.sin_degree(angle);
			double cos = SolvarixMath.cos_degree(angle);
			if (Math.Abs(sin) < 1E-08)
			{
				return false;
			}
			// Slides along the incoming segment by xyoffset·cot(angle) so the offset point sits on
			// the corner bisector.
			tx = rotateRecord.Hypotenuse - xyoffset * cos / sin;
			ty = xyoffset;
			SolvarixCogo.RotateFromHor(tx, ty, rotateRecord, out double rx, out double ry);
			c.X = rx;
			c.Y = ry;
			return true;
		}

		public static bool getstartoffset(out CoordinateModel c, double xyoffset, CoordinateModel now, CoordinateModel next)
		{
			c = new CoordinateModel();
			if (SolvarixMath.coincidentxy(next, now))
			{
				return false;
			}
			SolvarixCogo.SetRotate(now.X, now.Y, next.X, next.Y, out RotateRecord rotateRecord);
			// At the segment's start, which is the origin of the rotated frame, the point is
			// offset perpendicular by +xyoffset; getendoffset uses the opposite side.
			SolvarixCogo.RotateFromHor(0.0, xyoffset, rotateRecord, out double rx, out double ry);
			c.X = rx;
			c.Y = ry;
			return true;
		}

		private static bool getendoffset(out CoordinateModel c, double xyoffset, CoordinateModel now, CoordinateModel next)
		{
			c = new CoordinateModel();
			if (SolvarixMath.coincidentxy(next, now))
			{
				return false;
			}
			SolvarixCogo.SetRotate(now.X, now.Y, next.X, next.Y, out RotateRecord rotateRecord);
			SolvarixCogo.RotateFromHor(0.0, -xyoffset, rotateRecord, out double rx, out double ry);
			c.X = rx;
			c.Y = ry;
			return true;
		}
	}
}
