/*
 * Turns a list of anchor coordinates into a dense polyline that follows a quadratic (order 3)
 * B-spline over them. GetCurbSpline checks the anchors and pads them for closed curves. It picks a
 * sample count from the polyline length, packs the anchors into 1-based flat xyz arrays and hands
 * them to OpenBSpline or PeriodicBSpline. Those build an integer knot vector with OpenKnots or
 * PeriodicKnots, call RationalBasis at evenly spaced parameters and write each sample's xyz into a
 * shared output array. GetCurbSpline then appends that array to pts, dropping consecutive
 * coincident points.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public static partial class curbspline
    {
        /// <summary>
        /// Fills nkn[1..n+k] with a clamped knot vector: k zeros, then values rising by one, then
        /// the last value repeated k times. For n=5 and k=3 this gives 0,0,0,1,2,3,3,3, so the top
        /// knot is n-k+1. Index 0 is not written.
        /// </summary>
        private static void OpenKnots(int n, int k, ref int[] nkn)
        {
            int nplusc = n + k;
            int nplus2 = n + 2;
            nkn[1] = 0;
            for (int index = 2; index <= nplusc; ++index)
            {
                if (index <= k || index >= nplus2)
                    nkn[index] = nkn[index - 1];
                else
                    nkn[index] = nkn[index - 1] + 1;
            }
        }

        /// <summary>
        /// Fills nkn[1..n+k] with the uniform knots 0, 1, ..., n+k-1.
        /// </summary>
        private static void PeriodicKnots(int n, int k, ref int[] nkn)
        {
            int nplusc = n + k;
            nkn[1] = 0;
            for (int index = 2; index <= nplusc; ++index)
                nkn[index] = index - 1;
        }

        /// <summary>
        /// Returns false without touching pts when there are fewer than three anchors or their
        /// total path length is zero. Otherwise it appends the sampled curve to pts without
        /// clearing it and returns true. A closed curve inserts four anchors into the caller's list
        /// before the length check, so anchors is changed even when false is returned.
        /// </summary>
        public static bool GetCurbSpline(
          List<coord> anchors,
          ref List<coord> pts,
          double pixelsperelement,
          bool closed)
        {
            if ((anchors.Count < 3))
            {
                return false;
            }
            // Puts the last two anchors in front and the first two behind, which gives the
            // periodic evaluation neighbours across the seam.
            if ((closed))
            {
                coord first = anchors[0];
                coord second = anchors[1];
                coord beforeLast = anchors[anchors.Count - 2];
                coord last = anchors[anchors.Count - 1];
                anchors.Insert(0, beforeLast);
                anchors.Insert(1, last);
                anchors.Add(first);
                anchors.Add(second);
            }
            int count = anchors.Count;
            double d = 0.0;
            for (int index = 0; index < anchors.Count - 1; ++index)
                d += SolvarixCogo.Distancexy(Parser.Parse(anchors[index]), Parser.Parse(anchors[index + 1]));
            if (d.Equals(0.0))
            {
                return false;
            }
            // The sample count is path length divided by pixelsperelement, truncated and clamped
            // to 4..2000. For a length of 150 and 10 per element this gives 15 samples.
            double rawCount = d / pixelsperelement;
            int pointCount;
            if ((rawCount > 2000.0))
            {
                pointCount = 2000;
            }
            else if ((rawCount < 4.0))
            {
                pointCount = 4;
            }
            else
            {
                pointCount = (int)rawCount;
            }
            int order = 3;
            // Arrays are 1-based with slot 0 unused, and anchor j (counting from 1) occupies
            // anchorXyz[3j-2..3j].
            double[] anchorXyz = new double[3 * count + 1];
            double[] weights = new double[count + 1];
            double[] ord = new double[3 * pointCount + 1];
            int i = 1;
            foreach (coord anchor in anchors)
            {
                anchorXyz[i] = anchor.x;
                anchorXyz[i + 1] = anchor.y;
                anchorXyz[i + 2] = anchor.z;
                i += 3;
            }
            // Every weight is 1.0, and the weights are passed in the parameter named xknots.
            for (int index = 1; index <= count; ++index)
                weights[index] = 1.0;
            for (int index = 1; index <= 3 * pointCount; ++index)
                ord[index] = 0.0;
            // The periodic path receives count-2, so only the first count-2 padded anchors enter
            // its sums.
            if ((closed))
                curbspline.PeriodicBSpline(count - 2, order, pointCount, anchorXyz, weights, ref ord);
            else
                curbspline.OpenBSpline(count, order, pointCount, anchorXyz, weights, ref ord);
            // The first sample is added up front as the comparison reference. After that, a sample
            // is added only if coincidentxyz reports it differs from the last one kept.
            coord lastAdded = new coord(ord[1], ord[2], ord[3]);
            pts.Add(lastAdded);
            for (int index = 1; index <= 3 * pointCount; index += 3)
            {
                coord point = new coord(ord[index], ord[index + 1], ord[index + 2]);
                if ((!SolvarixMath.coincidentxyz(Parser.Parse(lastAdded), Parser.Parse(point))))
                {
                    lastAdded = point;
                    pts.Add(point);
                }
            }
            return true;
        }

        /// <summary>
        /// Evaluates ipts samples at parameters spaced evenly from 0 to the top knot n-k+1, writing
        /// sample s to ord[3s-2..3s]. nkn is sized n+2k+1, which is larger than the n+k entries
        /// OpenKnots fills.
        /// </summary>
        private static void OpenBSpline(int n, int k, int ipts, double[] x, double[] xknots, ref double[] ord)
        {
            int nplusc = n + k;
            int[] nkn = new int[n + 2 * k + 1];
            double[] b = new double[n + 1];
            for (int i = 0; i <= n; ++i)
                b[i] = 0.0;
            for (int i = 0; i <= nplusc; ++i)
                nkn[i] = 0;
            curbspline.OpenKnots(n, k, ref nkn);
            int index1 = 0;
            double param = 0.0;
            double step = (double)nkn[nplusc] / (double)(ipts - 1);
            int sample = 1;
            while (sample <= ipts)
            {
                // Snaps the parameter to the top knot when the accumulated steps come within 5e-06
                // below it or overshoot it. This makes the last sample land exactly on the end
                // knot.
                if ((double)nkn[nplusc] - param < 5e-06)
                    param = (double)nkn[nplusc];
                curbspline.RationalBasis(k, param, n, nkn, xknots, ref b);
                for (int index2 = 1; index2 <= 3; ++index2)
                {
                    int xIndex = index2;
                    ord[index1 + index2] = 0.0;
                    for (int i = 1; i <= n; ++i)
                    {
                        // xIndex steps by 3 so that each axis sums only its own component over all
                        // control points.
                        ord[index1 + index2] = ord[index1 + index2] + b[i] * x[xIndex];
                        xIndex += 3;
                    }
                }
                index1 += 3;
                param += step;
                ++sample;
            }
        }

        /// <summary>
        /// Same sampling loop as OpenBSpline, but over the uniform knots from PeriodicKnots.
        /// </summary>
        private static void PeriodicBSpline(
          int n,
          int k,
          int ipts,
          double[] x,
          double[] xknots,
          ref double[] ord)
        {
            int nplusc = n + k;
            double[] b = new double[n + 1];
            int[] nkn = new int[n + 2 * k + 1];
            for (int i = 0; i <= n; ++i)
                b[i] = 0.0;
            for (int i = 0; i <= nplusc; ++i)
                nkn[i] = 0;
            curbspline.PeriodicKnots(n, k, ref nkn);
            int index1 = 0;
            // The parameter runs from k-1 to n in ipts-1 equal steps.
            double param = k - 1;
            // For n=7, k=3 and 11 samples the step is 0.5, giving parameters 2, 2.5, ..., 7.
            double step = (double)(n - k + 1) / (double)(ipts - 1);
            int sample = 1;
            while (sample <= ipts)
            {
                if ((double)nkn[nplusc] - param < 5e-06)
                    param = (double)nkn[nplusc];
                curbspline.RationalBasis(k, param, n, nkn, xknots, ref b);
                for (int index2 = 1; index2 <= 3; ++index2)
                {
                    int xIndex = index2;
                    ord[index1 + index2] = 0.0;
                    for (int i = 1; i <= n; ++i)
                    {
                        ord[index1 + index2] = ord[index1 + index2] + b[i] * x[xIndex];
                        xIndex += 3;
                    }
                }
                index1 += 3;
                param += step;
                ++sample;
            }
        }
    }
}
