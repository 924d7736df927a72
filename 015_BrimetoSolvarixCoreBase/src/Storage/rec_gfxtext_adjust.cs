/*
 * Pairs an original and a replacement text record, each optional and paired with its graphic
 * index, plus a setToNew flag. The stream holds the flag, then for each text a presence boolean
 * followed by its record and index.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage;

public class rec_gfxtext_adjust
{
	public rec_gfxtext origTxt;

	public rec_gfxtext newTxt;

	/// <summary>
	/// Stays -1 when no original text is given or read.
	/// </summary>
	public int origTxtIndex = -1;

	public int newTxtIndex = -1;

	public bool setToNew;

	public rec_gfxtext_adjust(bool SetToNew, string layername, graphics grOrigText, int grOrigIndex, graphics grNewText, int grNewIndex)
	{
		if (grOrigText != null)
		{
			origTxt = new rec_gfxtext(grOrigText, layername);
			origTxtIndex = grOrigIndex;
		}

		if (grNewText != null)
		{
			newTxt = new rec_gfxtext(grNewText, layername);
			newTxtIndex = grNewIndex;
		}
		setToNew = SetToNew;
	}

	public rec_gfxtext_adjust(surveyreader sr)
	{
		setToNew = sr.ReadBoolean();
		if (sr.ReadBoolean())
		{
			// Uses a fixed type code of 23 for both texts.
			origTxt = new rec_gfxtext((GraphicType)23, sr);
			origTxtIndex = sr.ReadInteger();
		}

		if (sr.ReadBoolean())
		{
			newTxt = new rec_gfxtext((GraphicType)23, sr);
			newTxtIndex = sr.ReadInteger();
		}
	}

	public void WriteAllData(surveywriter sw)
	{
		sw.Write(setToNew);
		// A false flag marks an absent text, so the reader skips both its record and its index.
		if (origTxt != null)
		{
			sw.Write(true);
			origTxt.WriteAllData(sw);
			sw.Write(origTxtIndex);
		}
		else
		{
			sw.Write(false);
		}

		if (newTxt != null)
		{
			sw.Write(true);
			newTxt.WriteAllData(sw);
			sw.Write(newTxtIndex);
		}
		else
		{
			sw.Write(false);
		}
	}
}
