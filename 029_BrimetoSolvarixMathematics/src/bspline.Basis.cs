using System.Collections.Generic;

namespace Brimeto.Solvarix.Mathematics
{
  public partial class bspline
  {
    /// <summary>
    /// Fills list with the value of each control point's basis function of the curve order at
    /// parameter u, one value per control point in order.
    /// </summary>
    private void FillBasisValues(ref List<double> list, double u)
    {
      list.Clear();
      for (int i = 0; i < points.Count; i++)
        list.Add(basis(i, order, u));
    }
  }
}
