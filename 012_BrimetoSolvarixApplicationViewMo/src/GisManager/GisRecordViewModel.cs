/*
 * Wraps one GIS record model, read through This, together with its table definition for display
 * and filtering. RecordValueViewModels rebuilds a new collection on every read. Values flagged as
 * GIS information are skipped, and each remaining value is paired with the first definition
 * element of the same name. The results follow the definition's element order, and hidden ones are
 * dropped. Contains runs the filter text against every visible value.
 */
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager
{
    public class GisRecordViewModel : NotificationBase<GisRecordModel>
    {
        private readonly GisDefinitionModel _gisDefinitionModel;

        public GisRecordViewModel() : base(null)
        {
        }

        public GisRecordViewModel(GisRecordModel gisRecordModel, GisDefinitionModel gisDefinitionModel) : base(
            gisRecordModel)
        {
            _gisDefinitionModel = gisDefinitionModel;
        }

        public string SolvarixGuid => This.SolvarixGuid;

        public ObservableCollection<GisRecordValueViewModel> RecordValueViewModels
        {
            // Names compare by exact, case-sensitive equality. FindIndex gives -1 for a name
            // absent from the definition, so such values sort first, and OrderBy keeps the
            // original order among equal indexes.
            get
            {
                return This.GisRecordValueList == null
                    ? new ObservableCollection<GisRecordValueViewModel>()
                    : new ObservableCollection<GisRecordValueViewModel>(This.GisRecordValueList
                        .Where(i => !i.IsGisInformation)
                        .Select(i => new GisRecordValueViewModel(
                            GisDefinitionModel.DefinitionElementModelList.FirstOrDefault(c => string.Equals (c.Name, i.Name)), i))
                        .OrderBy(viewModel => GisDefinitionModel.DefinitionElementModelList.FindIndex(c =>  string.Equals(c.Name, viewModel.Name )))
                        .Where(i => !i.Hidden).ToList());
            }
        }

        public bool HasGraphicIds => This.SolvarixGraphicIdList != null && This.SolvarixGraphicIdList.Any();

        public List<int> GraphicIdList => This.SolvarixGraphicIdList;

        public bool Deleted => GISstatusHelper.IsDeleted(This.SolvarixDeleted);

        public GisDefinitionModel GisDefinitionModel => _gisDefinitionModel;

        public bool Contains(string filterText)
        {
            return RecordValueViewModels.Any(gisRecordValueViewModel => gisRecordValueViewModel.Contains(filterText));
        }
    }
}
