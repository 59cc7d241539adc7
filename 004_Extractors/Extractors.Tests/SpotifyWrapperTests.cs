using System.Linq;
using JalleNo.Model.Artworks;
using LocalWeb;
using Xunit;

namespace Extractors.Tests
{
    /// <summary>
    /// SpotifyWrapper against Spotify Web API answers served by LocalWeb, written here in the shape
    /// the code reads (JavaScriptSerializer: objects and arrays).
    /// </summary>
    public class SpotifyWrapperTests
    {
        private const string Token = "test-token";

        private static string SearchUrl(string query)
        {
            return "https://api.spotify.com/v1/search?query=" + query + "&type=track&limit=10&access_token=" + Token;
        }

        /// <summary>
        /// A search answer with one hit per title; hit i has album "album{i}", track number i + 1,
        /// track artist "Track {albumArtists}", and its album answers with year 2000 + i.
        /// </summary>
        private static void RegisterSearch(LocalWebServer web, string query, string[] titles, string[] albumArtists)
        {
            var hits = titles.Select((title, i) =>
            {
                web.Register($"https://api.spotify.com/v1/albums/album{i}?access_token={Token}", $"{{\"name\":\"album{i}\",\"release_date\":\"{2000 + i}-05-01\"}}", "application/json");
                string artists = string.Join(",", albumArtists[i].Split('|').Select(a => $"{{\"name\":\"{a}\"}}"));
                return $"{{\"name\":\"{title}\",\"track_number\":{i + 1},\"artists\":[{{\"name\":\"Track {albumArtists[i]}\"}}],"
                    + $"\"album\":{{\"name\":\"album{i}\",\"href\":\"https://api.spotify.com/v1/albums/album{i}\",\"images\":[{{\"url\":\"https://i.scdn.co/image/album{i}\"}}],\"artists\":[{artists}]}}}}";
            });
            web.Register(SearchUrl(query), $"{{\"tracks\" : {{\"items\" : [{string.Join(",", hits)}], \"total\" : {titles.Length}}}}}", "application/json");
        }

        [Fact]
        public void Detect_FillsInfoFromTheHitWhoseAlbumArtistAndTitleMatch()
        {
            using (var web = new LocalWebServer())
            {
                RegisterSearch(web, "alpha+night+song", new[] { "Night Song", "Night Song" }, new[] { "Other", "Alpha" });
                var info = new TrackInfo();

                new SpotifyWrapper(Token).Detect(ref info, "Night Song", "Alpha");

                Assert.Equal("Track Alpha", info.Artist);
                Assert.Equal("Night Song", info.Title);
                Assert.Equal("album1", info.Album);
                Assert.Equal("https://i.scdn.co/image/album1", info.Artwork);
                Assert.Equal("2001", info.Year);
                Assert.Equal(2, info.Track);
            }
        }

        [Theory]
        [InlineData("Gamma, Beta", "Night Song", "gamma+beta+night+song", "Beta", "Night Song")]
        [InlineData("Gamma & Beta", "Night Song", "gamma+beta+night+song", "Other|Beta", "Night Song")]
        [InlineData("Lyapis Trubetskoy", "Night Song", "lyapis+trubetskoy+night+song", "Ляпис Трубецкой", "Night Song")]
        [InlineData("Alpha", "Song (Live)", "alpha+song+live", "Alpha", "Live - Song")]
        public void Detect_MatchesArtistsAndTitleWordsOnTheFirstSearch(string artist, string title, string query, string albumArtists, string hitTitle)
        {
            using (var web = new LocalWebServer())
            {
                RegisterSearch(web, query, new[] { hitTitle }, new[] { albumArtists });
                var info = new TrackInfo();

                new SpotifyWrapper(Token).Detect(ref info, title, artist);

                Assert.Equal(hitTitle, info.Title);
                Assert.Equal("Track " + albumArtists, info.Artist);
            }
        }

        [Theory]
        [InlineData("Alpha", new[] { "Alpxx", "Alphx" }, "Track Alphx")]
        [InlineData("Alpha", new[] { "Alpxx" }, "Track Alpxx")]
        [InlineData(null, new[] { "Alpxx", "Alphx" }, "Track Alpxx")]
        public void Detect_WithoutArtistMatch_TakesAnArtistOneLetterOffElseTheFirstTitleHit(string artist, string[] albumArtists, string expectedArtist)
        {
            using (var web = new LocalWebServer())
            {
                RegisterSearch(web, "alpha+night+song", new string[0], new string[0]);
                RegisterSearch(web, "night+song", albumArtists.Select(a => "Night Song").ToArray(), albumArtists);
                var info = new TrackInfo();

                new SpotifyWrapper(Token).Detect(ref info, "Night Song", artist);

                Assert.Equal(expectedArtist, info.Artist);
                Assert.Equal("Night Song", info.Title);
            }
        }

        [Theory]
        [InlineData(true, "Alpha")]
        [InlineData(true, null)]
        [InlineData(false, "Alpha")]
        [InlineData(false, null)]
        public void Detect_WithNoResultsOrAFailedRequest_LeavesInfoAsItWas(bool zeroResults, string artist)
        {
            using (var web = new LocalWebServer())
            {
                web.Intercept("https://api.spotify.com/");
                if (zeroResults)
                {
                    RegisterSearch(web, "alpha+night+song", new string[0], new string[0]);
                    RegisterSearch(web, "night+song", new string[0], new string[0]);
                }
                var info = new TrackInfo { Artist = "Old", Title = "Old Title", Track = 7 };

                new SpotifyWrapper(Token).Detect(ref info, "Night Song", artist);

                Assert.Equal("Old", info.Artist);
                Assert.Equal("Old Title", info.Title);
                Assert.Equal(7, info.Track);
                Assert.Equal(artist == null ? 1 : 3, web.Requests.Count);
            }
        }
    }
}
