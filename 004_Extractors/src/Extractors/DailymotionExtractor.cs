/*
 * Builds a download item for one Dailymotion video from the video URL. ExtractInfo fetches the
 * page to read its meta description, takes the video id from the URL's named "id" group, then
 * downloads the player metadata JSON and fills in the title, largest poster, duration, author,
 * tags and mp4 stream formats. Each quality's height is turned into an itag through heightToItag.
 * Early failures return the item without a video; otherwise one video is added and linked back to
 * the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace Extractors {
    public class DailymotionExtractor : ExtractorBase {

        /// <summary>
        /// Lookup takes the entry whose key is nearest the parsed height, so 600 picks 540
        /// (distance 60, against 120 for 480 and 720) and gives itag 35, while a height of 0 gives
        /// 18.
        /// </summary>
        private readonly Dictionary<int, uint> heightToItag =
            new Dictionary<int, uint> { { 0, 18 }, { 144, 17 }, { 240, 18 }, { 270, 18 }, { 360, 18 }, { 380, 18 }, { 480, 35 }, { 540, 35 }, { 720, 22 }, { 1080, 37 }, { 3072, 38 } };

        public DailymotionExtractor() { }

        /// <summary>
        /// The "id" group stops at '/', '?' or '_', so a path ending "video/x7abc_some-title"
        /// yields the id "x7abc".
        /// </summary>
        protected override string VideoUrlPattern => "(?i)https?://(?:(www|touch)\\.)?dailymotion\\.[a-z]{2,3}/(?:(?:(?:embed|swf|#)/)?video|swf)/(?<id>[^/?_]+)";

        /// <summary>
        /// Group 1 takes everything after "/playlist/" up to the first underscore, including any
        /// query string that follows.
        /// </summary>
        protected override string PlaylistUrlPattern => "/playlist/([^_]+)";

        public override bool IsSupportedUrl(string url) => Regex.IsMatch(url, VideoUrlPattern);

        /// <summary>
        /// Returns true only when the pattern matches and the API response is non-empty and
        /// contains the text "playlist" anywhere; the response is not parsed as JSON.
        /// </summary>
        public override bool IsPlaylistUrl(string url) {
            var isPlaylist = false;

            var match = Regex.Match(url, PlaylistUrlPattern);
            if (!match.Success) {
                return false;
            }
            var playlistId = match.Groups[1].ToString();

            var response =
                DownloadString(
                    $"https://api.dailymotion.com/playlist/{playlistId}?fields=id,item_type");

            if (!string.IsNullOrEmpty(response)) {
                if (response.Contains("playlist")) {
                    isPlaylist = true;
                }
            }

            return isPlaylist;
        }

        /// <summary>
        /// The returned item is never null; a video is added only when the id step succeeds and
        /// metadata parsing does not throw. An empty metadata response skips parsing and still adds
        /// a video holding just the URL and description.
        /// </summary>
        public override DownloadItem ExtractInfo(string url) {
            var item = new DownloadItem {
                IndivisibleItemInitialUrl = url
            };
                
            var video = new VideoInfo {
                InitialUrl = url,
                FormatsData = new List<VideoStreamInfo>(),
                Tags = new List<string>(),
                Tts = new Dictionary<string, string>()
            };

            var lines = GetPageLines(url);

            // GetPageLines returns no lines for an empty page or one without a newline, so such a
            // page ends extraction here.
            if (lines.Length < 1) {
                return item;
            }

            // Every line with a description meta tag overwrites the previous value, so the last
            // one wins.
            foreach (var line in lines) {
                if (line.Contains("name=\"description")) {
                    video.Description =
                        ExtractMetaContent(line);
                }
            }

            // A URL that does not match the video pattern returns here with no video, even though
            // the page was already downloaded.
            var idMatch = Regex.Match(url, VideoUrlPattern);
            if (!idMatch.Success) {
                return item;
            }

            var videoId = idMatch.Groups["id"].ToString();
            if (string.IsNullOrEmpty(videoId)) {
                return item;
            }

            var metadataJson =
                DownloadString("https://www.dailymotion.com/player/metadata/video/" + videoId);
            if (!string.IsNullOrEmpty(metadataJson)) {
                try {
                    // Any failure while parsing or reading the metadata returns the item with no
                    // video, as the failures above do.
                    dynamic metadata = new JavaScriptSerializer().Deserialize<dynamic>(metadataJson);
                    if (metadata != null) {
                        video.VideoId = videoId;
                        if (metadata.ContainsKey("title")) {
                            video.Title = metadata["title"]?.ToString();
                        }

                        if (metadata.ContainsKey("posters")) {
                            var posters = metadata["posters"] as Dictionary<string, object>;
                            if (posters != null && posters.Count > 0) {
                                // Poster keys are parsed as integers to find the largest size. A
                                // non-numeric key makes Convert.ToInt32 throw, and the catch below
                                // then returns the item with no video.
                                var maxKey = posters.Where(poster => !string.IsNullOrEmpty(poster.Key)).Select(
                                    poster => Convert.ToInt32(poster.Key)).Max();

                                // The key is found by comparing text with maxKey.ToString(), so it
                                // matches only a key written in that exact form.
                                var largestPoster =
                                    posters.FirstOrDefault(
                                        poster => poster.Key.Equals(maxKey.ToString()));
                                video.PreviewUrl = largestPoster.Value.ToString();
                            }
                        }
                        if (metadata.ContainsKey("duration")) {
                            // A zero or negative duration is stored as 0.
                            video.Duration = metadata["duration"] > 0 ? (uint) metadata["duration"] : 0;
                        }

                        if (metadata.ContainsKey("owner") && metadata["owner"].ContainsKey("screenname")) {
                            video.Author = metadata["owner"]["screenname"]?.ToString();
                        }

                        if (metadata.ContainsKey("tags")) {
                            foreach (dynamic tag in metadata["tags"]) {
                                if (!string.IsNullOrEmpty(tag?.ToString())) {
                                    video.Tags.Add(tag.ToString());
                                }
                            }
                        }

                        if (metadata.ContainsKey("qualities")) {
                            foreach (dynamic quality in metadata["qualities"]) {
                                // Adaptive "auto" entries are skipped so only fixed heights become
                                // formats.
                                if (quality.Key.ToString().ToLower().Contains("auto")) {
                                    continue;
                                }

                                var targetHeight = 0;

                                // A key that is not a number leaves targetHeight at 0, which maps
                                // to itag 18.
                                int.TryParse(quality.Key.ToString(), out targetHeight);

                                var itag = heightToItag.OrderBy(
                                    pair => Math.Abs(targetHeight - pair.Key)).First().Value;
                                foreach (dynamic stream in quality.Value) {
                                    var streamData = stream as Dictionary<string, object>;
                                    // Only entries whose type contains "mp4" and whose url is
                                    // non-empty become formats; all streams of one quality share
                                    // its itag, and size is left at 0.
                                    if (streamData != null && (streamData.ContainsKey("type") && streamData["type"].ToString().Contains("mp4"))
                                    && (streamData.ContainsKey("url") && !string.IsNullOrEmpty(streamData["url"].ToString()))) {
                                        video.FormatsData.Add(new VideoStreamInfo {
                                            Url = streamData["url"].ToString(),
                                            FileSize = 0,
                                            Itag = itag,
                                            Adaptive = false
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception) {
                    return item;
                }
            }

            // Reached only when extraction did not return early, so the item always describes
            // exactly one video.
            item.ItemType = typeof(DailymotionExtractor);
            item.TotalCount = 1;
            item.ItemTitle = video.Title;
            item.Items.Add(video);
            // The video keeps a back reference to the item that holds it.
            video.Container = item;

            return item;
        }

        private string[] GetPageLines(string url) {
            var lines = new string[] {};


            var page = DownloadString(url);
            if (!string.IsNullOrEmpty(page)) {
                // Splitting on '\n' alone leaves any '\r' at the end of each line.
                if (page.Contains('\n')) {
                    lines = page.Split('\n');
                }
            }

            return lines;
        }

        private static string ExtractMetaContent(string line) {
            // The lazy group ends at the first quote that is followed by whitespace and "/>", so a
            // tag closed with ">" alone does not match and gives an empty string.
            var match = Regex.Match(line, "content=\"(.*?)\"\\s+/>");
            if (match.Success) {
                if (!string.IsNullOrEmpty(match.Groups[1].Value)) {
                    return match.Groups[1].Value;
                }
            }

            return string.Empty;
        }
    }
}
