namespace Brimeto.Solvarix.Storage.Core.Helper
{
    using Brimeto.Solvarix.Storage.Core.Types;

    /// <summary>
    /// Methods that read and move the status of a graphic, as GISstatusHelper does for GIS
    /// records. GSMforcedeleted, GSMstaledeleted, GSMdeleted and GraphicDeleted are the deleted
    /// states.
    /// </summary>
    public static class GraphicsstatusHelper
    {
        public static bool IsDeleted(GraphicsStatusModes mode)
        {
            switch (mode)
            {
                case GraphicsStatusModes.GSMforcedeleted: return true;
                case GraphicsStatusModes.GSMstaledeleted: return true;
                case GraphicsStatusModes.GSMdeleted: return true;
                case GraphicsStatusModes.GraphicDeleted: return true;
                default: return false;
            }
        }

        public static bool IsDeletedOrHidden(GraphicsStatusModes mode)
        {
            return IsDeleted(mode) || mode == GraphicsStatusModes.GSM_hidden;
        }

        /// <summary>
        /// A deleted status is returned as given; any other becomes GSMdeleted.
        /// </summary>
        public static GraphicsStatusModes ToDeleted(GraphicsStatusModes mode)
        {
            return IsDeleted(mode) ? mode : GraphicsStatusModes.GSMdeleted;
        }

        /// <summary>
        /// A deleted status carries no record of the earlier state, so restoring it yields
        /// GraphicChanged, the state that keeps the edit visible. Other states are returned as given.
        /// </summary>
        public static GraphicsStatusModes FromDeleted(GraphicsStatusModes mode)
        {
            return IsDeleted(mode) ? GraphicsStatusModes.GraphicChanged : mode;
        }

        /// <summary>
        /// Marks an edit: a new (GraphicCreated) or deleted graphic keeps its status, any other
        /// becomes GraphicChanged.
        /// </summary>
        public static GraphicsStatusModes TryToChanged(GraphicsStatusModes mode)
        {
            if (IsDeleted(mode) || mode == GraphicsStatusModes.GraphicCreated)
            {
                return mode;
            }
            return GraphicsStatusModes.GraphicChanged;
        }

        /// <summary>
        /// The stored byte of a status.
        /// </summary>
        public static byte ToByte(GraphicsStatusModes mode)
        {
            return (byte)mode;
        }
    }
}
