namespace Brimeto.Solvarix.Storage.Core.Helper
{
    using Brimeto.Solvarix.Storage.Core.Types;

    /// <summary>
    /// class with methods, which can help to modify GisStatus field, which exist in dbf files
    /// The status can store current storage state. 
    /// </summary>
    public partial class GISstatusHelper
    {
        /// <summary>
        /// Check status is deleted or not
        /// </summary>
        /// <param name="mode">status Mode</param>
        /// <returns> true, if Status is delted</returns>
        public static bool IsDeleted(int mode)
        {
            // Codes 4 to 7 are the deleted range; this must stay in step with the enum overload
            // below and with GetStatusString(int, bool).
            switch (mode)
            {
                case 4: return true;
                case 7: return true;
                case 6: return true;
                case 5: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Check status is deleted or not
        /// </summary>
        /// <param name="mode">status Mode</param>
        /// <returns> true, if Status is deleted</returns>
        public static bool IsDeleted(GisStatusModes mode)
        {
            switch (mode)
            {
                case GisStatusModes.GIS_DELETED: return true;
                case GisStatusModes.GIS_DELETED_FROM_NEW: return true;
                case GisStatusModes.GIS_DELETED_FROM_OLD: return true;
                case GisStatusModes.GIS_DELETED_FROM_CHANGED: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Mark status as 'deleted. Store initial status in right bits
        /// </summary>
        /// <param name="mode">status Mode</param>
        /// <returns></returns>
        public static GisStatusModes ToDeleted(GisStatusModes mode)
        {
           
            switch (mode)
            {
                case GisStatusModes.GIS_CHANGED: return GisStatusModes.GIS_DELETED_FROM_CHANGED;
                case GisStatusModes.GIS_NEW: return GisStatusModes.GIS_DELETED_FROM_NEW;
                case GisStatusModes.GIS_OLD: return GisStatusModes.GIS_DELETED_FROM_OLD;
                case GisStatusModes.GIS_DELETED: return GisStatusModes.GIS_DELETED;
            }
            // States with no deleted form, such as GIS_UNKNOWN, are returned as given.
            return mode;
        }


        /// <summary>
        /// Remove status 'deleted from status and apply original state to current feature
        /// </summary>
        /// <param name="mode">status Mode</param>
        /// <returns></returns>
        public static GisStatusModes FromDeleted(GisStatusModes mode)
        {
            switch (mode)
            {
                case GisStatusModes.GIS_DELETED_FROM_CHANGED: return GisStatusModes.GIS_CHANGED;
                case GisStatusModes.GIS_DELETED_FROM_NEW: return GisStatusModes.GIS_NEW;
                case GisStatusModes.GIS_DELETED_FROM_OLD: return GisStatusModes.GIS_OLD;
                // A plain DELETED code carries no record of the earlier state, so restoring it
                // yields CHANGED, the state that keeps the edit visible.
                case GisStatusModes.GIS_DELETED: return GisStatusModes.GIS_CHANGED;
            }
            return mode;
        }


        /// <summary>
        /// Convert int status to string
        /// </summary>
        /// <param name="status">int status</param>
        /// <param name="asOld">true if record located in _OLD file</param>
        /// <returns></returns>
        public static string GetStatusString(int status, bool asOld)
        {
            // Any of the four deleted codes collapses to "4" in the main table; inside the _OLD
            // table every status except those below is written as "0", so that table only ever
            // holds the original state.
            switch (status)
            {
                case 4:
                case 5:
                case 6:
                case 7:
                    //deleted status
                    return !asOld ? "4" : "0";
                case 2:
                    return !asOld ? "2" : "0";
                case 0:
                    return "0";

                // Any code not listed, including 1 and negative values, is written as "1" outside
                // the _OLD table.
                default:
                    return !asOld ? "1" : "0";
            }
        }

        /// <summary>
        /// Convert GisStatusModes mode to int string
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static string GetStatusString(GisStatusModes status) => ((int)status).ToString();


        /// <summary>
        /// Apply changes from GisStatusModes to result GisStatusModes status.
        /// The status can store current storage state. For example: Keep old status if create new layer; 
        /// Mark status as 'deleted', if feature was new and delete it; 
        /// Remove status 'deleted from status and apply original state to current feature after resore it from trash
        /// Convert int status to string
        /// </summary>
        /// <param name="oldStatusString">old Status</param>
        /// <param name="newStatus">new Status</param>
        /// <returns></returns>
        public static string GetResultStatus(string oldStatusString, GisStatusModes newStatus)
        {
            // The stored code is parsed once up front; every branch below compares against this
            // parsed value, and an unparsable string is handled only by GetStatus, whose behaviour
            // on bad input this method does not catch.
            GisStatusModes oldStatus = GetStatus(oldStatusString); 

            switch (newStatus)
            {
                // Writing OLD or NEW never downgrades a record: an existing CHANGED stays CHANGED,
                // and a deleted record comes back as the state it was deleted from. For an old
                // status outside these six cases the incoming value passes through unchanged.
                case GisStatusModes.GIS_OLD:
                case GisStatusModes.GIS_NEW:
                    //keep old status, restore original state of deleted feature
                    switch (oldStatus)
                    {
                        case GisStatusModes.GIS_OLD:
                            newStatus = GisStatusModes.GIS_OLD;
                            break;

                        case GisStatusModes.GIS_NEW:
                            newStatus = GisStatusModes.GIS_NEW;
                            break;

                        case GisStatusModes.GIS_CHANGED:
                            newStatus = GisStatusModes.GIS_CHANGED;
                            break;

                        case GisStatusModes.GIS_DELETED_FROM_OLD:
                            newStatus = GisStatusModes.GIS_OLD;
                            break;

                        case GisStatusModes.GIS_DELETED_FROM_NEW:
                            newStatus = GisStatusModes.GIS_NEW;
                            break;

                        case GisStatusModes.GIS_DELETED_FROM_CHANGED:
                            newStatus = GisStatusModes.GIS_CHANGED;
                            break;
                    }
                    break;

                // A record that is still NEW stays NEW when edited, since it has no original copy
                // to differ from; every other old state becomes CHANGED.
                case GisStatusModes.GIS_CHANGED:
                    if (oldStatus == GisStatusModes.GIS_NEW)
                        newStatus = GisStatusModes.GIS_NEW;

                    break;

                // A delete remembers what the record was before, so FromDeleted or a later OLD/NEW
                // edit can restore it; a record already deleted keeps its first origin instead of
                // being wrapped again.
                case GisStatusModes.GIS_DELETED:
                    //delete
                    switch (oldStatus)
                    {
                        case GisStatusModes.GIS_OLD:
                            newStatus = GisStatusModes.GIS_DELETED_FROM_OLD;
                            break;

                        case GisStatusModes.GIS_NEW:
                            newStatus = GisStatusModes.GIS_DELETED_FROM_NEW;
                            break;

                        case GisStatusModes.GIS_CHANGED:
                            newStatus = GisStatusModes.GIS_DELETED_FROM_CHANGED;
                            break;

                        case GisStatusModes.GIS_DELETED:
                        case GisStatusModes.GIS_DELETED_FROM_OLD:
                        case GisStatusModes.GIS_DELETED_FROM_NEW:
                        case GisStatusModes.GIS_DELETED_FROM_CHANGED:
                            //keep deleted status
                            newStatus = oldStatus;
                            break;
                    }
                    break;
            }

            return GetStatusString(newStatus);

        }


        /// <summary>
        /// Try Convert new feature to Changed
        /// </summary>
        /// <param name="mode">input feature</param>
        /// <returns></returns>
        public static GisStatusModes TryToChanged(GisStatusModes mode)
        {
            // Only NEW is preserved; OLD, CHANGED and every deleted state become CHANGED.
            if (mode == GisStatusModes.GIS_NEW)
                return GisStatusModes.GIS_NEW;

            return GisStatusModes.GIS_CHANGED;
                 
        }
 

        /// <summary>
        /// Check the flag is 'New' or 'Changed' or deleted from 'New' or 'Changed'
        /// </summary>
        /// <param name="statusString">Status</param>
        /// <returns></returns>
        public static bool IsNewChanged(string statusString)
        {
            // Unknown or unparsable status strings count as edited here, so records whose state is
            // in doubt are not skipped; only GIS_UNKNOWN and the old or plain deleted states
            // return false.
            try
            {
                GisStatusModes mode = GetStatus(statusString);

                switch (mode)
                {
                    case GisStatusModes.GIS_OLD: return false;
                    case GisStatusModes.GIS_NEW: return true;
                    case GisStatusModes.GIS_CHANGED: return true;
                    case GisStatusModes.GIS_DELETED: return false;
                    case GisStatusModes.GIS_DELETED_FROM_OLD: return false;
                    case GisStatusModes.GIS_DELETED_FROM_NEW: return true;
                    case GisStatusModes.GIS_DELETED_FROM_CHANGED: return true;
                    case GisStatusModes.GIS_UNKNOWN: return false;
                    default: return true;
                }
            }
            catch { return true; }
        }
 

        /// <summary>
        /// Check the flag is 'New' or 'Changed'
        /// </summary>
        /// <param name="statusString">Status</param>
        /// <returns></returns>
        public static bool IsNewChangedNotDeleted(string statusString)
        {
            // Unlike IsNewChanged, any deleted state, unknown state or parsing failure returns
            // false.
            try
            {
                GisStatusModes mode = GetStatus(statusString);

                switch (mode)
                {
                    case GisStatusModes.GIS_NEW: return true;
                    case GisStatusModes.GIS_CHANGED: return true;
                    case GisStatusModes.GIS_OLD: return false;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Get db status from mask
        /// </summary>
        /// <param name="statusString"></param>
        /// <returns></returns>
        public static int GetDBFStatus(string statusString)
        {

            // The table keeps only one deleted code: the three "deleted from" states are written
            // as plain DELETED, so their origin is lost once stored. For example, DELETED_FROM_NEW
            // is written as the value of GIS_DELETED.
            GisStatusModes newstatus = GetStatus(statusString);

            switch (newstatus)
            {
                case GisStatusModes.GIS_OLD: return (int)newstatus;
                case GisStatusModes.GIS_NEW: return (int)newstatus;
                case GisStatusModes.GIS_CHANGED: return (int)newstatus;
                case GisStatusModes.GIS_DELETED: return (int)newstatus;
                case GisStatusModes.GIS_DELETED_FROM_OLD: return (int)GisStatusModes.GIS_DELETED;
                case GisStatusModes.GIS_DELETED_FROM_NEW: return (int)GisStatusModes.GIS_DELETED;
                case GisStatusModes.GIS_DELETED_FROM_CHANGED: return (int)GisStatusModes.GIS_DELETED;
            }
            return (int)newstatus;
        }
    
    }
}
