/*
 * Builds a text symbol element whose transform rectangle comes from a macro rectangle and the
 * anchor coordinate, with the rotation's cosine and sine stored on that record.
 */
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage.Symbol
{
  public class SymbolTextElement : SymbolElement
  {
    public SymbolTextElementModel SymbolTextElementModel
    {
      // Yields null when the model is not a SymbolTextElementModel, so the second constructor
      // depends on base(c, tString) leaving a text model in place.
      get { return SymbolElementModel as SymbolTextElementModel; }
    }

    public TransformRecord T = new TransformRecord();
    public SymbolTextElement(SymbolTextElementModel symbolTextElementModel)
    {
      SymbolElementModel = symbolTextElementModel;
    }
    public SymbolTextElement(CoordinateModel c, MacroRectangleModel m) : base(c, SymbolType.tString)
    {
      SymbolTextElementModel.RectangleModel = m;

      // Width is the per-character width times Name.Length (width 2 with name "ABC" gives 6), and
      // the record is anchored at c with zero base offsets.
      SymbolTextElementModel.TransRectangle = new TransformRecord()
      {
        Height = SymbolTextElementModel.RectangleModel.Height,
        Width = SymbolTextElementModel.RectangleModel.Width * SymbolTextElementModel.RectangleModel.Name.Length,
        Rotation = SymbolTextElementModel.RectangleModel.Rotation,
        XOffset = c.X,
        YOffset = c.Y,
        BaseX = 0.0,
        BaseY = 0.0
      };
      SymbolTextElementModel.TransRectangle.CosRotation = SolvarixMath.cos_degree(SymbolTextElementModel.TransRectangle.Rotation);
      // Sine is taken as cos(90 − rotation): at rotation 30 this is cos 60 = 0.5 = sin 30.
      SymbolTextElementModel.TransRectangle.SinRotation = SolvarixMath.cos_degree(90 - SymbolTextElementModel.TransRectangle.Rotation);
    }
  }
}
