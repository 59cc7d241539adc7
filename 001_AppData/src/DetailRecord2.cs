/*
 * Loads every [item] row into DetailRecord2 objects keyed by pid. Each record holds the item's
 * related-entity pids, explicit rating and art cache delta id as nullable longs, two byte-array
 * columns, and a text grouping key taken from the joined [item_grouping] table. LoadAll runs one
 * joined query on the caller's connection and optional transaction and resolves each column's
 * ordinal once. It then copies every row into a fresh record and returns the finished dictionary.
 * The private fields are written only inside LoadAll; all other code reads them through
 * getter-only properties.
 */
namespace App.Data {
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    /// <summary>
    /// Once LoadAll has filled a record it cannot change, since its fields are private and no
    /// property has a setter.
    /// </summary>
    internal class DetailRecord2 {
        
        /// <summary>
        /// The dictionary key comes from an unboxing cast, so it is never null; it stays 0 if the
        /// pid ordinal is negative.
        /// </summary>
        private long id;
        
        /// <summary>
        /// Fields follow the select list: artistId artist_pid, albumId album_pid, featArtistId
        /// feat_artist_pid, composerId composer_pid, videoTrackId video_track_pid, videoMovieId
        /// video_movie_pid, videoShowId video_show_pid, videoEpisodeId video_episode_pid,
        /// videoSeasonId video_season_pid, videoExtraId video_extra_pid, explicitRating
        /// explicit_rating, artCacheDeltaId art_cache_delta_id.
        /// </summary>
        private System.Nullable<long> artistId;
        
        private System.Nullable<long> albumId;
        
        private System.Nullable<long> featArtistId;
        
        private System.Nullable<long> composerId;
        
        private System.Nullable<long> videoTrackId;
        
        private System.Nullable<long> videoMovieId;
        
        private System.Nullable<long> videoShowId;
        
        private System.Nullable<long> videoEpisodeId;
        
        private System.Nullable<long> videoSeasonId;
        
        private System.Nullable<long> videoExtraId;
        
        /// <summary>
        /// Read the same way as the pid columns, so an explicit_rating stored as an integer type
        /// other than long comes back as null, not as its number.
        /// </summary>
        private System.Nullable<long> explicitRating;
        
        private System.Nullable<long> artCacheDeltaId;
        
        /// <summary>
        /// Taken from R.[grouping_key] of the joined grouping table, not from the item row, so it
        /// reflects whatever row grouping_key_pid points to.
        /// </summary>
        private string groupingKey;
        
        /// <summary>
        /// ArtAvailable and CategoryTypeId are each null unless the
        /// stored value is a blob.
        /// </summary>
        private byte[] artAvailable;
        
        private byte[] categoryTypeId;
        
        public DetailRecord2() {
        }
        
        /// <summary>
        /// Every property here is a plain getter. A nullable one reports null both for a NULL
        /// column and for a value LoadAll could not read as a boxed long.
        /// </summary>
        internal long Id {
            get {
                return this.id;
            }
        }
        
        internal System.Nullable<long> ArtistId {
            get {
                return this.artistId;
            }
        }
        
        internal System.Nullable<long> AlbumId {
            get {
                return this.albumId;
            }
        }
        
        internal System.Nullable<long> FeatArtistId {
            get {
                return this.featArtistId;
            }
        }
        
        internal System.Nullable<long> ComposerId {
            get {
                return this.composerId;
            }
        }
        
        internal System.Nullable<long> VideoTrackId {
            get {
                return this.videoTrackId;
            }
        }
        
        internal System.Nullable<long> VideoMovieId {
            get {
                return this.videoMovieId;
            }
        }
        
        internal System.Nullable<long> VideoShowId {
            get {
                return this.videoShowId;
            }
        }
        
        internal System.Nullable<long> VideoEpisodeId {
            get {
                return this.videoEpisodeId;
            }
        }
        
        internal System.Nullable<long> VideoSeasonId {
            get {
                return this.videoSeasonId;
            }
        }
        
        internal System.Nullable<long> VideoExtraId {
            get {
                return this.videoExtraId;
            }
        }
        
        internal System.Nullable<long> ExplicitRating {
            get {
                return this.explicitRating;
            }
        }
        
        internal System.Nullable<long> ArtCacheDeltaId {
            get {
                return this.artCacheDeltaId;
            }
        }
        
        internal string GroupingKey {
            get {
                return this.groupingKey;
            }
        }
        
        /// <summary>
        /// Both byte-array getters return the stored array itself rather than a copy, so writing
        /// into it changes the record for every other holder.
        /// </summary>
        internal byte[] ArtAvailable {
            get {
                return this.artAvailable;
            }
        }
        
        internal byte[] CategoryTypeId {
            get {
                return this.categoryTypeId;
            }
        }
        
        /// <summary>
        /// Returns a new dictionary per call, with one entry per distinct pid, and an empty [item]
        /// table gives an empty dictionary. An exception on any row propagates out and no partial
        /// dictionary is returned; the using blocks still dispose the reader and the command.
        /// </summary>
        internal static Dictionary<long, DetailRecord2> LoadAll(Database database, DbConnection connection, DbTransaction transaction = null) {
            Dictionary<long, DetailRecord2> result = new Dictionary<long, DetailRecord2>();
            // The LEFT JOIN keeps items whose grouping_key_pid is NULL or matches no
            // [item_grouping] row, and their GroupingKey comes back null. If two grouping rows shared
            // one pid, that item would appear twice and the dictionary would keep the later row.
            using (DbCommand cmd = database.CreateCommand("SELECT t.[pid], t.[artist_pid], t.[album_pid], t.[feat_artist_pid], t.[composer_pid" +
                        "], t.[video_track_pid], t.[video_movie_pid], t.[video_show_pid], t.[video_episod" +
                        "e_pid], t.[video_season_pid], t.[video_extra_pid], t.[explicit_rating], R.[grouping_key], t.[art_available], t.[art_cache_delta_id], t.[category_type_pid]  FROM  [item] t  LEFT JOIN [item_grouping] R ON R.pid = t.grouping_key_pid", connection, transaction)) {
                using DbDataReader reader = cmd.ExecuteReader();
                // The result set has no t. or R. prefixes on column names, so the bare names used
                // here also find grouping_key, which comes from the joined table.
                int pidOrdinal = reader.GetOrdinal("pid");
                int artistPidOrdinal = reader.GetOrdinal("artist_pid");
                int albumPidOrdinal = reader.GetOrdinal("album_pid");
                int featArtistPidOrdinal = reader.GetOrdinal("feat_artist_pid");
                int composerPidOrdinal = reader.GetOrdinal("composer_pid");
                int videoTrackPidOrdinal = reader.GetOrdinal("video_track_pid");
                int videoMoviePidOrdinal = reader.GetOrdinal("video_movie_pid");
                int videoShowPidOrdinal = reader.GetOrdinal("video_show_pid");
                int videoEpisodePidOrdinal = reader.GetOrdinal("video_episode_pid");
                int videoSeasonPidOrdinal = reader.GetOrdinal("video_season_pid");
                int videoExtraPidOrdinal = reader.GetOrdinal("video_extra_pid");
                int explicitRatingOrdinal = reader.GetOrdinal("explicit_rating");
                int groupingKeyOrdinal = reader.GetOrdinal("grouping_key");
                int artAvailableOrdinal = reader.GetOrdinal("art_available");
                int artCacheDeltaIdOrdinal = reader.GetOrdinal("art_cache_delta_id");
                int categoryTypePidOrdinal = reader.GetOrdinal("category_type_pid");
                // Each pass creates a new record, so no values carry over between rows. A field
                // whose ordinal is negative keeps its default, 0 for the id and null for
                // everything else.
                while (reader.Read()) {
                    DetailRecord2 item = new DetailRecord2();
                    if ((pidOrdinal >= 0)) {
                        // Unboxing cast: a NULL pid, or a pid boxed as int rather than long,
                        // throws InvalidCastException and ends the whole load.
                        item.id = ((long)(reader.GetValue(pidOrdinal)));
                    }
                    if ((artistPidOrdinal >= 0)) {
                        // IsDBNull is checked first, so GetValue is called only for non-NULL
                        // values. artist_pid 12 boxed as long gives 12, NULL gives null, and 12
                        // boxed as int also gives null through the as-conversion.
                        item.artistId = ((System.Nullable<long>)(reader.IsDBNull(artistPidOrdinal) ? null : reader.GetValue(artistPidOrdinal) as System.Nullable<long>));
                    }
                    if ((albumPidOrdinal >= 0)) {
                        item.albumId = ((System.Nullable<long>)(reader.IsDBNull(albumPidOrdinal) ? null : reader.GetValue(albumPidOrdinal) as System.Nullable<long>));
                    }
                    if ((featArtistPidOrdinal >= 0)) {
                        item.featArtistId = ((System.Nullable<long>)(reader.IsDBNull(featArtistPidOrdinal) ? null : reader.GetValue(featArtistPidOrdinal) as System.Nullable<long>));
                    }
                    if ((composerPidOrdinal >= 0)) {
                        item.composerId = ((System.Nullable<long>)(reader.IsDBNull(composerPidOrdinal) ? null : reader.GetValue(composerPidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoTrackPidOrdinal >= 0)) {
                        item.videoTrackId = ((System.Nullable<long>)(reader.IsDBNull(videoTrackPidOrdinal) ? null : reader.GetValue(videoTrackPidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoMoviePidOrdinal >= 0)) {
                        item.videoMovieId = ((System.Nullable<long>)(reader.IsDBNull(videoMoviePidOrdinal) ? null : reader.GetValue(videoMoviePidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoShowPidOrdinal >= 0)) {
                        item.videoShowId = ((System.Nullable<long>)(reader.IsDBNull(videoShowPidOrdinal) ? null : reader.GetValue(videoShowPidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoEpisodePidOrdinal >= 0)) {
                        item.videoEpisodeId = ((System.Nullable<long>)(reader.IsDBNull(videoEpisodePidOrdinal) ? null : reader.GetValue(videoEpisodePidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoSeasonPidOrdinal >= 0)) {
                        item.videoSeasonId = ((System.Nullable<long>)(reader.IsDBNull(videoSeasonPidOrdinal) ? null : reader.GetValue(videoSeasonPidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoExtraPidOrdinal >= 0)) {
                        item.videoExtraId = ((System.Nullable<long>)(reader.IsDBNull(videoExtraPidOrdinal) ? null : reader.GetValue(videoExtraPidOrdinal) as System.Nullable<long>));
                    }
                    if ((explicitRatingOrdinal >= 0)) {
                        item.explicitRating = ((System.Nullable<long>)(reader.IsDBNull(explicitRatingOrdinal) ? null : reader.GetValue(explicitRatingOrdinal) as System.Nullable<long>));
                    }
                    // Fields are assigned in an order that differs from the select list, but each
                    // one reads its own ordinal, so the order of these steps does not change the
                    // result.
                    if ((artCacheDeltaIdOrdinal >= 0)) {
                        item.artCacheDeltaId = ((System.Nullable<long>)(reader.IsDBNull(artCacheDeltaIdOrdinal) ? null : reader.GetValue(artCacheDeltaIdOrdinal) as System.Nullable<long>));
                    }
                    if ((groupingKeyOrdinal >= 0)) {
                        // GroupingKey is null when no grouping row matched or the key is not stored as
                        // text.
                        item.groupingKey = ((string)(reader.IsDBNull(groupingKeyOrdinal) ? null : reader.GetValue(groupingKeyOrdinal) as string));
                    }
                    if ((artAvailableOrdinal >= 0)) {
                        item.artAvailable = ((byte[])(reader.IsDBNull(artAvailableOrdinal) ? null : reader.GetValue(artAvailableOrdinal) as byte[]));
                    }
                    if ((categoryTypePidOrdinal >= 0)) {
                        item.categoryTypeId = ((byte[])(reader.IsDBNull(categoryTypePidOrdinal) ? null : reader.GetValue(categoryTypePidOrdinal) as byte[]));
                    }
                    // Worked example: rows with pids 3, 8, 3 give a two-entry dictionary in which
                    // key 3 holds the third row's values. Calling Add here would have thrown on
                    // the repeat instead.
                    result[item.id] = item;
                }
            }
            // By this point the reader and command are disposed. The records hold only plain .NET
            // values, so they stay usable after the connection is closed.
            return result;
        }
    }
}
