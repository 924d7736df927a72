/*
 * Fits calibration parameters by weighted least squares. adjustplane fits a four-parameter 2D
 * plane: two translations plus two terms that combine scale and rotation. adjustht fits a
 * three-parameter height surface: an offset plus two tilts. Each doleastsquares builds a design
 * matrix, an observation vector and weights from the valid observations, passes them to the
 * inherited invert, and reads back solution and covariance. It then writes the parameters into
 * gcal.pars and computes residuals for every observation. Finally it turns the weighted residual
 * sum and degrees of freedom into s0 and the per-parameter deviations in sdpars. NetMatCollection
 * stores matrices as lists of rows, with bounds-checked reads and writes.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
namespace Brimeto.Solvarix.Core.Tools
{
    /// <summary>
    /// Netmatrix
    /// </summary>
    public class NetMatCollection : List<List<decimal>>
    {
        /// <summary>
        /// pokeentry
        /// </summary>
        /// <param name="row">int</param>
        /// <param name="col">int</param>
        /// <param name="value">decimal</param>
        public void pokeentry(int row, int col, decimal value)
        {
            // Out-of-range writes are silently dropped rather than thrown. Each row is checked
            // against its own length, so ragged rows are handled.
            if (row < 0) return;
            if (row >= this.Count) return;
            List<decimal> x = this[row];
            if (col >= x.Count) return;
            if (col < 0) return;
            x[col] = value;
        }

        /// <summary>
        /// peekentry
        /// </summary>
        /// <param name="row">int</param>
        /// <param name="col">int</param>
        /// <returns>decimal</returns>
        public decimal peekentry(int row, int col)
        {
            // Any out-of-range index reads as 0, so a caller cannot tell a missing entry from a
            // stored zero.
            if (row < 0) return 0M;
            if (row >= this.Count) return 0M;
            List<decimal> x = this[row];
            if (col >= x.Count) return 0M;
            if (col < 0) return 0M;
            return x[col];
        }

        /// <summary>
        ///  addbit
        /// </summary>
        /// <param name="PCC">PCC</param>
        /// <param name="Mult">Mult</param>
        /// <param name="row">row</param>
        /// <param name="col">col</param>
        /// <param name="sum">sum</param>
        /// <returns>bool</returns>
        public bool addbit(ref List<decimal> PCC, ref List<decimal> Mult,
            int row, int col, ref decimal sum)
        {
            // PCC is indexed by col and Mult by row, with no bounds checks. The callers must
            // supply valid indices, and the result is always true.
            decimal mgil = PCC[col];
            decimal altbit = Mult[row];
            decimal product = decimal.Multiply(mgil, altbit);
            sum = decimal.Add(sum, product);

            return true;
        }

        /// <summary>
        /// productdowncolumn
        /// </summary>
        /// <param name="col">int</param>
        /// <returns>decimal</returns>
        public decimal productdowncolumn(ref List<decimal> Mult, int col)
        {
            decimal sum = 0M;

            // Returns the dot product of column col with Mult. For example, rows [[1,2],[3,4]],
            // Mult [10,1] and col 1 give 2*10 + 4*1 = 24. A length mismatch gives 0, the same
            // value as a genuine zero sum.
            if (Mult.Count != this.Count) return 0M;

            List<decimal> test0 = this[0];
            // Only the first row's width is checked, so every other row is assumed to be at least
            // as wide.
            if (col >= test0.Count) return 0M;
            if (col < 0) return 0M;

            for (int s = 0; s < this.Count; s++)
            {
                {
                    List<decimal> row = this[s];
                    this.addbit(ref row, ref Mult, s, col, ref sum);
                }
            }
            return sum;
        }
    }

    /// <summary>
    /// adjustplane
    /// </summary>
    public class adjustplane : matrixinv
    {
        #region "Private Member"
        private decimal one = 1M;
        /// <summary>
        /// Holds two rows per valid observation, the easting equation then the northing equation.
        /// weights and observed are kept parallel to it, one entry per row.
        /// </summary>
        private NetMatCollection design = null;
        private List<decimal> weights;
        private List<decimal> observed;
        private List<decimal> solution;
        private NetMatCollection covariance;
        private decimal zero = 0.0M;
        /// <summary>
        /// Set only at its initializer here. When true, the scale is held at 1: parameters are
        /// normalised and one degree of freedom is added.
        /// </summary>
        private bool fixedscale = false;
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Fails without changing calib unless invert produced a solution and a covariance.
        /// Solution order is tx, ty, a, b, matching the design columns.
        /// </summary>
        private bool storeparameters(ref gpscalibrec calib)
        {
            List<decimal> alt = solution;
            if (alt == null) return false;

            if (covariance == null) return false;

            int sol = solution.Count;
            if (sol < 4) return false;

            calib.gcal.validparams = true;
                
                {
                    calib.gcal.pars[0] = (double)solution[0];
                    calib.gcal.pars[1] = (double)solution[1];
                    calib.gcal.pars[4] = (double)solution[2];
                    calib.gcal.pars[5] = (double)solution[3];
                    // Scale is the length of (a, b). For example, a=1.2 and b=1.6 give
                    // pars[3]=2.0.
                    calib.gcal.pars[3] = calib.gcal.pars[4] * calib.gcal.pars[4] + calib.gcal.pars[5] * calib.gcal.pars[5];
                    calib.gcal.pars[3] = (calib.gcal.pars[3] > 0.0)
                    ? System.Math.Sqrt(calib.gcal.pars[3])
                    : 0.0;

                    if (fixedscale)
                    {
                        // In the example above, this turns (1.2, 1.6) into (0.6, 0.8) before
                        // pars[3] is reset to 1.
                        calib.gcal.pars[4] = calib.gcal.pars[4] / calib.gcal.pars[3];
                        calib.gcal.pars[5] = calib.gcal.pars[5] / calib.gcal.pars[3];

                        calib.gcal.pars[3] = 1.0;
                    }
                }

            // Rotation comes from the direction of (a, b) seen from the origin. It is computed
            // after any normalisation, which does not change the direction.
            calib.gcal.pars[2] = SolvarixCogo.FindDegAngle(0, 0, calib.gcal.pars[4], calib.gcal.pars[5]);

            return true;
        }

        /// <summary>
        /// fillmatrix
        /// </summary>
        /// <param name="gcal">gpscalibrec</param>
        public void fillmatrix(gpscalibrec gcal)
        {
            List<decimal> planecc = null;

            // Rebuilt from scratch on every call, so results from an earlier fit never leak into
            // the next one.
            design = new NetMatCollection();
            weights = new List<decimal>();
            observed = new List<decimal>();

            foreach (calibobsrec j in gcal.obs)
            {
                if (!calibobsrec.ValidIDadjustplane(j))
                {
                    continue;
                }

                // The same weight is applied to both the easting and the northing equation of one
                // point.
                decimal k = (decimal)j.wt;

                weights.Add(k);

                observed.Add((decimal)j.adjustcoord.x);

                weights.Add(k);

                observed.Add((decimal)j.adjustcoord.y);

                // Easting row: X = tx + a*x - b*y.
                planecc = new List<decimal>();
                planecc.Add(one);
                planecc.Add(zero);
                planecc.Add((decimal)j.planecoord.x);
                planecc.Add((decimal)(-j.planecoord.y));

                design.Add(planecc);

                // Northing row: Y = ty + b*x + a*y. Together with the easting row this is a
                // similarity transform.
                planecc = new List<decimal>();
                planecc.Add(zero);
                planecc.Add(one);
                planecc.Add((decimal)j.planecoord.y);
                planecc.Add((decimal)j.planecoord.x);

                design.Add(planecc);
            }
        }

        private void calcresiduals(ref gpscalibrec calib)
        {
            foreach (calibobsrec j in calib.obs)
            {
                // Runs over all observations, including those excluded from the fit. It depends on
                // storeparameters having already filled calib.gcal. Each residual is computed
                // minus observed.
                basenode.WorldToLocal2d(ref j.adjustcoordcal, j.planecoord, calib.gcal);
                j.residual.x = j.adjustcoordcal.x - j.adjustcoord.x;
                j.residual.y = j.adjustcoordcal.y - j.adjustcoord.y;
            }
        }

        private void calcsigma(ref gpscalibrec calib)
        {
            calib.gcal.s0 = 0.0;

            foreach (calibobsrec j in calib.obs)
            {
                if (!calibobsrec.ValidIDadjustplane(j))
                    continue;
                
                // Only observations used in the fit add to the weighted sum of squared residuals,
                // which becomes the variance estimate once doleastsquares divides it.
                calib.gcal.s0 += j.wt * (j.residual.x * j.residual.x + j.residual.y * j.residual.y);
            }
        }
        #endregion

        #region "Public Methods"
        /// <summary>
        /// doleastsquares
        /// </summary>
        /// <param name="gcal">gpscalibrec</param>
        /// <returns>bool</returns>
        public bool doleastsquares(ref gpscalibrec gcal)
        {
            int dof = default(int);
            gpscalibrec gpscalibrecalc = gcal;

            fillmatrix(gpscalibrecalc);

            if (this.design == null) return false;
            if (this.weights == null) return false;
            if (this.observed == null) return false;

            // invert receives design, observed and weights, and its covariance and solution
            // outputs are read by storeparameters and by the deviation loop below.
            if (!this.invert(ref design, ref observed, ref weights, ref covariance, ref solution))
            {
                return false;
            }

            if (!this.storeparameters(ref gcal))
            {
                return false;
            }

            calcresiduals(ref gcal);

            calcsigma(ref gcal);

            int pointcount = gpscalibrec.HowManyAdjustplanePoints(gcal);
            // Each point gives two equations against four unknowns. For example, 3 points give dof
            // = 2, and s0 = sqrt(sum / 2).
            dof = 2 * pointcount - 4;

            if (this.fixedscale)
            {
                dof++;
            }

            // Parameters and residuals are already written to gcal when this returns false.
            if (dof < 0)
            {
                return false;
            }

            // With 2 points the fit is exact, so s0 is set to 0 and not divided.
            if (dof == 0)
            {
                gcal.gcal.s0 = 0.0;
            }
            else
            {
                gcal.gcal.s0 /= dof;
            }

            gcal.gcal.s0 = (gcal.gcal.s0 > 0.0)
            ? System.Math.Sqrt(gcal.gcal.s0)
            : 0.0;

            // Each standard deviation is the square root of the covariance diagonal scaled by s0.
            // Negative diagonal values give 0.
            for (int i = 0; i < this.covariance.Count; i++)
            {
                double sd = (double)this.covariance.peekentry(i, i);
                sd = (sd > 0.0)
                ? System.Math.Sqrt(sd)
                : 0.0;
                gcal.gcal.sdpars[i] = sd * gcal.gcal.s0;
            }

            if (this.fixedscale)
            {
                gcal.gcal.sdpars[3] = 0.0;
            }

            return true;
        }

        #endregion
    }

    /// <summary>
    /// adjustht
    /// </summary>
    public partial class adjustht : matrixinv
    {
        #region "Private Member"
        private List<decimal> weights;
        private List<decimal> observed;
        private List<decimal> solution;
        private NetMatCollection covariance;
        /// <summary>
        /// One row [1, dx, dy] per valid height observation; weights and observed are parallel to
        /// it.
        /// </summary>
        private NetMatCollection design;
        #endregion

        #region "Private Method"
        private bool storeparameters(ref gpscalibrec calib)
        {
            List<decimal> k = solution;
            if (k == null) return false;
            if (covariance == null) return false;

            int l = solution.Count;
            // Three unknowns are needed: the offset and the two tilts stored in pars[6..8].
            if (l < 3) return false;

            calib.gcal.validparams = true;

            calib.gcal.pars[6] = (double)solution[0];
            calib.gcal.pars[7] = (double)solution[1];
            calib.gcal.pars[8] = (double)solution[2];
            // Marks the calibration as carrying a height model alongside the plane parameters.
            calib.gcal.calcht = true;
            return true;
        }

        /// <summary>
        /// One row per height point: the height difference is fitted by pars[6] plus a plane tilted
        /// by pars[7] and pars[8], measured from the point the height model uses (WorldToLocal1d).
        /// </summary>
        private bool fillmatrix(gpscalibrec gcal)
        {
            design = new NetMatCollection();
            weights = new List<decimal>();
            observed = new List<decimal>();

            foreach (calibobsrec j in gcal.obs)
            {
                if (!calibobsrec.ValidIDadjustheight(j))
                    continue;

                // The offsets run from the point to the reference: baselocal for Localized_north,
                // the centroid for every other type.
                double dx, dy;
                if (gcal.gcal.ctype == CalibrationType.Localized_north)
                {
                    dx = gcal.gcal.baselocal.E - j.planecoord.E;
                    dy = gcal.gcal.baselocal.N - j.planecoord.N;
                }
                else
                {
                    dx = gcal.gcal.centroid.x - j.planecoord.x;
                    dy = gcal.gcal.centroid.y - j.planecoord.y;
                }

                weights.Add((decimal)j.wt);
                // The observation is the height difference the model must absorb.
                observed.Add((decimal)(j.adjustcoord.z - j.planecoord.z));
                design.Add(new List<decimal> { 1M, (decimal)dx, (decimal)dy });
            }
            return design.Count > 0;
        }

        private void calcresiduals(ref gpscalibrec calib, ICoordinateSystem coordinateSystem)
        {
            coord q = new coord();

            foreach (calibobsrec j in calib.obs)
            {
                // q is reused across iterations, and only its z is read. Residuals are computed
                // for every observation, whether or not it took part in the fit.
                coordinateSystem.WorldToLocal1d(ref q, j.planecoord, calib.gcal);
                j.adjustcoordcal.z = q.z;

                j.residual.z = j.adjustcoordcal.z - j.adjustcoord.z;
            }
        }

        private void calcsigma(ref gpscalibrec calib)
        {
            calib.gcal.s0 = 0.0;

            foreach (calibobsrec j in calib.obs)
            {
                if (!calibobsrec.ValidIDadjustheight(j))
                    continue;

                // Only valid height observations contribute, matching the rows built by
                // fillmatrix.
                calib.gcal.s0 += j.wt * (j.residual.z * j.residual.z);
            }
        }
        #endregion

        #region "Public Methods"
        /// <summary>
        /// doleastsquares
        /// </summary>
        /// <param name="gcal">gpscalibrec</param>
        /// <returns>bool</returns>
        public bool doleastsquares(ref gpscalibrec gcal,
            ICoordinateSystem coordinateSystem)
        {
            int dof = default(int);

            bool tf = fillmatrix(gcal);

            if (this.design == null) return false;
            if (this.weights == null) return false;
            if (this.observed == null) return false;


            if (!this.invert(ref design, ref observed, ref weights, ref covariance, ref solution))
            {
                return false;
            }

            if (!this.storeparameters(ref gcal))
            {
                return false;
            }

            calcresiduals(ref gcal, coordinateSystem);

            calcsigma(ref gcal);

            // Unlike the plane fit, an exact fit with dof 0 fails here. For example, 5 points give
            // dof = 2.
            dof = gpscalibrec.HowManyAdjusthtPoints(gcal) - 3;

            if (dof <= 0) return false;
            gcal.gcal.s0 /= dof;

            gcal.gcal.s0 = (gcal.gcal.s0 > 0.0)
            ? System.Math.Sqrt(gcal.gcal.s0)
            : 0.0;

            for (int i = 0; i < this.covariance.Count; i++)
            {
                double sd = (double)this.covariance.peekentry(i, i);
                sd = (sd > 0.0)
                ? System.Math.Sqrt(sd)
                : 0.0;

                // The offset by 6 keeps each deviation aligned with pars[6..8].
                gcal.gcal.sdpars[i + 6] = sd * gcal.gcal.s0;
            }

            return true;
        }
        #endregion
    }
}
