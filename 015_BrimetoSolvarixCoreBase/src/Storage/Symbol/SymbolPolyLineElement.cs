/*
 * Builds a polyline symbol element either from an existing model or from a coordinate list. The
 * first point goes to the base constructor as tMultiLine and the rest are appended with Add, while
 * GeneratePoly returns the stored points in a new list.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage.Symbol
{
  public class SymbolPolyLineElement : SymbolElement
  {

    public SymbolPolyLineElement(SymbolPolyLineElementModel symbolPolyLineElementModel)
    {
      SymbolElementModel = symbolPolyLineElementModel;
    }
    /// <summary>
    /// An empty coords throws on coords[0]; the loop starts at 1 so the first point, already given
    /// to the base, is not added twice.
    /// </summary>
    public SymbolPolyLineElement(List<CoordinateModel> coords) : base(coords[0], SymbolType.tMultiLine)
    {
      for (int i = 1; i < coords.Count; i++)
      {
        var co = coords[i];
        Add(co);
      }
    }

    public override List<CoordinateModel> GeneratePoly(TransformRecord tsym)
    {
      List<CoordinateModel> pts = new List<CoordinateModel>();
      foreach (var item in SymbolElementModel.Coordinates)
      {
        pts.Add(item);
      }
      return pts;
    }
  }
}
