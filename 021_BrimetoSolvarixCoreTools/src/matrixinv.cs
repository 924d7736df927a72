/*
 * Solves weighted least-squares systems on decimal matrices, where a NetMatCollection holds rows
 * as List<decimal>. invert is the main path: it transposes the design matrix and scales that
 * transpose column-wise by the weights. It then forms the normal matrix from the weighted
 * transpose and the design matrix, and forms the right-hand side from the weighted transpose and
 * the observation vector. Last, it runs SolveEquations, a Gauss-Jordan elimination with full
 * pivoting that overwrites the normal matrix with its inverse and the right-hand side with the
 * solution. SolveEquations keeps the two lists it works on in fields, so the bounds-checked peek
 * and poke helpers act directly on the caller's data. The other helpers compute residuals, the
 * weighted sum of squared residuals, redundancy numbers, copies and products used around that
 * path.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Model.Interfaces;
using System.Globalization;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Core.Model;




namespace Brimeto.Solvarix.Core.Tools
{
    public class matrixinv
    {
        /// <summary>
        /// Resolved once in the constructor; invert reads its gpscalibdiags flag before and after
        /// solving to decide whether to build diagnostic text and the inverse check.
        /// </summary>
        protected readonly IGNSSSettingManager _gnssSettings;
     
        /// <summary>
        /// Right-hand side of the current solve, set by SolveEquations to the caller's own list, so
        /// every poke changes the caller's data; null until the first solve.
        /// </summary>
        private System.Collections.Generic.List<decimal> solveBcol;


        /// <summary>
        /// Coefficient matrix of the current solve, also the caller's own object; it is reduced in
        /// place into its inverse.
        /// </summary>
        private NetMatCollection solveMatrix;


        public matrixinv()
        {
            _gnssSettings = DependencyManager.Get<IGNSSSettingManager>();
        }


        /// <summary>
        /// Returns 0 when no solve has started or row is out of range, so a 0 here cannot be told
        /// apart from a stored zero.
        /// </summary>
        public decimal peekBentry(int row)
        {
            if (solveBcol == null || solveMatrix == null)
            {
                return 0;
            }

            if (row < 0 || row >= solveBcol.Count)
            {
                return 0;
            }

            return solveBcol[row];
        }

        /// <summary>
        /// Writes are silently dropped when no solve has started or row is out of range.
        /// </summary>
        public void pokeBentry(int row, decimal val)
        {
            if (solveBcol == null || solveMatrix == null)
            {
                return;
            }
            if (row < 0 || row >= solveBcol.Count)
            {
                return;
            }
            else
            {
                solveBcol[row] = val;
            }
        }



        /// <summary>
        /// Each row is checked against its own length, so a short row reads 0 past its end instead
        /// of throwing.
        /// </summary>
        public decimal peekentry(int row, int col)
        {
            if (solveMatrix == null)
            {
                return 0;
            }
            if (row < 0 || row >= solveMatrix.Count)
            {
                return 0;
            }
            System.Collections.Generic.List<decimal> rowValues = solveMatrix[row];
            if (col < 0 || col >= rowValues.Count)
            {
                return 0;
            }
            else
            {
                return rowValues[col];
            }
        }

        /// <summary>
        /// Out-of-range or pre-solve writes are ignored without any signal.
        /// </summary>
        public void pokeentry(int row, int col, decimal val)
        {
            if (solveMatrix == null)
            {
                return;
            }

            if (row >= 0 && row < solveMatrix.Count)
            {
                System.Collections.Generic.List<decimal> rowValues = solveMatrix[row];

                if (col >= 0 && col < rowValues.Count)
                {
                    rowValues[col] = val;
                }
            }
        }

        /// <summary>
        /// Gauss-Jordan elimination with full pivoting on an n×n system, n being RowCol.Count. On
        /// true, RowCol holds its own inverse and Bcol the solution, both overwritten in place. On
        /// false the matrix is singular and both are left partly reduced. Example: [[2,0],[0,4]]
        /// with B [2,8] becomes [[0.5,0],[0,0.25]] with B [1,2].
        /// </summary>
        public bool SolveEquations(ref NetMatCollection RowCol, ref System.Collections.Generic.List<decimal> Bcol)
        {
            decimal spike;
            // j and h hold the pivot row and column; they are set before the loop so they carry
            // over when no entry beats spike.
            int j, i, h, nmax, row, col;
            // rowwh[i] and columnwh[i] record where the i-th pivot was found, for the final column
            // unscramble; pivWh counts how often each column has been a pivot.
            System.Collections.Generic.List<int> rowwh;
            System.Collections.Generic.List<int> columnwh;
            System.Collections.Generic.List<int> pivWh;

            solveMatrix = RowCol;
            solveBcol = Bcol;

            nmax = solveMatrix.Count;
            rowwh = new System.Collections.Generic.List<int>(nmax);
            columnwh = new System.Collections.Generic.List<int>(nmax);
            pivWh = new System.Collections.Generic.List<int>(nmax);


            // The lists are zero-filled because the indexer cannot write into an empty list, even
            // when a capacity is given.
            for (j = 0; j < nmax; j++)
            {
                rowwh.Add(0);
                columnwh.Add(0);
                pivWh.Add(0);
            }

            j = 0;
            h = 0;

            // Each pass picks one pivot and clears its column from every other row, so there are n
            // passes in total.
            for (i = 0; i < nmax; i++)
            {
                // spike starts at 0 and the test is >=, so among equal candidates the last one
                // wins. An all-zero remainder still yields a pivot, which the zero-diagonal check
                // below then rejects.
                spike = 0.0M;
                for (row = 0; row < nmax; row++)
                {
                    if (pivWh[row] != 1)       //Have we used this row for pivot yet
                    {
                        for (col = 0; col < nmax; col++)
                        {
                            if (pivWh[col] == 0)      //Have we used this column for pivot yet
                            {
                                if (Math.Abs(peekentry(row, col)) >= spike)
                                {
                                    spike = Math.Abs(peekentry(row, col));
                                    j = row;
                                    h = col;
                                }
                            }
                            else
                            {
                                // A column pivoted more than once means the elimination cannot go
                                // on.
                                if (pivWh[col] > 1)
                                {
                                    return false;       //Singular matrix
                                }
                            }
                        }
                    }
                }

                pivWh[h] = pivWh[h] + 1;

                // Moves the pivot row onto row h, the diagonal of the pivot column, and swaps the
                // matching right-hand entries so each equation stays paired with its value.
                if (j != h)
                {
                    for (col = 0; col < nmax; col++)
                    {
                        decimal temp;
                        temp = peekentry(j, col);
                        pokeentry(j, col, peekentry(h, col));
                        pokeentry(h, col, temp);
                    }

                    decimal temp1;
                    temp1 = peekBentry(j);
                    pokeBentry(j, peekBentry(h));
                    pokeBentry(h, temp1);
                }

                rowwh[i] = j;
                columnwh[i] = h;

                // Checked before dividing, because decimal division by zero throws.
                if (peekentry(h, h) == 0.0M)
                {
                    return false;           //singular
                }

                decimal pivInverse = (decimal)1.0M / peekentry(h, h);
                // The diagonal is set to 1 before the row is scaled, so scaling turns it into
                // pivInverse. This is how the matrix ends up holding the inverse rather than the
                // identity.
                pokeentry(h, h, 1.0M);

                for (col = 0; col < nmax; col++)
                {
                    decimal jjj = peekentry(h, col);
                    pokeentry(h, col, (decimal)(pivInverse * (decimal)jjj));
                }

                decimal qqq = peekBentry(h);
                pokeBentry(h, (decimal)(pivInverse * qqq));

                // Subtracts ggg times the pivot row from every other row. The pivot-column entry
                // is zeroed first, so it ends as -ggg·pivInverse, the inverse's entry.
                for (row = 0; row < nmax; row++)
                {
                    if (row != h)
                    {
                        decimal ggg = peekentry(row, h);
                        pokeentry(row, h, 0.0M);

                        for (col = 0; col < nmax; col++)
                        {
                            decimal fff = (decimal)(peekentry(h, col) * (decimal)ggg);
                            decimal ppp = (decimal)(peekentry(row, col) - (decimal)fff);
                            pokeentry(row, col, ppp);
                        }



                        // The same row operation is applied to the right-hand side so it tracks
                        // the solution.
                        decimal ddd = peekBentry(h) * ggg;
                        decimal sss = peekBentry(row) - ddd;
                        pokeBentry(row, sss);
                    }
                }
            }

            // Undoes the row swaps by swapping columns of the inverse in reverse pivot order; Bcol
            // needs no such step.
            col = nmax - 1;

            while (col >= 0)
            {
                if (rowwh[col] != columnwh[col])
                {
                    for (row = 0; row < nmax; row++)
                    {
                        decimal hold = peekentry(row, rowwh[col]);
                        pokeentry(row, rowwh[col], peekentry(row, columnwh[col]));
                        pokeentry(row, columnwh[col], hold);
                    }
                }

                col--;
            }



            return true;
        }

        /// <summary>
        /// Builds Tran as the transpose of amat, sized by the first row's length: a 3×2 amat gives
        /// a 2×3 Tran with Tran[c][r] = amat[r][c]. Tran is created when null, otherwise cleared
        /// and reused. An empty amat returns at once and leaves Tran untouched.
        /// </summary>
        public void CreateTransposeMatrix(ref NetMatCollection amat, ref NetMatCollection Tran)
        {
            if (amat.Count == 0)
                return;

            System.Collections.Generic.List<decimal> atemp;
            int nmax, row, col, inival;
            nmax = amat.Count;
            atemp = amat[0];
            inival = atemp.Count;


            if (Tran == null)
            {
                Tran = new NetMatCollection();
            }

            Tran.Clear();
            //create the new matrix
            for (row = 0; row < inival; row++)
            {
                decimal xx;
                atemp = new System.Collections.Generic.List<decimal>(nmax);
                for (col = 0; col < nmax; col++)
                {
                    xx = 0;
                    atemp.Add(xx);
                }
                Tran.Add(atemp);
            }

            for (col = 0; col < nmax; col++)
            {
                atemp = amat[col];

                for (row = 0; row < atemp.Count; row++)
                {
                    decimal xx = atemp[row];
                    Tran.pokeentry(row, col, xx);
                }
            }
        }

        /// <summary>
        /// Scales column k of the transpose by wcol[k], in place: row [1,2,3] with weights
        /// [2,1,0.5] becomes [2,2,1.5]. wcol needs at least as many entries as each row, or
        /// indexing throws.
        /// </summary>
        public void ModifyTransposebyWeights(ref NetMatCollection Tran, ref System.Collections.Generic.List<decimal> wcol)
        {
            int xx;
            decimal val;
            for (int jj = 0; jj < Tran.Count; jj++)
            {
                System.Collections.Generic.List<decimal> xcol = Tran[jj];
                for (xx = 0; xx < xcol.Count; xx++)
                {
                    val = xcol[xx];
                    val = val * wcol[xx];
                    xcol[xx] = val;
                }
            }
        }

        /// <summary>
        /// Builds a square matrix of Tran.Count rows and columns. Entry (ii, jj) is what
        /// amat.productdowncolumn returns for row ii of Tran and column index jj. An existing
        /// normal object is cleared and refilled, so anyone holding it sees the new contents.
        /// </summary>
        public void GetNormalMatrix(ref NetMatCollection amat, ref NetMatCollection Tran, ref NetMatCollection normal)
        {
            decimal val;
            int ii, jj;
            System.Collections.Generic.List<decimal> bcol;
            System.Collections.Generic.List<decimal> arow;

            if (normal == null)
            {
                normal = new NetMatCollection();
            }

            NetMatCollection gg = normal;
            gg.Clear();

            for (ii = 0; ii < Tran.Count; ii++)
            {
                arow = Tran[ii];
                bcol = new System.Collections.Generic.List<decimal>(Tran.Count);

                for (jj = 0; jj < Tran.Count; jj++)
                {
                    val = amat.productdowncolumn(ref arow, jj);
                    bcol.Add(val);
                }
                normal.Add(bcol);
            }
        }

        /// <summary>
        /// Produces one value per row of amat. Each row is first combined with invnormal through
        /// productdowncolumn to give a row of dd. Entry i is then 1 minus Tran.productdowncolumn
        /// for dd's row i and column i.
        /// </summary>
        public void GetRedundancyNumbers(ref System.Collections.Generic.List<decimal> rcol, ref NetMatCollection amat, ref NetMatCollection Tran, ref NetMatCollection invnormal)
        {
            int ii, jj;
            System.Collections.Generic.List<decimal> bcol;
            System.Collections.Generic.List<decimal> row;
            decimal val;
            NetMatCollection dd;

            dd = new NetMatCollection();

            // rcol is created when null but never cleared, so values are appended after any
            // existing contents.
            if (rcol == null)
            {
                rcol = new System.Collections.Generic.List<decimal>(amat.Count);
            }

            for (ii = 0; ii < amat.Count; ii++)
            {
                bcol = amat[ii];
                row = new System.Collections.Generic.List<decimal>(invnormal.Count);

                for (jj = 0; jj < invnormal.Count; jj++)
                {
                    val = invnormal.productdowncolumn(ref bcol, jj);
                    row.Add(val);
                }
                dd.Add(row);
            }

            for (ii = 0; ii < dd.Count; ii++)
            {
                bcol = dd[ii];

                jj = ii;
                val = Tran.productdowncolumn(ref bcol, jj);
                val = decimal.One - val;

                rcol.Add(val);
            }
        }

        /// <summary>
        /// Sets B to A·X, one entry per row of A. Row entries beyond X's length are skipped, acting
        /// as zero: row [2,3,4] with X [1,1] gives 5. B is created when null, otherwise cleared.
        /// </summary>
        public void GetBfromAX(ref NetMatCollection A, ref System.Collections.Generic.List<decimal> X, ref System.Collections.Generic.List<decimal> B)
        {
            System.Collections.Generic.List<decimal> arow;

            int jj, row;
            decimal val1, val2;

            if (B == null)
            {
                B = new System.Collections.Generic.List<decimal>(X.Count);
            }

            B.Clear();
            for (row = 0; row < A.Count; row++)
            {
                val1 = 0.0M;
                arow = A[row];

                for (jj = 0; jj < arow.Count; jj++)
                {
                    val2 = arow[jj];
                    if (jj >= 0 && jj < X.Count)
                    {
                        val2 = X[jj] * val2;
                        val1 = val1 + val2;
                    }
                }
                B.Add(val1);
            }
        }

        /// <summary>
        /// Copies values into B, created when null and otherwise cleared; decimals are value types,
        /// so later changes to A do not reach B.
        /// </summary>
        public void CopyAtoB(ref System.Collections.Generic.List<decimal> A, ref System.Collections.Generic.List<decimal> B)
        {
            if (B == null)
            {
                B = new System.Collections.Generic.List<decimal>(A.Count);
            }

            B.Clear();
            for (int nn = 0; nn < A.Count; nn++)
            {
                decimal gg = A[nn];
                B.Add(gg);
            }
        }

        /// <summary>
        /// Deep copy: brow is reset to null for each row, so every row of B is a fresh list.
        /// </summary>
        public void CopyMatrixAtoMatrixB(ref NetMatCollection A, ref NetMatCollection B)
        {
            int row;
            System.Collections.Generic.List<decimal> arow;

            if (B == null)
            {
                B = new NetMatCollection();
            }

            B.Clear();
            for (row = 0; row < A.Count; row++)
            {
                System.Collections.Generic.List<decimal> brow = null;
                arow = A[row];
                CopyAtoB(ref arow, ref brow);
                B.Add(brow);
            }
        }

        /// <summary>
        /// Copies column col of A into vector. Returns false at the first row that is too short,
        /// leaving vector holding only the rows before it.
        /// </summary>
        public bool GetColumnVector(ref NetMatCollection A, int col, ref System.Collections.Generic.List<decimal> vector)
        {
            int row;
            decimal tt;
            System.Collections.Generic.List<decimal> arow;

            if (vector == null)
            {
                vector = new System.Collections.Generic.List<decimal>();
            }

            vector.Clear();
            for (row = 0; row < A.Count; row++)
            {
                arow = A[row];

                if (col >= arow.Count)
                {
                    return false;
                }
                else
                {
                    tt = arow[col];
                    vector.Add(tt);
                }
            }

            return true;
        }

        /// <summary>
        /// Dot product, e.g. [1,2]·[3,4] = 11. Lists of different lengths return 0, the same as a
        /// genuine zero product.
        /// </summary>
        public decimal ProductElement(ref System.Collections.Generic.List<decimal> alist, ref System.Collections.Generic.List<decimal> blist)
        {
            decimal product = 0.0M;
            int ii;
            int count1, count2;

            count1 = alist.Count;
            count2 = blist.Count;

            if (count1 != count2)
            {
                return product;
            }

            decimal pv;
            decimal qv;

            for (ii = 0; ii < alist.Count; ii++)
            {
                pv = alist[ii];
                qv = blist[ii];
                product = product + (pv * qv);
            }

            return product;
        }

        /// <summary>
        /// Entry (row, col) of C is A's row dotted with column col of B, for col running over the
        /// length of A's row. Returns false when B has a row too short for some col, leaving C
        /// partly filled.
        /// </summary>
        public bool MatrixProduct(ref NetMatCollection C, ref NetMatCollection A, ref NetMatCollection B)
        {
            decimal prod;
            int row, col;
            System.Collections.Generic.List<decimal> ccol;
            System.Collections.Generic.List<decimal> acol;
            System.Collections.Generic.List<decimal> bcol;

            if (C == null)
            {
                C = new NetMatCollection();
            }

            C.Clear();

            for (row = 0; row < A.Count; row++)
            {
                ccol = new System.Collections.Generic.List<decimal>();
                acol = A[row];
                for (col = 0; col < acol.Count; col++)
                {
                    bcol = null;
                    if (!GetColumnVector(ref B, col, ref bcol))
                    {
                        return false;
                    }

                    prod = ProductElement(ref acol, ref bcol);
                    ccol.Add(prod);
                }

                C.Add(ccol);

            }

            return true;
        }

        /// <summary>
        /// Sets Vcol to amat·dxcol + bcol; entries past the end of bcol keep only the product. A
        /// null Vcol is created by GetBfromAX and handed back through ref.
        /// </summary>
        public void GetResiduals(ref NetMatCollection amat, ref System.Collections.Generic.List<decimal> dxcol, ref System.Collections.Generic.List<decimal> bcol, ref System.Collections.Generic.List<decimal> Vcol)
        {
            int jj;
            decimal val;

            if (Vcol != null)
            {
                Vcol.Clear();
            }

            GetBfromAX(ref amat, ref dxcol, ref Vcol);

            for (jj = 0; jj < Vcol.Count; jj++)
            {
                val = Vcol[jj];
                if (jj >= 0 && jj < bcol.Count)
                {
                    val = bcol[jj] + val;
                    Vcol[jj] = val;
                }
            }
        }

        /// <summary>
        /// Returns the sum of w·v² over v = amat·dxcol + bcol, working on a local vector so no
        /// input changes. Example: v [1,-2] with w [1,0.5] gives 1 + 0.5·4 = 3. Residuals that have
        /// no weight are left out of the total.
        /// </summary>
        public decimal GetVPV(ref NetMatCollection amat, ref System.Collections.Generic.List<decimal> dxcol, ref System.Collections.Generic.List<decimal> bcol, ref System.Collections.Generic.List<decimal> wcol)
        {
            System.Collections.Generic.List<decimal> vcol = null;
            decimal Vi;
            int jj;
            decimal val, total;

            total = 0.0M;
            GetBfromAX(ref amat, ref dxcol, ref vcol);

            for (jj = 0; jj < vcol.Count; jj++)
            {
                if (jj >= 0 && jj < bcol.Count)
                {
                    vcol[jj] = vcol[jj] + bcol[jj];
                }
            }

            total = 0.0M;
            for (jj = 0; jj < vcol.Count; jj++)
            {
                Vi = vcol[jj];

                if (jj >= 0 && jj < wcol.Count)
                {
                    val = Vi * Vi;
                    val = val * wcol[jj];
                    total = total + val;
                }
            }

            return total;
        }

        /// <summary>
        /// Solves the weighted normal equations for amat, observations Xcol and weights Pcol. On
        /// true, normal holds the inverse of the normal matrix and result the solution; false means
        /// the normal matrix is singular. Both out parameters are reset to null first, so the
        /// caller receives new objects and its earlier ones stay unchanged.
        /// </summary>
        public bool invert(ref NetMatCollection amat, ref System.Collections.Generic.List<decimal> Xcol, ref System.Collections.Generic.List<decimal> Pcol, ref NetMatCollection normal, ref System.Collections.Generic.List<decimal> result)
        {
            NetMatCollection transp = null;

            result = null;
            CreateTransposeMatrix(ref amat, ref transp);
            // Weights must be applied before the next two calls, since both the normal matrix and
            // the right-hand side are read from transp.
            ModifyTransposebyWeights(ref transp, ref Pcol);

            normal = null;
            GetNormalMatrix(ref amat, ref transp, ref normal);
            GetBfromAX(ref transp, ref Xcol, ref result);
            NetMatCollection normal3 = null;

            // Formats the inputs as fixed seven-decimal invariant strings.
            if (_gnssSettings.gpscalibdiags)
            {
                string ss = "Xcol:";
                ss = "";

                for (int m = 0; m < Xcol.Count; m++)
                {
                    decimal d = Xcol[m];
                    ss = ss + d.ToString("F7", NumberFormatInfo.InvariantInfo) + " ";
                }


                int xx;
                int yy;
                System.Collections.Generic.List<decimal> xxx;
                decimal hhh;


                for (xx = 0; xx < amat.Count; xx++)
                {
                    ss = "amat row:" + xx.ToString() + "";
                    ss = "";
                    xxx = amat[xx];

                    for (yy = 0; yy < xxx.Count; yy++)
                    {
                        hhh = xxx[yy];
                        ss = ss + hhh.ToString("F7", NumberFormatInfo.InvariantInfo) + " ";
                    }
                }

                for (xx = 0; xx < transp.Count; xx++)
                {
                    ss = "trans row:" + xx.ToString() + "";
                    ss = "";
                    xxx = transp[xx];
                    for (yy = 0; yy < xxx.Count; yy++)
                    {
                        hhh = xxx[yy];
                        ss = ss + hhh.ToString("F7", NumberFormatInfo.InvariantInfo) + " ";
                    }
                }

                ss = "B=AX (result):";
                ss = "";

                for (int m = 0; m < result.Count; m++)
                {
                    decimal d = result[m];
                    ss = ss + d.ToString("F7", NumberFormatInfo.InvariantInfo) + " ";
                }

                for (xx = 0; xx < normal.Count; xx++)
                {
                    ss = "normal row:" + xx.ToString() + "";
                    ss = "";
                    xxx = normal[xx];
                    for (yy = 0; yy < xxx.Count; yy++)
                    {
                        hhh = xxx[yy];
                        ss = ss + hhh.ToString("F7", NumberFormatInfo.InvariantInfo) + " ";
                    }
                }

                // The copy is taken before SolveEquations overwrites normal in place, because the
                // check after solving needs the original matrix.
                CopyMatrixAtoMatrixB(ref normal, ref normal3);
            }

            // A singular normal matrix aborts here with result partly reduced.
            if (!SolveEquations(ref normal, ref result))
            {
                return false;
            }

            // Formats the solution and the inverse in the same seven-decimal form.
            if (_gnssSettings.gpscalibdiags)
            {


                int jj, qq;
                System.Collections.Generic.List<decimal> xxx;
                decimal hhh;
                string ss;

                jj = 0;
                qq = 0;
                xxx = null;
                hhh = 0.0M;


                ss = "Result from inversion:";
                ss = "";

                for (int m = 0; m < result.Count; m++)
                {
                    decimal d = result[m];
                    ss = ss + d.ToString("F7", NumberFormatInfo.InvariantInfo) + " ";
                }





                ss = "Resultant error matrix:";

                for (int m = 0; m < normal.Count; m++)
                {
                    ss = "normal row:" + m.ToString() + "";
                    ss = "";
                    xxx = normal[m];

                    for (int l = 0; l < xxx.Count; l++)
                    {
                        hhh = xxx[l];
                        ss = ss + hhh.ToString("F7", NumberFormatInfo.InvariantInfo) + " ";
                    }
                }

                NetMatCollection tt = null;

                // Multiplies the inverse by the saved original; for a sound inversion the rows
                // formatted as unit rows should come out close to the identity.
                MatrixProduct(ref tt, ref normal, ref normal3);

                for (int m = 0; m < tt.Count; m++)
                {
                    ss = "unit row:" + m.ToString() + "";
                    ss = "";
                    xxx = tt[m];

                    for (int l = 0; l < xxx.Count; l++)
                    {
                        hhh = xxx[l];
                        ss = ss + hhh.ToString("F7", NumberFormatInfo.InvariantInfo) + " ";
                    }
                }
            }

            return true;
        }
    }
}
