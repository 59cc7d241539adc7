using System;
using JalleNo.Model.Artworks;

namespace Examples
{
    /// <summary>
    /// Looks up a track on Spotify with SpotifyWrapper and prints what it found. The access token
    /// comes from Spotify's sign-in, which is not part of this source.
    /// </summary>
    public static class SpotifyCommand
    {
        public static int Run(string token, string artist, string title)
        {
            var info = new TrackInfo();
            new SpotifyWrapper(token).Detect(ref info, title, artist);
            Console.WriteLine("Artist: " + info.Artist);
            Console.WriteLine("Title: " + info.Title);
            Console.WriteLine("Album: " + info.Album);
            Console.WriteLine("Artwork: " + info.Artwork);
            Console.WriteLine("Year: " + info.Year);
            Console.WriteLine("Track: " + info.Track);
            return 0;
        }
    }
}
