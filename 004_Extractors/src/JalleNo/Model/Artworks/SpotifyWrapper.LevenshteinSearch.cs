/*
 * Searches Spotify by normalized title and takes the first of up to ten results whose title passes
 * a word check and whose album's first artist is within edit distance 1 of the normalized artist.
 * On a match it fills title, artist, album, cover URL, album year and track number from that item.
 * Otherwise the tuple holds false, nulls and 0.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace JalleNo.Model.Artworks
{
    public partial class SpotifyWrapper : ArtworkDetectorBase
    {
		private Tuple<bool, string, string, string, string, string, int> TryLevenshteinSearch(string mistakeArtist, string mistakeTitle)
		{
			string mistakeArtistReady = Normalize(mistakeArtist, true);
			string mistakeTitleReady = Normalize(mistakeTitle, true);
			bool matched = false;
			string Title = null;
			string Artist = null;
			string Album = null;
			string Year = null;
			string Cover = null;
			int Track = 0;
			// Only the title goes into the query; the artist is checked afterwards against each
			// result.
			string resp = LoadString($"https://api.spotify.com/v1/search?query={ mistakeTitleReady }&type=track&limit=10&access_token=" + _token);
			if (!string.IsNullOrEmpty(resp))
			{
				// This raw text check skips parsing on an empty result, but it only works if the
				// JSON has exactly this spacing.
				if (!resp.Contains("total\" : 0"))
				{
					dynamic parsedResponse = new JavaScriptSerializer().DeserializeObject(resp);
					if (!parsedResponse.Equals(null))
					{
						int itemsCount = parsedResponse["tracks"]["items"].Length;
						// Starts high so the scan runs; once any compared artist comes within 1,
						// the check at the top of the loop ends the scan.
						var artistLevenshteinDistance = 100;
						for (var i = 0; i < itemsCount; i++)
						{
							if (artistLevenshteinDistance <= 1)
							{
								break;
							}
							// Symbols matched by the pattern become '+', so the Spotify title
							// splits into words the same way as the query title.
							string trackTitleSpotify = Regex.Replace(parsedResponse["tracks"]["items"][i]["name"].ToString(), _patternSupportSymbols, "+").ToLower();
							var titleWords = mistakeTitleReady.Split(new char[] { '+' }).ToList();
							int matchedWordCount = 0;
							// For a multi-word Spotify title, every query word must appear as a
							// substring: for example, "love+me" passes against "love+me+do". For
							// other titles, one matching word is enough.
							if (trackTitleSpotify.Contains("+") && !trackTitleSpotify.StartsWith("+") && !trackTitleSpotify.EndsWith("+"))
							{
								foreach (string word in titleWords)
								{
									if (trackTitleSpotify.Contains(word)) matchedWordCount++;
								}
								if (matchedWordCount == titleWords.Count)
								{
									// The artist compared here is the album's first artist, while
									// the artist returned comes from the track itself.
									artistLevenshteinDistance = GetLevenshteinDistance(mistakeArtistReady, Normalize(parsedResponse["tracks"]["items"][i]["album"]["artists"][0]["name"].ToString(), false));
									if (artistLevenshteinDistance <= 1)
									{
										matched = true;
										Title = parsedResponse["tracks"]["items"][i]["name"]?.ToString();
										Artist = parsedResponse["tracks"]["items"][i]["artists"][0]["name"]?.ToString();
										Album = parsedResponse["tracks"]["items"][i]["album"]["name"]?.ToString();
										Cover = parsedResponse["tracks"]["items"][i]["album"]["images"][0]["url"]?.ToString();
										Year = GetAlbumYear(parsedResponse["tracks"]["items"][i]["album"]["href"]?.ToString());
										Track = parsedResponse["tracks"]["items"][i]["track_number"];
										break;
									}
								}
							}
							else
							{
								foreach (string word in titleWords)
								{
									if (trackTitleSpotify.Contains(word))
									{
										artistLevenshteinDistance = GetLevenshteinDistance(mistakeArtistReady, Normalize(parsedResponse["tracks"]["items"][i]["album"]["artists"][0]["name"].ToString(), false));
										if (artistLevenshteinDistance <= 1)
										{
											matched = true;
											Title = parsedResponse["tracks"]["items"][i]["name"]?.ToString();
											Artist = parsedResponse["tracks"]["items"][i]["artists"][0]["name"]?.ToString();
											Album = parsedResponse["tracks"]["items"][i]["album"]["name"]?.ToString();
											Cover = parsedResponse["tracks"]["items"][i]["album"]["images"][0]["url"]?.ToString();
											Year = GetAlbumYear(parsedResponse["tracks"]["items"][i]["album"]["href"]?.ToString());
											Track = parsedResponse["tracks"]["items"][i]["track_number"];
											// This break only leaves the word loop; the distance
											// check at the top of the outer loop then stops the
											// scan.
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			// Artist comes before Title in the tuple, which is the reverse of the parameter order.
			return new Tuple<bool, string, string, string, string, string, int>(matched, Artist, Title, Album, Cover, Year, Track);
		}
	}
}
