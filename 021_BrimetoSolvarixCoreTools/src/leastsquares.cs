/*
 * Runs a weighted least-squares resection. It builds a design matrix, a weight vector and a
 * right-hand side from a list of distance and angle observation objects, and forms the normal
 * equations Aᵀ·W·A and Aᵀ·W·b. It solves them by Gauss-Jordan elimination with full pivoting and
 * repeats until the weighted residual sum changes by no more than a tolerance. SolveEquations
 * points the static fields X and W at the caller's lists, and the peek/poke helpers read and write
 * through them, so the caller's matrix and vector change in place and each later call replaces
 * what the helpers act on. DoResection prepares the observations, derives a starting datum, runs
 * SolveResection, and writes the adjusted position, orientation, optional scale and
 * per-observation offsets back into the resection node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Tools
{
    public partial class leastsquares
	{

	
		/// <summary>
		/// Shared static factor; the resdimobject classes read their own protected scalingfactor
		/// field, not this one.
		/// </summary>
		public static double scalingfactor =1;
		/// <summary>
		/// Right-hand side of the system currently being solved; null until SolveEquations assigns
		/// the caller's list to it.
		/// </summary>
		private static List<double> X = null;
        /// <summary>
        /// Coefficient matrix of the system currently being solved, held by reference so the
        /// elimination rewrites the caller's matrix.
        /// </summary>
        private static NetMatCollection W = null;

        /// <summary>
        /// Reads entry row of the current right-hand side, returning 0.0 when no system has been
        /// set or row is out of range, so reads never throw.
        /// </summary>
        public static double peekBentry(int row)
        {
            if (X == null || W == null)
                return 0.0;
            if (row < 0 || row >= X.Count)
                return 0.0;
            return X[row];

        }
        /// <summary>
        /// Writes entry row of the current right-hand side; the write is silently ignored when no
        /// system is set or row is out of range.
        /// </summary>
        public static void pokeBentry(int row, double val)
        {
            if (X == null || W == null)
                return;
            if (row < 0 || row >= X.Count)
                return;
            X[row] = val;
        }

        /// <summary>
        /// Reads W[row][col], returning 0.0 for a missing matrix or any out-of-range index; each
        /// row's own length is checked, so rows may differ in length.
        /// </summary>
        public static double peekentry(int row, int col)
        {
            {
                if (W == null)
                    return 0.0;
                if (row < 0 || row >= W.Count)
                    return 0.0;
                List<double> rowValues = W[row];
                if (col < 0 || col >= rowValues.Count)
                    return 0.0;
                return rowValues[col];
            }
        }
        /// <summary>
        /// Writes W[row][col], ignoring the write when the matrix is missing or either index is out
        /// of range.
        /// </summary>
        public static void pokeentry(int row, int col, double val)
        {
            {
                if (W == null)
                    return;
                if (row < 0 || row >= W.Count)
                    return;
                List<double> rowValues = W[row];
                if (col < 0 || col >= rowValues.Count)
                    return;
                rowValues[col] = val;
            }
        }



		/// <summary>
		/// Solves RowCol·x = Bcol in place by Gauss-Jordan elimination with full pivoting. On
		/// success Bcol holds the solution and RowCol holds the inverse of the original matrix,
		/// which SolveResection later reads for variances. Returns false on a zero pivot. The
		/// matrix is treated as square with RowCol.Count unknowns. Example: RowCol [[4]] and Bcol
		/// [8] pick pivot 4, invert 0.25, and leave RowCol [[0.25]] and Bcol [2].
		/// </summary>
		public static bool SolveEquations(ref NetMatCollection RowCol, ref List<double> Bcol)
		{

		
			// Point the static fields at the caller's lists; every peek/poke below acts on them,
			// so the caller sees the results without any copy back.
			X=Bcol;
			W=RowCol;
			int vars=W.Count;
			// RS and CS record, for each elimination step, the row and column of the chosen pivot,
			// so the interchanges can be undone at the end.
			List<int> RS=new List<int>(vars);
			List<int> CS=new List<int>(vars);

			// Diag counts how often each column has served as a pivot column; 0 marks a column
			// that is still free.
			List<int> Diag=new List<int>(vars);
			for (int it=0;it<vars;it++)
			{
				CS.Add(0);
				RS.Add(0);
				Diag.Add(0);
			}

			int max_row, max_col;
			max_row=max_col=0;
			// One pass per unknown: choose a pivot, move it onto the diagonal, normalise its row
			// and clear its column in every other row.
			for (int c=0;c<vars;c++)
			{
				// Largest absolute value found so far among free positions. Because it starts at 0
				// and the test uses >=, an all-zero candidate set still selects an entry, which
				// the zero-pivot test below then rejects.
				double weakness=0;
				for (int d=0;d<vars;d++)
				{
					// Search only rows whose own column has not yet been pivoted, and within them
					// only columns whose Diag is 0.
					if (Diag[d] != 1)
					{
						for (int r=0;r<vars;r++)
						{
							if (Diag[r] == 0)
							{
								if (System.Math.Abs(peekentry(d,r)) >= weakness)
								{
									weakness= System.Math.Abs(peekentry(d,r));
									max_row=d;
									max_col=r;
								}
								else
								{
									if (Diag[r] > 1)
									{
                                        return false;
									}
								}
							}
						}
					}
				}

                // Mark the chosen column as used so later searches skip it.
                Diag[max_col] ++;
      
                // Swap the pivot's row with row max_col in both the matrix and the right-hand
                // side, so the pivot lands on the diagonal at (max_col, max_col).
                if (max_row != max_col)
                {
                    for (int cols = 0; cols < vars; cols++)
                    {
                        double f = peekentry(max_row, cols);
                        pokeentry(max_row, cols, peekentry(max_col, cols));
                        pokeentry(max_col, cols, f);
                    }
                    double f1 = peekBentry(max_row);
                    pokeBentry(max_row, peekBentry(max_col));
                    pokeBentry(max_col, f1);
                }
         
                // Both entries are needed by the column swaps after the elimination.
                RS[c] = max_row;
				CS[c] = max_col;

                // A zero pivot means the system is singular; the method returns with the lists
                // left partly reduced.
                if (peekentry(max_col, max_col) == 0)
                    return false;

                // The diagonal is set to 1 before the row is scaled, so afterwards it holds
                // 1/pivot, which is the entry of the inverse that the in-place method stores
                // there.
                double invert = 1 / peekentry(max_col, max_col);
			    pokeentry(max_col, max_col, 1);

				for (int cols=0;cols<vars;cols++)
					pokeentry(max_col,cols, invert*peekentry(max_col,cols));

                pokeBentry(max_col, invert * peekBentry(max_col));

                // Clear the pivot column from every other row. Setting the entry to 0 before the
                // subtraction leaves -save/pivot in that slot, which builds the inverse inside the
                // same storage.
                for (int rows = 0; rows < vars; rows++)
				{
					if (rows != max_col)
					{

                        double save = peekentry(rows, max_col);
                        pokeentry(rows, max_col, 0);
							for (int cols=0;cols<vars;cols++)
								pokeentry(rows,cols,peekentry(rows,cols)- peekentry(max_col,cols)*save);

                        // Apply the same row operation to the right-hand side so it stays
                        // consistent with the matrix.
                        pokeBentry(rows, peekBentry(rows) - peekBentry(max_col) * save);
					}
				}

			}

            // Undo the pivot interchanges as column swaps, walking the steps in reverse order;
            // only the matrix is swapped here, and the right-hand side is left as it is.
            for (int d = vars - 1; d >= 0; d--)
			{
				if (RS[d]!= CS[d])
				{
					for (int c=0;c<vars;c++)
					{
                        int col = CS[d];
                        int row = RS[d];
                        double save = peekentry(c, row);
                        pokeentry(c, row, peekentry(c, col));
                        pokeentry(c, col, save);
						
					}
				}
			}

			return true;
		}



		/// <summary>
		/// Builds Tran as the transpose of amat: with 3 rows of 2 entries, Tran gets 2 rows of 3.
		/// The column count comes from amat's first row; pokeentry drops entries beyond it in
		/// longer rows, and shorter rows leave zeros. An empty amat returns at once and leaves Tran
		/// untouched, possibly null.
		/// </summary>
		public static void CreateTransposeMatrix(ref NetMatCollection amat, ref NetMatCollection Tran)
		{
			if (amat.Count==0)
				return;
		
			int rows=amat.Count;
			List<double> col=amat[0];

			int cols=col.Count;
			// Reuses and clears the caller's collection when one is given; otherwise it allocates
			// one and returns it through the ref parameter.
			if (Tran==null)
				Tran=new NetMatCollection();
			Tran.Clear();

			for (int c=0;c<cols;c++)
			{
				col=new List<double>( rows);
				for (int r=0;r<rows;r++)
				{

					col.Add(0);
				}
				Tran.Add(col);
			}

			for (int r=0;r<rows;r++)
			{
				col=amat[r];
				double val;
				for (int c=0;c<col.Count;c++)
				{
					val=col[c];
					Tran.pokeentry(c, r, val); 
				}
			}


		}

		/// <summary>
		/// Multiplies each entry of Tran by the weight of its column, which stands for one
		/// observation, giving Aᵀ·W for a diagonal W. wcol needs an entry for every column index
		/// used, or the List indexer throws.
		/// </summary>
		public static void ModifyTransposebyWeights(ref NetMatCollection Tran, ref List<double> wcol)
		{
			int r;
			List<double> col;
			double val;
			for (r=0;r<Tran.Count;r++)
			{
				col=Tran[r];
				for (int c=0;c<col.Count;c++)
				{
					val=(double)wcol[c];
					double v1=(double)col[c];
					v1=v1*val;
					col[c]=v1;
				}
			}
		}

		/// <summary>
		/// Forms the square normal matrix, normally Aᵀ·W·A: entry [r][i] is the sum over
		/// observations k of Tran[r][k]·amat[k][i], and the size is Tran.Count, the number of
		/// unknowns. productdowncolumn returns 0 when a Tran row's length differs from amat's row
		/// count, so mismatched inputs give zeros rather than an exception.
		/// </summary>
		public static void GetNormalMatrix(ref NetMatCollection amat, ref NetMatCollection Tran, ref NetMatCollection normal)
		{
			if (normal==null)
				normal=new NetMatCollection();
			normal.Clear();

			List<double> outcol;
			double sum;
			int i;
			
			
			for (int r=0;r<Tran.Count;r++)
			{
				 outcol= new List<double>(Tran.Count);
				List<double> row=Tran[r];
				for (i=0;i<Tran.Count;i++)
				{
					sum=amat.productdowncolumn(ref row,i);
					outcol.Add(sum);
				}
				normal.Add(outcol);
			}
		}


        /// <summary>
        /// Computes B = A·X row by row and treats positions past the end of a shorter row as zero;
        /// B gets one entry per row of A. Example: A [[1,2],[3]] with X [1,1] gives B [3,3]. A null
        /// B is allocated, otherwise it is cleared first.
        /// </summary>
        public static void GetBfromAX(ref NetMatCollection A, ref List<double>X, ref List<double> B)
		{
			if (B==null)
				B=new List<double>(X.Count);
			B.Clear();

			List<double> row=null;
			int i;
			double val;
			double sum;
			for (int r=0;r<A.Count;r++)
			{
				row=A[r];
				sum=0;
				for (i=0;i<X.Count;i++)
				{
					val=0;
                    if (i < row.Count)
                    {
                        val = (double)X[i] * (double)row[i];
                        sum += val;
                    }
				}
				B.Add(sum);
			}
		}

	/// <summary>
	/// Replaces bcol with Tran·bcol, normally Aᵀ·W·b, so a vector with one entry per observation
	/// becomes one with one entry per unknown. The product is built in a separate list because bcol
	/// is both input and output.
	/// </summary>
	public static void GetRHSNormal(ref NetMatCollection Tran, ref List<double> bcol)
	{
		List<double> b=null;
		GetBfromAX(ref Tran, ref bcol, ref b);
		bcol.Clear();
		for (int i=0;i<b.Count;i++)
		{
			double val=(double)b[i];
			bcol.Add(val);
		}
	}

	
	/// <summary>
	/// Copies A's values into B, allocating B when it is null and discarding its old contents
	/// otherwise.
	/// </summary>
	public static void CopyAtoB(ref List<double> A, ref List<double> B)
	{
		if (B==null)
			B=new List<double>(A.Count);
		B.Clear();
		double val;
		for (int r=0;r<A.Count;r++)
		{
			val=(double)A[r];
			B.Add(val);
		}
		
	}


		/// <summary>
		/// Computes residuals V = amat·dxcol + bcol, adding bcol only where it has an entry.
		/// GetBfromAX clears or allocates Vcol, so earlier contents never survive.
		/// </summary>
		public static void GetResiduals(ref NetMatCollection amat, ref List<double> dxcol, ref List<double> bcol,
            ref List<double> Vcol)
		{
			if (Vcol!=null)
				Vcol.Clear();

            GetBfromAX(ref amat, ref dxcol, ref Vcol);

            double val;
			for (int r=0;r<Vcol.Count;r++)
			{
				val=(double)Vcol[r];
				if (r<bcol.Count)
				{
					val=val+(double)bcol[r];
					Vcol[r]=val;
				}
			}
		}


		/// <summary>
		/// Returns the weighted residual sum vᵀ·P·v, where v = amat·dxcol + bcol and each squared
		/// residual is multiplied by its weight; residuals with no weight entry are left out.
		/// Example: v [1,-2] and wcol [1,0.5] give 1 + 2 = 3.
		/// </summary>
		public static double GetVPV(ref NetMatCollection amat, ref List<double> dxcol, ref List<double> bcol,
            ref List<double> wcol)
		{
		
			List<double> v=null;
            GetBfromAX(ref amat, ref dxcol, ref v);
            double val=0;
			int i;
			for (i=0;i<v.Count;i++)
			{
				val=(double)v[i];
				if (i<bcol.Count)
					val=val+(double)bcol[i];
				v[i]=val;
			}

			double sum=0;
			double sq;
			for (i=0;i<v.Count;i++)
			{
				val=(double)v[i];
				if (i<wcol.Count)
				{
					sq=val*val*(double)wcol[i];
					sum=sum+sq;
				}
			}
			return sum;
		}

	



		/// <summary>
		/// Rebuilds the design matrix, right-hand side and weights from the observation objects and
		/// keeps the three lists parallel: one row, one value and one weight for each observation
		/// whose FillDesignVector adds at least one coefficient. Null entries and empty rows are
		/// skipped, so the row count can be smaller than dims.Count.
		/// </summary>
		public static void CreateIterativeDesignMatrix(IStore St, ref NetMatCollection amat, ref List<double> bcol,
            ref List<double> wcol, ref List<resdimobject> dims, int ndim)
		{
			amat.Clear();
			List<double> row;
			resdimobject dim;
			double wt;
			double val;
			int i;
			bcol.Clear();
			wcol.Clear();

			for (i=0;i<dims.Count;i++)
			{
				dim=dims[i];
				if (dim==null)
					continue;
				wt=0;
				val=0;
				row=new List<double>(dims.Count);
				// wt and val start at 0 for each observation, and whatever FillDesignVector leaves
				// in them is stored.
				dim.FillDesignVector(St, ref row, ref wt, ref val, ndim);
				if (row.Count<=0)
					continue;
				bcol.Add(val);
				amat.Add(row);
				wcol.Add(wt);
			}
			
		}

		/// <summary>
		/// Writes amat to the diagnostic output, one line per row with four decimals in invariant
		/// culture. The header's column count comes from amat[0], so amat must have at least one
		/// row.
		/// </summary>
		public static void matrixdiagnostics(IStore St, ref NetMatCollection amat, String name)
		{
		    List<double> vec = amat[0];    
            St.diagnostic("****************************************************");
            St.diagnostic("Matrix output name= " + name + " rows: " + amat.Count.ToString() + " cols: " + vec.Count.ToString());
            for (int r = 0; r < amat.Count; r++)
            {
                List<double> o = amat[r];
                String line = "";
                for (int c = 0; c < o.Count; c++)
                {
                    double value = (double)o[c];
                    line = line + value.ToString("F4",System.Globalization.NumberFormatInfo.InvariantInfo) + "    ";
                }
                St.diagnostic(line);
            }
            St.diagnostic("*********End of Matrix output *********************");
		}

	 /// <summary>
	 /// Writes a vector to the diagnostic output on a single line, four decimals per entry in
	 /// invariant culture.
	 /// </summary>
	 public static void vectordiagnostics(IStore St, ref List<double>vector, String name)
	{
	    St.diagnostic("****************************************************");
		St.diagnostic("Vector output name= " + name + " rows: " + vector.Count.ToString());
		String line="";
		for (int c=0;c<vector.Count;c++)
		{
			double val=(double)vector[c];
			line=line+val.ToString("F4", System.Globalization.NumberFormatInfo.InvariantInfo)+"    ";
		}
		St.diagnostic(line);
		St.diagnostic("*********End of Vector output *********************");
	}

		/// <summary>
		/// Returns the diagonal entry at index, or 0 for an index outside the matrix. After
		/// SolveEquations the normal matrix holds its inverse, so this value is the cofactor used
		/// for a standard deviation.
		/// </summary>
		public static double GetVariance(ref NetMatCollection normal, int index)
		{
			if (index<0 || index>=normal.Count)
				return 0;
			return (double)normal[index][index];
		}

        /// <summary>
        /// Iterative least-squares resection. The unknowns follow the design-row order: 0 is x, 1
        /// is y, 2 is orientation and, when ndim is 4, 3 is scale. Each pass rebuilds the normal
        /// equations, solves for corrections, hands them to UpdateResectionCoord and recomputes
        /// vᵀPv; iteration stops after maxcount passes or once vᵀPv changes by no more than tol.
        /// Returns false, with err 5, when there are fewer observations than unknowns; it also
        /// returns false on a singular system or when the change in vᵀPv grows from one pass to the
        /// next.
        /// </summary>
        public static bool SolveResection(IStore St, ref List<resdimobject> dims, ref coord koord, ref coord sd , 
            ref double m, ref double sdm, ref double omega,ref double sdomega,ref double vpv, ref int dof, ref int err,
            ref int ndim,ref int maxcount,ref double tol)
		{
		
			err=0;
			int n=dims.Count;
			// Degrees of freedom count all of dims, including any entries
			// CreateIterativeDesignMatrix later skips.
			dof=n-ndim;
			if (dof<0)
			{
				err=5;
				return false;
			}

			//Sets up initial estimates
			NetMatCollection amat=new NetMatCollection();
			NetMatCollection Tran=null;
		    NetMatCollection wgtmat=null;
			// This local X hides the static field; SolveEquations points the static field at this
			// list.
			List<double> X=new List<double>(n);  //normally contains the offsets to the current solution
			List<double> wcol=new List<double>(n);
			List<double> bcol=null;


			// X first receives the observation values as right-hand side. After GetRHSNormal and
			// SolveEquations it holds the first corrections, one per unknown.
			CreateIterativeDesignMatrix(St, ref amat, ref X, ref wcol, ref dims, ndim);
			CreateTransposeMatrix(ref amat, ref Tran);
			ModifyTransposebyWeights(ref Tran, ref wcol);
			GetNormalMatrix(ref amat, ref Tran, ref wgtmat);
			GetRHSNormal(ref Tran, ref X);

            // On success wgtmat holds the inverse of the normal matrix, whose diagonal gives the
            // variances read at the end.
            if (SolveEquations(ref wgtmat, ref X))
			{

				bcol=new List<double>(n);
				CopyAtoB(ref X, ref bcol);

                double adjust = 1;
                int count = 0;

                // The corrections go to UpdateResectionCoord and the design is rebuilt; GetVPV
                // then uses bcol, the corrections, as dxcol and the rebuilt X as the constant
                // term.
                UpdateResectionCoord(ref koord, ref m, ref omega, ref bcol, ref dims);
	
                CreateIterativeDesignMatrix(St, ref amat, ref X, ref wcol, ref dims, ndim);
				double PVPnew=GetVPV(ref amat, ref bcol, ref X, ref wcol);

                bool stop=false;
                
                // Starting at HUGEVAL keeps the divergence test from firing on the first pass.
                double PVPold=Constants.HUGEVAL;
                // stop is never set, so the loop ends only through break or return.
                do
                {
                    double PVPsave=PVPnew;

                    CreateIterativeDesignMatrix(St, ref amat, ref X, ref wcol, ref dims, ndim);
                    CreateTransposeMatrix(ref amat, ref Tran);
                    ModifyTransposebyWeights(ref Tran, ref wcol);
                    GetNormalMatrix(ref amat, ref Tran, ref wgtmat);
                    GetRHSNormal(ref Tran, ref X);
                    if (!SolveEquations(ref wgtmat, ref X))
                        return false;
                    CopyAtoB(ref X, ref bcol);

                    UpdateResectionCoord(ref koord, ref m, ref omega, ref bcol, ref dims);

                    CreateIterativeDesignMatrix(St, ref amat, ref X, ref wcol, ref dims, ndim);

                    PVPnew = GetVPV(ref amat, ref bcol, ref X, ref wcol);

                    // Change in vᵀPv between consecutive passes; for example, 0.105 followed by
                    // 0.100 gives 0.005.
                    adjust = Math.Abs(PVPnew - PVPsave);

                    // A change larger than the previous pass's change counts as divergence and
                    // ends the solve with false.
                    if (PVPold < adjust)
                        return false;

                    PVPold = adjust;
                    count++;
                    if (count >= maxcount)
                        break;
                    // Written as !(adjust > tol), so a change equal to tol ends the loop, and so
                    // does a NaN change.
                    if (!(adjust > tol))
                        break;

                }
                while (!stop);



				// Standard error of unit weight, sqrt(vᵀPv/dof); it stays 0 when dof is 0 or the
				// ratio is not positive. Example: vᵀPv 0.08 with dof 2 gives sqrt(0.04) = 0.2.
				double sigma=0;
				if (dof>0)
				{
					sigma=PVPnew/dof;
					if (sigma>0)
						sigma=Math.Sqrt(sigma);
					else
						sigma=0;
				}
				
				//solution is acheived
				double val=GetVariance(ref wgtmat,0);
				// Each standard deviation is sigma times the square root of a diagonal cofactor,
				// so cofactor 0.25 with sigma 0.2 gives 0.1; a non-positive cofactor gives 0.
				if (val>0)
					val=Math.Sqrt(val);
				else
					val=0;
				sd.x=sigma*val;
				
				val=GetVariance(ref wgtmat,1);
				if (val>0)
					val=Math.Sqrt(val);
				else
					val=0;
				sd.y=sigma*val;

				val=GetVariance(ref wgtmat,2);
				if (val>0)
					val=Math.Sqrt(val);
				else
					val=0;
				sdomega=sigma*val;

				// With three unknowns, index 3 lies outside the matrix, so GetVariance returns 0
				// and sdm stays 0 when the scale is fixed.
				val=GetVariance(ref wgtmat,3);
				if (val>0)
					val=Math.Sqrt(val);
				else
					val=0;
				
				sdm=sigma*val;
                // vpv reports the vᵀPv of the last pass.
                vpv = PVPnew;
                return true;


			}
			return false;
		}



        /// <summary>
        /// Same solve as SolveResection, except that it also writes the initial design matrix,
        /// weights and observation values to the diagnostic output through St before the first
        /// solve.
        /// </summary>
        public static bool SolveResectionBackup(IStore St, ref List<resdimobject> dims, ref coord koord, ref coord sd, 
            ref double m, ref double sdm, ref double omega, ref double sdomega, ref double vpv, ref int dof, ref int err,
            ref int ndim, ref int maxcount, ref double tol)
        {

            err = 0;
            int n = dims.Count;
            dof = n - ndim;
            if (dof < 0)
            {
                err = 5;
                return false;
            }

            //Sets up initial estimates
            NetMatCollection amat = new NetMatCollection();
            NetMatCollection Tran = null;
            NetMatCollection wgtmat = null;
            List<double> X = new List<double>(n);  //normally contains the offsets to the current solution
            List<double> wcol = new List<double>(n);
            List<double> bcol = null;


            CreateIterativeDesignMatrix(St, ref amat, ref X, ref wcol, ref dims, ndim);
            // These diagnostics show X before GetRHSNormal turns it into the normal right-hand
            // side.
            St.diagnostic("CreateIterativeDesignMatrix");
            matrixdiagnostics(St, ref amat, "amat");
            vectordiagnostics(St, ref wcol, "wcol");
            vectordiagnostics(St, ref X, "bcol");
            CreateTransposeMatrix(ref amat, ref Tran);
            ModifyTransposebyWeights(ref Tran, ref wcol);
            GetNormalMatrix(ref amat, ref Tran, ref wgtmat);
            GetRHSNormal(ref Tran, ref X);

            if (SolveEquations(ref wgtmat, ref X))
            {

                bcol = new List<double>(n);
                CopyAtoB(ref X, ref bcol);
                double PVPnew;

                double adjust = 1;
                int count = 0;

                UpdateResectionCoord(ref koord, ref m, ref omega, ref bcol, ref dims);


                CreateIterativeDesignMatrix(St, ref amat, ref X, ref wcol, ref dims, ndim);
                PVPnew = GetVPV(ref amat, ref bcol, ref X, ref wcol);
                bool stop = false;

                double PVPold = Constants.HUGEVAL;
                do
                {
                    double PVPsave = PVPnew;

                    CreateIterativeDesignMatrix(St, ref amat, ref X, ref wcol, ref dims, ndim);
                    CreateTransposeMatrix(ref amat, ref Tran);
                    ModifyTransposebyWeights(ref Tran, ref wcol);
                    GetNormalMatrix(ref amat, ref Tran, ref wgtmat);
                    GetRHSNormal(ref Tran, ref X);
                    if (!SolveEquations(ref wgtmat, ref X))
                        return false;
                    CopyAtoB(ref X, ref bcol);

                    UpdateResectionCoord(ref koord, ref m, ref omega, ref bcol, ref dims);

                    CreateIterativeDesignMatrix(St, ref amat, ref X, ref wcol, ref dims, ndim);

                    PVPnew = GetVPV(ref amat, ref bcol, ref X, ref wcol);

                    adjust = Math.Abs(PVPnew - PVPsave);

                    if (PVPold < adjust)
                        return false;

                    PVPold = adjust;
                    count++;
                    if (count >= maxcount)
                        break;
                    if (!(adjust > tol))
                        break;

                }
                while (!stop);



                double sigma = 0;
                if (dof > 0)
                {
                    sigma = PVPnew / dof;
                    if (sigma > 0)
                        sigma = Math.Sqrt(sigma);
                    else
                        sigma = 0;
                }

                //solution is acheived
                double val = GetVariance(ref wgtmat, 0);
                if (val > 0)
                    val = Math.Sqrt(val);
                else
                    val = 0;
                sd.x=sigma*val;

                val = GetVariance(ref wgtmat, 1);
                if (val > 0)
                    val = Math.Sqrt(val);
                else
                    val = 0;
                sd.y =sigma*val;

                val = GetVariance(ref wgtmat, 2);
                if (val > 0)
                    val = Math.Sqrt(val);
                else
                    val = 0;
                sdomega=sigma*val;

                val = GetVariance(ref wgtmat, 3);
                if (val > 0)
                    val = Math.Sqrt(val);
                else
                    val = 0;

                sdm=sigma*val;
                vpv = PVPnew;
                return true;


            }
            return false;
        }



        /// <summary>
        /// Computes a station position from the node's horizontal observations. It takes a starting
        /// point from Helmert2 when there are two or more distances, or from Tienstra when there
        /// are more than two observations. It then builds distance and angle observation objects,
        /// runs SolveResection with 3 unknowns (4 when freescale is set) and writes the results and
        /// per-observation offsets back into res. Returns false when any step fails or there are
        /// too few observations.
        /// </summary>
        public static bool DoResection(IStore St, ref resnode  res, bool freescale)
        {

            resnode mainres=new resnode ();
            resnode levels=null;
            List<resobstype> obs = new List<resobstype>();
            bool crossscaling;
            List<resdimobject> dims = new List<resdimobject>();
            double vpv = 0;
            int err = 0;
            int dof = 0;  //degrees of freedom
            int ndim;
            int maxcount = 20;
            

            //first prune the observations for ones with no distances and create solvable res blocks

            res.resheader.coordvalid = false;

            // coordvalid is cleared before this point, so every early return leaves the node
            // without a valid coordinate. mainres is built from res, and levels receives its
            // ordered horizontal observations, of which at least two are needed.
            if (!resec.PrepareForXyResection(St, ref res, ref mainres))
                return false;
            resec.GetOrderedHorObs(ref mainres, ref levels);
            if (levels.resobs.Count < 2)
                return false;

            // Starts the datum as the mean of the observed points, so (0,0) and (10,4) give (5,2);
            // every path that goes on to the solve replaces it with the Helmert or Tienstra
            // result.
            coord datum = new coord(0, 0, 0); 

            int n;
            for (n = 0; n < levels.resobs.Count; n++)
            {
                resobstype ros = levels.resobs[n];
                datum.x += ros.c.x;
                datum.y += ros.c.y;
                datum.z += ros.c.z;
            }
            datum.x /= levels.resobs.Count;
            datum.y /= levels.resobs.Count;
            datum.z /= levels.resobs.Count;

            double scale_factor = levels.resheader.scale_factor;
            double orientation = 0;

            // Only observations with a measured distance take part in the Helmert estimate.
            for (n = 0; n < levels.resobs.Count; n++)
            {
                resobstype ros = levels.resobs[n];
                if (ros.Dist > 0)
                    obs.Add(ros);
            }

            double tol1;
            coord cor = new coord(0, 0, 0);
            coord cor1 = new coord(0, 0, 0);
            double resiscale = 0;
            double resiorient = 0;
            crossscaling = false;

            // With at least two distances, cor from Helmert2 becomes the datum.
            if (obs.Count > 1)
            {

                if (!ResHelmert.Helmert2(St, ref cor, ref cor1, ref obs, ref scale_factor, ref orientation,
                                         ref resiscale, ref resiorient, true))
                    return false;
                datum = cor;
             }
            else if (levels.resobs.Count >2)
            {
                // This branch means fewer than two distances but more than two observations.
                // freescale is dropped when no distance exists, Tienstra supplies datum and
                // orientation, and crossscaling selects angle-only level processing at the end.
                if (freescale)
                {
                    if (obs.Count <= 0)
                        freescale = false;
                } 


                if (!ResTienstra.Tienstra(St, ref cor, ref cor1, ref levels))
                    return false;

                datum = cor;
                orientation = levels.resheader.orientation;
                crossscaling=true;
            }
            else
                return false;       //angle observations, not enough distances.


            // The adjustment restarts from the header scale and zero orientation; only datum
            // carries over from the estimate above.
            scale_factor = levels.resheader.scale_factor;
            orientation = 0;

            for (n = 0; n < levels.resobs.Count; n++)
            {
                resobstype ros = levels.resobs[n];

                double slopeDist;
                double hzAngle;
                double vAngle;
                double horDist;
                double heightDiff;

                // horDist and hzAngle from the corrected measurement feed the observation objects.
                tollim.CorrectMeasurementObs(ref St, ref ros, out slopeDist, out hzAngle, out vAngle, out horDist, out heightDiff);
                // Distances of 0.1 or less are not used as observations, while the angle to the
                // same point always is, so each point adds one or two rows.
                if (ros.Dist > 0.1)
                {
                    resdimdistobject x = new resdimdistobject(datum, scale_factor, orientation, ros.c, horDist);
                    dims.Add(x);
                }

                // The angle observation is stored in radians.
                double rad = SolvarixUnits.DegreesToRadians(hzAngle);
                resdimangobject zz = new resdimangobject(datum, scale_factor, orientation, ros.c, rad);
                dims.Add(zz);
            }


            tol1 = .000000001;

            // Unknowns are x, y and orientation, plus scale when freescale is set.
            if (freescale)
                ndim = 4;
            else
                ndim = 3;



            if (levels.resobs.Count < ndim)
                return false;


            maxcount = 20;

            levels.resheader.c = datum;
            levels.resheader.c_sd = new coord(0, 0, 0);
            levels.resheader.orientation = orientation;
            levels.resheader.orientation_sd = 0;

            // scale_factor is passed as m with resiscale as its deviation, orientation comes back
            // in radians with resiorient as its deviation, and c_sd receives the position
            // deviations.
            if (!SolveResection(St, ref dims, ref levels.resheader.c, ref levels.resheader.c_sd, ref scale_factor, 
                ref resiscale, ref orientation, ref resiorient, ref vpv, ref dof, ref err, ref ndim, ref maxcount, ref tol1))
                return false;

            if (freescale)
            {
                // The header stores the reciprocal of the solved m; for example, m 0.9998 is
                // stored as about 1.0002.
                levels.resheader.scale_factor = (1/scale_factor);
                levels.resheader.scale_factor_sd = resiscale;
            }
             orientation = SolvarixUnits.RadiansToDegrees(orientation);
             levels.resheader.orientation = SolvarixCogo.correctanglerange(orientation);
             // The orientation deviation is converted to degrees without range correction.
             levels.resheader.orientation_sd = SolvarixUnits.RadiansToDegrees(resiorient);

            // Computes per-observation offsets. Each point with a distance is projected from the
            // adjusted station using the header scale and orientation, and d is the observed
            // coordinate minus that projection. Points without a distance keep d at zero and
            // dignore set.
            for (n = 0; n < levels.resobs.Count; n++)
            {
                resobstype ros = levels.resobs[n];
                double tempx = 0.0;
                double tempy = 0.0;
                ros.d = new coord(0, 0, 0);
                ros.dxystatus = true;

                ros.dignore = true;
                if (ros.Dist > 0)
                {
                    double slopeDist;
                    double hzAngle;
                    double vAngle;
                    double horDist;
                    double heightDiff;


                    tollim.CorrectMeasurementObs(ref St, ref ros, out slopeDist, out hzAngle, out vAngle, out horDist, out heightDiff);

                    // The bearing is hzAngle plus orientation in degrees, with x from sine and y
                    // from cosine. Example: station (0,0), horDist 10, scale 1 and bearing 90 give
                    // (10,0).
                    tempx = levels.resheader.c.x +
                            horDist * (levels.resheader.scale_factor) *
                            SolvarixMath.sin_degree(hzAngle + levels.resheader.orientation);

                    tempy = levels.resheader.c.y +
                            horDist * (levels.resheader.scale_factor) *
                            SolvarixMath.cos_degree(hzAngle + levels.resheader.orientation);

                    ros.dignore = false;
                    ros.d.x = ros.c.x - tempx;
                    ros.d.y = ros.c.y - tempy;
                }
                levels.resobs[n] = ros;
            }

            levels.resheader.coordvalid = true;
            // The levels results are merged into res before its header is replaced by the solved
            // header.
            resec.InsertHorErrorsIntoMain(ref res, ref levels);
            res.resheader = levels.resheader;

            // Solves started from Tienstra use angle-only level processing; Helmert-based solves
            // use the standard one.
            if (crossscaling)
                resec.DoAngleOnlyLevels(St, ref res);
            else
                resec.DoStandardLevels(St, ref res);

            return true;

        }


        /// <summary>
        /// A list of rows of doubles used as a matrix. Rows may differ in length, and peekentry and
        /// pokeentry treat any out-of-range position as 0 on read and ignore it on write.
        /// </summary>
        public class NetMatCollection : List<List<double>>
        {
            public void pokeentry(int row, int col, double value)
            {
                if (row < 0 || row >= Count)
                    return;
                List<double> rowValues = this[row];
                if (col < 0 || col >= rowValues.Count)
                    return;
                rowValues[col] = value;
            }

            public double peekentry(int row, int col)
            {
                if (row >= 0 && row < Count)
                {
                    List<double> rowValues = this[row];
                    if (col >= 0 && col < rowValues.Count)
                        return rowValues[col];
                }
                return 0.0;
            }

            /// <summary>
            /// Adds PCC[col]·Mult[row] to sum without bounds checks and always returns true.
            /// </summary>
            public bool addbit(ref List<double> PCC, ref List<double> Mult, int row, int col, ref double sum)
            {
                double div;
                double multiplier;

                div = (double)PCC[col];
                multiplier = (double)Mult[row];
                sum = sum + div * multiplier;
                return true;

            }

            /// <summary>
            /// Dot product of column col with Mult: the sum over rows i of this[i][col]·Mult[i].
            /// Returns 0 when Mult's length differs from the row count or col lies outside the
            /// first row. Example: rows [[1,2],[3,4]], Mult [1,1] and col 1 give 6.
            /// </summary>
            public double productdowncolumn(ref List<double> Mult, int col)
            {
                double sum = 0;
                int i;
                if (Mult.Count != Count)
                    return 0;
                List<double> temp = this[0];
                if (col < 0 || col >= temp.Count)
                    return 0;
                for (i = 0; i < Count; i++)
                {
                    List<double> ilist = this[i];
                    addbit(ref ilist, ref Mult, i, col, ref sum);
                }
                return sum;
            }

        }



        /// <summary>
        /// Base observation for the resection. It holds the approximate station koord, scale m,
        /// orientation omega, the observed value and the observed point. ID is -1 before
        /// construction and then 0, 1 or 2 for base, distance and angle objects. The base
        /// FillDesignVector adds no coefficients, so CreateIterativeDesignMatrix skips a bare
        /// instance.
        /// </summary>
        public class resdimobject
        {
            protected int ID = -1;
            protected coord koord = new coord(0, 0, 0);
            protected double m;
            protected double omega;
            protected double val;
            protected coord obsc = new coord(0, 0, 0);
            /// <summary>
            /// Divides the scale coefficient in distance rows; the value 1 leaves it unchanged.
            /// </summary>
            protected double scalingfactor = 1;
            protected double tol = .0000000001;

            public resdimobject(coord appc, double appm, double appomega, coord obc, double val)
            {
                ID = 0;
                koord = appc;
                m = appm;
                omega = appomega;
                this.val = val;
                obsc = obc;

            }

            public virtual void FillDesignVector(IStore St, ref List<double> rowvector, ref double weight, ref double RHS, int ndim)
            {
            }

            /// <summary>
            /// Replaces the approximate station, scale and orientation that the next design row
            /// uses.
            /// </summary>
            public void updatecoord(coord newc, double newm, double newomega)
            {
                koord = newc;
                m = newm;
                omega = newomega;
            }

        }

        public partial class resdimdistobject : resdimobject
        {
            public resdimdistobject(coord appc, double appm, double appomega, coord obc, double val)
                : base(appc, appm, appomega, obc, val)
            {
                ID = 1;
            }

            /// <summary>
            /// Appends one distance design row. The x and y coefficients are -m times the direction
            /// cosines from station to point, orientation gets 0 and scale gets dist/scalingfactor.
            /// ndim decides how many of the four are added, and absSum collects their absolute
            /// values. Example: station (0,0), point (3,4), dist 5, m 1 and ndim 4 give -0.6, -0.8,
            /// 0, 5.
            /// </summary>
            private void FillRow(ref List<double> rowvector, ref double absSum, double dist,
                int ndim)
            {
                double val = -m * (obsc.x - koord.x) / dist;

                rowvector.Add(val);
                absSum = absSum + Math.Abs(val);

                val = -m * (obsc.y - koord.y) / dist;

                rowvector.Add(val);
                absSum = absSum + Math.Abs(val);

                if (ndim > 2)
                {
                    val = 0.0;
                    rowvector.Add(val);
                    absSum = absSum + Math.Abs(val);
                }

                if (ndim > 3)
                {
                    val = dist / scalingfactor;

                    rowvector.Add(val);
                    absSum = absSum + Math.Abs(val);
                }

            }

            /// <summary>
            /// Observed horizontal distance as passed to the constructor.
            /// </summary>
            public double Distance { get { return val; } }
        }


        public partial class resdimangobject : resdimobject
        {
            public resdimangobject(coord appc, double appm, double appomega, coord obc, double val)
                : base(appc, appm, appomega, obc, val)
            {
                ID = 2;
            }


            /// <summary>
            /// Appends one angle design row: -(dy)/dist for x, dx/dist for y, -1 for orientation
            /// and 0 for scale, each added as far as ndim allows, with absSum collecting absolute
            /// values. Example: station (0,0), point (3,4) and dist 5 give -0.8, 0.6, -1, 0.
            /// </summary>
            private void FillRow(ref List<double> rowvector, ref double absSum, double dist, int ndim)
            {
                double val = -(obsc.y - koord.y) / dist;

                rowvector.Add(val);
                absSum = absSum + Math.Abs(val);

                val = (obsc.x - koord.x) / dist;

                rowvector.Add(val);
                absSum = absSum + Math.Abs(val);

                if (ndim > 2)
                {
                    val = -1;

                    rowvector.Add(val);
                    absSum = absSum + Math.Abs(val);
                }

                if (ndim >3)
                {
                    val = 0;
                    rowvector.Add(val);
                    absSum = absSum + Math.Abs(val);
                }

            }

            /// <summary>
            /// Observed angle, in radians as DoResection constructs it.
            /// </summary>
            public double Angle { get { return val; } }
        }

    }
}
