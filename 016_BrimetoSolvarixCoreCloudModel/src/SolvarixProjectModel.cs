using System;
using System.ComponentModel.DataAnnotations;

namespace Brimeto.Solvarix.Core.Cloud.Model
{
    /// <summary>
    /// Links one project to its optional device record and optional cloud record through their
    /// SolvarixProjectModelId keys.
    /// </summary>
    public sealed class SolvarixProjectModel
    {
        [Key]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public string PdtFilePath { get; set; }

        public SolvarixProjectLocalModel SolvarixProjectLocalModel { get; set; }

        public SolvarixProjectCloudModel SolvarixProjectCloudModel { get; set; }

        public override bool Equals(object obj)
        {
            return obj is SolvarixProjectModel model && Equals(model);
        }

        /// <summary>
        /// Two models match when either the Id or the PdtFilePath matches, so a re-imported file
        /// with a new Id still counts as the same project.
        /// </summary>
        private bool Equals(SolvarixProjectModel other)
        {
            return Id.Equals(other.Id) || string.Equals(PdtFilePath, other.PdtFilePath);
        }

        /// <summary>
        /// Equality matches on either Id or PdtFilePath, so no hash built from those fields can agree
        /// with it; a constant hash keeps every pair of equal models in the same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Resets identity fields in place; the linked local and cloud records stay attached.
        /// </summary>
        public void EmptyModel()
        {
            Name = string.Empty;
            Id = Guid.Empty;
            PdtFilePath = string.Empty;
        }
    }
}
