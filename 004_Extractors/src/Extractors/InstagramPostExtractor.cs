/*
 * Extracts one downloadable video from an Instagram post page. ExtractMedia takes the post id from
 * the URL with UrlPattern, downloads the page through GetPageLines, and finds the first line
 * containing the window._sharedData script. ExtractSharedData cuts the JSON object out of that
 * line. The parsed post node supplies the title, preview, duration, caption, hashtags and at most
 * one stream URL. Once the shared data is found, the result holds a single VideoInfo unless no
 * post node exists, and an exception while parsing leaves only the fields filled so far.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace Extractors {
    public class InstagramPostExtractor : ExtractorBase {
        public InstagramPostExtractor() {
        }

        protected override string UrlPattern {
            get { return @"https?://(?:www\.)?instagram\.com/p/(?<id>[^/?#&]+)"; }
        }

        public override bool IsSupportedUrl(string url) {
            return Regex.IsMatch(url, UrlPattern);
        }

        public override bool IsPlaylistUrl(string url) {
            return false;
        }

        public override DownloadItem ExtractMedia(string url) {

            double duration = 0;
            var result = new DownloadItem { IndivisibleItemInitialUrl = url };

            var item = new VideoInfo {
                InitialUrl = url,
                VideoId = GetVideoId(url),
                Tags = new List<string>(),
                Tts = new Dictionary<string, string>()
            };

            // Without an id, the result is returned with no items and no count.
            if (string.IsNullOrEmpty(item.VideoId)) return result;

            var lines = GetPageLines(url);
            // GetPageLines yields an empty array for a missing page or one without any newline, so
            // such pages end here.
            if (lines.Length < 1) return result;

            var jsonData = string.Empty;
            // Only the first line mentioning the script is parsed; later matches are ignored.
            foreach (var line in lines)
                if (line.Contains(">window._sharedData")) {
                    jsonData = ExtractSharedData(line);
                    break;
                }
            if (string.IsNullOrEmpty(jsonData)) return result;

            try {
                dynamic js = new JavaScriptSerializer().Deserialize(jsonData, typeof(object));
                if (!js.Equals(null)) {
                    dynamic data = null;
                    // PostPage is preferred over EmbedRichEntrypoint, and both paths read
                    // shortcode_media from the first entry only.
                    if (js.ContainsKey("entry_data") && js["entry_data"].ContainsKey("PostPage"))
                        data = js["entry_data"]["PostPage"][0]["graphql"]["shortcode_media"];
                    else if (js.ContainsKey("entry_data") && js["entry_data"].ContainsKey("EmbedRichEntrypoint"))
                        data = js["entry_data"]["EmbedRichEntrypoint"][0]["graphql"]["shortcode_media"];
                    if (data == null) return result;

                    if (data["owner"].ContainsKey("fullname")) item.Title = data["owner"]["fullname"].ToString();
                    else if (data["owner"].ContainsKey("username")) item.Title = data["owner"]["username"].ToString();
                    if (data.ContainsKey("thumbnail_src")) item.PreviewUrl = data["thumbnail_src"].ToString();
                    else if (data.ContainsKey("display_url")) item.PreviewUrl = data["display_url"].ToString();
                    if (data.ContainsKey("video_duration")) {
                        // Commas become dots before invariant parsing, so "12,6" and "12.6" both
                        // give 12.6, which rounds to a Duration of 13; a failed parse leaves
                        // duration at 0.
                        double.TryParse(data["video_duration"]?.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out duration);
                        item.Duration = (uint)Math.Round(duration);
                    }

                    // Each caption edge with text overwrites the previous one, so the last edge
                    // wins.
                    foreach (var edge in data["edge_media_to_caption"]["edges"]) {
                        if (edge.ContainsKey("node") && edge["node"].ContainsKey("text"))
                            item.Description = edge["node"]["text"]?.ToString();
                    }

                    // single video only
                    if (data.ContainsKey("video_url")) {
                        item.FormatsData.Add(new VideoStreamInfo {
                            Url = data["video_url"].ToString(),
                            FileSize = 0,
                            Itag = 18,
                            Adaptive = false
                        });
                    }

                    // multi: the first child's video
                    else if (data.ContainsKey("edge_sidecar_to_children")) {
                        // Only the first child is inspected; if it has no video_url, no stream is
                        // added even when later children are videos.
                        dynamic childVideoUrl = data["edge_sidecar_to_children"]["edges"][0]["node"]["video_url"]?.ToString();

                        if (!string.IsNullOrEmpty(childVideoUrl)) {
                            item.FormatsData.Add(new VideoStreamInfo {
                                Url = childVideoUrl,
                                FileSize = 0,
                                Itag = 18,
                                Adaptive = false
                            });
                        }
                    }

                    item.Author = item.Title;

                    if (!string.IsNullOrEmpty(item.Description)) {
                        if (item.Description.Contains("#")) {
                            var matches = Regex.Matches(item.Description, @"#(?<tag>[^\s#]+)");
                            // For "#cat #dog😀", this yields ["cat", "dog"]: a tag runs until
                            // whitespace or the next #, and surrogate code units are stripped.
                            item.Tags = matches.Cast<Match>().Select(match => Regex.Replace(match.Groups["tag"].Value, @"\p{Cs}", string.Empty)).ToList();
                        }
                    }

                }
            } catch (Exception) { }

            // The item and its container reference each other, so callers can walk from either
            // side.
            result.ItemType = typeof(InstagramPostExtractor);
            result.TotalCount = 1;
            result.ItemTitle = item.Title;
            result.Items.Add(item);
            item.Container = result;
            return result;
        }

        private string GetVideoId(string url) {
            var r = new Regex(UrlPattern);
            // A failed match gives an empty group, so the id becomes an empty string and
            // ExtractMedia stops at its id check.
            var idGroup = r.Match(url).Groups["id"];
            if (idGroup == null) return null;
            return idGroup.ToString();
        }

        private string[] GetPageLines(string url) { // split the page into lines
            var lines = new string[0];
            var page = DownloadPage(url);
            if (!string.IsNullOrEmpty(page)) {
                if (page.Contains('\n')) lines = page.Split('\n');
            }
            return lines;
        }

        private static string ExtractSharedData(string line) { // take the _sharedData json out of the line
            // The lazy match stops at the first "};", so a line such as "window._sharedData =
            // {a:1};x" yields "{a:1}". Without a match, null is returned, which the caller treats
            // like no data.
            var match = Regex.Match(line, @"window\._sharedData\s*=\s*({.+?});");
            return !match.Success ? null : match.Groups[1].ToString();
        }
    }
}
