/*
 * Device-side record of a project, holding comment, tags, image, creation and modification times
 * and a hash. It is tied to its SolvarixProjectModel by SolvarixProjectModelId.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Brimeto.Solvarix.Core.Cloud.Model
{
    public class SolvarixProjectLocalModel
    {
        [Key]
        public Guid Id { get; set; }

        public string Comment { get; set; }

        public string Tags { get; set; }

        public byte[] ImageData { get; set; }

        /// <summary>
        /// CreationDate is always present, while LastModifiedOnDevice may be null when no
        /// modification time is recorded.
        /// </summary>
        public DateTimeOffset CreationDate { get; set; }

        public DateTimeOffset? LastModifiedOnDevice { get; set; }

        public string Hash { get; set; }

        public Guid SolvarixProjectModelId { get; set; }

        public SolvarixProjectModel SolvarixProjectModel { get; set; }
    }
}
