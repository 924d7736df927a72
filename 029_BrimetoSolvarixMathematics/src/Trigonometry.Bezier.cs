/*
 * Turns cubic Bézier curves into sampled point lists. GetBezierSpline gets a control list from
 * GetAllBezierControlPoints and has CheckControlpts adjust the handles around shared anchors. It
 * then reads the list in overlapping groups of four and passes each group to GetBezierPoints,
 * which appends the sampled points to the shared output list.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class Trigonometry
    {
        public static void GetBezierPoints(List<CoordinateModel> anchorpts, ref List<CoordinateModel> pts, double pixelsperelement)
        {
            // Fewer than four points cannot form a cubic segment, so pts is left untouched.
            if (anchorpts.Count < 4)
                return;

            // The length of the control polygon sets how many samples are taken.
            double fTotal = 0.0;
            for (var i = 0; i < 3; i++)
                fTotal += SolvarixCogo.Distancexy(anchorpts[i], anchorpts[i + 1]);

            // A zero-length segment adds nothing.
            if (fTotal == 0.0)
                return;

            var lastpt = new CoordinateModel();

            // Example: a length of 300 with 2 pixels per element gives 150 lines, so 151 samples;
            // the count is always clamped to between 4 and 2000.
            double f = fTotal / pixelsperelement;
            int ilines;
            if (f > 2000)
                ilines = 2000;
            else if (f < 4)
                ilines = 4;
            else
                ilines = (int)f;

            for (var i = 0; i <= ilines; i++)
            {
                var t = i / (double)ilines;
                var pt = GetBezierPoint(anchorpts, t);
                // The first sample goes in only when pts is empty; after that, a sample is
                // compared only with the previous sample of this call.
                if (pts.Count == 0)
                    pts.Add(pt);
                else if (pt.X != lastpt.X || pt.Y != lastpt.Y)
                    pts.Add(pt);

                lastpt = pt;
            }
        }

        static bool CheckControlpts(ref List<CoordinateModel> t, bool bClosed)
        {
            // There must be at least two segments (7 points), and the count must have the form
            // 3n+1.
            if (t.Count < 7)
                return false;
            if ((t.Count - 4) % 3 != 0)
                return false;
            // For each interior anchor at i+3, GetSmoothSlope recomputes its two handles (i+2 and
            // i+4) from the anchors on either side (i and i+6).
            for (var i = 0; i < t.Count - 6; i += 3)
            {
                CoordinateModel QU = new CoordinateModel{Type = t[i].Type, X = t[i].X, Y = t[i].Y, Z = t[i].Z} ;
                CoordinateModel T = new CoordinateModel
                    { Type = t[i + 2].Type, X = t[i + 2].X, Y = t[i + 2].Y, Z = t[i + 2].Z };
                CoordinateModel S = new CoordinateModel{Type=t[i + 3].Type,X=t[i + 3].X,Y =t[i + 3].Y,Z = t[i + 3].Z };
                CoordinateModel P = new CoordinateModel{ Type = t[i + 4].Type, X = t[i + 4].X, Y = t[i + 4].Y, Z = t[i + 4].Z};
                CoordinateModel V = new CoordinateModel{Type =t[i + 6].Type,X = t[i + 6].X,Y =t[i + 6].Y,Z = t[i + 6].Z };
                GetSmoothSlope(S, QU, V, ref T, ref P);
                t.RemoveAt(i + 2);
                t.Insert(i + 2, T);
                t.RemoveAt(i + 4);
                t.Insert(i + 4, P);
            }

            // The seam is smoothed by using t[1] and t[3] as the continuation past the last
            // anchor.
            if (bClosed)
            {
                var k = t.Count - 4;
                CoordinateModel QU = new CoordinateModel{Type = t[k].Type, X = t[k].X, Y = t[k].Y, Z = t[k].Z};
                CoordinateModel T_ = new CoordinateModel{ Type = t[k + 2].Type,X = t[k + 2].X,Y =t[k + 2].Y,Z =t[k + 2].Z};
                CoordinateModel S = new CoordinateModel{Type =t[k + 3].Type, X=t[k + 3].X,Y=t[k + 3].Y,Z=t[k + 3].Z};
                CoordinateModel P = new CoordinateModel{ Type = t[1].Type, X = t[1].X, Y = t[1].Y, Z = t[1].Z};
                CoordinateModel V = new CoordinateModel{Type=t[3].Type,X=t[3].X,Y =t[3].Y, Z =t[3].Z};
                GetSmoothSlope(S, QU, V, ref T_, ref P);
                t.RemoveAt(k + 2);
                t.Insert(k + 2, T_);
                t.RemoveAt(1);
                t.Insert(1, P);
            }

            return true;
        }

        public static void GetBezierSpline(List<CoordinateModel> anchors, ref List<CoordinateModel> pts, double pixelsperelement, bool closed)
        {
            if (anchors.Count < 3)
                return;
            List<CoordinateModel> f = new List<CoordinateModel>();

            GetAllBezierControlPoints(anchors, ref f, closed);
            // The result is ignored, so a list that fails the layout check is used without
            // smoothing.
            CheckControlpts(ref f, closed);

            int i;
            List<CoordinateModel> u = new List<CoordinateModel>(4);
            // Unlike GetBezierPoints, which appends, this method clears pts first.
            pts.Clear();
            // With a stride of 3, neighbouring segments share an anchor; 7 points give segments
            // 0–3 and 3–6.
            for (i = 0; i < f.Count - 3; i += 3)
            {
                u.Clear();
                u.Add(f[i]);
                u.Add(f[i + 1]);
                u.Add(f[i + 2]);
                u.Add(f[i + 3]);
                GetBezierPoints(u, ref pts, pixelsperelement);
            }
        }
    }
}
