/*
 * Holds one point-data format description as a plain mutable bag: three PtnoFormat values, two
 * update flags and a list of PointDataRecordModel records. No property validates or derives
 * anything, and each getter returns exactly what was last set, so keeping Format, OriginalFormat
 * and ReplacedFormat consistent is left to callers. The record list starts null rather than empty,
 * so readers must check it before iterating.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.PointData
{
    /// <summary>
    /// PointDataFormatModel
    /// </summary>
    public class PointDataFormatModel
    {
        /// <summary>
        /// Until it is set, this holds the default value of PtnoFormat, as do OriginalFormat and
        /// ReplacedFormat.
        /// </summary>
        private PtnoFormat format;

        /// <summary>
        /// Format
        /// </summary>
        public PtnoFormat Format { get => this.format; set => this.format = value; }

        private PtnoFormat originalFormat;

        /// <summary>
        /// OriginalFormat
        /// </summary>
        public PtnoFormat OriginalFormat { get => this.originalFormat; set => this.originalFormat = value; }

        private PtnoFormat replacedFormat;

        /// <summary>
        /// ReplacedFormat
        /// </summary>
        public PtnoFormat ReplacedFormat { get => this.replacedFormat; set => this.replacedFormat = value; }

        /// <summary>
        /// Both update flags start false and are independent, so nothing here stops both from being
        /// true at once.
        /// </summary>
        private bool updateP7ToP8;

        /// <summary>
        /// UpdateP7ToP8
        /// </summary>
        public bool UpdateP7ToP8 { get => this.updateP7ToP8; set => this.updateP7ToP8 = value; }

        private bool updateFromLegacy;

        /// <summary>
        /// UpdateFromLegacy
        /// </summary>
        public bool UpdateFromLegacy { get => this.updateFromLegacy; set => this.updateFromLegacy = value; }

        /// <summary>
        /// PointDataRecordModelList
        /// </summary>
        private List<PointDataRecordModel> pointDataRecordModelList;

        /// <summary>
        /// PointDataRecordModelList
        /// </summary>
        public List<PointDataRecordModel> PointDataRecordModelList { get => this.pointDataRecordModelList; set => this.pointDataRecordModelList = value; }
    }
}
