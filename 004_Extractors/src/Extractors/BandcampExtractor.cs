using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Globalization;
namespace Extractors {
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
                // This matches album pages and the artist-wide releases page. The title group is
                // absent for releases.
                return @"https?://(?:[^/]+\.bandcamp\.com|rx-tx\.org)/(?:album/(?<title>[^/?#&]+)|releases)";
            }
        }
        public override bool IsTrackUrl(string url)
        {
            return Regex.IsMatch(url, TrackUrlPattern);
        }
        public override bool IsAlbumUrl(string url)
        {
            return Regex.IsMatch(url, AlbumUrlPattern);
        }
        public override DownloadItem Extract(string url)
        {
            // Early returns hand back this item with only the initial URL set. ItemType, ItemTitle
            // and TotalCount stay at their defaults.
            DownloadItem downloadItem = new DownloadItem {
                IndivisibleItemInitialUrl = url
            };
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
                string[] array = GetPageLines(url);
                if (array.Length < 1)
                {
                    return downloadItem;
                }
                try
                {
                    string text = string.Empty;
                    string[] array2 = array;
                    foreach (string text2 in array2)
                    {
                        // The checks are exclusive per line, so a line holding both a title and a
                        // meta tag only feeds the title. A later matching line overwrites an
                        // earlier value.
                        if (text2.Contains("<title>"))
                        {
                            Match match = Regex.Match(text2, "<title>(.*)</title>");
                            if (match.Success)
                            {
                                itemTitle = match.Groups[1].ToString();
                                // Only the text before the last " |" is kept. For example, "Song |
                                // Artist" becomes "Song", and "A | B | C" becomes "A | B".
                                if (itemTitle.Contains(" |"))
                                {
                                    itemTitle = itemTitle.Substring(0, itemTitle.LastIndexOf(" |", StringComparison.Ordinal));
                                }
                            }
                        }
                        else if (text2.Contains("og:image"))
                        {
                            // The greedy capture runs to the last quote on the line. Any
                            // attributes after content on the same line end up in the value.
                            Match match2 = Regex.Match(text2, "content=\"(.*)\"");
                            if (match2.Success)
                            {
                                videoInfo.PreviewUrl = match2.Groups[1].ToString();
                            }
                        }
                        else if (text2.Contains("og:site_name"))
                        {
                            Match match3 = Regex.Match(text2, "content=\"(.*)\"");
                            if (match3.Success)
                            {
                                videoInfo.Author = match3.Groups[1].ToString();
                            }
                        }
                        else if (text2.Contains("trackinfo:"))
                        {
                            // The greedy capture runs to the last comma on the line, so this only
                            // works when the whole trackinfo array sits on one line and is
                            // followed by a comma there.
                            Match match4 = Regex.Match(text2, "trackinfo:(?:\\s+)?(.*),");
                            if (match4.Success)
                            {
                                text = match4.Groups[1].ToString();
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(text))
                    {
                        return downloadItem;
                    }
                    dynamic obj = new JavaScriptSerializer().Deserialize(text, typeof(object));
                    // A track page is expected to hold a one-element array, and only the first
                    // entry is read.
                    if (!obj.Equals(null) && !obj[0].Equals(null))
                    {
                        Dictionary<string, object> dictionary = obj[0] as Dictionary<string, object>;
                        if (dictionary == null)
                        {
                            return downloadItem;
                        }
                        if (dictionary.ContainsKey("track_id"))
                        {
                            videoInfo.VideoId = dictionary["track_id"]?.ToString();
                        }
                        if (dictionary.ContainsKey("title"))
                        {
                            videoInfo.Title = dictionary["title"]?.ToString();
                        }
                        if (dictionary.ContainsKey("duration"))
                        {
                            // A comma is turned into a dot before the invariant parse, so "215,5"
                            // reads as 215.5. If parsing fails, result stays 0 and the duration
                            // becomes 0.
                            bool flag = double.TryParse(dictionary["duration"]?.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var result);
                            // Math.Round rounds halves to even, so 215.5 becomes 216, 214.5
                            // becomes 214, and 215.3 becomes 215.
                            videoInfo.Duration = (uint)Math.Round(result);
                        }
                        // Every non-empty value in the file map becomes its own stream, in the
                        // dictionary's order. All of them get the same fixed itag and a zero size.
                        if (dictionary.ContainsKey("file") && dictionary["file"] != null && dictionary["file"] is Dictionary<string, object> dictionary2)
                        {
                            foreach (KeyValuePair<string, object> keyValuePair in dictionary2)
                            {
                                if (!string.IsNullOrEmpty(keyValuePair.Value?.ToString()))
                                {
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
                downloadItem.Items.Add(videoInfo);
                // The back reference to the owning download item is set on every track, for both
                // single tracks and albums.
                videoInfo.Container = downloadItem;
            }
            // album
            else if (IsAlbumUrl(url))
            {
                string[] array3 = GetPageLines(url);
                if (array3.Length < 1)
                {
                    return downloadItem;
                }
                try
                {
                    string text3 = string.Empty;
                    string text4 = string.Empty;
                    string text5 = string.Empty;
                    string[] array4 = array3;
                    foreach (string text6 in array4)
                    {
                        if (text6.Contains("<title>"))
                        {
                            Match match5 = Regex.Match(text6, "<title>(.*)</title>");
                            if (match5.Success)
                            {
                                itemTitle = match5.Groups[1].ToString();
                                if (itemTitle.Contains(" |"))
                                {
                                    itemTitle = itemTitle.Substring(0, itemTitle.LastIndexOf(" |", StringComparison.Ordinal));
                                }
                            }
                        }
                        else if (text6.Contains("og:image"))
                        {
                            Match match6 = Regex.Match(text6, "content=\"(.*)\"");
                            if (match6.Success)
                            {
                                text3 = match6.Groups[1].ToString();
                            }
                        }
                        else if (text6.Contains("og:site_name"))
                        {
                            Match match7 = Regex.Match(text6, "content=\"(.*)\"");
                            if (match7.Success)
                            {
                                text4 = match7.Groups[1].ToString();
                            }
                        }
                        else if (text6.Contains("trackinfo:"))
                        {
                            Match match8 = Regex.Match(text6, "trackinfo:(?:\\s+)?(.*),");
                            if (match8.Success)
                            {
                                text5 = match8.Groups[1].ToString();
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(text5))
                    {
                        return downloadItem;
                    }
                    dynamic obj2 = new JavaScriptSerializer().Deserialize(text5, typeof(object));
                    if (!obj2.Equals(null))
                    {
                        // Each trackinfo entry becomes one VideoInfo. Cover and artist come from
                        // the album page and are shared by every track.
                        foreach (dynamic obj3 in obj2)
                        {
                            // Null or non-object entries are skipped, so the album can end up with
                            // fewer items than trackinfo holds.
                            if (obj3 == null || !(obj3 is Dictionary<string, object>))
                            {
                                continue;
                            }
                            VideoInfo videoInfo = new VideoInfo {
                                PreviewUrl = text3,
                                Author = text4,
                                Description = string.Empty,
                                Tags = new List<string>(),
                                Tts = new Dictionary<string, string>()
                            };
                            Dictionary<string, object> dictionary3 = (Dictionary<string, object>)obj3;
                            if (dictionary3.ContainsKey("title_link"))
                            {
                                videoInfo.InitialUrl = $"https://{new Uri(url).Host}{dictionary3["title_link"]}";
                            }
                            if (dictionary3.ContainsKey("track_id"))
                            {
                                videoInfo.VideoId = dictionary3["track_id"]?.ToString();
                            }
                            if (dictionary3.ContainsKey("title"))
                            {
                                videoInfo.Title = dictionary3["title"]?.ToString();
                            }
                            if (dictionary3.ContainsKey("duration"))
                            {
                                bool flag2 = double.TryParse(dictionary3["duration"]?.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var result2);
                                videoInfo.Duration = (uint)Math.Round(result2);
                            }
                            if (dictionary3.ContainsKey("file") && dictionary3["file"] != null && dictionary3["file"] is Dictionary<string, object> dictionary4)
                            {
                                foreach (KeyValuePair<string, object> item in dictionary4)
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
                            downloadItem.Items.Add(videoInfo);
                            videoInfo.Container = downloadItem;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // ItemType is only set on this path, not on the early returns above.
            downloadItem.ItemType = typeof(BandcampExtractor);
            downloadItem.ItemTitle = itemTitle;
            // The count reflects only tracks actually added. It can be 0 when the page held no
            // usable track data.
            downloadItem.TotalCount = downloadItem.Items.Count;
            return downloadItem;
        }
        private string[] GetPageLines(string url)
        {
            string[] result = new string[0];
            string text = GetPageContent(url);
            // Content with no newline at all yields an empty array, and Extract then returns the
            // bare item with no tracks.
            if (!string.IsNullOrEmpty(text) && text.Contains('\n'))
            {
                result = text.Split('\n');
            }
            return result;
        }
    }
}
