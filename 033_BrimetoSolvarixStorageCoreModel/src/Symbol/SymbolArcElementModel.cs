/*
 * Extends the common symbol element with an ArcRecordModel; Arc is null on a new instance until a
 * caller assigns it.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Symbol
{
    public class SymbolArcElementModel : SymbolElementModel
    {
        private ArcRecordModel ArcField;

        public ArcRecordModel Arc
        {
            get
            {
                return this.ArcField;
            }
            set
            {
                this.ArcField = value;
            }
        }
    }
}
