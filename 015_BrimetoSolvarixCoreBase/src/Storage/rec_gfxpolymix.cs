/*
 * Stores a polymix graphic's elements as compact_polymixelement entries. They are converted with a
 * store from a graphicspolymix, or read from a surveyreader as a count followed by that many
 * elements.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage;

public class rec_gfxpolymix : rec_gfx
{
	public List<compact_polymixelement> pmelist;

	public rec_gfxpolymix(graphics thegfx, string layname, store st)
		: base(thegfx, layname)
	{
		graphicspolymix graphicspolymix = (graphicspolymix)thegfx;
		// A null source list leaves pmelist null.
		if (graphicspolymix.pmelist == null)
			return;
		pmelist = new List<compact_polymixelement>(graphicspolymix.pmelist.Count);
		using (List<polymixelement>.Enumerator enumerator = graphicspolymix.pmelist.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				polymixelement current = enumerator.Current;
				pmelist.Add(new compact_polymixelement(current, st));
			}
		}
	}

	public rec_gfxpolymix(GraphicType gfxID, surveyreader sr)
		: base(gfxID, sr)
	{
		int count = sr.ReadInteger();
		// A count of zero or less leaves pmelist null, so an empty list that was written out comes
		// back as null.
		if (count > 0)
		{
			pmelist = new List<compact_polymixelement>(count);
			for (int i = 0; i < count; i++)
			{
				pmelist.Add(new compact_polymixelement(sr));
			}
		}
	}

	public override void WriteAllData(surveywriter sw)
	{
		base.WriteAllData(sw);
		// A null list is written as count 0 with no elements after it.
		int count;
		if (pmelist != null)
			count = pmelist.Count;
		else
			count = 0;
		sw.Write(count);
		if (count <= 0)
			return;
		using List<compact_polymixelement>.Enumerator enumerator = pmelist.GetEnumerator();
		while (enumerator.MoveNext())
			enumerator.Current.Write(sw);
	}
}
