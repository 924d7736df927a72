/*
 * Pairs a unit type with the display text shown for it.
 */
namespace Brimeto.Solvarix.Core.Cloud.Model.Export
{
    public class ExportUnit
    {
        public UnitType UnitType { get; set; }

        public string Description { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
