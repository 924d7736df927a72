/*
 * Fits a two-dimensional Helmert (similarity) transform between the observations' known
 * coordinates and local positions built from corrected distances and horizontal angles. The result
 * is station coordinates, scale, orientation and their standard deviations. Helmert2 makes three
 * passes over the observations with Dist > 0: first means, then least-squares rotation and scale
 * terms, then per-observation residuals. DoResection builds a separate horizontal node and lets
 * Helmert2 write straight into the header fields by ref. It then copies residuals back into the
 * main node before levels are run.
 */
using static System.Math;
using System;

using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Tools
{
    public class ResHelmert
    {
        public ResHelmert() { }
        /// <summary>
        /// Returns false when no observation has positive Dist or the centred local positions have
        /// a sum of squares below 1e-12. In fixed-scale mode m is an input, so the caller's scale
        /// must already be set and only rotation is fitted.
        /// </summary>
        public static bool Helmert2(IStore St, ref coord c, ref coord sd,
                            ref List<resobstype> OBS,
                            ref double m, ref double omega,
                            ref double sdm, ref double sdomega,
                            bool freescale)
        {
            double likelywritten;
            int n;
            coord sumobs; coord sumstn;
            double a = 0.000000000001;
            c = new coord(0.0, 0.0, 0.0);
            sumobs = new coord(0.0, 0.0, 0.0);
            sumstn = new coord(0.0, 0.0, 0.0);
            omega = 0.0;

            int size = OBS.Count;
            n = 0;

            for (int count = 0; count < size; count++)
            {
                resobstype ob = OBS[count];
                if (ob.Dist > 0.0)
                {
                    n++;
                    tollim.CorrectMeasurementObs(ref St, ref ob, out double disty, out double hzangx, out double vertangx, out double sheightx, out double tmsx);
                    double v = sheightx * SolvarixMath.sin_degree(hzangx);
                    double u = sheightx * SolvarixMath.cos_degree(hzangx);
                    sumobs.x += ob.c.x;
                    sumstn.x += u;
                    sumobs.y += ob.c.y;
                    sumstn.y += v;
                }
            }
            if (n == 0)
            { return false; }

            // These are the means of known x, of the local cos component, of known y and of the
            // local sin component; sumobs and sumstn are overwritten with them.
            double cx = sumobs.x / n;
            sumobs.x = cx;
            double cy = sumstn.x / n;
            sumstn.x = cy;
            double mo = sumobs.y / n;
            sumobs.y = mo;
            double mst = sumstn.y / n;
            sumstn.y = mst;
            n = 0;

            double xobs = 0.0;
            double dotproduct = 0.0;
            double xprodsum = 0.0;

            for (int count = 0; count < size; count++)
            {
                resobstype ob = OBS[count];
                if (ob.Dist > 0.0)
                {
                    n++;
                    tollim.CorrectMeasurementObs(ref St, ref ob, out double dist, out double hzang, out double vertang, out double sheight, out double tms);
                    // The local sin component pairs with x and the cos component with y, so
                    // horizontal angles act as bearings from the y axis.
                    double total = sheight * SolvarixMath.sin_degree(hzang) - mst;
                    double sheightcos = sheight * SolvarixMath.cos_degree(hzang) - cy;
                    double x = ob.c.x - cx;
                    double y = ob.c.y - mo;
                    xobs = xobs + SolvarixMath.sqr(total) + SolvarixMath.sqr(sheightcos);
                    dotproduct = dotproduct + x * total + y * sheightcos;
                    xprodsum = xprodsum + x * sheightcos - y * total;
                }
            }
            if (xobs < a)
            {
                return false;
            }
            // a = dotproduct and b = likelywritten are the least-squares terms of x = a·v + b·u
            // and y = a·u − b·v on centred values. The scale is √(a²+b²) and omega is the angle of
            // (a, b).
            dotproduct = dotproduct / xobs;
            likelywritten = xprodsum / xobs;
            omega = SolvarixCogo.FindDegAngle(0.0, 0.0, dotproduct, likelywritten);
            double likely = SolvarixMath.sqr(dotproduct) + SolvarixMath.sqr(likelywritten);
            if (likely > 0.0) likely = Sqrt(likely);
            else m = 0.0;
            // With fixed scale, (a, b) is rescaled to length m while keeping the fitted rotation.
            // Example: a=0.6, b=0.8 and m=2 give a=1.2, b=1.6.
            if (!freescale)
            {
                dotproduct = m * dotproduct / likely;
                likelywritten = m * likelywritten / likely;
            }
            else
            {
                m = likely;
            }
            // The station position is the transform applied to the local origin, i.e. to the
            // centred local point (−mst, −cy).
            c.x = cx - dotproduct * mst - likelywritten * cy;
            c.y = mo - dotproduct * cy + likelywritten * mst;

            double recordedtotal = 0.0;
            n = 0;
            for (int count = 0; count < size; count++)
            {
                resobstype ob = OBS[count];
                if (ob.Dist > 0.0)
                {
                    n++;
                    tollim.CorrectMeasurementObs(ref St, ref ob, out double distx, out double hzangx1, out double vertangx1, out double sheightx1, out double tmsx1);
                    double asmall = sheightx1 * SolvarixMath.sin_degree(hzangx1) - mst;
                    double bsmall = sheightx1 * SolvarixMath.cos_degree(hzangx1) - cy;
                    // Residual d is the known coordinate minus the transformed local position. ob
                    // is stored back at its index so OBS carries the residual.
                    ob.d.x = -(cx + dotproduct * asmall + likelywritten * bsmall - ob.c.x);
                    ob.d.y = -(mo + dotproduct * bsmall - likelywritten * asmall - ob.c.y);
                    ob.dxystatus = true;
                    ob.dignore = false;
                    recordedtotal = recordedtotal + SolvarixMath.sqr(ob.d.x) + SolvarixMath.sqr(ob.d.y);
                    OBS[count] = ob;
                }
            }

            // The unknowns are x, y and rotation, plus scale when free, and each observation gives
            // two equations. Three free-scale observations therefore leave 6−4=2 degrees of
            // freedom, while two leave none and sigma is 0.
            size = (freescale) ? 4 : 3;
            double sigma;
            if (2 * n > size)
            { sigma = Sqrt(recordedtotal / (2 * n - size)); }
            else sigma = 0.0;
            sd.x = sigma;
            sd.y = sigma;
            sdm = sigma;
            sdomega = sigma;
            if (xobs > a)
            {
                // Position sd grows with the squared length of the local centroid from the
                // station. Omega sd is in radians until converted below.
                sd.x = sd.x * Sqrt(1.0 / n + (SolvarixMath.sqr(mst) + SolvarixMath.sqr(cy)) / xobs);
                sd.y = sd.x;
                sdm = sdm / Sqrt(xobs);
                sdomega = sdomega / (m * Sqrt(xobs));
            }

            if (!freescale)  // if not doing free scale - ie fixed scale
            {  sdm = 0.0; }
            sdomega = SolvarixUnits.RadiansToDegrees(sdomega);

            return true;
        }
        public static bool DoResection(IStore St, ref resnode res, bool freescale)
        {
            resnode resnodexy = new resnode();

            ref resecheaderrec pHeader = ref res.resheader; // ptr to header
            bool oldcoordvalid = false;

            pHeader.coordvalid = oldcoordvalid;
            // Fixed-scale runs read res.resheader.scale_factor as m, so it must hold the wanted
            // scale before this call.
            if (resec.PrepareForXyResection(St, ref res, ref resnodexy) == false) return false;
            if (ResHelmert.Helmert2(St, ref res.resheader.c, ref res.resheader.c_sd,
                              ref resnodexy.resobs,
                              ref res.resheader.scale_factor, ref res.resheader.orientation,
                              ref res.resheader.scale_factor_sd, ref res.resheader.orientation_sd, freescale) == false)
            { return false; }
            res.resheader.coordvalid = true;
            resec.InsertHorErrorsIntoMain(ref res, ref resnodexy);
            resec.DoStandardLevels(St, ref res);
            return true;
        }
    }
}
