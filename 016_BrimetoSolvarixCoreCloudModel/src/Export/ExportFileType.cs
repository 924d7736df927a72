/*
 * Describes one export format: the process that produces it, its display text, and the horizontal
 * and vertical unit types that format accepts.
 */
using Brimeto.Solvarix.Core.Cloud.Model.Processor;

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimeto.Solvarix.Core.Cloud.Model.Export
{
    /// <summary>
    /// With DataContract, only members marked DataMember are serialized, and all four properties
    /// here are marked.
    /// </summary>
    [DataContract]
    public class ExportFileType
    {
        [DataMember]
        public ProcessType ProcessType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public List<UnitType> AvailableHorizontalUnitTypes { get; set; }

        [DataMember]
        public List<UnitType> AvailableVerticalUnitTypes { get; set; }

        /// <summary>
        /// Returns null when no Description has been set.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
