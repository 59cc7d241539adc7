namespace App.Data {
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    /// <summary>
    /// One [item] row with its artist, album, featured artist, composer and video references, plus
    /// the grouping key text joined from [item_grouping]. Fields are set only by LoadAll.
    /// </summary>
    internal class DetailRecord2 {
        
        private long id;
        
        /// <summary>
        /// Fields follow the select list: parentId artist_pid, groupId album_pid, ownerId
        /// feat_artist_pid, refId composer_pid, targetId video_track_pid, startId video_movie_pid,
        /// endId video_show_pid, firstId video_episode_pid, secondId video_season_pid, thirdId
        /// video_extra_pid, fourthId explicit_rating, fifthId art_cache_delta_id.
        /// </summary>
        private System.Nullable<long> parentId;
        
        private System.Nullable<long> groupId;
        
        private System.Nullable<long> ownerId;
        
        private System.Nullable<long> refId;
        
        private System.Nullable<long> targetId;
        
        private System.Nullable<long> startId;
        
        private System.Nullable<long> endId;
        
        private System.Nullable<long> firstId;
        
        private System.Nullable<long> secondId;
        
        private System.Nullable<long> thirdId;
        
        private System.Nullable<long> fourthId;
        
        private System.Nullable<long> fifthId;
        
        private string title;
        
        /// <summary>
        /// Data holds art_available and Thumbnail holds category_type_pid. Each is null unless the
        /// stored value is a blob.
        /// </summary>
        private byte[] data;
        
        private byte[] thumbnail;
        
        public DetailRecord2() {
        }
        
        internal long Id {
            get {
                return this.id;
            }
        }
        
        internal System.Nullable<long> ParentId {
            get {
                return this.parentId;
            }
        }
        
        internal System.Nullable<long> GroupId {
            get {
                return this.groupId;
            }
        }
        
        internal System.Nullable<long> OwnerId {
            get {
                return this.ownerId;
            }
        }
        
        internal System.Nullable<long> RefId {
            get {
                return this.refId;
            }
        }
        
        internal System.Nullable<long> TargetId {
            get {
                return this.targetId;
            }
        }
        
        internal System.Nullable<long> StartId {
            get {
                return this.startId;
            }
        }
        
        internal System.Nullable<long> EndId {
            get {
                return this.endId;
            }
        }
        
        internal System.Nullable<long> FirstId {
            get {
                return this.firstId;
            }
        }
        
        internal System.Nullable<long> SecondId {
            get {
                return this.secondId;
            }
        }
        
        internal System.Nullable<long> ThirdId {
            get {
                return this.thirdId;
            }
        }
        
        internal System.Nullable<long> FourthId {
            get {
                return this.fourthId;
            }
        }
        
        internal System.Nullable<long> FifthId {
            get {
                return this.fifthId;
            }
        }
        
        internal string Title {
            get {
                return this.title;
            }
        }
        
        internal byte[] Data {
            get {
                return this.data;
            }
        }
        
        internal byte[] Thumbnail {
            get {
                return this.thumbnail;
            }
        }
        
        /// <summary>
        /// Reads every [item] row into a dictionary keyed by pid. An empty table gives an empty
        /// dictionary, and any read or cast failure propagates.
        /// </summary>
        internal static Dictionary<long, DetailRecord2> LoadAll(Database database, DbConnection connection, DbTransaction transaction = null) {
            Dictionary<long, DetailRecord2> result = new Dictionary<long, DetailRecord2>();
            // The LEFT JOIN keeps items whose grouping_key_pid is NULL or matches no
            // [item_grouping] row, and their Title comes back null. If two grouping rows shared
            // one pid, that item would appear twice and the dictionary would keep the later row.
            using (DbCommand cmd = database.CreateCommand("SELECT t.[pid], t.[artist_pid], t.[album_pid], t.[feat_artist_pid], t.[composer_pid" +
                        "], t.[video_track_pid], t.[video_movie_pid], t.[video_show_pid], t.[video_episod" +
                        "e_pid], t.[video_season_pid], t.[video_extra_pid], t.[explicit_rating], R.[grouping_key], t.[art_available], t.[art_cache_delta_id], t.[category_type_pid]  FROM  [item] t  LEFT JOIN [item_grouping] R ON R.pid = t.grouping_key_pid", connection, transaction)) {
                using DbDataReader reader = cmd.ExecuteReader();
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
                while (reader.Read()) {
                    DetailRecord2 item = new DetailRecord2();
                    // A negative ordinal skips the column and leaves the field at its default: 0
                    // for id, null for the rest.
                    if ((pidOrdinal >= 0)) {
                        // Unboxing fails with InvalidCastException unless pid is a non-null 64-bit
                        // integer, and that aborts the load.
                        item.id = ((long)(reader.GetValue(pidOrdinal)));
                    }
                    if ((artistPidOrdinal >= 0)) {
                        // The `as` conversion gives null for SQL NULL and for any value that is
                        // not a boxed long.
                        item.parentId = ((System.Nullable<long>)(reader.IsDBNull(artistPidOrdinal) ? null : reader.GetValue(artistPidOrdinal) as System.Nullable<long>));
                    }
                    if ((albumPidOrdinal >= 0)) {
                        item.groupId = ((System.Nullable<long>)(reader.IsDBNull(albumPidOrdinal) ? null : reader.GetValue(albumPidOrdinal) as System.Nullable<long>));
                    }
                    if ((featArtistPidOrdinal >= 0)) {
                        item.ownerId = ((System.Nullable<long>)(reader.IsDBNull(featArtistPidOrdinal) ? null : reader.GetValue(featArtistPidOrdinal) as System.Nullable<long>));
                    }
                    if ((composerPidOrdinal >= 0)) {
                        item.refId = ((System.Nullable<long>)(reader.IsDBNull(composerPidOrdinal) ? null : reader.GetValue(composerPidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoTrackPidOrdinal >= 0)) {
                        item.targetId = ((System.Nullable<long>)(reader.IsDBNull(videoTrackPidOrdinal) ? null : reader.GetValue(videoTrackPidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoMoviePidOrdinal >= 0)) {
                        item.startId = ((System.Nullable<long>)(reader.IsDBNull(videoMoviePidOrdinal) ? null : reader.GetValue(videoMoviePidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoShowPidOrdinal >= 0)) {
                        item.endId = ((System.Nullable<long>)(reader.IsDBNull(videoShowPidOrdinal) ? null : reader.GetValue(videoShowPidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoEpisodePidOrdinal >= 0)) {
                        item.firstId = ((System.Nullable<long>)(reader.IsDBNull(videoEpisodePidOrdinal) ? null : reader.GetValue(videoEpisodePidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoSeasonPidOrdinal >= 0)) {
                        item.secondId = ((System.Nullable<long>)(reader.IsDBNull(videoSeasonPidOrdinal) ? null : reader.GetValue(videoSeasonPidOrdinal) as System.Nullable<long>));
                    }
                    if ((videoExtraPidOrdinal >= 0)) {
                        item.thirdId = ((System.Nullable<long>)(reader.IsDBNull(videoExtraPidOrdinal) ? null : reader.GetValue(videoExtraPidOrdinal) as System.Nullable<long>));
                    }
                    if ((explicitRatingOrdinal >= 0)) {
                        item.fourthId = ((System.Nullable<long>)(reader.IsDBNull(explicitRatingOrdinal) ? null : reader.GetValue(explicitRatingOrdinal) as System.Nullable<long>));
                    }
                    if ((artCacheDeltaIdOrdinal >= 0)) {
                        item.fifthId = ((System.Nullable<long>)(reader.IsDBNull(artCacheDeltaIdOrdinal) ? null : reader.GetValue(artCacheDeltaIdOrdinal) as System.Nullable<long>));
                    }
                    if ((groupingKeyOrdinal >= 0)) {
                        // Title is null when no grouping row matched or the key is not stored as
                        // text.
                        item.title = ((string)(reader.IsDBNull(groupingKeyOrdinal) ? null : reader.GetValue(groupingKeyOrdinal) as string));
                    }
                    if ((artAvailableOrdinal >= 0)) {
                        item.data = ((byte[])(reader.IsDBNull(artAvailableOrdinal) ? null : reader.GetValue(artAvailableOrdinal) as byte[]));
                    }
                    if ((categoryTypePidOrdinal >= 0)) {
                        item.thumbnail = ((byte[])(reader.IsDBNull(categoryTypePidOrdinal) ? null : reader.GetValue(categoryTypePidOrdinal) as byte[]));
                    }
                    // The indexer overwrites on a repeated pid. With the pid column skipped, all
                    // rows would collapse onto key 0.
                    result[item.id] = item;
                }
            }
            return result;
        }
    }
}
