/*
 * Stores a rectangle graphic's height as a float on top of the common graphic record, copied from
 * a graphicsrect2 or read back from a surveyreader.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage;

public class rec_gfxrect2 : rec_gfx
{
	public float rheight;

	public rec_gfxrect2(graphics thegfx, string layname)
		: base(thegfx, layname)
	{
		graphicsrect2 graphicsrect = (graphicsrect2)thegfx;
		rheight = (float)graphicsrect.rheight;
	}

	public rec_gfxrect2(GraphicType gfxID, surveyreader sr)
		: base(gfxID, sr)
	{
		rheight = sr.ReadFloat();
	}

	public override void WriteAllData(surveywriter sw)
	{
		base.WriteAllData(sw);
		sw.Write(rheight);
	}
}
