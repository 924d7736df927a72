namespace Brimeto.Solvarix.Application.GUI.Droid
{
    /// <summary>
    /// Identifies the destinations of the navigation drawer.
    /// </summary>
    public enum FragID
    {
        /// <summary>
        /// The value none marks drawer items that do not navigate, such as headers. Code that
        /// switches on this enum should handle none.
        /// </summary>
        none, mapview, dtm, symbols, custom, ifeature, display, about, application, tolerances,
        system, faultTest, general, gnss, help, walkthrough, inclinometer, PointManager, GisManager,LayerManager,
        // Read by the app (010) under these names, which stood under no name here.
        TerraFlex = 23,
        Receiver = 24,
        ReceiverDisconnect = 25,
        ReceiverConnectSettings = 26,
        GPSSource = 27,
        CorrDisconnect = 28,
        Support = 29,
        Licensing = 30,
        Fragment_ToStart = 39,
        StakeoutInprogress = 41,
        CodeList = 42,
        CorrectionServices = 44,
        NtripSettingEditing = 45,
        BluetoothIO = 46,
        MeasureTypes = 47,
        Available8mAz = 48,
    }

    /// <summary>
    /// Interface for a menu item in the main navigation drawer
    /// </summary>
    public interface IMainNavDrawerItem
    {
        /// <summary>
        /// Gets the id of the menu item, which is FragID.none for non-navigation items like menu headers
        /// </summary>
        /// <returns>The enumerated id of the menu item</returns>
        FragID getId();

        /// <summary>
        /// Gets the label of the menu item.
        /// </summary>
        /// <returns></returns>
        string getLabel();

        /// <summary>
        /// Gets the id of the drawable icon
        /// </summary>
        /// <returns>The resource id of an item specifying the drawable icon used for the menu item</returns>
        int getDrawableId();

        /// <summary>
        /// Gets the menu item type (icon item, header item or separating item without icon)
        /// </summary>
        /// <returns></returns>
        NavMenuItemType getType();
    }
}
