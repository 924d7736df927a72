/*
 * Declares a factory that maps button bar functions to image and string resource ids, loads and
 * saves lists of ButtonConfigurationModel, optionally under a parent function, and upgrades stored
 * configuration from a previous version.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Base.ButtonBar;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Interfaces
{
    public interface IButtonBarFactory
    {
        void UpgradeButtonBarConfiguration(string previousVersion);
        string GetImageId(M_buttonbarfunc buttonBarFunction);
        string GetStringId(M_buttonbarfunc buttonBarFunction);
        List<ButtonConfigurationModel> LoadConfigurableButtons(M_buttonbarfunc? parentButtonBarFunction = null);
        void SaveConfigurableButtons(M_buttonbarfunc? parentButtonBarFunction, List<ButtonConfigurationModel> buttonConfigurationModels);
    }
}
