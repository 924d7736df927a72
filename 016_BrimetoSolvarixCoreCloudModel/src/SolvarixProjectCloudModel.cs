/*
 * Abstract base for a project's cloud record; the connect, maps and WebDav records extend it. It
 * links back to its SolvarixProjectModel through SolvarixProjectModelId.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Brimeto.Solvarix.Core.Cloud.Model
{
    public abstract class SolvarixProjectCloudModel
    {
        [Key]
        public Guid Id { get; set; }

        public string Identifier { get; set; }

        /// <summary>
        /// Nullable, so a record can exist without a known cloud modification time.
        /// </summary>
        public DateTimeOffset? LastModifiedOnCloud { get; set; }

        public string ProjectGroupName { get; set; }

        public byte[] ImageData { get; set; }

        public Guid SolvarixProjectModelId { get; set; }

        public SolvarixProjectModel SolvarixProjectModel { get; set; }
    }
}
