using System;
using System.Collections.ObjectModel;
using System.Linq;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager.Results
{
    /// <summary>
    /// One GIS definition (table) as the GIS pages show it: its name and label, whether its
    /// records have a geometry, and the column headers of its record list.
    /// </summary>
    public class GisDefinitionViewModel : NotificationBase<GisDefinitionModel>
    {
        public GisDefinitionViewModel(GisDefinitionModel gisDefinitionModel) : base(gisDefinitionModel)
        {
        }

        public static GisDefinitionViewModel GetViewModel(GisDefinitionModel gisDefinitionModel)
        {
            return new GisDefinitionViewModel(gisDefinitionModel);
        }

        public string Name => This.Name;

        public string Label => string.IsNullOrEmpty(This.Label) ? This.Name : This.Label;

        /// <summary>
        /// A definition of geometry type "non spatial" holds records without graphics, as the
        /// engine reads it; any other type has a geometry.
        /// </summary>
        /// <summary>
        /// Number of the definition's records, as the definition list shows it; set by the list.
        /// </summary>
        public int RecordCount
        {
            get => _recordCount;
            set => SetProperty(ref _recordCount, value);
        }

        private int _recordCount;

        public bool IsSpatialType => !string.Equals(This.GeometryType, "non spatial", StringComparison.InvariantCultureIgnoreCase);

        /// <summary>
        /// The visible fields in definition order, the same columns and order as
        /// GisRecordViewModel.RecordValueViewModels.
        /// </summary>
        public ObservableCollection<GisDefinitionElementViewModel> DefinitionElementViewModels =>
            new ObservableCollection<GisDefinitionElementViewModel>((This.DefinitionElementModelList ?? new System.Collections.Generic.List<GisDefinitionElementModel>())
                .Where(element => !element.Hidden)
                .Select(element => new GisDefinitionElementViewModel(element)));

        public override string ToString()
        {
            return Label;
        }
    }

    /// <summary>
    /// One field of a GIS definition as a column header.
    /// </summary>
    public class GisDefinitionElementViewModel : NotificationBase<GisDefinitionElementModel>
    {
        public GisDefinitionElementViewModel(GisDefinitionElementModel gisDefinitionElementModel) : base(gisDefinitionElementModel)
        {
        }

        public string Name => This.Name;

        public string Title => string.IsNullOrEmpty(This.LabelName) ? This.Name : This.LabelName;
    }
}
