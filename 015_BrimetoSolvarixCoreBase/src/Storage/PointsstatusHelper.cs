namespace Brimeto.Solvarix.Storage.Core.Helper
{
    /// <summary>
    /// Status changes of a free node, the way GISstatusHelper does them for GIS records. The node
    /// keeps its status in three bits of its flags (freenode.status): 0 old, 1 new, 2 changed,
    /// 3 active; a deleted node reads back as -1, so the status before the delete is not kept.
    /// </summary>
    public static class PointsstatusHelper
    {
        private const int Deleted = -1;
        private const int New = 1;
        private const int Changed = 2;

        public static bool IsDeleted(int status)
        {
            return status < 0;
        }

        public static int ToDeleted(int status)
        {
            return Deleted;
        }

        /// <summary>
        /// A restored node carries no earlier status and counts as changed, so the restore shows
        /// as an edit.
        /// </summary>
        public static int FromDeleted(int status)
        {
            if (IsDeleted(status))
            {
                return Changed;
            }
            return status;
        }

        /// <summary>
        /// A new node stays new when it is edited and a deleted one stays deleted; every other
        /// status becomes changed.
        /// </summary>
        public static int TryToChanged(int status)
        {
            if (status == New || IsDeleted(status))
            {
                return status;
            }
            return Changed;
        }
    }
}
