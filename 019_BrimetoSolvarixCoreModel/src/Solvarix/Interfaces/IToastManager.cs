using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// Short messages shown over the screen (the platform's toast).
    /// </summary>
    public interface IToastManager
    {
        void ShowToastShort(string message, ToastType toastType = ToastType.Default);

        void ShowToastLong(string message, ToastType toastType);
    }
}
