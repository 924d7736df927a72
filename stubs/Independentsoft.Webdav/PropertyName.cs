// Stand-in for Independentsoft.Webdav (WebDAV client library, not served): a WebDAV property name
// (local name and XML namespace) and the DAV: properties the callers ask for.
using System;

namespace Independentsoft.Webdav
{
    public class PropertyName : IEquatable<PropertyName>
    {
        public PropertyName(string name, string namespaceUri)
        {
            Name = name;
            Namespace = namespaceUri;
        }

        public string Name { get; }

        public string Namespace { get; }

        public bool Equals(PropertyName other)
        {
            return other != null && string.Equals(Name, other.Name, StringComparison.Ordinal) && string.Equals(Namespace, other.Namespace, StringComparison.Ordinal);
        }

        public override bool Equals(object obj) => Equals(obj as PropertyName);

        public override int GetHashCode() => HashCode.Combine(Name, Namespace);

        public override string ToString() => Namespace + Name;
    }

    public static class DavProperty
    {
        public const string Namespace = "DAV:";

        public static readonly PropertyName CreationDate = new PropertyName("creationdate", Namespace);
        public static readonly PropertyName GetLastModified = new PropertyName("getlastmodified", Namespace);
        internal static readonly PropertyName GetContentLength = new PropertyName("getcontentlength", Namespace);
    }
}
