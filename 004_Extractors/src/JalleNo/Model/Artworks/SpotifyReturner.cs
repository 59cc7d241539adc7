using System;
using System.Web.Script.Serialization;

namespace JalleNo.Model.Artworks
{
    /// <summary>
    /// One track search of the Spotify Web API, parsed.
    /// </summary>
    public class SpotifyReturner
    {
        /// <summary>
        /// Searches tracks for query (normalized, words joined by "+") with the access token.
        /// </summary>
        public SpotifyReturner(string token, string query)
        {
            string resp = ArtworkDetectorBase.LoadString($"https://api.spotify.com/v1/search?query={ query }&type=track&limit=10&access_token=" + token);
            if (string.IsNullOrEmpty(resp))
            {
                return;
            }
            try
            {
                Data = new JavaScriptSerializer().DeserializeObject(resp);
            }
            catch (ArgumentException)
            {
                // Not JSON: Data stays null, as for a failed request.
                Data = null;
            }
        }

        /// <summary>
        /// The search response as JavaScriptSerializer gives it (objects as dictionaries, arrays as
        /// object[]), or null when the request or the parse failed.
        /// </summary>
        public dynamic Data { get; }
    }
}
