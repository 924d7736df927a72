using System;
using System.IO;

using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.StringExtension;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    /// <summary>
    /// Worker Class to load and save the PdnSurveyIdentification Data.
    /// </summary>
    public class PdnFileWorkerSurveyIdentification
    {
        /// <summary>
        /// Marker text that flags a project as made on Android.
        /// </summary>
        private const string AndroidPdn = "Android";

        /// <summary>
        /// Read Pdn SurveyIdentificationModel.
        /// </summary>
        /// <param name="readStream">.</param>
        /// <returns>Pdn File Content required by Cpm.</returns>
        public SurveyIdentificationModel ReadSurveyIdentification(PdnBinaryReader readStream)
        {
            var pdnContentSurveyIdentification = new SurveyIdentificationModel();

            // Field order must match WriteSurveyIdentification: id, EPSG name, then marker, since
            // each read consumes bytes in sequence.
            pdnContentSurveyIdentification.SurveyId = readStream.ReadGuid();
            pdnContentSurveyIdentification.EpsgName = readStream.ReadString();
            pdnContentSurveyIdentification.AndroidString = readStream.ReadString();
            // The match is exact and case-sensitive through ordinal comparison, so "android" or a
            // marker with padding reads as not Android. A null marker gives false.
            pdnContentSurveyIdentification.IsAndroidProject = string.Equals(AndroidPdn, pdnContentSurveyIdentification.AndroidString);

            return pdnContentSurveyIdentification;
        }

        /// <summary>
        /// Save the PdnSurveyIdentification from PdnFileContent to PDN-file.
        /// </summary>
        /// <param name="writeStream">.</param>
        /// <param name="surveyIdentification">.</param>
        public void WriteSurveyIdentification(PdnBinaryWriter writeStream, SurveyIdentificationModel surveyIdentification)
        {
            // A null model is written as a default instance so the block keeps its full layout and
            // later reads stay aligned.
            if (surveyIdentification == null)
            {
                surveyIdentification = new SurveyIdentificationModel();
            }

            writeStream.Write(surveyIdentification.SurveyId);
            ((BinaryWriter)writeStream).Write(surveyIdentification.EpsgName);
            ((BinaryWriter)writeStream).Write(surveyIdentification.AndroidString);
        }
    }
}
