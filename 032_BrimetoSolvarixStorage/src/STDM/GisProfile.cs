/*
 * Holds one named GIS profile: a list of GIS definition models and a profile name, starting as an
 * empty list and an empty string.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Storage.STDM
{
    public class GisProfile
    {
        private List<GisDefinitionModel> _gisDefinitionModel = new List<GisDefinitionModel>();

        public List<GisDefinitionModel> GisDefinitionModel
        {
            get => _gisDefinitionModel;
            // Replaces the list reference itself, so the new list is shared with the caller.
            set => _gisDefinitionModel = value;
        }

        private string _gisProfileName = string.Empty;

        public string GisProfileName
        {
            get => _gisProfileName;
            set => _gisProfileName = value;
        }
    }
}
