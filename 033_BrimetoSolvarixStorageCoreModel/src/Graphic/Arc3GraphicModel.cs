/*
 * Arc graphic record that adds a bulge value and a bulge flag to the shared graphic fields, and
 * tags itself with the GraphArc type when constructed.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class Arc3GraphicModel : BaseGraphicModel
    {
        #region Fields
        private bool fDefinedByBulge;
        private double fBulge;
        #endregion

        #region Properties

        /// <summary>
        /// The class stores this flag separately from Bulge and never reads it, so keeping the two
        /// consistent is up to whoever fills the record.
        /// </summary>
        public bool DefinedByBulge
        {
            get
            {
                return fDefinedByBulge;
            }
            set
            {
                fDefinedByBulge = value;
            }
        }

        public double Bulge
        {
            get
            {
                return fBulge;
            }
            set
            {
                fBulge = value;
            }
        }

        #endregion

        #region Ctor

        public Arc3GraphicModel()
        {
            Id = GraphicType.GraphArc;
        }

        #endregion
    }
}
