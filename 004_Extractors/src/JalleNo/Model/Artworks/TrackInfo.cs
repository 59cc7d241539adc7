namespace JalleNo.Model.Artworks
{
    /// <summary>
    /// What an artwork detector finds for a track. The detectors fill it through a ref parameter.
    /// </summary>
    public struct TrackInfo
    {
        public string Artist { get; set; }

        public string Title { get; set; }

        public string Album { get; set; }

        /// <summary>
        /// Address of the album's image.
        /// </summary>
        public string Artwork { get; set; }

        /// <summary>
        /// Release year of the album, as text.
        /// </summary>
        public string Year { get; set; }

        public int Track { get; set; }
    }
}
