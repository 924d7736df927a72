// Stand-in for Google.Apis.YouTube.v3 (YouTubeService, PlaylistItemsResource.ListRequest and the
// playlist item data it returns). A plain stand-in: no request leaves the device, a listing
// answers with no videos. Also stands in for Google.Apis.Services.BaseClientService.Initializer
// (Google.Apis), the settings the service is made with.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Google.Apis.Services;
using Google.Apis.YouTube.v3.Data;

namespace Google.Apis.Services
{
    /// <summary>
    /// Imitates the YouTube playlist-item listing, so a service can be built and a request run
    /// without any network access.
    /// </summary>
    public abstract class BaseClientService
    {
        public class Initializer
        {
            public string ApplicationName { get; set; }

            public string ApiKey { get; set; }
        }
    }
}

namespace Google.Apis.YouTube.v3
{
    public class YouTubeService
    {
        public YouTubeService(BaseClientService.Initializer initializer)
        {
            Initializer = initializer;
            PlaylistItems = new PlaylistItemsResource(this);
        }

        public BaseClientService.Initializer Initializer { get; }

        public virtual PlaylistItemsResource PlaylistItems { get; }
    }

    public class PlaylistItemsResource
    {
        private readonly YouTubeService service;

        public PlaylistItemsResource(YouTubeService service)
        {
            this.service = service;
        }

        public virtual ListRequest List(string part)
        {
            return new ListRequest(service, part);
        }

        public class ListRequest
        {
            public ListRequest(YouTubeService service, string part)
            {
                Service = service;
                Part = part;
            }

            public YouTubeService Service { get; }

            public virtual string Part { get; }

            public virtual string PlaylistId { get; set; }

            public virtual long? MaxResults { get; set; }

            /// <summary>
            /// This stub always answers with an empty Items list and sends nothing, unlike the real
            /// library, which calls the YouTube Data API and can throw on a failed request.
            /// </summary>
            public Task<PlaylistItemListResponse> ExecuteAsync()
            {
                return Task.FromResult(new PlaylistItemListResponse { Items = new List<PlaylistItem>() });
            }
        }
    }
}

namespace Google.Apis.YouTube.v3.Data
{
    public class PlaylistItemListResponse
    {
        public virtual IList<PlaylistItem> Items { get; set; }
    }

    public class PlaylistItem
    {
        public virtual PlaylistItemSnippet Snippet { get; set; }

        public virtual PlaylistItemContentDetails ContentDetails { get; set; }
    }

    public class PlaylistItemSnippet
    {
        public virtual string Title { get; set; }

        public virtual ThumbnailDetails Thumbnails { get; set; }
    }

    public class ThumbnailDetails
    {
        public virtual Thumbnail Default__ { get; set; }
    }

    public class Thumbnail
    {
        public virtual string Url { get; set; }
    }

    public class PlaylistItemContentDetails
    {
        public virtual string VideoId { get; set; }

        public virtual DateTime? VideoPublishedAt { get; set; }
    }
}
