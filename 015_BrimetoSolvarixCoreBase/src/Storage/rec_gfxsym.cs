/*
 * Stores a symbol graphic as a compact_symbolrec, built from its point mode, symbol record and
 * anchors or read from a surveyreader; that record writes itself after the base fields.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage;

public class rec_gfxsym : rec_gfx
{
	public compact_symbolrec sdata;

	public rec_gfxsym(graphics thegfx, string layname)
		: base(thegfx, layname)
	{
		graphicssymbol graphicssymbol = (graphicssymbol)thegfx;
		sdata = new compact_symbolrec(graphicssymbol.pointmode, graphicssymbol.srec, graphicssymbol.anchors);
	}

	public rec_gfxsym(GraphicType gfxID, surveyreader sr)
		: base(gfxID, sr)
	{
		sdata = new compact_symbolrec(sr);
	}

	public override void WriteAllData(surveywriter sw)
	{
		base.WriteAllData(sw);
		sdata.Write(sw);
	}
}
