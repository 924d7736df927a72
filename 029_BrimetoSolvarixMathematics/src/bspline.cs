using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
  // Basis Spline Curve Data

  /// <summary>
  /// This class is used to convert points on a B-spline curve into to smaller pieces. 
  /// It calculates the extra separation points and returns them
  /// </summary>
  public partial class bspline
  {
    private int lastIndex;
    private List<double> weights = new List<double>();
    private List<CoordinateModel> points = new List<CoordinateModel>();
    private int order = 3;
    private int knotSpan;
    private double stepLength = 0.2;
    private double step = 0.01;

    public bspline()
    {
      order = 3;
    }

    public bspline(int K)
    {
      order = K;
    }

    public bspline(int K, double steplength)
    {
      order = K;
      stepLength = steplength;
    }

    public bspline(double steplength)
    {
      stepLength = steplength;
    }

    public void add(CoordinateModel c)
    {
      // A clone is stored so that later changes to the caller's coordinate do not move the curve.
      CoordinateModel c2 = SolvarixCogo.CloneCoordinateModel(c);
      weights.Add(1.0);
      points.Add(c2);
    }

    public void add(CoordinateModel c, double wt)
    {
      CoordinateModel c2 = SolvarixCogo.CloneCoordinateModel(c);
      weights.Add(wt);
      points.Add(c2);
    }

    /// <summary>
    /// This function returns the knot (an n-tuple)
    /// </summary>
    /// <param name="i"></param>
    /// <param name="k"></param>
    /// <returns></returns>
    public int knot(int i, int k)
    {
      // For k 3, i from 3 up to Count + 1 gives i - 2, so i 3 gives 1. Values below that range
      // give 0, values above it give the last knot.
      int lastRising = this.points.Count + 1;

      if (i < k)
        return 0;

      if (k > i)
        return 0;

      if (i <= lastRising)
        return i - k + 1;

      return lastRising - k + 1;
    }

    // returns the value of the basis function of order isN at parameter u
    private double basis(int i, int isN, double u)
    {   // order 1: 1 if u is in [knot(i), knot(i+1)), otherwise 0
      if (isN == 1)
      {
        if (knot(i, order) <= u && u < knot(i + 1, order))
          return 1;

        return 0;
      }

      // higher orders are built recursively from the lower order
      return (u - knot(i, order)) * basis(i, isN - 1, u) / (knot(i + isN - 1, order) - knot(i, order)) + (knot(i + isN, order) - u) * basis(i + 1, isN - 1, u) / (knot(i + isN, order) - knot(i + 1, order));
    }

    /// <summary>
    /// This is the sum of 3D distances between consecutive control points. Zero or one point gives
    /// 0.
    /// </summary>
    private double length()
    {
      double result = 0.0;
      CoordinateModel previous = null;
      bool hasPrevious = false;

      foreach (CoordinateModel item in points)
      {
        if (hasPrevious)
        {
          result += SolvarixCogo.FindXYZdistance(item, previous);
        }

        hasPrevious = true;
        previous = item;
      }

      return result;
    }

    private double weightSum(List<double> aw)
    {
      // A list whose size differs from weights gives 1.0, which leaves the summed point undivided.
      if (aw.Count != weights.Count)
        return 1.0;

      double sum = 0.0;
      for (int i = 0; i < aw.Count; i++)
        sum += weights[i] * aw[i];

      return sum;
    }

    /// <summary>
    /// This function applies parameter steplength
    /// </summary>
    /// <param name="closed"></param>
    /// <param name="splinecoords"></param>
    /// <returns></returns>
    public bool regenerate(bool closed, ref List<CoordinateModel> splinecoords)
    {
      List<double> basisValues = new List<double>();
      // Cleared first so a false return never leaves stale points in the caller's list.
      splinecoords.Clear();

      lastIndex = points.Count - 1;
      // Example: 5 points at order 3 give lastIndex 4 and knotSpan 3, so the parameter runs from 0
      // to 3.
      knotSpan = lastIndex - order + 2;

      // At least order points are needed. With fewer, false is returned and splinecoords stays
      // empty.
      if (order - 1 > lastIndex)
        return false;

      // The sample count comes from the control polygon length, not the curve length. It is at
      // least 1, so a zero-length polygon still gives two samples.
      int sampleCount = (int)(length() / stepLength);
      if (sampleCount <= 0)
        sampleCount = 1;

      // Example: knotSpan 3 and a length of 6 at stepLength 0.2 give 30 samples, so step is 0.1.
      step = (double)knotSpan / (double)sampleCount;

      // The loop runs to sampleCount inclusive, so sampleCount + 1 points are produced and both ends are covered.
      for (int j = 0; j <= sampleCount; j++)
      {
        double u = j * step;

        FillBasisValues(ref basisValues, u);

        double weightTotal = weightSum(basisValues);

        CoordinateModel cm = new CoordinateModel();

        for (int k = 0; k < points.Count; k++)
        {
          CoordinateModel coordinateModel = points[k];
          cm.X += weights[k] * basisValues[k] * coordinateModel.X;
          cm.Y += weights[k] * basisValues[k] * coordinateModel.Y;
          cm.Z += weights[k] * basisValues[k] * coordinateModel.Z;
        }

        // Dividing by the weighted basis sum makes the result a weighted average of the control
        // points.
        cm.X /= weightTotal;
        cm.Y /= weightTotal;
        cm.Z /= weightTotal;
        splinecoords.Add(cm);
      }

      return true;
    }
  }
}
