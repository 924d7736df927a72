/*
 * String-valued GIS record value; its Value is the text that GetValueAsGuid in the base class
 * tries to parse as a Guid.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
    public class GisRecordValueStringModel : GisRecordValueModel
    {
        private string stringValue;

        public string Value
        {
            get
            {
                return this.stringValue;
            }
            set
            {
                this.stringValue = value;
            }
        }
    }
}
