/*
 * Stores an arc graphic's bulge flag and bulge value on top of the common graphic record, taken
 * from a graphicsarc3 or read from a surveyreader.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
  public class rec_gfxarc3 : rec_gfx
  {
    public bool definedbybulge;

    public float bulge;

    public rec_gfxarc3(graphics thegfx, string layname)
      : base(thegfx, layname)
    {
      graphicsarc3 graphicsarc = (graphicsarc3)thegfx;
      definedbybulge = graphicsarc.definedbybulge;
      bulge = (float)graphicsarc.bulge;
    }

    public rec_gfxarc3(GraphicType gfxID, surveyreader sr)
      : base(gfxID, sr)
    {
      definedbybulge = sr.ReadBoolean();
      bulge = sr.ReadFloat();
    }

    public override void WriteAllData(surveywriter sw)
    {
      // Base fields come first, and the reader constructor reads them in this same order.
      base.WriteAllData(sw);
      sw.Write(definedbybulge);
      sw.Write(bulge);
    }
  }
}
