using System;
using System.Net;
using System.Text;

namespace Extractors
{
    /// <summary>
    /// Base of the site extractors. Each extractor overrides the members below under its own
    /// names, so every name is virtual; the names for one thing hand on to a single member, and
    /// every page or API fetch goes through one implementation.
    /// </summary>
    public class ExtractorBase
    {
        #region Constructors

        public ExtractorBase()
        {
        }

        #endregion

        #region URL patterns

        /// <summary>
        /// The pattern of the addresses this extractor handles. The base knows no site, so it has
        /// none.
        /// </summary>
        protected virtual string UrlPattern
        {
            get { return null; }
        }

        protected virtual string TrackUrlPattern => UrlPattern;

        protected virtual string VideoUrlPattern => UrlPattern;

        protected virtual string ValidUrlPattern => UrlPattern;

        /// <summary>
        /// The pattern of the list addresses (albums, releases, playlists); none in the base.
        /// </summary>
        protected virtual string PlaylistUrlPattern
        {
            get { return null; }
        }

        protected virtual string AlbumUrlPattern => PlaylistUrlPattern;

        protected virtual string ReleaseUrlPattern => PlaylistUrlPattern;

        #endregion

        #region URL checks

        /// <summary>
        /// Whether this extractor handles the address. The base handles none.
        /// </summary>
        public virtual bool IsSupportedUrl(string url)
        {
            return false;
        }

        public virtual bool IsTrackUrl(string url) => IsSupportedUrl(url);

        public virtual bool IsSuitableUrl(string url) => IsSupportedUrl(url);

        public virtual bool CanHandleUrl(string url) => IsSupportedUrl(url);

        public virtual bool IsSuitable(string url) => IsSupportedUrl(url);

        public virtual bool IsMatchingUrl(string url) => IsSupportedUrl(url);

        public virtual bool MatchesUrl(string url) => IsSupportedUrl(url);

        /// <summary>
        /// Whether the address names a list of items rather than one. The base sees no lists.
        /// </summary>
        public virtual bool IsPlaylistUrl(string url)
        {
            return false;
        }

        public virtual bool IsAlbumUrl(string url) => IsPlaylistUrl(url);

        public virtual bool IsReleaseUrl(string url) => IsPlaylistUrl(url);

        public virtual bool SupportsPlaylists(string url) => IsPlaylistUrl(url);

        public virtual bool IsPlaylist(string url) => IsPlaylistUrl(url);

        public virtual bool ShouldSkipUrl(string url) => IsPlaylistUrl(url);

        #endregion

        #region Extraction

        /// <summary>
        /// Turns the address into a download item. The base extracts nothing, so the item holds
        /// only the initial URL, as an extractor's item does when its page gives no data.
        /// </summary>
        public virtual DownloadItem Extract(string url)
        {
            return new DownloadItem { IndivisibleItemInitialUrl = url };
        }

        public virtual DownloadItem ExtractInfo(string url) => Extract(url);

        public virtual DownloadItem ExtractContainer(string url) => Extract(url);

        public virtual DownloadItem ExtractMedia(string url) => Extract(url);

        public virtual DownloadItem ExtractVideo(string url) => Extract(url);

        #endregion

        #region Fetching

        /// <summary>
        /// Fetches the address as UTF-8 text, sending authorization as the Authorization header
        /// when it is given. A failed fetch gives an empty string, which every caller treats as
        /// "no page".
        /// </summary>
        protected string FetchString(string url, string authorization = null)
        {
            byte[] buffer = new byte[0];
            int length = ReadResponse(url, authorization, ref buffer);
            return length < 0 ? string.Empty : Encoding.UTF8.GetString(buffer, 0, length);
        }

        protected string GetPageContent(string url) => FetchString(url);

        protected string DownloadString(string url) => FetchString(url);

        protected string DownloadPage(string url) => FetchString(url);

        protected string Get(string url) => FetchString(url);

        protected virtual string DownloadText(string url) => FetchString(url);

        /// <summary>
        /// Reads the response body at the address into buffer, growing it when it is too small,
        /// and gives the number of bytes read, or -1 when the request fails or answers an error.
        /// </summary>
        internal static int ReadResponse(string url, string authorization, ref byte[] buffer)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                if (!string.IsNullOrEmpty(authorization))
                {
                    request.Headers[HttpRequestHeader.Authorization] = authorization;
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    int length = 0;
                    int read;
                    do
                    {
                        if (length == buffer.Length)
                        {
                            Array.Resize(ref buffer, Math.Max(4096, buffer.Length * 2));
                        }
                        read = stream.Read(buffer, length, buffer.Length - length);
                        length += read;
                    }
                    while (read > 0);
                    return length;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #endregion
    }
}
