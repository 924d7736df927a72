/*
 * Permission state of one folder as returned by the permission events feed: default access level,
 * cascade flag, folder id and the per-principal entries. The mt key is converted by
 * UnixDateConverter and stored in ModifiedOn through a write-only setter.
 */
using System;
using JsonSerializerAttributes = Newtonsoft.Json.JsonPropertyAttribute;
using Newtonsoft.Json;

namespace Brimeto.Connect.SyncHelper.Client.Models
{
    public class FolderPermissions
    {
        public FolderPermissions()
        {
            // Empty by default, so a missing ps key leaves an empty array rather than null.
            this.Permissions = new Permission[] { };
        }

        [JsonSerializerAttributes(PropertyName = "dp")]
        public string DefaultAccessLevel { get; set; }

        [JsonSerializerAttributes(PropertyName = "cc")]
        public bool Cascade { get; set; }

        [JsonSerializerAttributes(PropertyName = "fid", NullValueHandling = NullValueHandling.Ignore)]
        public string Identifier { get; set; }

        /// <summary>
        /// Ignored by JSON itself; it is filled only through the mt setter below.
        /// </summary>
        [JsonIgnore]
        public DateTimeOffset? ModifiedOn { get; set; }

        [JsonSerializerAttributes(PropertyName = "ps")]
        public Permission[] Permissions { get; set; }

        #region Alternate JSON Setters

        [JsonSerializerAttributes(PropertyName = "mt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(UnixDateConverter))]
        private DateTime ModifiedOnAlternateSetter
        {
            set
            {
                this.ModifiedOn = value;
            }
        }
        #endregion Alternate JSON Setters
    }
}
