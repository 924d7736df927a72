/*
 * Wraps a native stream type for display, mapping it to a readable title, and treats two wrappers
 * with the same stream type as equal. ToString returns that title, so text display shows it.
 */
using Native = Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection
{
    public class StreamViewModel
    {
        public Native.streamtype StreamType { get; set; }

        public string Title
        {
            get
            {
                // cmr, cmrplus and cmrx map to titles such as "CMR+"; any other stream type shows
                // its enum member name unchanged.
                switch (StreamType)
                {
                    case Native.streamtype.cmr:
                        return "CMR";
                    case Native.streamtype.cmrplus:
                        return "CMR+";
                    case Native.streamtype.cmrx:
                        return "CMRX";
                }

                return StreamType.ToString();
            }
        }

        public StreamViewModel(Native.streamtype streamType)
        {
            StreamType = streamType;
        }

        public override string ToString()
        {
            return Title;
        }

        /// <summary>
        /// Null or any other type yields false; otherwise only StreamType is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            StreamViewModel sObj = obj as StreamViewModel;

            if (sObj == null) return false;

            return StreamType == sObj.StreamType;
        }
    }
}
