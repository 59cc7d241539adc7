/*
 * Builds a DownloadItem holding one VideoInfo for a video page URL. It reads the page lines, takes
 * JSON from the first line that mentions "window.initials" via ExtractJson, and deserializes it
 * into nested dictionaries. Title, thumbnail, duration, stream links, author and category names
 * are then copied from its "videoModel" entry. Each stream's height label is mapped to the itag of
 * the nearest height in QualityByHeight. Early exits return the item with no videos, but once JSON
 * is found the video is always attached, even if reading the fields throws.
 */
using System.Linq;

namespace Extractors
{
    public partial class XHamsterExtractor : ExtractorBase
    {
        public override DownloadItem ExtractVideo(string url)
        {
            // The URL is set before any early return, so even an empty result still says which
            // page it came from.
            DownloadItem result = new DownloadItem() { IndivisibleItemInitialUrl = url };
            VideoInfo video = new VideoInfo()
            {
                InitialUrl = url,
                VideoId = GetVideoId(url),
                Tags = new System.Collections.Generic.List<string>(),
                Tts = new System.Collections.Generic.Dictionary<string, string>()
            };
            // Without a video id the page is never fetched; the result has no items and TotalCount
            // is not set.
            if (string.IsNullOrEmpty(video.VideoId))
            {
                return result;
            }
            string[] lines = GetPageLines(url);
            if (lines.Length < 1)
            {
                return result;
            }
            string json = string.Empty;
            // Only the first matching line is used; later lines that mention "window.initials" are
            // ignored because of the break.
            foreach (string line in lines)
            {
                if (line.Contains("window.initials"))
                {
                    json = ExtractJson(line);
                    break;
                }
            }
            if (string.IsNullOrEmpty(json))
            {
                return result;
            }
            // Any exception while reading the fields is swallowed, so whatever was filled in
            // before it stays, and the video is still returned below.
            try
            {
                // Deserializing to object gives dictionaries for JSON objects, which is why
                // ContainsKey and string indexers work on the dynamic values below.
                dynamic data = (new System.Web.Script.Serialization.JavaScriptSerializer()).Deserialize(json, typeof(object));
                if (!data.Equals(null) && data.ContainsKey("videoModel"))
                {
                    if (data["videoModel"].ContainsKey("title"))
                    {
                        video.Title = data["videoModel"]["title"] == null ? null : data["videoModel"]["title"].ToString();
                    }
                    if (data["videoModel"].ContainsKey("thumbURL"))
                    {
                        video.PreviewUrl = data["videoModel"]["thumbURL"] == null ? null : data["videoModel"]["thumbURL"].ToString();
                    }
                    if (data["videoModel"].ContainsKey("duration"))
                    {
                        uint duration;
                        // A value that does not parse as an unsigned integer, such as null or
                        // "12.5", leaves duration at 0.
                        uint.TryParse(data["videoModel"]["duration"] == null ? null : data["videoModel"]["duration"].ToString() as string, out duration);
                        video.Duration = duration;
                    }
                    // "download" sources take precedence; "mp4" is read only when "download" is
                    // absent or null. Download entries are objects carrying a "link", while mp4
                    // entries map the label straight to the URL string.
                    if (data["videoModel"].ContainsKey("sources") && data["videoModel"]["sources"].ContainsKey("download") && data["videoModel"]["sources"]["download"] != null)
                    {
                        foreach (var item in data["videoModel"]["sources"]["download"])
                        {
                            if (!item.Value.ContainsKey("link"))
                            {
                                continue;
                            }
                            string link = item.Value["link"] == null ? null : item.Value["link"].ToString();
                            if (!string.IsNullOrEmpty(link))
                            {
                                // The key must start with digits followed by "p", so "720p" gives
                                // 720, while a label such as "auto" does not match and the link is
                                // skipped.
                                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(item.Key.ToString(), @"(^\d+)p");
                                if (match.Success)
                                {
                                    int quality;
                                    int.TryParse(match.Groups[1].Value, out quality);
                                    // Picks the table entry whose height is closest to the label.
                                    // For example, with heights 480 and 720, a "540p" label is 60
                                    // from 480 and 180 from 720, so it gets the itag for 480. On a
                                    // tie, the entry enumerated first wins, because OrderBy keeps
                                    // the original order.
                                    uint itag = QualityByHeight.OrderBy(pair => System.Math.Abs(pair.Key - quality)).First().Value;
                                    video.FormatsData.Add(new VideoStreamInfo()
                                    {
                                        Url = link,
                                        FileSize = 0,
                                        Itag = itag,
                                        Adaptive = false
                                    });
                                }
                            }
                        }
                    }
                    else if (data["videoModel"].ContainsKey("sources") && data["videoModel"]["sources"].ContainsKey("mp4") && data["videoModel"]["sources"]["mp4"] != null)
                    {
                        foreach (var item in data["videoModel"]["sources"]["mp4"])
                        {
                            // Unlike the download branch, the value here is the link itself rather
                            // than an object holding one.
                            string link = item.Value == null ? null : item.Value.ToString();
                            if (!string.IsNullOrEmpty(link))
                            {
                                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(item.Key.ToString(), @"(^\d+)p");
                                if (match.Success)
                                {
                                    int quality;
                                    int.TryParse(match.Groups[1].Value, out quality);
                                    uint itag = QualityByHeight.OrderBy(pair => System.Math.Abs(pair.Key - quality)).First().Value;
                                    video.FormatsData.Add(new VideoStreamInfo()
                                    {
                                        Url = item.Value == null ? null : item.Value.ToString(),
                                        FileSize = 0,
                                        Itag = itag,
                                        Adaptive = false
                                    });
                                }
                            }
                        }
                    }
                    if (data["videoModel"].ContainsKey("author") && data["videoModel"]["author"].ContainsKey("name"))
                    {
                        video.Author = data["videoModel"]["author"]["name"] == null ? null : data["videoModel"]["author"]["name"].ToString();
                    }
                    if (data["videoModel"].ContainsKey("categories") && data["videoModel"]["categories"] != null)
                    {
                        foreach (var item in data["videoModel"]["categories"])
                        {
                            // Null categories are skipped, but a category whose name is null still
                            // adds a null tag.
                            if (item != null && item.ContainsKey("name"))
                            {
                                video.Tags.Add(item["name"] == null ? null : item["name"].ToString());
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // These fields are set even when parsing failed, so a page with JSON always yields a
            // count of 1 and one video.
            result.ItemType = typeof(XHamsterExtractor);
            result.TotalCount = 1;
            result.ItemTitle = video.Title;
            result.Items.Add(video);
            // Sets a back-reference so the video can reach the DownloadItem that contains it.
            video.Container = result;
            return result;
        }
    }
}
