/*
 * Reads a drawing screen's outcome from an Intent's extras under the three tag keys into read-only
 * properties.
 */
using Android.Content;

namespace Android.Dialog.Results
{
    public class DrawViewResult
    {
        public const string IsClearedTag = "isCleared";
        public const string IsDrawnTag = "isDrawn";
        public const string FileNameTag = "filename";

        /// <summary>
        /// Missing boolean extras fall back to false, and a missing filename extra gives null.
        /// </summary>
        public static DrawViewResult FromIntent(Intent intent)
        {
            return new DrawViewResult
            {
                IsCleared = intent.GetBooleanExtra(IsClearedTag, false),
                IsDrawn = intent.GetBooleanExtra(IsDrawnTag, false),
                FileName = intent.GetStringExtra(FileNameTag),
            };
        }

        public bool IsCleared { get; private set; }
        public bool IsDrawn { get; private set; }
        public string FileName { get; private set; }
    }
}
