/*
 * Describes which export file types and which horizontal and vertical units an export may offer.
 * Default builds a ready-made configuration with unit choices only, and its file-type list stays
 * empty.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Cloud.Model.Export
{
    public class ExportConfiguration
    {
        public List<ExportFileType> ExportFileTypes { get; set; }

        public List<ExportUnit> HorizontalExportUnits { get; set; }

        public List<ExportUnit> VerticalExportUnits { get; set; }

        /// <summary>
        /// Starting with empty lists lets callers add entries without checking for null first.
        /// </summary>
        public ExportConfiguration()
        {
            ExportFileTypes = new List<ExportFileType>();
            HorizontalExportUnits = new List<ExportUnit>();
            VerticalExportUnits = new List<ExportUnit>();
        }

        /// <summary>
        /// Each read builds a fresh instance, so a caller that edits the result does not change
        /// what the next caller gets. The horizontal list has four units, including WGS84 degrees;
        /// the vertical list has only the three length units, so degrees cannot be chosen for
        /// heights.
        /// </summary>
        public static ExportConfiguration Default
        {
            get
            {
                // The object initializer runs after the constructor and replaces its two empty
                // unit lists, while ExportFileTypes keeps the constructor's empty list.
                return new ExportConfiguration()
                {
                    HorizontalExportUnits = new List<ExportUnit>()
                    {
                        new ExportUnit()
                        {
                            // The Description becomes the display text, because
                            // ExportUnit.ToString returns it.
                            Description = "Metres", UnitType = UnitType.METRES
                        },
                        new ExportUnit()
                        {
                            Description = "Intern. feet", UnitType = UnitType.FEET
                        },
                        new ExportUnit()
                        {
                            Description = "US survey feet", UnitType = UnitType.USFEET
                        },
                        new ExportUnit()
                        {
                            Description = "Degree (WGS84)", UnitType = UnitType.DEGREE
                        }
                    },
                    VerticalExportUnits = new List<ExportUnit>()
                    {
                        new ExportUnit()
                        {
                            Description = "Metres", UnitType = UnitType.METRES
                        },
                        new ExportUnit()
                        {
                            Description = "Intern. feet", UnitType = UnitType.FEET
                        },
                        new ExportUnit()
                        {
                            Description = "US survey feet", UnitType = UnitType.USFEET
                        }
                    }
                };
            }
        }
    }
}
