using Brimeto.Ssi.DriverProxy.Gnss;

namespace DriverMetadata
{
  static class BuildConstants
  {
    internal const string CompanyName = "Brimeto Inc.";
    internal const string ProductName = "Brimeto Precision SDK";
    internal const string CopyrightNotice = "Copyright (c) 2020, Brimeto Inc.";
    internal const string FileVersion = "2022.0.367.24918";
    internal const string ProductVersion = "2022.0.367.24918";
  }
}
