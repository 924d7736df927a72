/*
 * Wraps a native radio type for display, giving it a readable name, and treats two wrappers with
 * the same radio type as equal.
 */
using Native = Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection
{
    public class RadioViewModel
    {
        public RadioViewModel(Native.radiotype radioType)
        {
            RadioType = radioType;
        }

        public string Name
        {
            get
            {
                // Only Internal and tdl_450 get hand-written names, e.g. tdl_450 shows as "TDL
                // 450"; any other value falls back to its enum member name.
                switch (RadioType)
                {
                    case Native.radiotype.Internal:
                        return "Internal";
                    case Native.radiotype.tdl_450:
                        return "TDL 450";
                }

                return RadioType.ToString();
            }
        }

        public Native.radiotype RadioType { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Null or any non-RadioViewModel is unequal; otherwise only RadioType is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            RadioViewModel rObj = obj as RadioViewModel; 

            if (rObj == null) return false;

            return RadioType == rObj.RadioType;
        }
    }
}
