/*
 * Stores a circle graphic's radius as a float on top of the common graphic record, copied from a
 * graphicscircle or read back from a surveyreader.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage;

public class rec_gfxcirc1 : rec_gfx
{
	public float radius = 1f;

	public rec_gfxcirc1(graphics thegfx, string layname)
		: base(thegfx, layname)
	{
		graphicscircle graphicscircle = (graphicscircle)thegfx;
		radius = (float)graphicscircle.radius;
	}

	public rec_gfxcirc1(GraphicType gfxID, surveyreader sr)
		: base(gfxID, sr)
	{
		radius = sr.ReadFloat();
	}

	public override void WriteAllData(surveywriter sw)
	{
		base.WriteAllData(sw);
		sw.Write(radius);
	}
}
