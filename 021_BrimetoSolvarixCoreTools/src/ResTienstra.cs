/*
 * Computes a resection position from horizontal direction observations to known points by the
 * Tienstra method, then an orientation and its spread. DoResection drives it: resec prepares and
 * filters the observations, Tienstra averages a position over every usable triple of them and
 * reports the per-axis spread, then MakeOK resets each observation and GetROMeanCorrectionAngle
 * averages the differences between computed bearings and corrected readings through
 * GetROCorrection. Results go into the resnode header, and later resec steps fill in errors,
 * levels and offsets. The position must exist before the orientation, since every bearing is taken
 * from it.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;

namespace Brimeto.Solvarix.Core.Tools
{
    public partial class ResTienstra
    {
        //GetROCorrection finds the variable error for the corrected reading in the resobs
        // Var Error is the value that is added to the corrected readings to give the
        // resduals.  Note that the mean is subtracted later.


        public static bool GetROCorrection(IStore? St, ref double eror, ref resobstype obs, coord TheoC)
        //'Performs tolerance checking and processing on a measurement obs
        {
            double a;

            // Zeroing first means a rejected observation reports an error of 0 along with false.
            eror = 0;
            // Only the corrected reading, value, is kept; a failed correction drops the
            // observation.
            if (!tollim.CorrectMeasurementObs(ref St, ref obs, out _, out double value, out _, out _, out _))
            {
                return false;
            }

            // The angle from the computed station TheoC to the observed point, turned into a
            // bearing so it can be compared with the reading.
            a = SolvarixCogo.FindDegAngle(TheoC.x, TheoC.y, obs.c.x, obs.c.y);

            a = SolvarixMath.ConvertToBearing(a);

            eror = a - value;
            // The difference is brought back into the normal angle range so that a bearing and
            // reading lying on either side of zero do not give a near-full-circle error.
            eror = SolvarixCogo.correctanglerange(eror);

            return true;
        }


        /// <summary>
        /// Returns false with mean and sd left at 0 when no observation passes correction.
        /// </summary>
        public static bool GetROMeanCorrectionAngle(
            IStore? St,
            ref double mean,
            ref double sd,
            ref resnode? ordered, coord Tc)
        {
            double Error;
            double A;
            double B;
            double C;
            int CTR;
            resobstype obs;

            mean = 0;
            sd = 0;
            Error = 0;
            A = 0;
            C = 0;
            B = 0;
            CTR = 0;

            // Sums the errors in A and their squares in C over the observations that pass; CTR
            // counts only those.
            for (int index = 0; index <= ordered.resobs.Count - 1; index++)
            {
                obs = ordered.resobs[index];
                if (GetROCorrection(St, ref Error, ref obs, Tc))
                {
                    B = SolvarixMath.sqr(Error);
                    A = A + Error;
                    C = C + B;
                    CTR += 1;
                }
            }

            if (CTR == 0)
            {
                return false;
            }

            mean = A / CTR;
            // Population variance as mean of squares minus square of mean: errors 1 and 3 give
            // A=4, C=10, CTR=2, mean 2, variance 5-4=1, sd 1.
            C = C / CTR - SolvarixMath.sqr(mean);
            // Rounding can push the variance slightly below zero when all errors are equal, so it
            // is clamped instead of passed to Math.Sqrt.
            if (C <= 0)
            {
                sd = 0;
            }
            else
            {
                sd = Math.Sqrt(C);
            }

            return true;
        }

        //'Implements the Tienstra resection algorithm


        public static bool Tienstra(
            IStore? St,
            ref coord c,
            ref coord sd,
            ref resnode? ordered)
        {
            // Smallest weight sum accepted before dividing by it.
            const double limit = 0.0000000001d;
            List<coord>? tripos = null;
            double[] delta = null;
            double[] angs = null;
            double[] c1 = null;
            double[] c2 = null;
            double W, X, V, F, Y, T, sx, sy;
            resobstype v1;
            resobstype v2;
            resobstype v3;
            coord D1;
            double S, U;
            int last;


            c = new coord(0, 0, 0);
            sd = new coord(0, 0, 0);

            // At least three observations are needed to form one triple.
            if (ordered.resobs.Count < 3)
            {
                return false;
            }

            tripos = new List<coord>();
            last = ordered.resobs.Count;


            // Arrays are sized 4 and used at indices 1 to 3 only, matching the three points of a
            // triple.
            delta = new double[4];
            angs = new double[4];
            c1 = new double[4];
            c2 = new double[4];
            W = 0;
            X = 0;
            Y = 0;
            T = 0;
            sx = 0;
            sy = 0;
            D1 = new coord(0, 0, 0);

            // Visits every unordered triple once, so n observations give n(n-1)(n-2)/6 candidates,
            // e.g. 10 for 5 observations.
            for (int i = 0; i < last; i++)
            {
                for (int j = i + 1; j < last; j++)
                {
                    for (int k = j + 1; k < last; k++)
                    {
                        if ((i < j) && (j < k))
                        {
                            v1 = ordered.resobs[i];
                            v2 = ordered.resobs[j];
                            v3 = ordered.resobs[k];
                            coord p1 = v1.c;
                            coord p2 = v2.c;
                            coord p3 = v3.c;
                            // Collinear target points give no solvable triangle and are skipped
                            // before any correction work.
                            if (!Trigonometry.Iscolinear(Parser.Parse(p1), Parser.Parse(p2), Parser.Parse(p3)))
                            {
                                // A triple with any observation that fails correction is skipped.
                                bool ok1 = tollim.CorrectMeasurementObs(ref St, ref v1, out S, out double o1, out _, out _, out _);
                                bool ok2 = tollim.CorrectMeasurementObs(ref St, ref v2, out S, out double o2, out _, out _, out _);
                                bool ok3 = tollim.CorrectMeasurementObs(ref St, ref v3, out S, out double o3, out _, out _, out _);
                                if (!(ok1 && ok2 && ok3))
                                {
                                    continue;
                                }
                                // The three angles between successive directions; the third closes
                                // the circle.
                                delta[1] = o2 - o1;
                                delta[2] = o3 - o2;
                                delta[3] = 360 - (o3 - o1);
                                V = delta[1] + delta[2] + delta[3];
                                // The three deltas sum to 360 by construction, so U only spreads
                                // any floating-point residual evenly over them.
                                U = (360 - V) / 3;
                                delta[1] = delta[1] + U;
                                delta[2] = delta[2] + U;
                                delta[3] = delta[3] + U;
                                angs[1] = SolvarixUnits.DegreesToRadians(delta[1]);
                                angs[2] = SolvarixUnits.DegreesToRadians(delta[2]);
                                angs[3] = SolvarixUnits.DegreesToRadians(delta[3]);
                                // The triangle angles of the known points, computed by
                                // CalculateAngle and stored in c2 for the weights below.
                                CalculateAngle(p1, p2, p3, ref c2[1]);
                                CalculateAngle(p2, p3, p1, ref c2[2]);
                                CalculateAngle(p3, p1, p2, ref c2[3]);
                                // Each weight combines a triangle angle with the observed angles;
                                // the three weights pair with p3, p1 and p2 in turn when the
                                // position is formed.
                                c1[1] = Math.Sin(c2[1]) * Math.Sin(angs[1]) * Math.Sin(c2[2] - angs[2]) * Math.Sin(c2[3] - angs[3]);
                                c1[2] = Math.Sin(c2[2]) * Math.Sin(angs[2]) * Math.Sin(c2[1] - angs[1]) * Math.Sin(c2[3] - angs[3]);
                                c1[3] = Math.Sin(c2[3]) * Math.Sin(angs[3]) * Math.Sin(c2[1] - angs[1]) * Math.Sin(c2[2] - angs[2]);
                                F = c1[1] + c1[2] + c1[3];
                                // A weight sum near zero would make the division unstable, so that
                                // triple gives no position.
                                if (Math.Abs(F) >= limit)
                                {
                                    // The position is the weighted mean of the three known points.
                                    W = (c1[1] * p3.y + c1[2] * p1.y + c1[3] * p2.y) / F;
                                    X = (c1[1] * p3.x + c1[2] * p1.x + c1[3] * p2.x) / F;
                                    D1.x = X;
                                    D1.y = W;
                                    D1.z = 0;
                                    tripos.Add(D1);
                                }
                            }
                        }
                    }
                }
            }

            // False here means every triple was collinear, failed correction or had a near-zero
            // weight sum; c and sd stay at zero.
            if (tripos.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < tripos.Count; i++)
            {
                sx = sx + tripos[i].x;
                sy = sy + tripos[i].y;
            }

            // The final position is the plain average of all triple positions.
            c.x = sx / tripos.Count;
            c.y = sy / tripos.Count;
            c.z = 0;
            for (int i = 0; i <= tripos.Count - 1; i++)
            {
                Y = Y + SolvarixMath.sqr(tripos[i].x - c.x);
                T = T + SolvarixMath.sqr(tripos[i].y - c.y);
            }

            // Population standard deviation per axis: triple positions x=10 and 12 give c.x=11,
            // Y=2, sd.x=sqrt(1)=1. The z spread stays 0.
            sd.x = Math.Sqrt(Y / tripos.Count);
            sd.y = Math.Sqrt(T / tripos.Count);

            return true;
        }


        /// <summary>
        /// The element is read into R, changed and stored back at the same index, so the list holds
        /// the changed values whichever way resobstype is copied.
        /// </summary>
        public static void MakeOK(ref List<resobstype> PO, int index)
        {
            resobstype R = PO[index];
            R.d.x = 0;
            R.d.y = 0;
            R.dxystatus = true;
            R.dignore = false;
            PO[index] = R;
        }


        public static bool DoResection(IStore? St,
            ref resnode res,
            bool freescale)
        {
            resnode? ordered = null;
            int i = 0;
            resnode O = null;

            // Cleared first so that every early false return leaves the header marked as having no
            // valid coordinate.
            res.resheader.coordvalid = false;

            bool success = resec.PrepareForXyResection(St, ref res, ref ordered);
            if (!success)
            {
                return false;
            }


            // O receives only the valid horizontal observations; Tienstra and the orientation work
            // on O, not on res.
            resec.GetValidHorObs(ref ordered, ref O);
            // Writes the position and its spread straight into the header.
            if (!Tienstra(St, ref res.resheader.c, ref res.resheader.c_sd, ref O))
            {
                return false;
            }


            res.resheader.coordvalid = true;
            //orientation is a mean for the Tienstra Procedure
            for (i = 0; i < O.resobs.Count; i++)
            {
                // Clears the offsets and flags on each valid observation before the orientation
                // mean. The loop bound comes from O, the list that is indexed.
                MakeOK(ref O.resobs, i);
            }


            // Uses the new header position as the station; if no observation passes correction,
            // orientation and its sd stay 0.
            GetROMeanCorrectionAngle(  St,
                      ref res.resheader.orientation,
                      ref res.resheader.orientation_sd,
                      ref O, res.resheader.c);
            // The mean error becomes the orientation after being brought into range.
            res.resheader.orientation = SolvarixCogo.correctanglerange(res.resheader.orientation);

            //...for the measurement errors
            resec.InsertHorErrorsIntoMain(ref res, ref O);
            // Per-observation errors from O are copied back into res before levels and offsets are
            // worked out.
            resec.DoAngleOnlyLevels(St, ref res);

            // Offsets are computed for every observation in res, not only those in O.
            i = 0;
            while (i < res.resobs.Count)
            {
                resec.DxDy(ref St, ref res, i);
                i++;
            }


            // Only angles are used, so no scale is solved: it is fixed at 1 with no spread.
            res.resheader.scale_factor = 1;
            res.resheader.scale_factor_sd = 0;
            return true;
        }
    }
}
