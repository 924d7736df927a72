namespace Brimeto.Solvarix.Core.Tools
{
    public static partial class curbspline
    {
        /// <summary>
        /// Rational B-spline basis of order k at parameter t for n control points (1-based arrays):
        /// nkn is the knot vector, h the homogeneous weights; b[1..n] receives the basis values,
        /// which sum to 1.
        /// </summary>
        private static void RationalBasis(int k, double t, int n, int[] nkn, double[] h, ref double[] b)
        {
            int nplusc = n + k;
            double[] temp = new double[nplusc + 1];
            // First order: 1 in the knot span holding t.
            for (int i = 1; i <= nplusc - 1; ++i)
                temp[i] = (t >= nkn[i] && t < nkn[i + 1]) ? 1.0 : 0.0;
            // Higher orders by the Cox-de Boor recursion.
            for (int order = 2; order <= k; ++order)
            {
                for (int i = 1; i <= nplusc - order; ++i)
                {
                    double left = (temp[i] != 0.0) ? (t - nkn[i]) * temp[i] / (nkn[i + order - 1] - nkn[i]) : 0.0;
                    double right = (temp[i + 1] != 0.0) ? (nkn[i + order] - t) * temp[i + 1] / (nkn[i + order] - nkn[i + 1]) : 0.0;
                    temp[i] = left + right;
                }
            }
            // The last knot closes the range, so the last point gets the full weight there.
            if (t == nkn[nplusc])
                temp[n] = 1.0;
            double sum = 0.0;
            for (int i = 1; i <= n; ++i)
                sum += temp[i] * h[i];
            for (int i = 1; i <= n; ++i)
                b[i] = (sum != 0.0) ? temp[i] * h[i] / sum : 0.0;
        }
    }
}
