/*
 * Extracts one video from the Discovery family of TV sites into a DownloadItem holding a single
 * VideoInfo. Extract first reads the page and takes the JSON assigned to
 * window.__reactTransmitPacket for metadata and an API client id. It then exchanges that id for an
 * anonymous access token, and uses the token to ask the streaming API for an HLS playlist URL and
 * caption files. ParseHlsManifest turns the playlist into variants, one per itag, choosing each
 * itag by nearest height in heightToItag. Each stage needs the one before it, and Extract returns
 * null when a required value is missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace Extractors
{
    public class DiscoveryExtractor : ExtractorBase
    {
        /// <summary>
        /// Maps frame heights to itag values. ParseHlsManifest picks the key nearest a variant's
        /// height. For example, a height of 600 is 60 from 540 and 120 from 720, so it gets 35; a
        /// variant with no resolution keeps height 0 and gets 18.
        /// </summary>
        private readonly Dictionary<int, uint> heightToItag = new Dictionary<int, uint>()
        {
            { 0, 18 },
            { 144, 17 },
            { 240, 18 },
            { 270, 18 },
            { 360, 18 },
            { 380, 18 },
            { 480, 35 },
            { 540, 35 },
            { 720, 22 },
            { 1080, 37 },
            { 3072, 38 }
        };

		public DiscoveryExtractor()
        {

        }

		/// <summary>
		/// Matches the listed network domains plus the watch.* subdomains, then
		/// /tv-shows/&lt;show&gt;/videos/ or /full-episodes/&lt;id&gt;. Extract does not read the
		/// named groups; the video id comes from the page JSON instead.
		/// </summary>
		protected override string ValidUrlPattern
		{
			get { return @"(?x)https?://(?<site>(?:(?:www|go)\.)?discovery|(?:www\.)?(?:investigationdiscovery|discoverylife|animalplanet|ahctv|destinationamerica|sciencechannel|tlc|velocity)|watch\.(?:hgtv|foodnetwork|travelchannel|diynetwork|cookingchanneltv|motortrend))\.com/tv-shows/(?<show_slug>[^/]+)/(?:video|full-episode)s/(?<id>[^./?#]+)"; }
		}

		public override bool IsSuitableUrl(string url)
		{
			return (Regex.IsMatch(url, this.ValidUrlPattern));
		}

		/// <summary>
		/// Each matched URL yields exactly one video, so playlists are never offered.
		/// </summary>
		public override bool SupportsPlaylists(string url)
		{
            return false;
		}

		/// <summary>
		/// Returns null when the page, config JSON, token, stream data or manifest cannot be read.
		/// It returns the bare, empty item when no line contains DOMContentLoaded.
		/// </summary>
		public override DownloadItem Extract(string url)
		{
            DownloadItem item = new DownloadItem
            {
                IndivisibleItemInitialUrl = url
            };

            VideoInfo videoInfo = new VideoInfo
            {
                InitialUrl = url,
                Tags = new List<string>(),
                Tts = new Dictionary<string, string>(),
            };

            // GetPageLines returns an empty array when the page has no newline, so a single-line
            // page ends here with null.
            string[] lines = GetPageLines(url);
            if (lines.Length < 1)
                return null;

            string configstring = string.Empty;
            foreach (string line in lines)
            {
                // Only the first line mentioning DOMContentLoaded is examined. If the packet regex
                // fails on that line, extraction stops rather than trying later lines.
                if (line.Contains("DOMContentLoaded"))
                {
                    // The lazy match up to the first "});" captures the object literal, which
                    // JavaScriptSerializer then parses as a Dictionary tree.
                    Match pageconfig = Regex.Match(line, @"window\.__reactTransmitPacket\s*=\s*(?<json>\{.+?\});");
                    if (!pageconfig.Success)
                        return null;
                    configstring = pageconfig.Groups["json"].Value;
                    break;
                }
            }

            if (string.IsNullOrEmpty(configstring))
                return item;

            string apiClientId = string.Empty;
            // Exceptions thrown inside this block are swallowed. Any fields set before the failure
            // are kept, and the VideoId and client id check that follows decides whether to go on.
            try
            {
                Dictionary<string, object> config_pairs;
                if ((config_pairs = new JavaScriptSerializer().Deserialize(configstring, typeof(object)) as Dictionary<string, object>) == null || !config_pairs.ContainsKey("layout"))
                    return null;

                Dictionary<string, object> layout_pairs;
                if ((layout_pairs = config_pairs["layout"] as Dictionary<string, object>) == null)
                    return null;

                if (!config_pairs.ContainsKey("application"))
                    return null;
                
                Dictionary<string, object> application_pairs;
                if ((application_pairs = config_pairs["application"] as Dictionary<string, object>) == null || !application_pairs.ContainsKey("apiClientId"))
                    return null;

                string api_clientid;
                if ((api_clientid = application_pairs["apiClientId"] as string) == null || string.IsNullOrEmpty(api_clientid))
                    return null;

                apiClientId = api_clientid;

                IEnumerable<object> content_blocks;
                if (!layout_pairs.ContainsKey("contentBlocks") || (content_blocks = (layout_pairs["contentBlocks"] as System.Collections.IEnumerable)?.Cast<object>()) == null)
                    return null;
                
                Dictionary<string, object> item_videoparameters;
                // Takes the first content block whose "type" is exactly "video". Only its first
                // item is read below.
                if ((item_videoparameters = content_blocks.OfType<Dictionary<string, object>>().FirstOrDefault(video => { if (video.ContainsKey("type")) { string t; if ((t = video["type"] as string) != null) { if (!string.IsNullOrEmpty(t)) { return t.Equals("video"); } } } return false; })) == null)
                    return null;

                Dictionary<string, object> content;
                if (!item_videoparameters.ContainsKey("content") || (content = item_videoparameters["content"] as Dictionary<string, object>) == null || !content.ContainsKey("items"))
                    return null;
                
                IEnumerable<object> items;
                if ((items = (content["items"] as System.Collections.IEnumerable)?.Cast<object>()) == null)
                    return null;

                Dictionary<string, object> video_item;
                if ((video_item = items.OfType<Dictionary<string, object>>().FirstOrDefault()) == null)
                    return null;

                if (video_item.ContainsKey("id"))
                {
                    string id;
                    if ((id = video_item["id"] as string) != null && !string.IsNullOrEmpty(id))
                    {
                        videoInfo.VideoId = id;
                    }
                }

                if (video_item.ContainsKey("name"))
                {
                    string name;
                    if ((name = video_item["name"] as string) != null && !string.IsNullOrEmpty(name))
                    {
                        videoInfo.Title = name;
                    }
                }

                Dictionary<string, object> item_description;
                // The "standard" description is preferred. "detailed" is used only when "standard"
                // is absent, empty or not a string.
                if (video_item.ContainsKey("description") && (item_description = video_item["description"] as Dictionary<string, object>) != null)
                {
                    string stand;
                    if (item_description.ContainsKey("standard") && (stand = item_description["standard"] as string) != null && !string.IsNullOrEmpty(stand))
                    {
                        videoInfo.Description = stand;
                    }
                    else if (item_description.ContainsKey("detailed"))
                    {
                        string detail;
                        if ((detail = item_description["detailed"] as string) != null && !string.IsNullOrEmpty(detail))
                        {
                            videoInfo.Description = detail;
                        }
                    }
                }

                Dictionary<string, object> item_thumbparameters;
                IEnumerable<object> links_representations;
                if (video_item.ContainsKey("image") && (item_thumbparameters = video_item["image"] as Dictionary<string, object>) != null)
                {
                    if (
                        item_thumbparameters.ContainsKey("links") &&
                        (links_representations = (item_thumbparameters["links"] as System.Collections.IEnumerable)?.Cast<object>()) != null)
                    {
                        string wide_representation;
                        // Picks the first link whose rel is "16x9" and whose href is non-empty.
                        // The href holds a {width} placeholder, filled with 320 below.
                        wide_representation = links_representations.OfType<Dictionary<string, object>>().Where(thumb => { if (thumb.ContainsKey("href") && thumb.ContainsKey("rel")) { string h, r; if ((h = thumb["href"] as string) != null && !string.IsNullOrEmpty(h) && (r = thumb["rel"] as string) != null && !string.IsNullOrEmpty(r)) { return r.Equals("16x9"); } } return false; }).Select(thumb => thumb["href"] as string).FirstOrDefault();

                        if (!string.IsNullOrEmpty(wide_representation))
                            videoInfo.PreviewUrl = wide_representation.Replace("{width}", "320");
                    }
                }

                if (video_item.ContainsKey("duration"))
                {
                    uint duration;
                    // The value is converted through ToString, so a fractional or negative
                    // duration such as "12.5" fails TryParse and Duration stays unset. FileSize
                    // below then multiplies by that unset value.
                    if (uint.TryParse(video_item["duration"]?.ToString(), out duration))
                    {
                        videoInfo.Duration = duration;
                    }
                }

                Dictionary<string, object> show_pairs;
                if (video_item.ContainsKey("show") && (show_pairs = video_item["show"] as Dictionary<string, object>) != null)
                {
                    if (show_pairs.ContainsKey("name"))
                    {
                        string author;
                        if ((author = show_pairs["name"] as string) != null && !string.IsNullOrEmpty(author))
                        {
                            videoInfo.Author = author;
                        }
                    }
                }
            }
            catch (Exception) { }

            // Both values come from the page JSON and are required for the token and streaming
            // requests that follow.
            if (string.IsNullOrEmpty(videoInfo.VideoId) || string.IsNullOrEmpty(apiClientId))
                return null;

            // The token endpoint lives on the same host as the page, so each network site uses its
            // own host.
            string tokenHost = new Uri(url).Host;
            // An anonymous authorization request keyed by the page's apiClientId. Its JSON
            // response must carry an access_token.
            string tokenResponse = FetchString($@"https://{tokenHost}/anonymous?authRel=authorization&client_id={apiClientId}&redirectUri=https://fusion.ddmcdn.com/app/mercury-sdk/180/redirectHandler.html?https://{tokenHost}");
            if (string.IsNullOrEmpty(tokenResponse))
                return null;

            try
            {
                Dictionary<string, object> token_pairs;
                if ((token_pairs = new JavaScriptSerializer().Deserialize(tokenResponse, typeof(object)) as Dictionary<string, object>) == null)
                    return null;

                if (!token_pairs.ContainsKey("access_token"))
                    return null;

                string access_token;
                if ((access_token = token_pairs["access_token"] as string) == null || string.IsNullOrEmpty(access_token))
                    return null;

                // The token is passed to FetchString as a Bearer credential for the streaming API.
                // The response must contain a streamUrl pointing at an HLS master playlist.
                string videodata = FetchString($@"https://api.discovery.com/v1/streaming/video/{videoInfo.VideoId}", $"Bearer {access_token}");
                if (string.IsNullOrEmpty(videodata))
                    return null;

                Dictionary<string, object> stream_pairs;
                if ((stream_pairs = new JavaScriptSerializer().Deserialize(videodata, typeof(object)) as Dictionary<string, object>) == null)
                    return null;

                if (!stream_pairs.ContainsKey("streamUrl"))
                    return null;

                string streamurl;
                if ((streamurl = stream_pairs["streamUrl"] as string) == null || string.IsNullOrEmpty(streamurl))
                    return null;

                // An empty result covers an unreadable manifest, one with no STREAM-INF lines, and
                // any parse exception; all of these end extraction.
                var hlslist = ParseHlsManifest(streamurl).ToList();
                if (!hlslist.Any())
                    return null;

                foreach (HlsVariant hlscontainer in hlslist)
                {
                    // Every format shares the master playlist URL and tells formats apart by
                    // HlsContainer. FileSize is an estimate: duration in seconds times bandwidth
                    // in bytes per second. For example, 600 s at 5,000,000 bit/s gives 600 ×
                    // 625,000 = 375,000,000, and integer division drops any remainder.
                    videoInfo.FormatsData.Add(new VideoStreamInfo
                    {
                        Url = streamurl,
                        FileSize = videoInfo.Duration * (hlscontainer.Bandwidth / 8),
                        Itag = hlscontainer.Itag,
                        Adaptive = false,
                        IsHls = true,
                        HlsContainer = hlscontainer,
                    });
                }

                IEnumerable<object> captions;
                if (stream_pairs.ContainsKey("captions") && (captions = (stream_pairs["captions"] as System.Collections.IEnumerable)?.Cast<object>()) != null)
                {
                    // Keeps captions that have a non-empty fileUrl and a fileType containing "srt"
                    // or "vtt".
                    IEnumerable<Dictionary<string, object>> options_captions = captions.OfType<Dictionary<string, object>>().Where(video => { if (video.ContainsKey("fileUrl")) { string t; if ((t = video["fileUrl"] as string) != null) { return !string.IsNullOrEmpty(t); } } return false; }).ToList().Where(_ => { if (_.ContainsKey("fileType")) { string t; if ((t = _["fileType"] as string) != null) { if (!string.IsNullOrEmpty(t)) { return t.Contains("srt") || t.Contains("vtt"); } } } return false; });

                    foreach (var options in options_captions)
                    {
                        // Captions without a usable fileLang are grouped under "Unknown". Since
                        // only one caption is kept per locale, later unlabelled tracks are
                        // dropped.
                        string locale = "Unknown";
                        if (options.ContainsKey("fileLang"))
                        {
                            string lang;
                            if ((lang = options["fileLang"] as string) != null && !string.IsNullOrEmpty(lang))
                            {
                                locale = lang;
                            }
                        }

                        // The first caption for a locale wins, and its text is fetched now. A
                        // failed or empty fetch adds nothing, so a later caption with the same
                        // locale can still fill the slot.
                        if (!videoInfo.Tts.ContainsKey(locale))
                        {
                            string caption_content = FetchString(options["fileUrl"].ToString());
                            if (!string.IsNullOrEmpty(caption_content))
                            {
                                videoInfo.Tts.Add(locale, caption_content);
                            }
                        }
                    }
                }
            }
            catch (Exception) { return null; }

            // The item wraps the single VideoInfo, and Container links the video back to the item.
            item.ItemType = typeof(DiscoveryExtractor);
            item.TotalCount = 1;
            item.ItemTitle = videoInfo.Title;
            item.Items.Add(videoInfo);
            videoInfo.Container = item;

            return item;
		}

        /// <summary>
        /// Reads an HLS master playlist and keeps at most one variant per itag. When two variants
        /// share an itag, the taller one is kept; equal heights keep the first seen. Returns the
        /// dictionary's values, empty on any early exit.
        /// </summary>
        private IEnumerable<HlsVariant> ParseHlsManifest(string url)
        {
            var hls = new Dictionary<uint, HlsVariant>();
            if (string.IsNullOrEmpty(url))
                return hls.Values;

            string manifest = FetchString(url);
            if (string.IsNullOrEmpty(manifest))
                return hls.Values;
            try
            {
                // Removing carriage returns lets CRLF and LF playlists split into the same lines.
                string[] list = manifest.Replace("\r", "").Split('\n');

                if (!list.Any(_ => _.Contains("STREAM-INF")))
                    return hls.Values;

                // Index just past the last URL line assigned to a variant. Each STREAM-INF line
                // then takes the next unused URL line, keeping tags and URIs paired in order.
                int position_chunkinfo = 0;
	            foreach (string candidate in list)
	            {
		            HlsVariant hlscontainer = null;

                    if (candidate.StartsWith("#"))
                    {
                        if (candidate.Contains("STREAM-INF"))
                        {
                            // Lowercasing lets the attribute regexes match BANDWIDTH, CODECS and
                            // the rest in any case. It also means Codecs is stored lowercased.
                            var data = candidate.ToLower();

                            hlscontainer = new HlsVariant();
                            Match bwidth = Regex.Match(data, "bandwidth=(?<bandwidth>.*?)(?:,|$)");
                            if (bwidth.Success)
                            {
                                ulong abandwidth;
                                // A non-numeric bandwidth leaves 0, which makes the FileSize
                                // estimate in Extract 0.
                                ulong.TryParse(bwidth.Groups["bandwidth"].Value, out abandwidth);
                                hlscontainer.Bandwidth = abandwidth;
                            }
                            Match codcs = Regex.Match(data, "codecs=\"(?<codecs>.*?)\"");
                            if (codcs.Success)
                                hlscontainer.Codecs = codcs.Groups["codecs"].Value;

                            Match frate = Regex.Match(data, "frame-rate=(?<framerate>.*?)(?:,|$)");
                            if (frate.Success)
                            {
                                double aframerate;
                                // Commas are turned into dots and parsed with the invariant
                                // culture, so "29,97" and "29.97" both give 29.97 whatever the
                                // machine locale.
                                double.TryParse(frate.Groups["framerate"].Value.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out aframerate);
                                hlscontainer.FrameRate = aframerate;
                            }

                            // The height must be followed by a comma or the end of the line.
                            // Without a match, Width and Height stay at their defaults.
                            Match rsolution = Regex.Match(data, @"resolution=(?<width>\d+)x(?<height>\d+)(?:,|$)");
                            if (rsolution.Success)
                            {
                                int awidth;
                                int.TryParse(rsolution.Groups["width"].Value, out awidth);
                                int aheight;
                                int.TryParse(rsolution.Groups["height"].Value, out aheight);
                                hlscontainer.Width = awidth;
                                hlscontainer.Height = aheight;
                            }

                            //get chunk link
                            for (int d = position_chunkinfo; d < list.Length; d++)
                            {
                                // Only non-comment lines holding an absolute http(s) URL count.
                                // Relative URIs are skipped, so such a variant gets no ChunksUrl,
                                // and the scan can take a later variant's URL.
                                if (!list[d].StartsWith("#") && Regex.IsMatch(list[d], @"https?://[^\s]+"))
                                {
                                    hlscontainer.ChunksUrl = list[d];
                                    position_chunkinfo = ++d;
                                    break;
                                }
                            }

                            // Orders the table by distance from this height and takes the first
                            // entry, giving the nearest height's itag.
                            hlscontainer.Itag = heightToItag.OrderBy(_ => Math.Abs(hlscontainer.Height - _.Key)).First().Value;
                            
                            if (!hls.ContainsKey(hlscontainer.Itag))
                                hls.Add(hlscontainer.Itag, hlscontainer);
                            else if(hls.ContainsKey(hlscontainer.Itag))
                            {
                                if (hlscontainer.Height > hls[hlscontainer.Itag].Height)
                                    hls[hlscontainer.Itag] = hlscontainer;
                            }
                        }
                    }
	            }

                // One buffer is passed by reference to every LoadChunks call, so all variants
                // share the same array variable.
                byte[] buffer = new byte[0];
                foreach (HlsVariant hlscontainer in hls.Values)
                {
                    hlscontainer.LoadChunks(ref buffer);
                }
            }
            catch (Exception) { }

            // An exception after some variants were added still returns them.
            return hls.Values;
        }

        /// <summary>
        /// Splits the page on '\n' only. A page without any newline, or an empty page, gives an
        /// empty array.
        /// </summary>
        private string[] GetPageLines(string url)
        {
            string[] lines = new string[0];
            string page = FetchString(url);
            if (!string.IsNullOrEmpty(page))
            {
                if (page.Contains('\n'))
                    lines = page.Split('\n');
            }

            return lines;
        }
    }
}
