using System;

namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// The licence agreement the user accepts before first use.
    /// </summary>
    public interface IEula
    {
        string EulaVersion { get; }

        bool EulaScreenRequired { get; }

        /// <summary>
        /// Shows the agreement; onCompleted runs once it has been accepted.
        /// </summary>
        void ShowEulaScreen(Action onCompleted);
    }
}
