/*
 * Resects a station by taking its position from one fixed observation's coordinate. Unless scale
 * is free, the scale is estimated as a weighted mean of horizontal distance over the corrected
 * scale output. Orientation comes from a mean correction angle, wrapped into range. DetMean is the
 * weighted accumulator that TotalLevelDist feeds. DoResection then runs DxDy on every observation,
 * sets coordvalid, and only then runs DoStandardLevels.
 */
using static System.Math;
using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Tools
{
    public class ResFixed
    {
        public ResFixed() { }
        /// <summary>
        /// Adds one sample skale to the running sums of weight, weight·skale and weight·skale² so
        /// the caller can form a weighted mean and spread. The weight is 1 when Ecalc is below 1e-6
        /// or within levelconst. Otherwise it is (levelconst/Ecalc)², or 1/Ecalc² when levelconst
        /// is zero. Example: levelconst 0.01 and Ecalc 0.05 give weight 0.04.
        /// </summary>
        public static void DetMean(double skale, double Ecalc, double levelconst,
                                   ref double totalweight, ref double smean, ref double sdsqr)
        {
            double weight = 1.0;
            if (levelconst.Equals(0.0))
            {
                if (Abs(Ecalc) < 1E-06)
                { weight = 1.0; }
                else
                { weight = 1.0 / SolvarixMath.sqr(Ecalc); }
            }
            else if (Abs(Ecalc) <= Abs(levelconst))
            { weight = 1.0; }
            else if (Abs(Ecalc) < 1E-06)
            { weight = 1.0; }
            else
            {
                weight = SolvarixMath.sqr(levelconst / Ecalc);
            }
            totalweight = totalweight + weight;
            smean = smean + weight * skale;
            sdsqr = sdsqr + weight * SolvarixMath.sqr(skale);
        }
        /// <summary>
        /// Returns in dx the weighted mean of distance/skal over valid, unfrozen observations whose
        /// flags are zero, and in dy its weighted standard deviation. Each horizontal distance is
        /// also passed as Ecalc, so it sets its own weight. Observations with skal not above zero
        /// are skipped.
        /// </summary>
        private static void TotalLevelDist(ref double dx, ref double dy, ref resnode ds)
        {
            resobstype ob;
            double dist;
            double totalweight = 0.0;
            double sdsqr;
            coord tosquare;
            coord tosqr;
            int i;
            ObservationExtraPropertyModel tollims = tollim.ObservationExtraPropertyModel;
            dx = 0.0;
            dy = 0.0;
            sdsqr = 0.0;
            totalweight = 0.0;
            tosquare = new coord(0.0, 0.0, 0.0);
            tosqr = new coord(0.0, 0.0, 0.0);

            for (i = 0; i < ds.resobs.Count; i++)
            {
                ob = ds.resobs[i];
                if (ob.valid)
                {
                    if (!ob.Hz_Frozen && ob.flags == 0)
                    {
                        tosquare = ob.c;
                        tosqr = ds.resheader.c;
                        tollim.CorrectMeasurementWithoutScaling(ref tollims, ob.Dist, ob.Hz_Ang, ob.V_Ang, ob.lroffset, ob.fboffset, out double corrdist, out double corrhz,
                            out double corrv, out double skal, out double corrextra);
                        dist = SolvarixMath.sqr(tosqr.x - tosquare.x) + SolvarixMath.sqr(tosqr.y - tosquare.y);
                        if (dist > 0.0) dist = SolvarixMath.sqrt(dist);
                        else dist = 0.0;
                        if (skal > 0.0)
                        {
                            DetMean(dist / skal, dist, tollims.LevelConst, ref totalweight, ref dx, ref sdsqr);
                        }
                    }
                }
            }

            /* check for no observations */
            if (dx <= 0.0)
            {
                // Nothing positive was accumulated, so scale 1 with zero spread is returned, which
                // also avoids dividing by a zero totalweight.
                dx = 1.0;
                dy = 0.0;
                return;
            }

            dx = dx / totalweight;
            // The weighted variance is formed as E[s²] minus mean². Rounding can push it slightly
            // negative, hence the clamp to zero.
            dy = sdsqr / totalweight - SolvarixMath.sqr(dx);
            if (dy > 0.0) dy = Sqrt(dy);
            else dy = 0.0;
        }
        public static bool DoResection(IStore St, ref resnode res, bool freescale)
        {
            int count;
            ref resecheaderrec pHeader = ref res.resheader; // ptr to header
            bool oldcoordvalid = false;

            // Cleared first so any early false return leaves the header marked invalid; writes
            // through pHeader go straight into res.resheader.
            pHeader.coordvalid = oldcoordvalid;
            if (resec.FlushAllObservations(ref res) == false) return false;
            int stn = resec.IndexofFixedStation(ref res);
            if (stn < 0) return false;
            resobstype ob = (res).resobs[stn];

            pHeader.scale_factor_sd = 0.0;
            pHeader.c_sd = new coord(0.0, 0.0, 0.0);

            pHeader.c = ob.c;
            // With free scale, scale_factor keeps its prior value and scale_factor_sd stays zero.
            if (!freescale)
            { TotalLevelDist(ref pHeader.scale_factor, ref pHeader.scale_factor_sd, ref res); }

            tollim.GetRoMeanCorrectionAngle(St, out double romean, out double romeansd, (res), ob.c, true);
            romean = SolvarixCogo.correctanglerange(romean);
            pHeader.orientation = romean;
            pHeader.orientation_sd = romeansd;

            int size = res.resobs.Count;
            for (count = 0; count < size; count++)
            {
                resec.DxDy(ref St, ref res, count);
            }

            pHeader.coordvalid = true;
            resec.DoStandardLevels(St, ref res);
            return true;
        }
    }
}
