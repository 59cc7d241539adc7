using System.Linq;
using System.Text.RegularExpressions;

namespace Extractors
{
    public partial class XHamsterExtractor : ExtractorBase
    {
        /// <summary>
        /// Gives the numeric id from either link form (the id group for movies/ID/name.html, id_2
        /// for videos/name-ID), or null when the address does not match.
        /// </summary>
        private string GetVideoId(string url)
        {
            Match match = Regex.Match(url, ValidUrlPattern);
            if (!match.Success)
            {
                return null;
            }
            return match.Groups["id"].Success ? match.Groups["id"].Value : match.Groups["id_2"].Value;
        }

        /// <summary>
        /// Fetches the page and splits it into lines. An empty page, or one with no newline,
        /// gives an empty array.
        /// </summary>
        private string[] GetPageLines(string url)
        {
            string[] lines = new string[0];
            string page = DownloadString(url);
            if (!string.IsNullOrEmpty(page) && page.Contains('\n'))
            {
                lines = page.Split('\n');
            }
            return lines;
        }

        /// <summary>
        /// Takes the object assigned to window.initials out of the line, or null when there is
        /// none. The lazy match stops at the first "};".
        /// </summary>
        private static string ExtractJson(string line)
        {
            Match match = Regex.Match(line, @"window\.initials\s*=\s*({.+?});");
            return !match.Success ? null : match.Groups[1].Value;
        }
    }
}
