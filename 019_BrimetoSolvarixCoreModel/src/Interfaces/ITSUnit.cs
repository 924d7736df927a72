namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    /// <summary>
    /// Control contract for a total station; Running and IsTracking report the instrument state
    /// through the same members that set it.
    /// </summary>
    public interface ITSUnit
    {
        //SoCo flags
        bool IsTracking { get; set; }

        bool Running { get; set; }

        bool SupportsTrackingAnglesAlways { get; }

        bool SupportsRobotic { get; }

        /// <summary>
        /// Only meaningful when SupportsRobotic is true.
        /// </summary>
        bool LockedToTarget { get; }

        // General response from event on front end
        int ResectionIndex { get; set; }

        // -----------------------------
        //  Start and stop instrument
        // -----------------------------
        bool StartTS();

        // -----------------------------
        // Enable or disable tracking
        // -----------------------------
        void StartTracking();

        // -----------------------------
        // stop tracking
        // -----------------------------
        void StopTracking(bool withFollowingMeasure);

        // -----------------------------
        // Initiate a reactivation of tracking
        // -----------------------------
        void RestartTracking();
    }
}
