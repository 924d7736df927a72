/*
 * A data holder for one video entry: its id, title, thumbnail address, publish time and watched
 * flag. Each is a get/set property over a private field with no checks, and DateTime is the only
 * System type it uses.
 */
using System;

namespace Brimeto.Solvarix.Core.Model.YoutubeVideo
{
    public class YoutubeVideoModel
    {
        private string _videoId;

        public string VideoId
        {
            get => _videoId;
            set => _videoId = value;
        }

        private string _title;

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        private string _thumbnailUrl;

        public string ThumbnailUrl
        {
            get => _thumbnailUrl;
            set => _thumbnailUrl = value;
        }

        /// <summary>
        /// Until it is set, this is default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private DateTime _publishDateTime;

        public DateTime PublishDateTime
        {
            get => _publishDateTime;
            set => _publishDateTime = value;
        }
        
        private bool _watched;

        public bool Watched
        {
            get => _watched;
            set => _watched = value;
        }
    }
}
