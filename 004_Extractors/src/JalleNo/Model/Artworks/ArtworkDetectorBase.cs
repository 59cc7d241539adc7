using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace JalleNo.Model.Artworks
{
    /// <summary>
    /// Base of the artwork detectors: fills a track's artist, title, album, artwork, year and
    /// track number from its title and artist, with the text and web helpers the detectors share.
    /// </summary>
    public abstract class ArtworkDetectorBase
    {
        /// <summary>
        /// Regex pattern of the symbols a name may not keep (anything but letters and digits);
        /// each run of them becomes one "+".
        /// </summary>
        protected readonly string _patternSupportSymbols = @"[^\p{L}\p{N}]+";

        /// <summary>
        /// Latin letters for the Cyrillic "а" to "я", in alphabet order.
        /// </summary>
        private static readonly string[] _latinLetters =
        {
            "a", "b", "v", "g", "d", "e", "zh", "z", "i", "y", "k", "l", "m", "n", "o", "p",
            "r", "s", "t", "u", "f", "h", "ts", "ch", "sh", "sch", "", "y", "", "e", "yu", "ya"
        };

        /// <summary>
        /// Fills info for the track with the given title and artist (artist may be empty); info is
        /// left as it was when nothing is found.
        /// </summary>
        public abstract void Detect(ref TrackInfo info, string title, string artist);

        /// <summary>
        /// Lower-cases s and replaces the unsupported symbols with "+", so that names compare equal
        /// however they are punctuated and can be sent as a search query. With trim the "+" at
        /// both ends is dropped too, as names written locally may be padded ("A, B" splits into
        /// "A" and " B").
        /// </summary>
        protected string Normalize(string s, bool trim)
        {
            string result = Regex.Replace(s, _patternSupportSymbols, "+").ToLower();
            return trim ? result.Trim('+') : result;
        }

        /// <summary>
        /// Writes the Cyrillic letters of s in Latin letters; other characters are kept.
        /// </summary>
        protected string ConvertToLatin(string s)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in s)
            {
                char lower = char.ToLower(c);
                if (lower == 'ё')
                {
                    lower = 'е';
                }
                if (lower < 'а' || lower > 'я')
                {
                    result.Append(c);
                    continue;
                }
                string latin = _latinLetters[lower - 'а'];
                result.Append(char.IsUpper(c) && latin.Length > 0 ? char.ToUpper(latin[0]) + latin.Substring(1) : latin);
            }
            return result.ToString();
        }

        /// <summary>
        /// Number of single-character insertions, deletions and substitutions that turn a into b.
        /// </summary>
        protected int GetLevenshteinDistance(string a, string b)
        {
            int[,] d = new int[a.Length + 1, b.Length + 1];
            for (int i = 0; i <= a.Length; i++)
            {
                d[i, 0] = i;
            }
            for (int j = 0; j <= b.Length; j++)
            {
                d[0, j] = j;
            }
            for (int i = 1; i <= a.Length; i++)
            {
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + cost);
                }
            }
            return d[a.Length, b.Length];
        }

        /// <summary>
        /// Returns the body at url (GET, UTF-8), or an empty string when the request fails.
        /// </summary>
        internal static string LoadString(string url)
        {
            try
            {
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    return client.DownloadString(url);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
