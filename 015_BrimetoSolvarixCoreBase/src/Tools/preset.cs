using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    /// <summary>
    /// The projection presets of the engine (ISolvarix.Preset). Nothing in the program names a
    /// preset file or calls these lookups, so this build holds no presets: every lookup finds
    /// nothing.
    /// </summary>
    public class preset : IPreset
    {
        public IProjection GetPresetObjectFromFile(string name, bool returnlist, ref List<string> dispdata)
        {
            return null;
        }

        public List<string> GetPresetObjectFromFile4Display(string name)
        {
            return new List<string>();
        }

        public IProjection GetPresetObjectFromFile(string name)
        {
            List<string> dispdata = null;
            return GetPresetObjectFromFile(name, false, ref dispdata);
        }

        public bool GetPresetNamesFromFile(ref List<string> names)
        {
            return false;
        }

        public bool GetPresetNamesFromFile(ref List<PM_SectionItems> sections)
        {
            return false;
        }
    }
}
