using Brimeto.Solvarix.Application.ViewModels.GisManager.Results;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Xamarin.Forms;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager
{
    /// <summary>
    /// State of the GIS record form: whether the record was changed, and the record the form was
    /// opened from (a related record's source). The pages that opened the form learn the outcome
    /// from the GisRecordEditResult message.
    /// </summary>
    public class GisRecordEditViewModel : NotificationBase
    {
        public string SourceGisId
        {
            get => _sourceGisId;
            set => SetProperty(ref _sourceGisId, value);
        }

        public bool GisChanged
        {
            get => _gisChanged;
            set => SetProperty(ref _gisChanged, value);
        }

        /// <summary>
        /// Tells the record manager (message "GisRecordEditResult") and, for a related record, the
        /// form of its source record ("GisRecordEditResult_" + source id) how the edit ended.
        /// </summary>
        public void SendGisRecordEditResult()
        {
            var result = new GisRecordEditResult { SourceGisId = SourceGisId, GisChanged = GisChanged };
            MessagingCenter.Send(this, nameof(GisRecordEditResult), result);
            if (!string.IsNullOrEmpty(SourceGisId))
            {
                MessagingCenter.Send(this, nameof(GisRecordEditResult) + "_" + SourceGisId, result);
            }
        }

        private string _sourceGisId;
        private bool _gisChanged;
    }
}
