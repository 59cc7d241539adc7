using System.Linq;
using Extractors;
using LocalWeb;
using Xunit;

namespace Extractors.Tests
{
    public class BandcampExtractorTests
    {
        [Fact]
        public void Extract_TrackPage_ReadsTitleAuthorDurationAndStream()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://artist.bandcamp.com/track/song-one", string.Join("\n",
                    "<html><head><title>Song One | Artist</title>",
                    "<meta property=\"og:image\" content=\"https://img.bandcamp.com/a1.jpg\">",
                    "<meta property=\"og:site_name\" content=\"Artist\">",
                    "trackinfo: [{\"track_id\":11,\"title\":\"Song One\",\"duration\":215.5,\"file\":{\"mp3-128\":\"https://t4.bandcamp.com/stream/11\"}}],",
                    "</head></html>"));

                var item = new BandcampExtractor().Extract("https://artist.bandcamp.com/track/song-one");

                Assert.Equal(typeof(BandcampExtractor), item.ItemType);
                Assert.Equal("Song One", item.ItemTitle);
                var track = Assert.Single(item.Items);
                Assert.Equal("11", track.VideoId);
                Assert.Equal("Artist", track.Author);
                Assert.Equal("https://img.bandcamp.com/a1.jpg", track.PreviewUrl);
                Assert.Equal(216u, track.Duration);
                var stream = Assert.Single(track.FormatsData);
                Assert.Equal("https://t4.bandcamp.com/stream/11", stream.Url);
                Assert.Equal(140u, stream.Itag);
                Assert.Same(item, track.Container);
            }
        }

        [Fact]
        public void Extract_AlbumPage_GivesOneItemPerTrackSkippingNullEntriesAndCutsTitleAtLastBar()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://band.bandcamp.com/album/first-album", string.Join("\n",
                    "<title>First Album | Band | Bandcamp</title>",
                    "<meta property=\"og:image\" content=\"https://img.bandcamp.com/cover.jpg\">",
                    "<meta property=\"og:site_name\" content=\"Band\">",
                    "trackinfo: [{\"title_link\":\"/track/a\",\"track_id\":1,\"title\":\"A\",\"duration\":100,\"file\":{\"mp3-128\":\"https://t4.bandcamp.com/stream/1\"}},null,"
                    + "{\"title_link\":\"/track/b\",\"track_id\":2,\"title\":\"B\",\"duration\":200,\"file\":null}],",
                    ""));

                var item = new BandcampExtractor().Extract("https://band.bandcamp.com/album/first-album");

                Assert.Equal("First Album | Band", item.ItemTitle);
                Assert.Equal(2, item.TotalCount);
                Assert.Equal(new[] { "A", "B" }, item.Items.Select(v => v.Title));
                Assert.Equal("https://band.bandcamp.com/track/b", item.Items[1].InitialUrl);
                Assert.All(item.Items, v => Assert.Equal("https://img.bandcamp.com/cover.jpg", v.PreviewUrl));
                Assert.Single(item.Items[0].FormatsData);
                Assert.Empty(item.Items[1].FormatsData);
            }
        }

        [Fact]
        public void Extract_TrackPageWithNullTrackinfoEntry_GivesBareItem()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://artist.bandcamp.com/track/gone", "<title>Gone | Artist</title>\ntrackinfo: [null],\n");

                var item = new BandcampExtractor().Extract("https://artist.bandcamp.com/track/gone");

                Assert.Empty(item.Items);
            }
        }

        [Fact]
        public void Extract_PageWithoutNewline_GivesBareItem()
        {
            using (var web = new LocalWebServer())
            {
                web.Register("https://flat.bandcamp.com/track/x", "<title>X | Y</title>");

                var item = new BandcampExtractor().Extract("https://flat.bandcamp.com/track/x");

                Assert.Empty(item.Items);
                Assert.Null(item.ItemType);
                Assert.Equal("https://flat.bandcamp.com/track/x", item.IndivisibleItemInitialUrl);
            }
        }
    }

    public class BeatportExtractorTests
    {
        [Theory]
        [InlineData("https://www.beatport.com/track/song-name/123456", true, false)]
        [InlineData("https://pro.beatport.com/release/some-release/98765", false, true)]
        [InlineData("https://www.beatport.com/track/song-name/abc", false, false)]
        [InlineData("https://www.beatport.com/artist/someone/42", false, false)]
        public void TrackAndReleaseUrls_AreRecognised(string url, bool track, bool release)
        {
            var extractor = new BeatportExtractor();

            Assert.Equal(track, extractor.IsTrackUrl(url));
            Assert.Equal(release, extractor.IsReleaseUrl(url));
        }
    }
}
