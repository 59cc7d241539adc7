/*
 * Turns a track or album page URL into a DownloadItem that holds one VideoInfo per track found on
 * the page. Extract tests the track pattern first and then the album pattern. Each branch fetches
 * the page through GetPageLines, scans the lines for the title tag, og:image, og:site_name and the
 * trackinfo array, deserializes that array and copies id, title, duration and stream URLs into
 * VideoInfo objects. The track branch reads only the first array entry, while the album branch
 * reads every entry and gives them all the page's cover and site name. Item type, title and count
 * are assigned only when a branch runs to its end or neither pattern matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Globalization;
namespace Extractors {
    /// <summary>
    /// Holds no fields of its own, so each Extract call works only from its URL and the page
    /// fetched through the base class.
    /// </summary>
    public class BandcampExtractor : ExtractorBase {
        public BandcampExtractor()
        {
        }
        protected override string TrackUrlPattern {
            get {
                return @"https?://(?:[^/]+\.bandcamp\.com|rx-tx\.org)/track/(?<title>[^/?#&]+)";
            }
        }
        protected override string AlbumUrlPattern {
            get {
                // Matches either an /album/<slug> path, which fills the title group, or a bare
                // /releases path, which leaves the group empty.
                return @"https?://(?:[^/]+\.bandcamp\.com|rx-tx\.org)/(?:album/(?<title>[^/?#&]+)|releases)";
            }
        }
        public override bool IsTrackUrl(string url)
        {
            // Only tests for a match; the captured title is not read anywhere in this class.
            return Regex.IsMatch(url, TrackUrlPattern);
        }
        public override bool IsAlbumUrl(string url)
        {
            return Regex.IsMatch(url, AlbumUrlPattern);
        }
        /// <summary>
        /// The track test comes first, so a URL matching both patterns takes the track branch.
        /// </summary>
        public override DownloadItem Extract(string url)
        {
            // The source URL is set before any fetch, so even the early returns hand back an item
            // that carries it.
            DownloadItem downloadItem = new DownloadItem {
                IndivisibleItemInitialUrl = url
            };
            // Shared by both branches and left empty when no line holds a complete title tag.
            string itemTitle = string.Empty;
            // track
            if (IsTrackUrl(url))
            {
                VideoInfo videoInfo = new VideoInfo {
                    InitialUrl = url,
                    Description = string.Empty,
                    Tags = new List<string>(),
                    Tts = new Dictionary<string, string>()
                };
                string[] lines = GetPageLines(url);
                // A page that is empty or has no newline yields zero lines, and the item comes
                // back with no tracks and with type, title and count left unassigned.
                if (lines.Length < 1)
                {
                    return downloadItem;
                }
                try
                {
                    string trackInfoJson = string.Empty;
                    // The tests are else-if, so a line containing "<title>" is not checked for the
                    // other markers; a later line with the same marker overwrites an earlier
                    // value.
                    foreach (string line in lines)
                    {
                        if (line.Contains("<title>"))
                        {
                            // The whole title must sit on one line, since the split is per line
                            // and '.' does not cross a newline.
                            Match match = Regex.Match(line, "<title>(.*)</title>");
                            if (match.Success)
                            {
                                itemTitle = match.Groups[1].ToString();
                                if (itemTitle.Contains(" |"))
                                {
                                    // Cuts at the last " |", so "Song | Artist | Site" becomes
                                    // "Song | Artist".
                                    itemTitle = itemTitle.Substring(0, itemTitle.LastIndexOf(" |", StringComparison.Ordinal));
                                }
                            }
                        }
                        else if (line.Contains("og:image"))
                        {
                            // The greedy capture runs from content=" to the last double quote on
                            // that line.
                            Match match = Regex.Match(line, "content=\"(.*)\"");
                            if (match.Success)
                            {
                                videoInfo.PreviewUrl = match.Groups[1].ToString();
                            }
                        }
                        else if (line.Contains("og:site_name"))
                        {
                            Match match = Regex.Match(line, "content=\"(.*)\"");
                            if (match.Success)
                            {
                                videoInfo.Author = match.Groups[1].ToString();
                            }
                        }
                        else if (line.Contains("trackinfo:"))
                        {
                            // Skips optional whitespace, then captures greedily up to the last
                            // comma on the line, so "trackinfo: [{...}]," yields "[{...}]".
                            Match match = Regex.Match(line, "trackinfo:(?:\\s+)?(.*),");
                            if (match.Success)
                            {
                                trackInfoJson = match.Groups[1].ToString();
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(trackInfoJson))
                    {
                        return downloadItem;
                    }
                    // JSON objects come back as Dictionary<string, object>, which the casts and
                    // pattern tests below rely on.
                    dynamic trackInfo = new JavaScriptSerializer().Deserialize(trackInfoJson, typeof(object));
                    // Indexing an empty array throws, and the catch below then returns the item
                    // without this track.
                    if (!trackInfo.Equals(null) && !trackInfo[0].Equals(null))
                    {
                        // The as-cast yields null when the first entry is not a JSON object.
                        Dictionary<string, object> track = trackInfo[0] as Dictionary<string, object>;
                        if (track == null)
                        {
                            return downloadItem;
                        }
                        if (track.ContainsKey("track_id"))
                        {
                            // A JSON null value stays null here instead of becoming a string.
                            videoInfo.VideoId = track["track_id"]?.ToString();
                        }
                        if (track.ContainsKey("title"))
                        {
                            videoInfo.Title = track["title"]?.ToString();
                        }
                        if (track.ContainsKey("duration"))
                        {
                            // A comma is turned into a dot before the invariant parse, so "215,5"
                            // reads as 215.5. If parsing fails, duration stays 0 and so Duration
                            // becomes 0.
                            double.TryParse(track["duration"]?.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var duration);
                            // Math.Round rounds halves to even, so 215.5 gives 216 but 214.5 gives
                            // 214.
                            videoInfo.Duration = (uint)Math.Round(duration);
                        }
                        // Every non-empty value in the file object becomes one stream; the keys
                        // are not kept.
                        if (track.ContainsKey("file") && track["file"] != null && track["file"] is Dictionary<string, object> files)
                        {
                            foreach (KeyValuePair<string, object> keyValuePair in files)
                            {
                                if (!string.IsNullOrEmpty(keyValuePair.Value?.ToString()))
                                {
                                    // Every stream gets the same fixed Itag of 140, a FileSize of
                                    // 0 and Adaptive false, whatever its key.
                                    videoInfo.FormatsData.Add(new VideoStreamInfo {
                                        Url = keyValuePair.Value.ToString(),
                                        FileSize = 0uL,
                                        Itag = 140u,
                                        Adaptive = false
                                    });
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // A parse that throws partway adds no half-filled track, as the returns above.
                    return downloadItem;
                }
                // Reached only when the try completes, so the track is added whole and then linked
                // back to its container.
                downloadItem.Items.Add(videoInfo);
                videoInfo.Container = downloadItem;
            }
            // album
            else if (IsAlbumUrl(url))
            {
                // The cover and artist go into locals, because no VideoInfo exists yet while
                // scanning and every track of the album shares them.
                string[] lines = GetPageLines(url);
                if (lines.Length < 1)
                {
                    return downloadItem;
                }
                try
                {
                    string coverUrl = string.Empty;
                    string artist = string.Empty;
                    string trackInfoJson = string.Empty;
                    foreach (string line in lines)
                    {
                        if (line.Contains("<title>"))
                        {
                            Match match = Regex.Match(line, "<title>(.*)</title>");
                            if (match.Success)
                            {
                                itemTitle = match.Groups[1].ToString();
                                if (itemTitle.Contains(" |"))
                                {
                                    itemTitle = itemTitle.Substring(0, itemTitle.LastIndexOf(" |", StringComparison.Ordinal));
                                }
                            }
                        }
                        else if (line.Contains("og:image"))
                        {
                            Match match = Regex.Match(line, "content=\"(.*)\"");
                            if (match.Success)
                            {
                                coverUrl = match.Groups[1].ToString();
                            }
                        }
                        else if (line.Contains("og:site_name"))
                        {
                            Match match = Regex.Match(line, "content=\"(.*)\"");
                            if (match.Success)
                            {
                                artist = match.Groups[1].ToString();
                            }
                        }
                        else if (line.Contains("trackinfo:"))
                        {
                            Match match = Regex.Match(line, "trackinfo:(?:\\s+)?(.*),");
                            if (match.Success)
                            {
                                trackInfoJson = match.Groups[1].ToString();
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(trackInfoJson))
                    {
                        return downloadItem;
                    }
                    dynamic trackInfo = new JavaScriptSerializer().Deserialize(trackInfoJson, typeof(object));
                    // Entries that are null or not JSON objects are skipped, so the track count
                    // can be smaller than the array length.
                    if (!trackInfo.Equals(null))
                    {
                        foreach (dynamic entry in trackInfo)
                        {
                            if (entry == null || !(entry is Dictionary<string, object>))
                            {
                                continue;
                            }
                            VideoInfo videoInfo = new VideoInfo {
                                PreviewUrl = coverUrl,
                                Author = artist,
                                Description = string.Empty,
                                Tags = new List<string>(),
                                Tts = new Dictionary<string, string>()
                            };
                            Dictionary<string, object> track = (Dictionary<string, object>)entry;
                            if (track.ContainsKey("title_link"))
                            {
                                videoInfo.InitialUrl = $"https://{new Uri(url).Host}{track["title_link"]}";
                            }
                            if (track.ContainsKey("track_id"))
                            {
                                videoInfo.VideoId = track["track_id"]?.ToString();
                            }
                            if (track.ContainsKey("title"))
                            {
                                videoInfo.Title = track["title"]?.ToString();
                            }
                            if (track.ContainsKey("duration"))
                            {
                                double.TryParse(track["duration"]?.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var duration);
                                videoInfo.Duration = (uint)Math.Round(duration);
                            }
                            if (track.ContainsKey("file") && track["file"] != null && track["file"] is Dictionary<string, object> files)
                            {
                                foreach (KeyValuePair<string, object> item in files)
                                {
                                    if (!string.IsNullOrEmpty(item.Value?.ToString()))
                                    {
                                        videoInfo.FormatsData.Add(new VideoStreamInfo {
                                            Url = item.Value.ToString(),
                                            FileSize = 0uL,
                                            Itag = 140u,
                                            Adaptive = false
                                        });
                                    }
                                }
                            }
                            // Tracks are added as they are parsed, so if a later entry throws, the
                            // ones already added are kept and the empty catch falls through to the
                            // final assignments.
                            downloadItem.Items.Add(videoInfo);
                            videoInfo.Container = downloadItem;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // These run after a completed branch or when neither pattern matched; the latter gives
            // an item with no tracks and an empty title.
            downloadItem.ItemType = typeof(BandcampExtractor);
            downloadItem.ItemTitle = itemTitle;
            // Taken from Items.Count, so it is 0 when no track was added.
            downloadItem.TotalCount = downloadItem.Items.Count;
            return downloadItem;
        }
        /// <summary>
        /// Splits on '\n' only, so a "\r" stays at the end of each line, and a page with no newline
        /// gives an empty array just like an empty page.
        /// </summary>
        private string[] GetPageLines(string url)
        {
            string[] result = new string[0];
            string page = GetPageContent(url);
            if (!string.IsNullOrEmpty(page) && page.Contains('\n'))
            {
                result = page.Split('\n');
            }
            return result;
        }
    }
}
