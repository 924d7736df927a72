/*
 * Carries a survey's Guid, EPSG name and Android flag and string; both strings start null.
 */
using System;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;

namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class SurveyIdentificationModel
    {
        public Guid SurveyId { get; set; }
        public string EpsgName { get; set; }
        public bool IsAndroidProject { get; set; }
        public string AndroidString { get; set; }
    }
}
