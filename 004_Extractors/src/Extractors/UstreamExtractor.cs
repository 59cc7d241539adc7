/*
 * Turns a recorded or embedded Ustream video URL into a DownloadItem holding one VideoInfo.
 * ExtractMedia takes the numeric id from the URL, fetches the video's JSON metadata from the
 * Ustream API through DownloadText, and copies title, thumbnail, duration, description, owner and
 * media URLs into the VideoInfo. A missing id, an empty response or an exception while reading the
 * metadata returns the bare DownloadItem, which carries only the initial URL and no items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace Extractors
{
    public class UstreamExtractor : ExtractorBase
    {
        #region Constructors

        public UstreamExtractor()
        {
        }

        #endregion

        #region Properties impl

        protected override string UrlPattern
        {
            // Group 1 is the page kind and group 2 the numeric id; the pattern is unanchored, so
            // IsMatch also accepts it inside a longer string.
            get { return @"https?://(?:www\.)?ustream\.tv/(recorded|embed|embed/recorded)/(\d+)"; }
        }

        #endregion

        #region Functions impl

        public override bool IsMatchingUrl(string url)
        {
            return Regex.IsMatch(url, UrlPattern);
        }

        public override bool IsPlaylist(string url)
        {
            // Each matched URL names a single video, so no URL is treated as a playlist.
            return false;
        }

        public override DownloadItem ExtractMedia(string url)
        {
            var downloadItem = new DownloadItem {IndivisibleItemInitialUrl = url};
            var video = new VideoInfo {InitialUrl = url, VideoId = GetVideoId(url), Tags = new List<string>(), Tts = new Dictionary<string, string>()};
            // Without an id there is nothing to query, so the item comes back with no videos and
            // TotalCount unset.
            if (String.IsNullOrEmpty(video.VideoId))
            {
                return downloadItem;
            }

            var metaUrl = $"https://api.ustream.tv/videos/{video.VideoId}.json";
            string metadataJson = DownloadText(metaUrl);
            
            // DownloadText yields an empty string after an exception and null when there is no
            // response stream, and both stop extraction here.
            if (String.IsNullOrEmpty(metadataJson))
            {
                return downloadItem;
            }

            dynamic metadata;

            try
            {
                var oSerializer = new JavaScriptSerializer();
                // Deserializing to object gives nested Dictionary<string, object> values, so the
                // keys below are read dynamically; if the video key is missing, the lookup throws
                // and control lands in the catch.
                metadata = oSerializer.Deserialize(metadataJson, typeof(object));
                if (metadata != null)
                {
                    if (metadata["video"].ContainsKey("title"))
                    {
                        video.Title = metadata["video"]["title"].ToString();
                    }
                    if (metadata["video"].ContainsKey("thumbnail"))
                    {
                        video.PreviewUrl = metadata["video"]["thumbnail"]["default"].ToString();
                    }
                    if (metadata["video"].ContainsKey("length"))
                    {
                        dynamic lengthValue = metadata["video"]["length"];

                        double length = 0;
                        const NumberStyles styles = NumberStyles.Any;
                        CultureInfo culture = CultureInfo.InvariantCulture;

                        // Commas become dots before parsing with the invariant culture, so a value
                        // such as 12,7 reads as 12.7 and is stored as 13.
                        if (lengthValue != null && Double.TryParse(lengthValue.ToString().Replace(",", "."), styles, culture, out length))
                        {
                            // Math.Round sends halves to the even neighbour (12.5 gives 12), and a
                            // negative length makes Convert.ToUInt32 throw, which discards the
                            // whole result through the catch.
                            video.Duration = Convert.ToUInt32(Math.Round(length));
                        }
                    }

                    if (metadata["video"].ContainsKey("description"))
                    {
                        video.Description = metadata["video"]["description"].ToString();
                    }
                    if (metadata["video"].ContainsKey("owner"))
                    {
                        video.Author = metadata["video"]["owner"]["username"].ToString();
                    }

                    if (metadata["video"].ContainsKey("media_urls"))
                    {
                        // Each media_urls entry is a key/value pair; only its value is kept as the
                        // stream URL, and size and itag are set to zero.
                        foreach (var item in metadata["video"]["media_urls"])
                        {
                            video.FormatsData.Add(new VideoStreamInfo
                            {
                                Url = item.Value,
                                FileSize = 0,
                                Itag = 0,
                                Adaptive = false
                            });
                        }
                    }
                }
            }
            catch (Exception)
            {
                return downloadItem;
            }

            // This is also reached when the metadata deserialized to null, and then the video is
            // added with only its id and URL filled in.
            downloadItem.ItemType = typeof(UstreamExtractor);
            downloadItem.TotalCount = 1;
            downloadItem.ItemTitle = video.Title;
            downloadItem.Items.Add(video);
            video.Container = downloadItem;

            return downloadItem;
        }

        private static string GetVideoId(string url)
        {
            Match videoidmatch = Regex.Match(url, "\\d+");

            if (!videoidmatch.Success)
            {
                return null;
            }

            return videoidmatch.Value;
        }

        protected override string DownloadText(string url)
        {
            var json = string.Empty;

            try
            {
                // These ServicePointManager settings are process-wide, so they apply to every
                // later request and not just this one.
                ServicePointManager.MaxServicePointIdleTime = 1000;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                var httpWReq = (HttpWebRequest)WebRequest.Create(url);
                httpWReq.Method = "GET";
                httpWReq.KeepAlive = true;
                httpWReq.Proxy.Credentials = CredentialCache.DefaultCredentials;
                httpWReq.UseDefaultCredentials = true;
                httpWReq.Credentials = new NetworkCredential("username", "password", "domain");
                httpWReq.ContentType = "application/json; charset=utf-8";
                using (var httpWResp = (HttpWebResponse)httpWReq.GetResponse())
                {
                    var respStream = httpWResp.GetResponseStream();
                    if (respStream == null)
                    {
                        return null;
                    }
                    using (var streamReader = new System.IO.StreamReader(respStream))
                    {
                        json = streamReader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            { }
            // After any exception json is still empty, so the caller gets an empty string instead
            // of an error.
            return json;
        }

        #endregion
    }
}
