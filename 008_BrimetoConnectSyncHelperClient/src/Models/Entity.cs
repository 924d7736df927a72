/*
 * Base JSON shape for synced objects, adding creation and modification metadata to
 * ObjectIdentity's id. The service sends these under short keys that reach the public properties
 * only through write-only private setters; ct and mt are converted by UnixDateConverter. The did
 * and dt keys fill the same ModifiedBy and ModifiedOn as mid and mt, but their presence also marks
 * the entity deleted. Keys that match no member are kept in Properties.
 */
using System;
using System.Collections.Generic;
using JsonSerializerAttributes = Newtonsoft.Json.JsonPropertyAttribute;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Brimeto.Connect.SyncHelper.Client.Models
{
    public class Entity : ObjectIdentity
    {
        public Entity()
        {
            // Starts non-null, so callers can read Properties without a null check.
            this.Properties = new Dictionary<string, JToken>();
        }

        [JsonSerializerAttributes(PropertyName = "cid")]
        public string CreatedBy { get; set; }

        [JsonIgnore]
        public DateTimeOffset? CreatedOn { get; set; }

        [JsonIgnore]
        public string ModifiedBy { get; set; }

        [JsonIgnore]
        public DateTimeOffset? ModifiedOn { get; set; }

        [JsonIgnore]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Receives every JSON key no member maps, keeping service fields this type does not model.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, JToken> Properties { get; set; }

        #region Alternate JSON Setters

        [JsonSerializerAttributes(PropertyName = "ct")]
        [JsonConverter(typeof(UnixDateConverter))]
        private DateTime CreatedOnAlternateSetter
        {
            set
            {
                this.CreatedOn = value;
            }
        }

        [JsonSerializerAttributes(PropertyName = "mid")]
        private string ModifiedByAlternateSetter
        {
            set
            {
                this.ModifiedBy = value;
            }
        }

        /// <summary>
        /// The did key sets ModifiedBy like mid does, and its presence alone sets IsDeleted; if
        /// both keys arrive, the one read later in the JSON wins.
        /// </summary>
        [JsonSerializerAttributes(PropertyName = "did")]
        private string ModifiedByAlternateSetter1
        {
            set
            {
                this.ModifiedBy = value;
                this.IsDeleted = true;
            }
        }

        [JsonSerializerAttributes(PropertyName = "mt")]
        [JsonConverter(typeof(UnixDateConverter))]
        private DateTime ModifiedOnAlternateSetter
        {
            set
            {
                this.ModifiedOn = value;
            }
        }

        /// <summary>
        /// The dt key sets ModifiedOn like mt does and also sets IsDeleted.
        /// </summary>
        [JsonSerializerAttributes(PropertyName = "dt")]
        [JsonConverter(typeof(UnixDateConverter))]
        private DateTime ModifiedOnAlternateSetter1
        {
            set
            {
                this.ModifiedOn = value;
                this.IsDeleted = true;
            }
        }

        #endregion Alternate JSON Setters
    }
}
