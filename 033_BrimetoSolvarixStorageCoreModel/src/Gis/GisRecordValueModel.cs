/*
 * Abstract base for a named GIS record value with a flag marking it as GIS information.
 * GetValueAsGuid checks whether the instance is the string subclass and, if so, parses its Value;
 * any other subclass, or text that does not parse, yields Guid.Empty.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
    public abstract class GisRecordValueModel
    {
        private bool isGisInformation;

        private string name;

        public bool IsGisInformation
        {
            get
            {
                return this.isGisInformation;
            }
            set
            {
                this.isGisInformation = value;
            }
        }

        /// <summary>
        /// The value read as a global id; Guid.Empty when it holds none.
        /// </summary>
        public System.Guid GetValueAsGuid()
        {
            // For example, a Value of "abc" or null fails TryParse and gives Guid.Empty.
            if (this is GisRecordValueStringModel stringModel && System.Guid.TryParse(stringModel.Value, out System.Guid guid))
            {
                return guid;
            }
            return System.Guid.Empty;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
