using System.Linq;
using Extractors;
using LocalWeb;
using Xunit;

namespace Extractors.Tests
{
    public class DiscoveryExtractorTests
    {
        private const string PageUrl = "https://www.discovery.com/tv-shows/deep-sea/videos/first-dive";
        private const string TokenUrl = "https://www.discovery.com/anonymous?authRel=authorization&client_id=client7&redirectUri=https://fusion.ddmcdn.com/app/mercury-sdk/180/redirectHandler.html?https://www.discovery.com";

        private static void RegisterPage(LocalWebServer web)
        {
            web.Register(PageUrl, "<html>\n<script>document.addEventListener(\"DOMContentLoaded\", start); window.__reactTransmitPacket = "
                + "{\"layout\":{\"contentBlocks\":[{\"type\":\"hero\"},{\"type\":\"video\",\"content\":{\"items\":[{\"id\":\"vid42\",\"name\":\"First dive\","
                + "\"description\":{\"standard\":\"Down we go\"},\"duration\":100,\"show\":{\"name\":\"Deep Sea\"}}]}}]},"
                + "\"application\":{\"apiClientId\":\"client7\"}};</script>\n</html>");
        }

        [Fact]
        public void Extract_FollowsConfigTokenStreamRecordAndManifest()
        {
            using (var web = new LocalWebServer())
            {
                RegisterPage(web);
                web.Register(TokenUrl, "{\"access_token\":\"tok123\"}", "application/json");
                web.Register("https://api.discovery.com/v1/streaming/video/vid42",
                    "{\"streamUrl\":\"https://content.dsc.com/master.m3u8\",\"captions\":["
                    + "{\"fileUrl\":\"https://content.dsc.com/en.vtt\",\"fileType\":\"text/vtt\",\"fileLang\":\"en\"},"
                    + "{\"fileUrl\":\"https://content.dsc.com/en2.vtt\",\"fileType\":\"text/vtt\",\"fileLang\":\"en\"},"
                    + "{\"fileUrl\":\"https://content.dsc.com/fr.srt\",\"fileType\":\"srt\",\"fileLang\":\"fr\"},"
                    + "{\"fileUrl\":\"https://content.dsc.com/de.xml\",\"fileType\":\"dfxp\",\"fileLang\":\"de\"}]}",
                    "application/json");
                web.Register("https://content.dsc.com/master.m3u8", string.Join("\r\n",
                    "#EXTM3U",
                    "#EXT-X-MEDIA:TYPE=SUBTITLES,GROUP-ID=\"subs\",NAME=\"English\",URI=\"https://content.dsc.com/subs/en.m3u8\"",
                    "#EXT-X-STREAM-INF:BANDWIDTH=800000,CODECS=\"avc1.4D401E,mp4a.40.2\",RESOLUTION=640x360,FRAME-RATE=29.97",
                    "https://content.dsc.com/360.m3u8",
                    "#EXT-X-STREAM-INF:BANDWIDTH=1200000,RESOLUTION=854x480",
                    "https://content.dsc.com/480.m3u8",
                    "#EXT-X-STREAM-INF:BANDWIDTH=1600000,RESOLUTION=960x540",
                    "https://content.dsc.com/540.m3u8",
                    "#EXT-X-STREAM-INF:BANDWIDTH=3200000,RESOLUTION=1280x720",
                    "https://content.dsc.com/720.m3u8"));
                web.Register("https://content.dsc.com/360.m3u8", "#EXTM3U\n#EXTINF:4,\nseg0.ts\n#EXTINF:4,\nhttps://cdn.dsc.com/seg1.ts\n#EXT-X-ENDLIST\n");
                web.Register("https://content.dsc.com/en.vtt", "WEBVTT\n\n00:01.000 --> 00:02.000\nHello\n");
                web.Register("https://content.dsc.com/fr.srt", "1\n00:00:01,000 --> 00:00:02,000\nBonjour\n");

                var item = new DiscoveryExtractor().Extract(PageUrl);

                Assert.Equal("First dive", item.ItemTitle);
                var video = Assert.Single(item.Items);
                Assert.Equal("vid42", video.VideoId);
                Assert.Equal("Down we go", video.Description);
                Assert.Equal("Deep Sea", video.Author);
                Assert.Equal(100u, video.Duration);
                Assert.Equal("Bearer tok123", web.Requests.Single(r => r.Url.Contains("/streaming/")).Headers["Authorization"]);

                // 480 and 540 share itag 35 and the taller one stays.
                var streams = video.FormatsData.OrderBy(f => f.Itag).ToList();
                Assert.Equal(new[] { 18u, 22u, 35u }, streams.Select(f => f.Itag));
                var tall = (HlsVariant)streams[2].HlsContainer;
                Assert.Equal(540, tall.Height);
                Assert.Equal("https://content.dsc.com/540.m3u8", tall.ChunksUrl);
                Assert.Equal(200000uL * 100, streams[2].FileSize);
                Assert.All(streams, f => Assert.True(f.IsHls));

                var low = (HlsVariant)streams[0].HlsContainer;
                Assert.Equal("avc1.4d401e,mp4a.40.2", low.Codecs);
                Assert.Equal(29.97, low.FrameRate);
                Assert.Equal(new[] { "https://content.dsc.com/seg0.ts", "https://cdn.dsc.com/seg1.ts" }, low.Chunks);
                Assert.Empty(streams[1].HlsContainer.Chunks);

                Assert.Equal(new[] { "en", "fr" }, video.Tts.Keys.OrderBy(k => k));
                Assert.Contains("Hello", video.Tts["en"]);
            }
        }

        [Fact]
        public void Extract_FailedTokenFetch_GivesNull()
        {
            using (var web = new LocalWebServer())
            {
                RegisterPage(web);

                Assert.Null(new DiscoveryExtractor().Extract(PageUrl));
                Assert.DoesNotContain(web.Requests, r => r.Url.Contains("api.discovery.com"));
            }
        }
    }
}
