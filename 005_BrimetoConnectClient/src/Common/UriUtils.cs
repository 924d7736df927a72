using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Brimeto.Connect.Client.Common
{
    public static class UriUtils
    {
        /// <summary>
        /// Builds "k1=v1&amp;k2=v2" with keys and values URL-encoded; null or empty gives an empty
        /// string.
        /// </summary>
        public static string GetQueryString(this IDictionary<string, string> parameters)
        {
            if (parameters == null || parameters.Count == 0)
            {
                return string.Empty;
            }

            return string.Join("&", parameters.Select(p => $"{WebUtility.UrlEncode(p.Key)}={WebUtility.UrlEncode(p.Value)}"));
        }

        /// <summary>
        /// Appends a query with '?' or, when the URI already has one, with '&amp;'. An empty query
        /// leaves the URI unchanged.
        /// </summary>
        public static string AppendQuery(this string uri, string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                return uri;
            }

            return uri + (uri.Contains("?") ? "&" : "?") + query.TrimStart('?', '&');
        }
    }
}
