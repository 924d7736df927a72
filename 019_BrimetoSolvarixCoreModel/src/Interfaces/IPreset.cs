/*
 * Declares lookups of projection presets by name from a file. A lookup can return an IProjection,
 * lines for display, or the preset names or sections filled into a ref list.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IPreset
    {
        IProjection GetPresetObjectFromFile(string name, bool returnlist, ref List<string> dispdata);
        List<string> GetPresetObjectFromFile4Display(string name);
        IProjection GetPresetObjectFromFile(string name);
        bool GetPresetNamesFromFile(ref List<string> names);
        bool GetPresetNamesFromFile(ref List<PM_SectionItems> sections);
    }
}
