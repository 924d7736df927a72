/*
 * Groups verify check entries under one object that has its own IncludePin flag and NodeIndex.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Verify
{
    public class VerifyObjectModel
    {
        private bool IncludePinField;

        /// <summary>
        /// Each VerifyCheckRecordModel also has a NodeIndex. This class does not keep the two in
        /// step, so callers decide which one applies.
        /// </summary>
        private int NodeIndexField;

        /// <summary>
        /// Null until a caller assigns a list, so code that adds records must create the list
        /// first.
        /// </summary>
        private List<VerifyCheckRecordModel> VerifyCheckRecordModelsField;

        public bool IncludePin
        {
            get
            {
                return this.IncludePinField;
            }
            set
            {
                this.IncludePinField = value;
            }
        }

        public int NodeIndex
        {
            get
            {
                return this.NodeIndexField;
            }
            set
            {
                this.NodeIndexField = value;
            }
        }

        public List<VerifyCheckRecordModel> VerifyCheckRecordModels
        {
            get
            {
                return this.VerifyCheckRecordModelsField;
            }
            set
            {
                this.VerifyCheckRecordModelsField = value;
            }
        }
    }
}
