/*
 * Holds a table name and table label as plain settable strings.
 */
namespace Brimeto.Solvarix.Application.ViewModels.GisManager.Input
{
    public class GisManagerInput
    {
        public string TableName { get; set; }

        public string TableLabel { get; set; }
    }
}
