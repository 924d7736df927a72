using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Storage.STDM
{
    public partial class StdmTemplateWorker
    {
        /// <summary>
        /// A MULTIPLE_SELECT column: the same list-limited field as a lookup, read from the value
        /// list its relation names, where several values may be chosen.
        /// </summary>
        private GisDefinitionStringExtListElementModel CreateGisMultipleSelectElementModel(Column stdmColumn, int pageNo, Profile stdmProfile)
        {
            var gisListExt = CreateGisStringExtListElementModel(stdmColumn, pageNo, stdmProfile);
            gisListExt.AllowMultiSelect = true;
            return gisListExt;
        }
    }
}
