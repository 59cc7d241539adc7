/*
 * Looks up track metadata on the Spotify Web API from a title and an artist, and writes the first
 * acceptable hit into the caller's TrackInfo. The artist string is split into separate names. The
 * search results are then narrowed to tracks whose album artists match one of those names, either
 * directly or after Cyrillic-to-Latin conversion. The remaining tracks are tested against the
 * title in API order. When nothing is accepted, the method falls back to TryLevenshteinSearch and
 * then to QueryByTitle, so info is filled by whichever stage succeeds first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace JalleNo.Model.Artworks
{
    public partial class SpotifyWrapper : ArtworkDetectorBase
    {
        /// <summary>
        /// This method writes info only when it finds a match. On a complete miss, info is handed
        /// to QueryByTitle, so callers should not assume the fields were set here.
        /// </summary>
        private void QueryByTitleAndArtist(ref TrackInfo info, string title, string artist)
        {
            // normalize artist and remove wrong symbols
            List<string> artists = new List<string>();

            // The query sent to the API uses the whole artist string before it is split, so input
            // with several artists is searched as one phrase.
            string searchQuery = Normalize(artist + " " + title, true);

            // A comma takes precedence over an ampersand. For example, "A & B, C" yields the
            // entries "A & B" and "C", and that ampersand is never split.
            if (artist.Contains(',')) 
            {
                artists = artist.Split(',').ToList();

                for (int j = 0; j < artists.Count; j++)
                {
                    artists[j] = Normalize(artists[j], true);
                }
            }
            else if (artist.Contains('&'))
            {
                artists = artist.Split('&').ToList();

                for (int j = 0; j < artists.Count; j++)
                {
                    artists[j] = Normalize(artists[j], true);
                }
            }
            else
            {
                // A single artist still goes through Normalize, so every entry in artists has the
                // same form before it is compared with the API names.
                artists.Add(Normalize(artist, true));
            }

            bool found = false;
            // get response from Api.Spotify
            SpotifyReturner spt = new SpotifyReturner(_token, searchQuery);


            if (spt.Data != null)
            {
                List<int> checkedItems = new List<int>();
                // Reads tracks.items directly, so the response is expected to contain both keys.
                int itemsCount = spt.Data["tracks"]["items"].Length;

                for (int i = 0; i < itemsCount; i++)
                {
                    // Matching uses the album's artists, while a successful match copies the
                    // track's first artist into info.
                    int artistsCount = spt.Data["tracks"]["items"][i]["album"]["artists"].Length;
                    for (int j = 0; j < artistsCount; j++)
                    {
                        bool cyr = false;
                        string cyrArtist = String.Empty;
                        string apiArtist = spt.Data["tracks"]["items"][i]["album"]["artists"][j]["name"].ToString();

                        // Matches of the support-symbol pattern become "+" and the name is
                        // lowercased. Equals below only succeeds if Normalize gives the requested
                        // names this same shape.
                        apiArtist = Regex.Replace(apiArtist, _patternSupportSymbols, "+").ToLower();

                        // A Cyrillic name also gets a transliterated form, so a Latin-spelled
                        // request can still match it.
                        if (Regex.IsMatch(apiArtist, @"\p{IsCyrillic}"))
                        {
                            cyr = true;
                            cyrArtist = ConvertToLatin(apiArtist);
                        }

                        foreach (string item in artists)
                        {
                            // checkedItems stores item indexes in API order. The Contains guard
                            // stops an index from being added twice when several names match the
                            // same track.
                            if (item.Equals(apiArtist) && !checkedItems.Contains(i))
                            {
                                checkedItems.Add(i);
                                // This continue skips only the transliterated comparison for this
                                // requested name; the loop still goes on to the remaining names.
                                continue;
                            }

                            if (cyr && item.Equals(cyrArtist) && !checkedItems.Contains(i))
                            {
                                checkedItems.Add(i);
                            }
                        }
                    }

                }

                if (itemsCount > 0 && checkedItems.Count > 0)
                {
                    for (int i = 0; i < checkedItems.Count; i++)
                    {
                        // The API title is normalized, but the requested title is only lowercased,
                        // so the comparisons below mix the two forms.
                        string scrTitle = Normalize(spt.Data["tracks"]["items"][checkedItems[i]]["name"].ToString(), false);

                        // A title with an inner "+" (not its first or last character) is matched
                        // piece by piece instead of as one substring.
                        if (scrTitle.Contains("+"))
                        {
                            if (!scrTitle.StartsWith("+"))
                            {
                                if (!scrTitle.EndsWith("+"))
                                {
                                    // if title contains symbols +
                                    List<string> splitted = scrTitle.Split('+').ToList();

                                    int countCheckedItems = 0;
                                    foreach (string el in splitted)
                                    {
                                        // Example: a normalized title "hello+world" checked
                                        // against the request "Hello World" gives two pieces, both
                                        // found, so the count is 2.
                                        if (title.ToLower().Contains(el))
                                        {
                                            countCheckedItems++;
                                        }
                                    }

                                    // Every piece must appear in the requested title; a partial
                                    // hit rejects this candidate.
                                    if (countCheckedItems == splitted.Count)
                                    {
                                        found = true;
                                        info.Artist = spt.Data["tracks"]["items"][checkedItems[i]]["artists"][0]["name"]?.ToString();
                                        info.Title = spt.Data["tracks"]["items"][checkedItems[i]]["name"]?.ToString();
                                        info.Album = spt.Data["tracks"]["items"][checkedItems[i]]["album"]["name"]?.ToString();
                                        // Takes the album's first image. The year needs a separate
                                        // lookup through GetAlbumYear with the album href.
                                        info.Artwork = spt.Data["tracks"]["items"][checkedItems[i]]["album"]["images"][0]["url"]?.ToString();
                                        info.Year = GetAlbumYear(spt.Data["tracks"]["items"][checkedItems[i]]["album"]["href"]?.ToString());
                                        info.Track = spt.Data["tracks"]["items"][checkedItems[i]]["track_number"];
                                        // The break stops at the first accepted candidate, so
                                        // earlier API results win.
                                        break;
                                    }

                                    // A rejected split title skips both substring checks below and
                                    // moves on to the next candidate.
                                    continue;
                                }
                            }
                        }

                        // Otherwise the candidate is accepted when the API title contains the
                        // requested title.
                        if (scrTitle.Contains(title.ToLower()))
                        {
                            found = true;
                            info.Artist = spt.Data["tracks"]["items"][checkedItems[i]]["artists"][0]["name"]?.ToString();
                            info.Title = spt.Data["tracks"]["items"][checkedItems[i]]["name"]?.ToString();
                            info.Album = spt.Data["tracks"]["items"][checkedItems[i]]["album"]["name"]?.ToString();
                            info.Artwork = spt.Data["tracks"]["items"][checkedItems[i]]["album"]["images"][0]["url"]?.ToString();
                            info.Year = GetAlbumYear(spt.Data["tracks"]["items"][checkedItems[i]]["album"]["href"]?.ToString());
                            info.Track = spt.Data["tracks"]["items"][checkedItems[i]]["track_number"];
                            break;
                        }

                        // This is the reverse check: the requested title contains the API title.
                        if (title.ToLower().Contains(scrTitle))
                        {
                            found = true;
                            info.Artist = spt.Data["tracks"]["items"][checkedItems[i]]["artists"][0]["name"]?.ToString();
                            info.Title = spt.Data["tracks"]["items"][checkedItems[i]]["name"]?.ToString();
                            info.Album = spt.Data["tracks"]["items"][checkedItems[i]]["album"]["name"]?.ToString();
                            info.Artwork = spt.Data["tracks"]["items"][checkedItems[i]]["album"]["images"][0]["url"]?.ToString();
                            info.Year = GetAlbumYear(spt.Data["tracks"]["items"][checkedItems[i]]["album"]["href"]?.ToString());
                            info.Track = spt.Data["tracks"]["items"][checkedItems[i]]["track_number"];
                            break;
                        }
                    }
                }
            }

            // found stays false when Data is null, when no artist matched, or when no candidate
            // title passed.
            if (!found)
            {
                // Item1 is the success flag, and Item2 to Item7 follow the same field order as the
                // assignments above.
                var result = TryLevenshteinSearch(artist, title);

                if (result.Item1)
                {
                    info.Artist = result.Item2;
                    info.Title = result.Item3;
                    info.Album = result.Item4;
                    info.Artwork = result.Item5;
                    info.Year = result.Item6;
                    info.Track = result.Item7;
                }
                else
                {
                    // As a last resort, the search uses the title alone and ignores the artist.
                    QueryByTitle(ref info, title);
                }
            }
        }
    }
}
