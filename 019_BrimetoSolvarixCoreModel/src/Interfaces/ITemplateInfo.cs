/*
 * Declares a template description: short names for its layer, symbol, GIS, code, point, line and
 * display files, get-only Full counterparts, a config list, and Save and load members that return
 * bool. LsgFileName, FeatureFileName, Version and IsComplete are get-only and cannot be set by
 * callers.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
	public interface ITemplateInfo
	{
		string Version { get; }

		string Name { get; set; }

		string LayerFilename { get; set; }

		string SymbolFilename { get; set; }

		string GiSFilename { get; set; }

		string CodeFilename { get; set; }

        string PointFilename { get; set; }

        string LineFilename { get; set; }

		string GISDisplayFilename { get; set; }

		List<string> Configs { get; set; }

		string FullCodeFilename { get; }

		string FullFilename { get; }

		string FullLayerFilename { get; }

		string FullSymbolFilename { get; }

		string LsgFileName { get; }

		string FullLsgFileName { get; }

        string FeatureFileName { get; }

        string FullFeatureFileName { get; }

		string FullGISFilename { get; }

		string RulesFileName { get; set; }

		string SearchesFileName { get; set; }

		bool IsComplete { get; }

		bool Save();

		bool LoadFromFullFilename(string tempname);

		bool Load(string android);

		void UpdateConfigs();
	}
}
