namespace Brimeto.Solvarix.Storage.Core.Base
{


    /// <summary>
    /// The values match stored status codes and must not be renumbered. PTS_INVALID is -1 so that
    /// zero stays PTS_NEW.
    /// </summary>
    public enum Pointsstatusmodes
    {
        /**
		* The status of point is invalid or unknown.
		*/
        PTS_INVALID = -1,

        /**
         * The status of point is new.
        */
        PTS_NEW = 0,

        /**
         * The status of point is changed.	
        */
        PTS_CHANGED = 1,

        /**
		* The status of point is old.
		*/
        PTS_OLD = 2,

        /**
		* The status of point is relegated.
		*/
        PTS_RELEGATED = 3,

        /**
        * The point has been deleted from the previous project.
        */
        PTS_DELETED_FROM_OLD = 4,

        /**
        * The point has been deleted from the current project.
        */
        PTS_DELETED_FROM_NEW = 5,

        /**
        * The point has been deleted from changes in the current project.
        */
        PTS_DELETED_FROM_CHANGED = 6
    }
}
