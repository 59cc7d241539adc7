/*
 * Turns an izlesene video page URL into a single-item DownloadItem. ExtractInfo takes the numeric
 * id from the URL and downloads the page as lines. It then scans those lines for the player JSON
 * object, the description meta tag and the keywords meta tag. The JSON supplies the title, poster,
 * duration, channel and stream list, and each stream is mapped to an itag by its nearest listed
 * height. Every early exit returns a container with no items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace Extractors
{
    public class IzleseneExtractor : ExtractorBase
    {
        /// <summary>
        /// A lookup picks the key closest to the stream height; for example, height 600 is 60 from
        /// 540 and 120 from 720, so it gets 35.
        /// </summary>
        private readonly Dictionary<int, uint> heightToItag = new Dictionary<int, uint>
        {
            { 0,    18},
            { 144,  17},
            { 240,  18},
            { 270,  18},
            { 360,  18},
            { 380,  18},
            { 480,  35},
            { 540,  35},
            { 720,  22},
            { 1080, 37},
            { 3072, 38}
        };

        public IzleseneExtractor()
        {
        }

        /// <summary>
        /// Accepts an optional www or m subdomain, a video or embedplayer path, an optional slug
        /// segment, and a numeric id captured as "id".
        /// </summary>
        protected override string ValidUrlPattern => @"(?x)https?://(?:(?:www|m)\.)?izlesene\.com/(?:video|embedplayer)/(?:[^/]+/)?(?<id>[0-9]+)";

        public override bool IsSuitable(string url)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(url, ValidUrlPattern);
        }

        public override bool IsPlaylist(string url)
        {
            return false;
        }

        public override DownloadItem ExtractInfo(string url)
        {
            DownloadItem container = new DownloadItem
            {
                IndivisibleItemInitialUrl = url,
            };

            var info = new VideoInfo()
            {
                InitialUrl = url,
                VideoId = ExtractVideoId(url),
                Tags = new List<string>(),
                Tts = new Dictionary<string, string>(),
            };

            // The id comes from ExtractVideoId rather than from the regex group, so a URL ending
            // in a slash or a query string gives no id.
            if (string.IsNullOrEmpty(info.VideoId))
            {
                return container;
            }

            // Empty HTML, or HTML with no newline, yields an empty array and ends extraction here.
            var pageData = DownloadPageData(url);
            if (pageData.Length < 1)
            {
                return container;
            }

            var rawJson = string.Empty;

            // The three checks are exclusive per line, and a later matching line overwrites the
            // value taken from an earlier one.
            foreach (var line in pageData)
            {
                if (line.Contains("._videoObj"))
                {
                    // The greedy capture runs to the last semicolon on the same line, so the whole
                    // object must sit on one line.
                    var match = System.Text.RegularExpressions.Regex.Match(line, "_videoObj\\s+=\\s+(.*);");

                    rawJson = match.Success ? match.Groups[1].Value : string.Empty;
                }
                else if (line.Contains("og:description"))
                {
                    var match = System.Text.RegularExpressions.Regex.Match(line, "content=\"(.*?)\">?");

                    info.Description = match.Success ? match.Groups[1].Value : string.Empty;
                }
                else if (line.Contains("name=\"keywords\""))
                {
                    var match = System.Text.RegularExpressions.Regex.Match(line, "content=\"(.*?)\">");
                    if (match.Success)
                    {
                        if (!string.IsNullOrEmpty(match.Groups[1].Value))
                        {
                            // For example, "a, 'b',," becomes ["a", "b"]: each part is trimmed of
                            // spaces and quotes, and empty parts are dropped.
                            info.Tags = match.Groups[1].Value.Split(',').Select(x => x.Trim().Trim('\'')).Where(x => !string.IsNullOrEmpty(x)).ToList();
                        }
                    }
                }
            }

            // Without the player JSON no item is added, even if a description or tags were found.
            if (string.IsNullOrEmpty(rawJson))
            {
                return container;
            }

            try
            {
                // JavaScriptSerializer yields Dictionary<string, object> for objects and object[]
                // for arrays, which is why ContainsKey and indexers work through dynamic.
                dynamic value = new JavaScriptSerializer().Deserialize(rawJson, typeof(object));

                if (!value.Equals(null))
                {
                    if (value.ContainsKey("videoTitle"))
                    {
                        info.Title = value["videoTitle"]?.ToString();
                    }

                    if (value.ContainsKey("posterURL"))
                    {
                        info.PreviewUrl = value["posterURL"]?.ToString();
                    }

                    if (value.ContainsKey("duration") && value["duration"] != null)
                    {
                        // The value is divided by 1000 and floored, so 125900 becomes 125; zero or
                        // negative values give 0.
                        info.Duration = value["duration"] > 0 ? (uint)Math.Floor(0.001 * value["duration"]) : 0;
                    }

                    if (value.ContainsKey("channelName"))
                    {
                        info.Author = value["channelName"]?.ToString();
                    }

                    if (value.ContainsKey("media") && value["media"].ContainsKey("level"))
                    {
                        List<VideoStreamInfo> formatsData = new List<VideoStreamInfo>();

                        foreach (var mediaQuality in value["media"]["level"])
                        {
                            if (!mediaQuality.ContainsKey("source") || string.IsNullOrEmpty(mediaQuality["source"]?.ToString()))
                            {
                                continue;
                            }

                            var playerHeight = 0;
                            // TryParse leaves 0 when "value" is missing or not numeric, which maps
                            // to the 0 key.
                            int.TryParse(mediaQuality["value"]?.ToString(), out playerHeight);

                            var itag = heightToItag.OrderBy(x => Math.Abs(playerHeight - x.Key)).First().Value;

                            var formatData = new VideoStreamInfo();
                            formatData.Url = mediaQuality["source"].ToString();
                            formatData.FileSize = 0;
                            formatData.Itag = itag;
                            formatData.Adaptive = false;
                            formatsData.Add(formatData);
                        }

                        info.FormatsData = formatsData;
                    }
                }
            }
            catch (Exception)
            {
            }

            // This is also reached when JSON parsing throws, because the exception is swallowed;
            // fields set before the failure are kept and the item is still returned.
            container.ItemType = typeof(IzleseneExtractor);
            container.TotalCount = 1;
            container.ItemTitle = info.Title;
            container.Items.Add(info);
            info.Container = container;

            return container;
        }

        /// <summary>
        /// Keeps the last slash-separated segment and cuts it at '#'; "123#t" gives "123", while
        /// "abc" or "12?x" gives null.
        /// </summary>
        private static string ExtractVideoId(string urlString)
        {
            var lastSegment = urlString.Split('/').Last();
            if (string.IsNullOrEmpty(lastSegment))
            {
                return null;
            }

            if (lastSegment.Contains("#"))
            {
                lastSegment = lastSegment.Split('#')[0];
            }

            foreach (var singleChar in lastSegment)
            {
                if (singleChar < '0' || singleChar > '9')
                {
                    return null;
                }
            }

            return lastSegment;
        }

        /// <summary>
        /// The text is split only on '\n', so lines may keep a trailing '\r'; this does not affect
        /// the Contains checks above.
        /// </summary>
        private string[] DownloadPageData(string url)
        {
            string[] lines = new string[0];
            string html = DownloadString(url);

            if (!string.IsNullOrEmpty(html))
            {
                if (html.Contains('\n'))
                {
                    lines = html.Split('\n');
                }
            }

            return lines;
        }
    }
}
