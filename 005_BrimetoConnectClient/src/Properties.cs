using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Brimeto.Connect.PSet.Client")]
[assembly: InternalsVisibleTo("Brimeto.Connect.SyncHelper.Client")]
[assembly: InternalsVisibleTo("Solvarix.Tests")]
