/*
 * Recognizes video page URLs on xhamster.com or xhamster.one and holds a table from video height
 * to a numeric code; the URL test finds the pattern anywhere in the string and no URL is skipped.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Extractors
{
    public partial class XHamsterExtractor : ExtractorBase
    {
        /// <summary>
        /// Several heights share one code, e.g. 240 and 360 both give 18.
        /// </summary>
        private readonly Dictionary<int, uint> QualityByHeight = new Dictionary<int, uint>
        {
            {0, 18},
            {144, 17},
            {240, 18},
            {270, 18},
            {360, 18},
            {380, 18},
            {480, 35},
            {540, 35},
            {720, 22},
            {1080, 37},
            {3072, 38}
        };

        public XHamsterExtractor()
        {
        }

        protected override string ValidUrlPattern
        {
            get
            {
                // For "videos/a-b-42" the greedy slug backtracks to the last hyphen before digits,
                // giving display_id_2 "a-b" and id_2 "42".
                return "(?x)https?://(?:.+?\\.)?xhamster\\.(?:com|one)/(?:movies/(?<id>\\d+)/(?<display_id>[^/]*)\\.html|videos/(?<display_id_2>[^/]*)-(?<id_2>\\d+))";
            }
        }

        public override bool MatchesUrl(string url)
        {
            return Regex.IsMatch(url, ValidUrlPattern);
        }

        public override bool ShouldSkipUrl(string url)
        {
            return false;
        }
    }
}
