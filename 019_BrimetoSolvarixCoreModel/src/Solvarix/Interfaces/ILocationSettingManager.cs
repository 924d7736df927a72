using System;

namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// The device's location (GPS) setting.
    /// </summary>
    public interface ILocationSettingManager
    {
        bool GpsSettingEnabled { get; }

        void ShowGpsSettingsAlert(Action cancelAction, bool showAutomaticActivation);
    }
}
