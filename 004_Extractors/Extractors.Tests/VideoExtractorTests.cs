using System.Linq;
using Extractors;
using LocalWeb;
using Xunit;

namespace Extractors.Tests
{
    public class DailymotionExtractorTests
    {
        [Fact]
        public void ExtractInfo_ReadsPageAndMetadata_WithNearestHeightItagsAndAutoSkipped()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://www.dailymotion.com/video/x7abc", "<html>\n<meta name=\"description\" content=\"A clip\" />\n</html>");
                web.Register("https://www.dailymotion.com/player/metadata/video/x7abc",
                    "{\"title\":\"Clip\",\"posters\":{\"120\":\"https://s.dm.com/120.jpg\",\"720\":\"https://s.dm.com/720.jpg\"},\"duration\":95,"
                    + "\"owner\":{\"screenname\":\"Owner\"},\"tags\":[\"news\",\"\"],\"qualities\":{"
                    + "\"auto\":[{\"type\":\"video/mp4\",\"url\":\"https://v.dm.com/auto.mp4\"}],"
                    + "\"380\":[{\"type\":\"video/mp4\",\"url\":\"https://v.dm.com/380.mp4\"}],"
                    + "\"700\":[{\"type\":\"application/x-mpegURL\",\"url\":\"https://v.dm.com/700.m3u8\"},{\"type\":\"video/mp4\",\"url\":\"https://v.dm.com/700.mp4\"}]}}",
                    "application/json");

                var item = new DailymotionExtractor().ExtractInfo("https://www.dailymotion.com/video/x7abc");

                Assert.Equal("Clip", item.ItemTitle);
                var video = Assert.Single(item.Items);
                Assert.Equal("A clip", video.Description);
                Assert.Equal("x7abc", video.VideoId);
                Assert.Equal(95u, video.Duration);
                Assert.Equal("Owner", video.Author);
                Assert.Equal("https://s.dm.com/720.jpg", video.PreviewUrl);
                Assert.Equal(new[] { "news" }, video.Tags);
                Assert.Equal(new[] { "https://v.dm.com/380.mp4", "https://v.dm.com/700.mp4" }, video.FormatsData.Select(f => f.Url));
                Assert.Equal(new[] { 18u, 22u }, video.FormatsData.Select(f => f.Itag));
            }
        }

        [Theory]
        [InlineData("{\"id\":\"x6hy\",\"item_type\":\"playlist\"}", 200, true)]
        [InlineData("not found", 404, false)]
        public void IsPlaylistUrl_AsksThePlaylistApi(string answer, int status, bool expected)
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://api.dailymotion.com/playlist/x6hy?fields=id,item_type", answer, "application/json", status);

                Assert.Equal(expected, new DailymotionExtractor().IsPlaylistUrl("https://www.dailymotion.com/playlist/x6hy"));
                Assert.Single(web.Requests);
            }
        }
    }

    public class FacebookVideoExtractorTests
    {
        [Fact]
        public void ExtractContainer_ReadsSdHdSourcesTitleAuthorPreviewAndMpdDuration()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://www.facebook.com/video/video.php?v=1234567", string.Join("\n",
                    "<html>",
                    "<head><title id=\"pageTitle\">Jane Doe - Garden tour | Facebook</title><meta name=\"description\" content=\"Spring\" />",
                    "</head>",
                    "<div style=\"background-image: url(&#039;https\\\\3a //scontent.fb.com/p.jpg?oh\\\\3d 1\\\\26 oe\\\\3d 2&#039;);\"></div>",
                    "<script>{\"stream_type\":\"progressive\",sd_src:\"https://video.fb.com/sd.mp4\",hd_src:\"https://video.fb.com/hd.mp4\",dash_manifest:\"<MPD mediaPresentationDuration=\\\"PT2M5.4S\\\">\"}</script>",
                    "</html>"));

                var item = new FacebookVideoExtractor().ExtractContainer("https://www.facebook.com/jane/videos/1234567/");

                Assert.Equal(typeof(FacebookVideoExtractor), item.ItemType);
                var video = Assert.Single(item.Items);
                Assert.Equal("Jane Doe - Garden tour", video.Title);
                Assert.Equal("Jane Doe", video.Author);
                Assert.Equal("Spring", video.Description);
                Assert.Equal(125u, video.Duration);
                Assert.Equal("https://scontent.fb.com/p.jpg?oh=1&oe=2", video.PreviewUrl);
                Assert.Equal(new[] { "https://video.fb.com/sd.mp4", "https://video.fb.com/hd.mp4" }, video.FormatsData.Select(f => f.Url));
                Assert.Equal(new[] { 18u, 22u }, video.FormatsData.Select(f => f.Itag));
            }
        }

        [Fact]
        public void ExtractContainer_AddressWithoutVideoId_FetchesNothing()
        {
            using (var web = new LocalWebServer())
            {
                web.Intercept("https://www.facebook.com/");

                var item = new FacebookVideoExtractor().ExtractContainer("https://www.facebook.com/jane/about");

                Assert.Empty(item.Items);
                Assert.Empty(web.Requests);
            }
        }
    }

    public class InstagramPostExtractorTests
    {
        [Fact]
        public void ExtractMedia_ReadsSharedDataWithCaptionTags()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://www.instagram.com/p/Bx1yZ/", "<html>\n<script type=\"text/javascript\">window._sharedData = "
                    + "{\"entry_data\":{\"PostPage\":[{\"graphql\":{\"shortcode_media\":{\"owner\":{\"username\":\"walker\"},"
                    + "\"display_url\":\"https://cdn.ig.com/p.jpg\",\"video_duration\":12.6,"
                    + "\"edge_media_to_caption\":{\"edges\":[{\"node\":{\"text\":\"Hills #walk #sun\"}}]},"
                    + "\"video_url\":\"https://cdn.ig.com/v.mp4\"}}}]}};</script>\n</html>");

                var item = new InstagramPostExtractor().ExtractMedia("https://www.instagram.com/p/Bx1yZ/");

                var post = Assert.Single(item.Items);
                Assert.Equal("Bx1yZ", post.VideoId);
                Assert.Equal("walker", post.Title);
                Assert.Equal("walker", post.Author);
                Assert.Equal("https://cdn.ig.com/p.jpg", post.PreviewUrl);
                Assert.Equal(13u, post.Duration);
                Assert.Equal(new[] { "walk", "sun" }, post.Tags);
                Assert.Equal("https://cdn.ig.com/v.mp4", Assert.Single(post.FormatsData).Url);
            }
        }

        [Fact]
        public void ExtractMedia_PageWithoutSharedData_GivesBareItem()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://www.instagram.com/p/Empty1/", "<html>\n</html>");

                var item = new InstagramPostExtractor().ExtractMedia("https://www.instagram.com/p/Empty1/");

                Assert.Empty(item.Items);
                Assert.Null(item.ItemType);
            }
        }
    }

    public class IzleseneExtractorTests
    {
        [Fact]
        public void ExtractInfo_ReadsVideoObjectLevelsAndKeywords()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://www.izlesene.com/video/sea-view/10203", string.Join("\n",
                    "<meta property=\"og:description\" content=\"Waves\">",
                    "<meta name=\"keywords\" content=\"sea, 'waves', ,beach\">",
                    "<script>window._videoObj = {\"videoTitle\":\"Sea view\",\"posterURL\":\"https://i.izl.com/p.jpg\",\"duration\":125999,\"channelName\":\"Coast\","
                    + "\"media\":{\"level\":[{\"value\":\"600\",\"source\":\"https://v.izl.com/600.mp4\"},{\"value\":\"1080\",\"source\":\"\"},{\"value\":\"360\",\"source\":\"https://v.izl.com/360.mp4\"}]}};</script>"));

                var item = new IzleseneExtractor().ExtractInfo("https://www.izlesene.com/video/sea-view/10203");

                var video = Assert.Single(item.Items);
                Assert.Equal("10203", video.VideoId);
                Assert.Equal("Sea view", video.Title);
                Assert.Equal("Coast", video.Author);
                Assert.Equal("Waves", video.Description);
                Assert.Equal(125u, video.Duration);
                Assert.Equal(new[] { "sea", "waves", "beach" }, video.Tags);
                Assert.Equal(new[] { 35u, 18u }, video.FormatsData.Select(f => f.Itag));
            }
        }

        [Fact]
        public void ExtractInfo_NullDuration_KeepsChannelAndStreams()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://www.izlesene.com/video/live-cam/10204",
                    "<html>\n<script>window._videoObj = {\"videoTitle\":\"Live cam\",\"duration\":null,\"channelName\":\"Coast\","
                    + "\"media\":{\"level\":[{\"value\":\"360\",\"source\":\"https://v.izl.com/360.mp4\"}]}};</script>");

                var video = Assert.Single(new IzleseneExtractor().ExtractInfo("https://www.izlesene.com/video/live-cam/10204").Items);

                Assert.Equal(0u, video.Duration);
                Assert.Equal("Coast", video.Author);
                Assert.Equal("https://v.izl.com/360.mp4", Assert.Single(video.FormatsData).Url);
            }
        }

        [Fact]
        public void ExtractInfo_AddressWithQuery_HasNoIdAndFetchesNothing()
        {
            using (var web = new LocalWebServer())
            {
                web.Intercept("https://www.izlesene.com/");

                var item = new IzleseneExtractor().ExtractInfo("https://www.izlesene.com/video/sea-view/10203?autoplay=1");

                Assert.Empty(item.Items);
                Assert.Empty(web.Requests);
            }
        }
    }

    public class UstreamExtractorTests
    {
        [Fact]
        public void ExtractMedia_ReadsTheVideoApi()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://api.ustream.tv/videos/556677.json",
                    "{\"video\":{\"title\":\"Launch\",\"thumbnail\":{\"default\":\"https://t.ustream.tv/1.jpg\"},\"length\":\"12,6\",\"description\":\"Countdown\","
                    + "\"owner\":{\"username\":\"space\"},\"media_urls\":{\"flv\":\"https://v.ustream.tv/1.flv\",\"mp4\":\"https://v.ustream.tv/1.mp4\"}}}",
                    "application/json");

                var item = new UstreamExtractor().ExtractMedia("https://www.ustream.tv/recorded/556677");

                var video = Assert.Single(item.Items);
                Assert.Equal("Launch", video.Title);
                Assert.Equal("https://t.ustream.tv/1.jpg", video.PreviewUrl);
                Assert.Equal(13u, video.Duration);
                Assert.Equal("Countdown", video.Description);
                Assert.Equal("space", video.Author);
                Assert.Equal(new[] { "https://v.ustream.tv/1.flv", "https://v.ustream.tv/1.mp4" }, video.FormatsData.Select(f => f.Url));
            }
        }

        [Fact]
        public void ExtractMedia_FailedApiFetch_GivesBareItem()
        {
            using (var web = new LocalWebServer())
            {
                web.Intercept("https://api.ustream.tv/");

                var item = new UstreamExtractor().ExtractMedia("https://www.ustream.tv/recorded/9");

                Assert.Empty(item.Items);
                Assert.Equal("https://api.ustream.tv/videos/9.json", Assert.Single(web.Requests).Url);
            }
        }
    }

    public class XHamsterExtractorTests
    {
        [Theory]
        [InlineData("https://xhamster.com/videos/garden-walk-4455", "{\"download\":{\"720p\":{\"link\":\"https://v.xh.com/720.mp4\"},\"240p\":{\"link\":\"https://v.xh.com/240.mp4\"},\"auto\":{\"link\":\"https://v.xh.com/a.mp4\"}}}")]
        [InlineData("https://xhamster.com/movies/4455/garden-walk.html", "{\"mp4\":{\"720p\":\"https://v.xh.com/720.mp4\",\"240p\":\"https://v.xh.com/240.mp4\"}}")]
        public void ExtractVideo_ReadsInitialsFromEitherSourceForm(string url, string sources)
        {
            using (var web = new LocalWebServer())
            {
                web.Register(url, "<html>\n<script>window.initials = {\"videoModel\":{\"title\":\"Garden walk\",\"duration\":\"61\",\"sources\":" + sources
                    + ",\"author\":{\"name\":\"gardener\"},\"categories\":[{\"name\":\"Outdoor\"}]}};</script>\n</html>");

                var item = new XHamsterExtractor().ExtractVideo(url);

                var video = Assert.Single(item.Items);
                Assert.Equal("4455", video.VideoId);
                Assert.Equal("Garden walk", video.Title);
                Assert.Equal(61u, video.Duration);
                Assert.Equal("gardener", video.Author);
                Assert.Equal(new[] { "Outdoor" }, video.Tags);
                Assert.Equal(new[] { "https://v.xh.com/720.mp4", "https://v.xh.com/240.mp4" }, video.FormatsData.Select(f => f.Url));
                Assert.Equal(new[] { 22u, 18u }, video.FormatsData.Select(f => f.Itag));
            }
        }

        [Fact]
        public void ExtractVideo_PageWithoutInitials_GivesBareItem()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://xhamster.com/videos/none-1", "<html>\n</html>");

                var item = new XHamsterExtractor().ExtractVideo("https://xhamster.com/videos/none-1");

                Assert.Empty(item.Items);
                Assert.Null(item.ItemType);
            }
        }
    }
}
