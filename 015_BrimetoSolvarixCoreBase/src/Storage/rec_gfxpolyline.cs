/*
 * Stores a polyline's fill flag on top of the common graphic record; rec_gfxpolyobj extends it, so
 * the flag lands between the base fields and that class's data.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage;

public class rec_gfxpolyline : rec_gfx
{
	public bool fillme;

	public rec_gfxpolyline(graphics thegfx, string layname)
		: base(thegfx, layname)
	{
		graphicspolyline graphicspolyline = (graphicspolyline)thegfx;
		fillme = graphicspolyline.fillme;
	}

	public rec_gfxpolyline(GraphicType gfxID, surveyreader sr)
		: base(gfxID, sr)
	{
		fillme = sr.ReadBoolean();
	}

	public override void WriteAllData(surveywriter sw)
	{
		base.WriteAllData(sw);
		sw.Write(fillme);
	}
}
