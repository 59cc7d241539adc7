#region Using Directives

using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Windows;

#endregion

namespace Extractors
{
    public partial class BeatportExtractor : ExtractorBase
    {
        public BeatportExtractor()
        {
        }

        protected override string TrackUrlPattern
        {
            get
            {
                return
                    "https?://(?:www\\.|pro\\.)?beatport\\.com/track/(?<display_id>[^/]+)/(?<id>[0-9]+)";
            }
        }

        protected override string ReleaseUrlPattern
        {
            get
            {
                return
                    "https?://(?:www\\.|pro\\.)?beatport\\.com/release/(?<display_id>[^/]+)/(?<id>[0-9]+)";
            }
        }

        public override bool IsTrackUrl(string url)
        {
            // The pattern is not anchored, so it can match anywhere inside a longer string.
            return Regex.IsMatch(url, TrackUrlPattern);
        }

        public override bool IsReleaseUrl(string url)
        {
            return Regex.IsMatch(url, ReleaseUrlPattern);
        }
    }
}
