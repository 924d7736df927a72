/*
 * Keeps a list of YouTube video view models for the entry page by merging a locally saved JSON
 * list with the latest items from a YouTube playlist. The constructor resolves a folder provider
 * and a diagnostics service, then starts GetYoutubeVideoList in the background. That method first
 * loads the saved entries into the collection. When online, it then fetches up to 25 playlist
 * items, carrying over the New and Watched flags of videos already listed. Saved entries missing
 * from the fetch are then dropped, and the merged list is written back to the file.
 */
using Google.Apis.Services;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Brimeto.Solvarix.Core.Model.YoutubeVideo;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;

using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.ViewModels.EntryPage
{
	public class EntryPageYoutubeViewModel : EntryPageBaseViewModel
	{
		public ObservableCollection<YoutubeVideoViewModel> YoutubeVideoViewModelList
		{
			get { return m_YoutubeVideoViewModelList; }
		}

		private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider m_IFolderProvider;
		private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics m_IDiagnostics;
		private readonly ObservableCollection<YoutubeVideoViewModel> m_YoutubeVideoViewModelList = new ObservableCollection<YoutubeVideoViewModel>();

		public EntryPageYoutubeViewModel()
		{
			m_IFolderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
			m_IDiagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

			// The task is not awaited, so the constructor returns before the list is filled.
			Task.Run(GetYoutubeVideoList);
		}

		private string FIleName_
		{
			get
			{
				return Path.Combine(m_IFolderProvider.Settings, "YoutubeWatched.json");
			}
		}

		private void YoutubeVideoViewModel_SaveRequired(object sender, EventArgs e)
		{
			SaveJson();
		}

		private void SaveJson()
		{
			// Each view model is cast to YoutubeVideoModel, so the file stores plain models rather
			// than view models.
			var ListUrlVideos = YoutubeVideoViewModelList.Select(x => (YoutubeVideoModel)x).ToList();
			var jsonContent = JsonConvert.SerializeObject(ListUrlVideos, Formatting.Indented);
			File.WriteAllText(FIleName_, jsonContent);
		}

		/// <summary>
		/// A linear scan with ordinal string equality that returns the first matching index, or -1
		/// when no entry has this id.
		/// </summary>
		private int PositionExist(string videoId)
		{
			for (int i = 0; i < YoutubeVideoViewModelList.Count; i++)
			{
				if(string.Equals(YoutubeVideoViewModelList[i].VideoId, videoId))
				{
					return i;
				}
			}
			return -1;
		}

		public async Task GetYoutubeVideoList()
		{
			var jsonFile = new List<YoutubeVideoModel>();

			if(File.Exists(FIleName_))
			{
				jsonFile = JsonConvert.DeserializeObject<List<YoutubeVideoModel>>(File.ReadAllText(FIleName_)) ?? new List<YoutubeVideoModel>();
			}

			foreach (var item in jsonFile)
			{
				int pos = PositionExist(item.VideoId);

				YoutubeVideoViewModel newItem = new YoutubeVideoViewModel(item);

				// An unknown id is appended. A known id is replaced in place, keeping its index
				// and its New flag.
				if(pos < 0 || pos >= YoutubeVideoViewModelList.Count)
				{
					await Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(() =>
					{
						YoutubeVideoViewModelList.Add(newItem);
					});
					continue;
				}

				newItem.New = YoutubeVideoViewModelList[pos].New;
				await Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(() =>
				{
					YoutubeVideoViewModelList.RemoveAt(pos);
					YoutubeVideoViewModelList.Insert(pos, newItem);
				});
			}

			// When offline, the method ends here with only the saved entries shown and nothing
			// written back.
			if (Connectivity.NetworkAccess != NetworkAccess.Internet) return;

			var initializer = new BaseClientService.Initializer()
			{
				ApplicationName = "Solvarix Android",
				ApiKey = "YOUR_YOUTUBE_API_KEY"
			};

			try
			{
				var youtubeService = new Google.Apis.YouTube.v3.YouTubeService(initializer);
				var searchListRequest = youtubeService.PlaylistItems.List("snippet, contentDetails");
				searchListRequest.PlaylistId = "PLM8WGDC5IZGZkr9fjV16SNzQfD0xjDsj7";
				searchListRequest.MaxResults = 25;

				var videos = await searchListRequest.ExecuteAsync();

				foreach (var video in videos.Items)
				{
					var url = new YoutubeVideoModel
					{
						ThumbnailUrl = video.Snippet.Thumbnails.Default__.Url,
						Title = video.Snippet.Title,
						PublishDateTime = video.ContentDetails.VideoPublishedAt ?? DateTime.Now,
						VideoId = video.ContentDetails.VideoId
					};

					var urlViewModel = new YoutubeVideoViewModel(url);
					urlViewModel.New = true;

					urlViewModel.SaveRequired += YoutubeVideoViewModel_SaveRequired;

					// A video already listed keeps its flags but is removed and re-added at the
					// end. For example, an id at index 1 of 4 ends up at index 3.
					var pos = PositionExist(url.VideoId);

					if (pos >= 0 && pos < YoutubeVideoViewModelList.Count)
					{
						urlViewModel.New = YoutubeVideoViewModelList[pos].New;
						urlViewModel.Watched = YoutubeVideoViewModelList[pos].Watched;

						await Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(() =>
						{
							YoutubeVideoViewModelList.RemoveAt(pos);
						});
					}

					await Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(() =>
					{
						YoutubeVideoViewModelList.Add(urlViewModel);
						// Dropping the id from jsonFile marks this saved entry as still in the
						// playlist.
						jsonFile.RemoveAll(x => string.Equals(x.VideoId, urlViewModel.VideoId)); //remove item in the Json list
					});
				}
			}
			catch (Exception ex)
			{
				// On failure, the method logs and returns, so the loaded entries stay, stale ones
				// are not removed and no save happens.
				m_IDiagnostics.CommonDiagnostics(ex, "Error fetching youtube videos",IDiagnostics.Types.DiagnosticsLevel.Error);
				return;
			}

			// Whatever is still in jsonFile was saved earlier but not returned by this fetch, so
			// it is removed from the list.
			foreach (var item in jsonFile)
			{
				int pos = PositionExist(item.VideoId);

				if(pos < 0 || pos >= YoutubeVideoViewModelList.Count)
				{
					continue;
				}

				await Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(() =>
				{
					YoutubeVideoViewModelList.RemoveAt(pos);
				});
			}

			// Persists the merged list, including the flags carried over from earlier entries.
			SaveJson();
		}
	}
}
