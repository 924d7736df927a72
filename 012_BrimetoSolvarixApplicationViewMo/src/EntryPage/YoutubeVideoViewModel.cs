using System;
using System.Windows.Input;
using Brimeto.Solvarix.Core.Model.YoutubeVideo;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.ViewModels.EntryPage
{
    /// <summary>
    /// One video of the entry page's video list. Opening it marks it watched and no longer new,
    /// and asks the list to save its state (SaveRequired).
    /// </summary>
    public class YoutubeVideoViewModel : NotificationBase<YoutubeVideoModel>
    {
        public event EventHandler SaveRequired;

        public YoutubeVideoViewModel(YoutubeVideoModel youtubeVideoModel) : base(youtubeVideoModel)
        {
        }

        public string VideoId => This.VideoId;

        public string Title => This.Title;

        public string ThumbnailUrl => This.ThumbnailUrl;

        public DateTime PublishDateTime => This.PublishDateTime;

        public string PublishDateTimeString => This.PublishDateTime.ToShortDateString();

        /// <summary>
        /// Set for videos the last playlist fetch brought; not saved with the video.
        /// </summary>
        public bool New
        {
            get => _new;
            set => SetProperty(ref _new, value);
        }

        public bool Watched
        {
            get => This.Watched;
            set
            {
                if (This.Watched == value)
                {
                    return;
                }
                This.Watched = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OpenYoutubeVideoCommand => new Command(() =>
        {
            New = false;
            Watched = true;
            SaveRequired?.Invoke(this, EventArgs.Empty);
            DependencyManager.Get<INavigationManager>().ShowPage(PageType.LinkOutYoutube, null, null, -1, "https://www.youtube.com/watch?v=" + VideoId);
        });

        private bool _new;
    }
}
