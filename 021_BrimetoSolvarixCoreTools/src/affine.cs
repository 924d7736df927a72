/*
 * Fits a datum transformation between WGS84 geocentric coordinates and local geocentric
 * coordinates by weighted least squares, then scores the fit. fillmatrix builds three observation
 * equations for each accepted calibration point. Each equation fills a design-matrix row, an
 * observation and a weight. With a fixed scale only three translation unknowns are modelled;
 * otherwise seven unknowns are used. SetParameters converts the solved vector into the calibration
 * parameter array. CalcResiduals compares recomputed grid coordinates with the adjusted ones, and
 * CalcVariance sums their weighted squares into s0.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Tools
{
    public class affine : matrixinv
    {
        /// <summary>
        /// One weight per observation equation, kept index-parallel with observations and with the
        /// rows of designMatrix, so each accepted point adds three entries to each.
        /// </summary>
        private List<decimal> weights;
        private List<decimal> observations;
        /// <summary>
        /// Expected as tx, ty, tz and, when scale is free, three rotation terms multiplied by scale
        /// followed by the scale itself, matching the design-matrix column order.
        /// </summary>
        private List<decimal> solution;
        private NetMatCollection normalMatrix;
        /// <summary>
        /// Chooses between the three-unknown and seven-unknown layout when SetParameters reads the
        /// solution.
        /// </summary>
        private bool isFixedScale;
        /// <summary>
        /// When set, z residuals are forced to zero and the point filter in CalcVariance is applied
        /// with default heights.
        /// </summary>
        private bool isDefaultHeight;
        private NetMatCollection designMatrix;
        public affine()
        {
        }

        /// <summary>
        /// Returns false without touching calib if the solution or normal matrix is absent or the
        /// solution is shorter than its layout needs. With a fixed scale, rotations stay 0 and
        /// scale stays 1.
        /// </summary>
        private bool SetParameters(ref gpscalibrec calib)
        {
            if (this.solution == null || this.normalMatrix == null)
            {
                return false;
            }
            decimal rx = 0m;
            decimal ry = 0m;
            decimal rz = 0m;
            decimal scale = decimal.One;
            if (this.solution.Count < 3)
            {
                return false;
            }
            decimal tx = this.solution[0];
            decimal ty = this.solution[1];
            decimal tz = this.solution[2];
            if (!this.isFixedScale)
            {
                if (this.solution.Count < 7)
                {
                    return false;
                }
                // Solved terms 3–5 carry scale times rotation with the opposite sign, so they are
                // negated here and divided by scale below. For example, solution[3] = 0.00002 with
                // scale 1.00001 gives pars[3] ≈ -0.0000199998.
                rx = 0m - this.solution[3];
                ry = 0m - this.solution[4];
                rz = 0m - this.solution[5];
                scale = this.solution[6];
            }
            calib.gcal.validparams = true;
            calib.gcal.pars[0] = (double)tx;
            calib.gcal.pars[1] = (double)ty;
            calib.gcal.pars[2] = (double)tz;
            calib.gcal.pars[3] = (double)(rx / scale);
            calib.gcal.pars[4] = (double)(ry / scale);
            calib.gcal.pars[5] = (double)(rz / scale);
            calib.gcal.pars[6] = (double)scale;
            calib.gcal.pars[7] = 2.0;
            return true;
        }

        /// <summary>
        /// Rebuilds the design matrix, observations and weights from scratch on each call, skipping
        /// points that fail ValidIDaffinepoint.
        /// </summary>
        public void fillmatrix(gpscalibrec gcal, bool fixedScale, bool usedefHT, ICoordinateSystem coordinateSystem)
        {
            double offset = 0.0;
            List<decimal> row = null;
            this.designMatrix = new NetMatCollection();
            this.weights = new List<decimal>();
            this.observations = new List<decimal>();
            using (List<calibobsrec>.Enumerator enumerator = gcal.obs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    calibobsrec obs = enumerator.Current;
                    if (!calibobsrec.ValidIDaffinepoint(obs, usedefHT))
                    {
                        continue;
                    }
                    // A failed conversion ends the whole build at once, so the lists keep only the
                    // entries of earlier points.
                    if (!coordinateSystem.ConvertFromENLToLocalGeocentric(obs.adjustcoord, CalibrationType.DatumWithTransform, ref obs.localgeo))
                    {
                        return;
                    }
                    // With a fixed scale the observation is local minus WGS84, leaving only
                    // translations to solve. For example, local x 100.5 and WGS84 x 100.0 give
                    // observation 0.5, and the row [1,0,0] solves tx ≈ 0.5.
                    offset = ((!fixedScale) ? 0.0 : obs.wgs84geo.x);
                    this.observations.Add((decimal)(obs.localgeo.x - offset));
                    this.weights.Add((decimal)obs.wt);
                    offset = ((!fixedScale) ? 0.0 : obs.wgs84geo.y);
                    this.observations.Add((decimal)(obs.localgeo.y - offset));
                    this.weights.Add((decimal)obs.wt);
                    offset = ((!fixedScale) ? 0.0 : obs.wgs84geo.z);
                    // With default heights the z observation comes from the WGS84 height, so under
                    // a fixed scale it becomes exactly zero.
                    if (!usedefHT)
                    {
                        this.observations.Add((decimal)(obs.localgeo.z - offset));
                        this.weights.Add((decimal)obs.wt);
                    }
                    else
                    {
                        this.observations.Add((decimal)(obs.wgs84geo.z - offset));
                        this.weights.Add((decimal)obs.wt);
                    }
                    // Row columns are tx, ty, tz, then three rotation terms built from the WGS84
                    // coordinates, then the scale term. That makes the x row [1,0,0,0,-Z,Y,X].
                    row = new List<decimal>();
                    row.Add(decimal.One);
                    row.Add(0m);
                    row.Add(0m);
                    if (!fixedScale)
                    {
                        row.Add(0m);
                        row.Add((decimal)(-obs.wgs84geo.z));
                        row.Add((decimal)obs.wgs84geo.y);
                        row.Add((decimal)obs.wgs84geo.x);
                    }
                    this.designMatrix.Add(row);
                    row = new List<decimal>();
                    row.Add(0m);
                    row.Add(decimal.One);
                    row.Add(0m);
                    if (!fixedScale)
                    {
                        row.Add((decimal)obs.wgs84geo.z);
                        row.Add(0m);
                        row.Add((decimal)(-obs.wgs84geo.x));
                        row.Add((decimal)obs.wgs84geo.y);
                    }
                    this.designMatrix.Add(row);
                    row = new List<decimal>();
                    row.Add(0m);
                    row.Add(0m);
                    row.Add(decimal.One);
                    if (!fixedScale)
                    {
                        row.Add((decimal)(-obs.wgs84geo.y));
                        row.Add((decimal)obs.wgs84geo.x);
                        row.Add(0m);
                        row.Add((decimal)obs.wgs84geo.z);
                    }
                    this.designMatrix.Add(row);
                }
            }
        }

        /// <summary>
        /// Visits every observation, not only those ValidIDaffinepoint accepts. Each residual is
        /// the grid position recomputed through calib minus the adjusted position.
        /// </summary>
        private void CalcResiduals(ref gpscalibrec calib, ICoordinateSystem coordinateSystem)
        {
            using (List<calibobsrec>.Enumerator enumerator = calib.obs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    calibobsrec obs = enumerator.Current;
                    coordinateSystem.ConvertFromLLAToENL(ref obs.adjustcoordcal, obs.wgs84ell, calib);
                    obs.residual.x = obs.adjustcoordcal.x - obs.adjustcoord.x;
                    obs.residual.y = obs.adjustcoordcal.y - obs.adjustcoord.y;
                    // Copying the adjusted height makes the z residual exactly zero under default
                    // heights.
                    if (this.isDefaultHeight)
                    {
                        obs.adjustcoordcal.z = obs.adjustcoord.z;
                    }
                    obs.residual.z = obs.adjustcoordcal.z - obs.adjustcoord.z;
                }
            }
        }

        private void CalcVariance(ref gpscalibrec calib)
        {
            calib.gcal.s0 = 0.0;
            using (List<calibobsrec>.Enumerator enumerator = calib.obs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    calibobsrec obs = enumerator.Current;
                    if (calibobsrec.ValidIDaffinepoint(obs, this.isDefaultHeight))
                    {
                        // Weighted squared residual length; weight 2 with residuals (0.01, 0.02,
                        // 0) adds 2 × 0.0005 = 0.001.
                        calib.gcal.s0 += obs.wt * (obs.residual.x * obs.residual.x + obs.residual.y * obs.residual.y + obs.residual.z * obs.residual.z);
                    }
                }
            }
        }
    }
}
