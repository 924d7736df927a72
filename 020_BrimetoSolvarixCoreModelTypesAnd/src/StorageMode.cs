namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum StorageMode
    {
        /// <summary>
        /// UnSet is 0, so an uninitialized value reads as UnSet and not as Local.
        /// </summary>
        UnSet, // Prevent Unintended behaviour that results in some other storagemode. 
        Local, // device Local Storage Only
        Cloud, // Cloud only
        Controller, // controller data
        Locked
    }
}
