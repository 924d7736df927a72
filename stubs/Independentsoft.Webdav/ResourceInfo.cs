// Stand-in for Independentsoft.Webdav (WebDAV client library, not served): one entry of a PROPFIND
// answer (its href and the properties the server returned for it).
using System.Collections.Generic;

namespace Independentsoft.Webdav
{
    public class Property
    {
        internal Property(PropertyName name, string value)
        {
            Name = name;
            Value = value;
        }

        public PropertyName Name { get; }

        public string Value { get; }
    }

    /// <summary>
    /// Properties of one resource by name; a property the server did not return reads as null.
    /// </summary>
    public class PropertyCollection
    {
        private readonly Dictionary<PropertyName, Property> properties = new Dictionary<PropertyName, Property>();

        public Property this[PropertyName name]
        {
            get { return name != null && properties.TryGetValue(name, out var property) ? property : null; }
        }

        internal void Add(Property property)
        {
            properties[property.Name] = property;
        }
    }

    public class ResourceInfo
    {
        internal ResourceInfo(string address)
        {
            Address = address;
        }

        /// <summary>The href of the entry as the server gave it, percent-decoded.</summary>
        public string Address { get; }

        public PropertyCollection Properties { get; } = new PropertyCollection();
    }
}
