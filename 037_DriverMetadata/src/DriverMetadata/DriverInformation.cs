using System;

using Brimeto.Ssi;

namespace DriverMetadata
{
  // The property UniqueId must remain unchanged for the driver to operate properly.
  // All other properties are for user information purposes only.
  internal class DriverInformation : IDriverInformation
  {
    /// <summary>
    /// A new Guid is built on every read, but always from the same literal, so the value never
    /// changes.
    /// </summary>
    public Guid UniqueId
    {
      get
      {
        // The value must stay fixed across builds; the comment above says the driver does not work
        // properly if it changes.
        return new Guid("41628196-9740-423F-9643-2A5902D4A5AD");
      }
    }
    public string DisplayName
    {
      get
      {
        return "Brimeto SP80 Proxy Driver";
      }
    }
    public string Version
    {
      get
      {
        // Comes from BuildConstants, so this value changes only when that constant is edited.
        return BuildConstants.FileVersion;
      }
    }
    public string Copyright
    {
      get
      {
        return BuildConstants.CopyrightNotice;
      }
    }
    public string LicenseName
    {
      get
      {
        return "GarviRoGNSS";
      }
    }
  }
}
