using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
  public static partial class Trigonometry
  {
        public delegate double integrationfunction(double t);

        public static double CalculateLength(List<CoordinateModel> poly) {
            int i;
            double sum = 0;
            // An empty or single-point list gives zero; no closing segment is added back to the
            // first point.
            for (i = 1; i < poly.Count; i++) {
                sum += SolvarixCogo.Distancexy(poly[i - 1], poly[i]);
            }
            return sum;
        }

        /// <summary>
        /// This function calculates the area and cgravity of the given polygon.
        /// </summary>
        /// <param name="area">double</param>
        /// <param name="poly">List<CoordinateModel></param>
        /// <returns>double</returns>

        public static CoordinateModel Centroid(ref double area, List<CoordinateModel> poly)
    {
      int i;
      double ycgravity;
      double xcgravity;
      CoordinateModel result;
      List<CoordinateModel> polyOk;
      double term;

      area = 0;
      result = new CoordinateModel();

      xcgravity = 0;
      ycgravity = 0;

      area = Trigonometry.CalculateArea(poly);
      // A zero area leaves the result at a default CoordinateModel and avoids dividing by zero.
      if (area != 0)
      {
        polyOk = new List<CoordinateModel>();
        // The points are copied into a new list so MakeAntiClockwise reorders that list and not
        // the caller's.
        foreach (CoordinateModel clone in poly)
          polyOk.Add(clone);

        /// turn polyOk to anticlockwise
        SolvarixCogo.MakeAntiClockwise(polyOk);
        // Only consecutive pairs are summed, so the closing edge from last to first counts only if
        // the list repeats its first point at the end.
        for (i = 1; i < polyOk.Count; i++)
        {
          term = (polyOk[i-1].X * polyOk[i].Y) - (polyOk[i].X * polyOk[i-1].Y);
          ycgravity = ycgravity + ((polyOk[i-1].Y + polyOk[i].Y) * term);
          xcgravity = xcgravity + ((polyOk[i-1].X + polyOk[i].X) * term);
        }
        // The divisor uses the area from CalculateArea while the sums use the anticlockwise copy,
        // so the signs of both must agree for the centroid to land inside the polygon.
        result.X = xcgravity / (6 * area);
        result.Y = ycgravity / (6 * area);
        result.Z = 0;

      }
      return result;

    }

    /// <summary>
    /// This function calculates the average coordinate of x,y and z.
        ///  Only one instance of repeating points needs to be calculated,
        ///  but duplicates are okay at the start and end of the polygon.
    /// </summary>
        /// <remarks>
        ///  Only one instance of repeating points needs to be calculated, but duplicates are okay at the start and end of the polygon.<br />
        ///  The polygon is calculated in its entirety.<br />
        ///  No interpolation to distances is performed.
        /// </remarks>
        /// <seealso cref="Trigonometry"/>
        /// <seealso cref="List" />
        /// <seealso cref="CoordinateModel" />
        /// <param name="poly">Polygon for which to calculate an average coordinate.  No interpolation points are created.</param>
        /// <returns>Average coordinate at the center of the polygon.</returns>
        public static CoordinateModel AveCoord(List<CoordinateModel> poly)
    {
      int i;
      decimal xsum;
      decimal ysum;
      decimal zsum;

      int cnt;

      if (poly.Count<1)
      {
        return new CoordinateModel();
      }

      if (poly.Count == 1)
      {
        return poly[0];
      }

      cnt = poly.Count;
      // A closing point that repeats the first in X and Y is dropped so it is not counted twice,
      // e.g. a closed square of five points averages its four corners.
      if (CoordinateCompare.IdenticalXYCoord(poly[0], poly[cnt - 1]))
      {
        // If first and last coordinates are the same, reduce to single instance.
        cnt--;
      }

      xsum = 0.0m;
      ysum = 0.0m;
      zsum = 0.0m;

      // The sums use decimal to limit rounding drift when adding many large coordinates.
      for (i = 0; i < cnt; i++)
      {
        xsum += (decimal)poly[i].X;
        ysum += (decimal)poly[i].Y;
        zsum += (decimal)poly[i].Z;
      }

      return new CoordinateModel()
      {
        X = (double)(xsum / cnt),
        Y = (double)(ysum / cnt),
        Z = (double)(zsum / cnt)
      };
    }

    /// <summary>
    /// This function computes the triangle volume.
    /// </summary>
    /// <param name="a">CoordinateModel</param>
    /// <param name="b">CoordinateModel</param>
    /// <param name="c">CoordinateModel</param>
    /// <returns>The volume (cross sectional area) of the triangle.</returns>
    public static double TriangleVolume(CoordinateModel a, CoordinateModel b, CoordinateModel c )
    {
      RotateRecord os;
      double result, xnew = 0, ynew = 0, ctHscan, height, i1, i2, i3, Delta = 0.000001;

      result = 0;

      // Any two points sharing X and Y give a degenerate triangle, so zero is returned before any
      // rotation is set up.
      if (SolvarixMath.coincidentxy(a, b)) { return 0; } // can't compute for same points
      if (SolvarixMath.coincidentxy(a, c)) { return 0; } // can't compute for same points
      if (SolvarixMath.coincidentxy(c, b)) { return 0; } // can't compute for same points

      SolvarixCogo.SetRotate(a.X, a.Y, b.X, b.Y, out os);
      SolvarixCogo.RotateToHor(c.X, c.Y, os, out xnew, out ynew);

      // Below 1e-6 the three points are treated as collinear and contribute no volume.
      if (Math.Abs(ynew) < Delta) 
      { 
        return 0; 
      } // too small to compute, essentially a line
      else
      {
        // Swapping b and c puts c on the positive side of the a-b base, so ynew and the result
        // come out positive whatever the vertex order.
        if (ynew < 0)
        {
          CoordinateModel t = SolvarixCogo.CloneCoordinateModel(b); 
          b = SolvarixCogo.CloneCoordinateModel(c); 
          c = SolvarixCogo.CloneCoordinateModel(t);

          SolvarixCogo.SetRotate(a.X, a.Y, b.X, b.Y, out os);
          SolvarixCogo.RotateToHor(c.X, c.Y, os, out xnew, out ynew);
        }

        ctHscan = os.Hypotenuse;
        height = (a.Z + b.Z) / 2;
        i1 = -ctHscan / ynew;
        i2 = ((2 * c.Z) - a.Z - b.Z) / (2 * ynew);
        i3 = ynew * ynew;

        // Integrates the strip height across the triangle from the base line a-b (length ctHscan)
        // out to c's offset ynew, with height falling linearly from the base mean to c.Z.
        result =  (ctHscan * height) * ynew  + (ctHscan * i2 + i1 * height) * 
                  i3 / 2  + (i1 * i2) * (i3 * ynew) / 3;
      }
      return result;
    }
    /// <summary>
    /// Calculates the triangle volume from a datum.
    /// </summary>
    /// <param name="a">Coordinate</param>
    /// <param name="b">Coordinate</param>
    /// <param name="c">Coordinate</param>
    /// <param name="datum">Datum</param>
    /// <returns>Volume of triangle from datum</returns>
    public static double TriangleVolumeFromDatum(CoordinateModel a, CoordinateModel b, CoordinateModel c, double datum)
    {
      // The datum is subtracted from copies of the coordinates, so the caller's a, b and c keep
      // their original heights after the call returns.
      a = SolvarixCogo.CloneCoordinateModel(a);
      b = SolvarixCogo.CloneCoordinateModel(b);
      c = SolvarixCogo.CloneCoordinateModel(c);
      a.Z -= datum;
      b.Z -= datum;
      c.Z -= datum;

      return TriangleVolume(a, b, c);
    }

        /// <summary>
        /// This calculates the section length that is "optimum" for a given transition between 2 stations,
        /// based upon the arcs pixel size and scale factor.
        /// </summary>
        /// <param name="arcPixelSize"></param>
        /// <param name="scaleFactor"></param>
        /// <param name="arcelementSize"></param>
        /// <returns></returns>
        public static double elementsize(double arcPixelSize, double scaleFactor, double arcelementSize)
        {
            double scaleTest = scaleFactor;

            // The loop runs at most once; a scale factor of zero or less returns arcelementSize
            // unchanged.
            while (scaleTest > 0)
            {
                arcelementSize = arcPixelSize / scaleFactor;
                break;
            }

            return arcelementSize;
        }
    }

}
