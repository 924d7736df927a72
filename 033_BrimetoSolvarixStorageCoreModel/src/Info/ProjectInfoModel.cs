/*
 * Project-level metadata: a description, tags, a location, two lists of view coordinates, creation
 * and modification times, the last editor, and two id strings. Every string starts empty, and the
 * location and both lists are created up front, so a new instance returns no nulls. The setters do
 * not guard against null, so that holds only until a caller assigns one.
 */
using System;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Info
{
    public class ProjectInfoModel
    {
        #region Fields

        private string fDescription = string.Empty;
        /// <summary>
        /// Tags is a single string, not a list; splitting it into separate tags is up to the
        /// caller.
        /// </summary>
        private string fTags = string.Empty;
        private EarthCoordinateModel fLocation = new EarthCoordinateModel();
        /// <summary>
        /// View holds CoordinateModel points and ViewWgs holds EarthCoordinateModel points, and the
        /// class neither converts between them nor keeps their counts equal.
        /// </summary>
        private List<CoordinateModel> fView = new List<CoordinateModel>();
        private List<EarthCoordinateModel> fViewWgs = new List<EarthCoordinateModel>();
        /// <summary>
        /// Neither time is stamped automatically: construction and edits to other properties leave
        /// both at whatever was last assigned.
        /// </summary>
        private DateTimeOffset fCreationDate;
        private DateTimeOffset fLastModified;
        private string fLastModifiedBy = string.Empty;
        /// <summary>
        /// Both id strings start empty and are stored without format checks.
        /// </summary>
        private string fGlobalCrsId = string.Empty;
        private string fSymphonyProjectId = string.Empty;

        #endregion

        #region Properties

        public string Description
        {
            get
            {
                return fDescription;
            }
            set
            {
                fDescription = value;
            }
        }

        public string Tags
        {
            get
            {
                return fTags;
            }
            set
            {
                fTags = value;
            }
        }

        public EarthCoordinateModel Location
        {
            get
            {
                return fLocation;
            }
            set
            {
                fLocation = value;
            }
        }

        public List<CoordinateModel> View
        {
            get
            {
                return fView;
            }
            set
            {
                fView = value;
            }
        }

        public List<EarthCoordinateModel> ViewWgs
        {
            get
            {
                return fViewWgs;
            }
            set
            {
                fViewWgs = value;
            }
        }

        public DateTimeOffset CreationDate
        {
            get
            {
                return fCreationDate;
            }
            set
            {
                fCreationDate = value;
            }
        }

        public DateTimeOffset LastModified
        {
            get
            {
                return fLastModified;
            }
            set
            {
                fLastModified = value;
            }
        }

        public string LastModifiedBy
        {
            get
            {
                return fLastModifiedBy;
            }
            set
            {
                fLastModifiedBy = value;
            }
        }

        public string GlobalCrsId
        {
            get
            {
                return fGlobalCrsId;
            }

            set
            {
                fGlobalCrsId = value;
            }
        }

        public string SymphonyProjectId
        {
            get
            {
                return fSymphonyProjectId;
            }

            set
            {
                fSymphonyProjectId = value;
            }
        }
        #endregion
    }
}
