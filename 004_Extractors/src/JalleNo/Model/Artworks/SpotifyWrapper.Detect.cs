using System.Web.Script.Serialization;

namespace JalleNo.Model.Artworks
{
    public partial class SpotifyWrapper : ArtworkDetectorBase
    {
        /// <summary>
        /// Spotify Web API access token, sent with every request.
        /// </summary>
        private readonly string _token;

        /// <summary>
        /// Takes an access token got from Spotify's sign-in.
        /// </summary>
        public SpotifyWrapper(string token)
        {
            _token = token;
        }

        /// <summary>
        /// Fills info from the search by title and artist, or from the search by title alone when
        /// no artist is given.
        /// </summary>
        public override void Detect(ref TrackInfo info, string title, string artist)
        {
            if (string.IsNullOrEmpty(artist))
            {
                QueryByTitle(ref info, title);
            }
            else
            {
                QueryByTitleAndArtist(ref info, title, artist);
            }
        }

        /// <summary>
        /// Fills info from the first hit of a search by title alone; info is left untouched when
        /// there is no hit.
        /// </summary>
        private void QueryByTitle(ref TrackInfo info, string title)
        {
            SpotifyReturner spt = new SpotifyReturner(_token, Normalize(title, true));

            if (spt.Data != null && spt.Data["tracks"]["items"].Length > 0)
            {
                var item = spt.Data["tracks"]["items"][0];
                info.Artist = item["artists"][0]["name"]?.ToString();
                info.Title = item["name"]?.ToString();
                info.Album = item["album"]["name"]?.ToString();
                info.Artwork = item["album"]["images"][0]["url"]?.ToString();
                info.Year = GetAlbumYear(item["album"]["href"]?.ToString());
                info.Track = item["track_number"];
            }
        }

        /// <summary>
        /// Returns the release year of the album at the API address href, or null when the album
        /// cannot be loaded.
        /// </summary>
        private string GetAlbumYear(string href)
        {
            string resp = LoadString(href + "?access_token=" + _token);
            if (string.IsNullOrEmpty(resp))
            {
                return null;
            }

            // release_date is "yyyy-MM-dd", "yyyy-MM" or "yyyy".
            dynamic album = new JavaScriptSerializer().DeserializeObject(resp);
            return album["release_date"].ToString().Substring(0, 4);
        }
    }
}
