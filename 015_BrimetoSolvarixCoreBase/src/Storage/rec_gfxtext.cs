/*
 * Stores a text graphic's text specification and layer-override flag on top of the common graphic
 * record; rec_gfxtext_adjust embeds these records.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage;

public class rec_gfxtext : rec_gfx
{
	public TextSpecification textspec;

	public bool overidelayer;

	public rec_gfxtext(graphics thegfx, string layname)
		: base(thegfx, layname)
	{
		graphicstext graphicstext = (graphicstext)thegfx;
		textspec = ObjectClone.Clone(graphicstext.textspec);
		overidelayer = graphicstext.overidelayer;
	}

	public rec_gfxtext(GraphicType gfxID, surveyreader sr)
		: base(gfxID, sr)
	{
		// The specification comes before the override flag, both when reading and when writing.
		textspec = sr.Readtextspecification();
		overidelayer = sr.ReadBoolean();
	}

	public override void WriteAllData(surveywriter sw)
	{
		base.WriteAllData(sw);
		sw.Writetextspecification(textspec);
		sw.Write(overidelayer);
	}
}
