/*
 * Turns a Facebook video link into a DownloadItem holding one VideoInfo. ExtractContainer takes
 * the numeric id from the link with VideoIdFromUrl. It then asks PageSource for the text of the
 * video.php page split into newline frames and picks out the frames carrying the title, preview
 * image and stream data. If no stream frame is found, it retries with the link itself.
 * ValueFromPage and Get cut values out of those frames between start and end markers, and
 * PageSource and ExtractContainer share _infoFrames and _pageSource, so an instance keeps the
 * state of its last call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

namespace Extractors
{
    /// <summary>
    /// Keeps all the logic of the FB site
    /// </summary>
    public class FacebookVideoExtractor : ExtractorBase
    {
        private string _pageSource;
        /// <summary>
        /// Newline-split lines of the last fetched page; PageSource keeps the previous array when a
        /// fetch yields empty text or text without newlines.
        /// </summary>
        private string[] _infoFrames;
        private const string WatchUrlPattern = @"(?x)(?:https?://)?(?:\w+\.)?facebook.com/watch/\?v=(?<id>[\d]+)";

        #region ExtractorBase implementation

        /// <summary>
        /// Covers video.php, photo.php, embed and story links with v, video_id or story_fbid,
        /// page/videos/ and posts/ paths, group permalinks and the bare facebook:123 form; the
        /// trailing digits become the id group.
        /// </summary>
        protected override String VideoUrlPattern => @"(?x)(?:https?://(?:[\w-]+\.)?(?:facebook\.com|facebookcorewwwi\.onion)/(?:[^#]*?\#!/)?(?:(?:video/video\.php|photo\.php|video\.php|video/embed|story\.php)\?(?:.*?)(?:v|video_id|story_fbid)=|[^/]+/videos/(?:[^/]+/)?|[^/]+/posts/|groups/[^/]+/permalink/)|facebook:)(?<id>[0-9]+)";

        public override Boolean CanHandleUrl(String urlCandidate)
        {
            if (Regex.IsMatch(urlCandidate, VideoUrlPattern))
            {
                return true;
            }
            if (Regex.IsMatch(urlCandidate, WatchUrlPattern))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each accepted link names one video, so no link is treated as a list.
        /// </summary>
        public override Boolean IsPlaylistUrl(String url)
        {
            return false;
        }

        /// <summary>
        /// Returns the item with only IndivisibleItemInitialUrl set when there is no id, no frames
        /// or no stream frame; otherwise it adds one VideoInfo whose fields stay empty where
        /// markers are missing.
        /// </summary>
        public override DownloadItem ExtractContainer(String url)
        {
            var result = new DownloadItem { IndivisibleItemInitialUrl = url };
            var videoInfo = new VideoInfo 
            {
                InitialUrl = url,
                VideoId = VideoIdFromUrl(url),
                Tags = new List<String>(),
                Tts = new Dictionary<String, String>(),
            };

            // Abort if the video ID is empty
            if (String.IsNullOrEmpty(videoInfo.VideoId))
            {
                return result;
            }

            // Get the video source
            _infoFrames = PageSource($"https://www.facebook.com/video/video.php?v={videoInfo.VideoId}");

            if (_infoFrames == null || _infoFrames.Length < 1)
            {
                return result;
            }

            var titlePage = String.Empty;
            var backgroundPage = String.Empty;
            var streamsPage = String.Empty;
            // A later matching frame overwrites an earlier one, and the else-if order means a
            // frame holding both pageTitle and stream_type counts only as the title frame.
            foreach (var frame in _infoFrames)
            {
                if (frame.Contains(@"pageTitle"))
                {
                    titlePage = frame;
                }
                else if (frame.Contains(@"background-image"))
                {
                    backgroundPage = frame;
                }
                else if (frame.Contains(@"stream_type"))
                {
                    streamsPage = frame;
                }
            }

            // The fixed video.php address may lack stream data, so the link as given is fetched
            // and scanned the same way; title and background frames from the first pass are kept
            // unless a new frame replaces them.
            if (String.IsNullOrEmpty(streamsPage))
            {
                _infoFrames = PageSource(url);

                if (_infoFrames == null || _infoFrames.Length < 1)
                {
                    return result;
                }

                foreach (var frame in _infoFrames)
                {
                    if (frame.Contains("pageTitle"))
                    {
                        titlePage = frame;
                    }
                    else if (frame.Contains("background-image"))
                    {
                        backgroundPage = frame;
                    }
                    else if (frame.Contains("stream_type"))
                    {
                        streamsPage = frame;
                    }
                }
            }

            if (String.IsNullOrEmpty(streamsPage))
            {
                return result;
            }

            // Any exception here is swallowed, keeping the fields set so far, and the item is
            // still returned below.
            try
            {
                // 360p MP4
                var sd360 = ValueFromPage(streamsPage, "sd_src_no_ratelimit\":\"", "\"");
                // Marker forms go from the quoted JSON key to the bare key; ValueFromPage returns
                // empty unless the cut text is an absolute http or https URL.
                if (String.IsNullOrEmpty(sd360))
                {
                    sd360 = ValueFromPage(streamsPage, "sd_src_no_ratelimit:\"", "\"");
                }

                if (String.IsNullOrEmpty(sd360))
                {
                    sd360 = ValueFromPage(streamsPage, "sd_src:\"", "\"");
                }

                // Found SD stream link
                if (!String.IsNullOrEmpty(sd360))
                {
                    // Itag 18 marks the SD link and 22 the HD link; the size is unknown, hence
                    // zero.
                    videoInfo.FormatsData.Add(
                        new VideoStreamInfo { Url = sd360, FileSize = 0, Itag = 18, Adaptive = false });
                }

                // 720p MP4
                var hd720 = ValueFromPage(streamsPage, "hd_src_no_ratelimit\":\"", "\"");
                if (String.IsNullOrEmpty(hd720))
                {
                    hd720 = ValueFromPage(streamsPage, "hd_src_no_ratelimit:\"", "\"");
                }

                if (String.IsNullOrEmpty(hd720))
                {
                    hd720 = ValueFromPage(streamsPage, "hd_src:\"", "\"");
                }

                // Found HD stream link
                if (!String.IsNullOrEmpty(hd720))
                {
                    videoInfo.FormatsData.Add(
                        new VideoStreamInfo { Url = hd720, FileSize = 0, Itag = 22, Adaptive = false });
                }

                // Extract general video information
                videoInfo.Title = Get(titlePage, "pageTitle\">", "</title>")
                    .Replace(" | Facebook", "").Replace(" Public Group", "");
                // The CSS url is wrapped in HTML-encoded quotes; without it, a graph.facebook.com
                // picture address built from the id is used.
                videoInfo.PreviewUrl = Get(backgroundPage, "background-image: url(&#039;", "&#039;");
                if (String.IsNullOrEmpty(videoInfo.PreviewUrl))
                {
                    videoInfo.PreviewUrl = "https://graph.facebook.com/" + videoInfo.VideoId + "/picture";
                }

                // Preview image have weird characters and strings that we remove here
                if (!String.IsNullOrEmpty(videoInfo.PreviewUrl))
                {
                    // Each double backslash becomes % so the hex after it forms a percent escape,
                    // spaces are dropped, and the result is unescaped, e.g. \\3a turns into a
                    // colon.
                    videoInfo.PreviewUrl = videoInfo.PreviewUrl.Replace(@"\\", "%").Replace(" ", String.Empty);
                    videoInfo.PreviewUrl = Uri.UnescapeDataString(videoInfo.PreviewUrl);
                }

                // MPD XML stores time in a format that we need to convert to seconds
                var time = Get(streamsPage, @"mediaPresentationDuration=\""", @"\""");
                if (!String.IsNullOrEmpty(time))
                {
                    // XmlConvert reads ISO 8601 durations, e.g. PT1M30.5S is 90.5 seconds, which
                    // Math.Round rounds to even and stores as 90.
                    videoInfo.Duration = (UInt32)Math.Round(XmlConvert.ToTimeSpan(time).TotalSeconds);
                }
                else
                {
                    videoInfo.Duration = 0;
                }

                // Extract the publication author name
                if (titlePage.Contains("Public Group"))
                {
                    // The author is the title text before the group suffix or before the first "
                    // -", e.g. "Channel - Clip" gives "Channel".
                    videoInfo.Author = Get(titlePage, "pageTitle\">", " Public Group");
                }
                else
                {
                    videoInfo.Author = Get(titlePage, "pageTitle\">", " -");
                }

                // Short description (may be empty)
                videoInfo.Description = Get(titlePage, "\"description\" content=\"", "\"");
                if (String.IsNullOrEmpty(videoInfo.Description))
                {
                    // The fallback searches the third to seventh lines of the last fetched page,
                    // joined together.
                    var newPageData = string.Concat(_infoFrames.Skip(2).Take(5));
                    videoInfo.Description = Get(newPageData, "\"description\" content=\"", "\"");
                }

                // See if subtitles are available
                var tts = ValueFromPage(streamsPage, "subtitles_src:\"", "\"");
                if (!String.IsNullOrEmpty(tts))
                {
                    // The subtitle link goes through the base Get overload and is stored under the
                    // en key.
                    videoInfo.Tts.Add("en", Get(tts));
                }
            }
            catch (Exception)
            {
            }

            // Container and item refer to each other, so the VideoInfo can reach its DownloadItem.
            result.ItemType = typeof(FacebookVideoExtractor);
            result.TotalCount = 1;
            result.ItemTitle = videoInfo.Title;
            result.Items.Add(videoInfo);
            videoInfo.Container = result;

            return result;
        }

        /// <summary>
        /// Cuts the text between the first sInit and the next sEnd after it; the -1 and +1 cancel,
        /// so the cut starts right after sInit. Empty is returned when sInit is absent or starts
        /// before index 2, when sEnd is absent or comes right after sInit, or when the cut is not
        /// an absolute http or https URL.
        /// </summary>
        private static String ValueFromPage(String source, String sInit, String sEnd)
        {
            if (String.IsNullOrEmpty(source) || String.IsNullOrEmpty(sInit) || String.IsNullOrEmpty(sEnd))
            {
                return String.Empty;
            }

            var start = source.IndexOf(sInit, StringComparison.Ordinal) - 1;
            if (start < 1)
            {
                return String.Empty;
            }

            var page = source.Substring(start + sInit.Length + 1);

            var end = page.IndexOf(sEnd, StringComparison.Ordinal);
            if (end < 1)
            {
                return String.Empty;
            }

            page = page.Substring(0, end);

            Uri url;
            if (Uri.TryCreate(page, UriKind.Absolute, out url) && 
                (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps))
            {
                return page;
            }
            return String.Empty;
        }

        /// <summary>
        ///     Decodes the information from HTML to simple string
        /// </summary>
        /// <param name="source"/>
        /// <param name="sInit"/>
        /// <param name="sEnd">End position for No value</param>
        private static String Get(String source, String sInit, String sEnd = null)
        {
            // Same cutting rules as ValueFromPage, without the URL check; with no sEnd, the rest
            // of the source after sInit is taken, and the result is HTML-decoded, e.g. &amp;
            // becomes &.
            if (String.IsNullOrEmpty(source) || String.IsNullOrEmpty(sInit))
            {
                return String.Empty;
            }

            var start = source.IndexOf(sInit, StringComparison.Ordinal) - 1;
            if (start < 1)
            {
                return String.Empty;
            }

            var result = source.Substring(start + sInit.Length + 1);
            if (String.IsNullOrEmpty(sEnd))
            {
                return HttpUtility.HtmlDecode(result);
            }

            var end = result.IndexOf(sEnd, StringComparison.Ordinal);
            if (end < 1)
            {
                return String.Empty;
            }

            result = result.Substring(0, end);

            return HttpUtility.HtmlDecode(result);
        }

        /// <summary>
        /// Tries VideoUrlPattern first and then WatchUrlPattern; null comes back when neither
        /// yields digits, and ExtractContainer treats that as the signal to stop.
        /// </summary>
        private String VideoIdFromUrl(String url)
        {
            var match = Regex.Match(url, VideoUrlPattern);

            if (!match.Success)
            {
                match = Regex.Match(url, WatchUrlPattern); 
            }

            // Safety check
            if (String.IsNullOrEmpty(match.Groups["id"].Value))
            {
                return null;
            }

            return match.Groups["id"]?.Value;
        }

        /// <summary>
        /// Stores the text from the base Get overload in _pageSource and splits it on newlines into
        /// _infoFrames; the field is returned even when no split happened, so callers may get the
        /// previous page's lines or null.
        /// </summary>
        private string[] PageSource(string url)
        {
            _pageSource = Get(url);
            if (!String.IsNullOrEmpty(_pageSource))
            {
                if (_pageSource.Contains('\n'))
                {
                    _infoFrames = _pageSource.Split('\n');
                }
            }
            return _infoFrames;
        }

        #endregion
    }
}
