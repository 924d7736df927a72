namespace Brimeto.Solvarix.Storage.Core.Helper
{
    using Brimeto.Solvarix.Storage.Core.Types;

    /// <summary>
    /// Methods that change the status of a graphic the way GISstatusHelper does for GIS records.
    /// The deleted form of a status is the status with the deleted bit set, so deleting and
    /// restoring keep the rest of the status (created, changed ...).
    /// </summary>
    public static class GraphicsstatusHelper
    {
        /// <summary>
        /// The bit that marks the deleted form of a status; it lies above every named mode and
        /// inside the byte the status is stored in.
        /// </summary>
        private const int DeletedBit = 0x80;

        /// <summary>
        /// True for the deleted form of a status and for the modes that are deleted in themselves.
        /// </summary>
        public static bool IsDeleted(GraphicsStatusModes mode)
        {
            if (((int)mode & DeletedBit) != 0)
            {
                return true;
            }

            switch (mode)
            {
                case GraphicsStatusModes.GraphicDeleted:
                case GraphicsStatusModes.GSMdeleted:
                case GraphicsStatusModes.GSMforcedeleted:
                case GraphicsStatusModes.GSMstaledeleted:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True when the graphic is deleted or hidden.
        /// </summary>
        public static bool IsDeletedOrHidden(GraphicsStatusModes mode)
        {
            return IsDeleted(mode) || mode == GraphicsStatusModes.GSM_hidden;
        }

        /// <summary>
        /// The deleted form of the status; a status that is deleted already is returned as given.
        /// </summary>
        public static GraphicsStatusModes ToDeleted(GraphicsStatusModes mode)
        {
            if (IsDeleted(mode))
            {
                return mode;
            }

            return (GraphicsStatusModes)((int)mode | DeletedBit);
        }

        /// <summary>
        /// The status the graphic had before it was deleted. A mode that is deleted in itself
        /// carries no earlier status and gives GraphicChanged, so the restored graphic counts as
        /// edited.
        /// </summary>
        public static GraphicsStatusModes FromDeleted(GraphicsStatusModes mode)
        {
            if (((int)mode & DeletedBit) != 0)
            {
                return (GraphicsStatusModes)((int)mode & ~DeletedBit);
            }

            if (IsDeleted(mode))
            {
                return GraphicsStatusModes.GraphicChanged;
            }

            return mode;
        }

        /// <summary>
        /// A created graphic stays created when it is edited; every other status becomes changed.
        /// </summary>
        public static GraphicsStatusModes TryToChanged(GraphicsStatusModes mode)
        {
            if (mode == GraphicsStatusModes.GraphicCreated)
            {
                return GraphicsStatusModes.GraphicCreated;
            }

            return GraphicsStatusModes.GraphicChanged;
        }

        /// <summary>
        /// The status as the byte it is stored in.
        /// </summary>
        public static byte ToByte(GraphicsStatusModes mode)
        {
            return (byte)mode;
        }
    }
}
