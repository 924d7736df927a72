using System;

using Brimeto.Ssi.DriverProxy.Gnss;

namespace DriverMetadata
{
  // This attribute specifies the minimum core driver version that this driver can run with.
  [AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false)]
  internal class VersionAttribute : Attribute
  {
    public string Version { get; private set; }
    /// <summary>
    /// Null is rejected here so Version is never null once the attribute is built.
    /// </summary>
    public VersionAttribute(string version)
    {
      if(version==null)throw new ArgumentNullException("version");
      this.Version = version;
    }
  }
}
