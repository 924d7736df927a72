/*
 * Stores a polyobject graphic on top of the polyline record: a list of blend entries, then a spec
 * and a pelrec. The reader constructor and WriteAllData both use this order.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage;

public class rec_gfxpolyobj : rec_gfxpolyline
{
	public compact_polyrec spec;

	public compact_polyelementrec pelrec;

	/// <summary>
	/// Starts empty and is never reassigned, so a count of zero reads back as an empty list, not
	/// null.
	/// </summary>
	public List<compact_polyelementrec> blends = new List<compact_polyelementrec>();

	public rec_gfxpolyobj(graphics thegfx, string layname)
		: base(thegfx, layname)
	{
		graphicspolyobject graphicspolyobject = (graphicspolyobject)thegfx;
		using (List<polyelementrec>.Enumerator enumerator = graphicspolyobject.blends.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				polyelementrec current = enumerator.Current;
				blends.Add(new compact_polyelementrec(current));
			}
		}

		spec = new compact_polyrec(graphicspolyobject.spec);
		pelrec = new compact_polyelementrec(graphicspolyobject.pelrec);
	}

	public rec_gfxpolyobj(GraphicType gfxID, surveyreader sr)
		: base(gfxID, sr)
	{
		int count = sr.ReadInteger();
		if (count > 0)
		{
			for (int i = 0; i < count; i++)
			{
				blends.Add(new compact_polyelementrec(sr));
			}
		}

		// spec and pelrec follow the blends in the stream, so reading them before the blends would
		// misalign every field after.
		spec = new compact_polyrec(sr);
		pelrec = new compact_polyelementrec(sr);
	}

	public override void WriteAllData(surveywriter sw)
	{
		base.WriteAllData(sw);
		sw.Write(blends.Count);
		using (List<compact_polyelementrec>.Enumerator enumerator = blends.GetEnumerator())
		{
			while (enumerator.MoveNext())
				enumerator.Current.Write(sw);
		}
		spec.Write(sw);
		pelrec.Write(sw);
	}
}
