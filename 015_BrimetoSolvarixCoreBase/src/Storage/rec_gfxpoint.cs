/*
 * Stores a point graphic's index and style name on top of the common graphic record. The reader
 * constructor and WriteAllData use the same field order, and both log each field through the
 * injected diagnostics service when Constants.REAdiag1 is set.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage;
using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;

public class rec_gfxpoint : rec_gfx
{
	public short pointindex = -1;

	public string pointname = "";

	private readonly IDiagnostics diagnostics;

	/// <summary>
	/// The style name comes from the caller, not from the graphic, and the index is cast to short.
	/// </summary>
	public rec_gfxpoint(graphics thegfx, string layname, string pointstylename)
		: base(thegfx, layname)
	{
		diagnostics = DependencyManager.Get<IDiagnostics>();
		graphicspoint graphicspoint = (graphicspoint)thegfx;
		pointindex = (short)graphicspoint.pointindex;
		pointname = pointstylename;
	}

	public rec_gfxpoint(GraphicType gfxID, surveyreader sr)
		: base(gfxID, sr)
	{
		diagnostics = DependencyManager.Get<IDiagnostics>();
		pointindex = sr.ReadShort();
		if (Constants.REAdiag1)
			diagnostics.tpdiagwriteClocked("POINTREAD[1]:" + ((int)pointindex).ToString());
		pointname = sr.ReadString();
		if (!Constants.REAdiag1)
			return;
		diagnostics.tpdiagwriteClocked("POINTREAD[2]:" + pointname);
	}

	public override void WriteAllData(surveywriter sw)
	{
		surveywriter surveywriter = sw;
		base.WriteAllData(surveywriter);
		sw.Write(pointindex);
		if (Constants.REAdiag1)
			diagnostics.tpdiagwriteClocked("POINTWRITE[1]:" + ((int)pointindex).ToString());
		// The name goes after the index, matching the order the reader constructor uses.
		sw.Write(pointname);
		if (!Constants.REAdiag1)
			return;
		diagnostics.tpdiagwriteClocked("POINTWRITE[2]:" + pointname);
	}
}
