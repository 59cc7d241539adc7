/*
 * Loads every row of the [item] table into memory as BlobRecord2 objects keyed by pid. Each record
 * holds the artist, album, genre, album artist and radio station pids as nullable longs, and two
 * columns as raw byte arrays. LoadAll is the only code that writes the fields. It runs one query
 * on the caller's connection and optional transaction, resolves the column positions once, then
 * copies each row into a new record. Callers look records up by id in the returned dictionary and
 * read them through getter-only properties.
 */
namespace App.Data {
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    /// <summary>
    /// One row of the [item] table. Fields are filled only by LoadAll and are read-only afterwards.
    /// </summary>
    internal class BlobRecord2 {
        
        /// <summary>
        /// Key of the record in the dictionary LoadAll returns; it stays 0 if the pid column's
        /// ordinal is negative.
        /// </summary>
        private long id;
        
        /// <summary>
        /// Each nullable id below is null when its column is NULL, and also when the stored value
        /// is not boxed as a long, for example an int.
        /// </summary>
        private System.Nullable<long> artistId;
        
        private System.Nullable<long> albumId;
        
        private System.Nullable<long> genreId;
        
        private System.Nullable<long> albumArtistId;
        
        private System.Nullable<long> radioStationId;
        
        private byte[] offlineAvailability;
        
        private byte[] rating;
        
        public BlobRecord2() {
        }
        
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
        
        internal System.Nullable<long> GenreId {
            get {
                return this.genreId;
            }
        }
        
        internal System.Nullable<long> AlbumArtistId {
            get {
                return this.albumArtistId;
            }
        }
        
        internal System.Nullable<long> RadioStationId {
            get {
                return this.radioStationId;
            }
        }
        
        /// <summary>
        /// The getter hands out the stored array itself, not a copy, so a change to its bytes is
        /// seen by every holder of this record.
        /// </summary>
        internal byte[] OfflineAvailability {
            get {
                return this.offlineAvailability;
            }
        }
        
        internal byte[] Rating {
            get {
                return this.rating;
            }
        }
        
        /// <summary>
        /// Builds a new dictionary on each call with one entry per distinct pid; an empty table
        /// gives an empty dictionary.
        /// </summary>
        internal static Dictionary<long, BlobRecord2> LoadAll(Database database, DbConnection connection, DbTransaction transaction = null) {
            Dictionary<long, BlobRecord2> result = new Dictionary<long, BlobRecord2>();
            // The reader is declared inside this block, so it is disposed when the block ends,
            // before the command and before the dictionary is returned.
            using (DbCommand cmd = database.CreateCommand("SELECT t.[pid], t.[artist_pid], t.[album_pid], t.[genre_pid], t.[album_artist_pid], t.[radio" +
                        "_station_pid], t.[offline_availability], t.rating,  t.[delegate_universal_stor" +
                        "e_collection_id], t.[delegate_universal_store_id] FROM  [item] t ", connection, transaction)) {
                using DbDataReader reader = cmd.ExecuteReader();
                // Ordinals are resolved once before the loop, so each row is read by index instead
                // of by name.
                int pidOrdinal = reader.GetOrdinal("pid");
                int artistPidOrdinal = reader.GetOrdinal("artist_pid");
                int albumPidOrdinal = reader.GetOrdinal("album_pid");
                int genrePidOrdinal = reader.GetOrdinal("genre_pid");
                int albumArtistPidOrdinal = reader.GetOrdinal("album_artist_pid");
                int radioStationPidOrdinal = reader.GetOrdinal("radio_station_pid");
                int offlineAvailabilityOrdinal = reader.GetOrdinal("offline_availability");
                int ratingOrdinal = reader.GetOrdinal("rating");
                while (reader.Read()) {
                    BlobRecord2 item = new BlobRecord2();
                    if ((pidOrdinal >= 0)) {
                        // The unboxing cast needs a boxed long: a NULL pid or a pid boxed as
                        // another integer type throws InvalidCastException and ends the whole
                        // load.
                        item.id = ((long)(reader.GetValue(pidOrdinal)));
                    }
                    if ((artistPidOrdinal >= 0)) {
                        // The as-conversion binds tighter than ?: and runs only for non-NULL
                        // values, so artist_pid 7 boxed as long gives 7 while the same 7 boxed as
                        // int gives null.
                        item.artistId = ((System.Nullable<long>)(reader.IsDBNull(artistPidOrdinal) ? null : reader.GetValue(artistPidOrdinal) as System.Nullable<long>));
                    }
                    if ((albumPidOrdinal >= 0)) {
                        item.albumId = ((System.Nullable<long>)(reader.IsDBNull(albumPidOrdinal) ? null : reader.GetValue(albumPidOrdinal) as System.Nullable<long>));
                    }
                    if ((genrePidOrdinal >= 0)) {
                        item.genreId = ((System.Nullable<long>)(reader.IsDBNull(genrePidOrdinal) ? null : reader.GetValue(genrePidOrdinal) as System.Nullable<long>));
                    }
                    if ((albumArtistPidOrdinal >= 0)) {
                        item.albumArtistId = ((System.Nullable<long>)(reader.IsDBNull(albumArtistPidOrdinal) ? null : reader.GetValue(albumArtistPidOrdinal) as System.Nullable<long>));
                    }
                    if ((radioStationPidOrdinal >= 0)) {
                        item.radioStationId = ((System.Nullable<long>)(reader.IsDBNull(radioStationPidOrdinal) ? null : reader.GetValue(radioStationPidOrdinal) as System.Nullable<long>));
                    }
                    if ((offlineAvailabilityOrdinal >= 0)) {
                        // OfflineAvailability and Rating are each null
                        // unless the stored value is a blob.
                        item.offlineAvailability = ((byte[])(reader.IsDBNull(offlineAvailabilityOrdinal) ? null : reader.GetValue(offlineAvailabilityOrdinal) as byte[]));
                    }
                    if ((ratingOrdinal >= 0)) {
                        item.rating = ((byte[])(reader.IsDBNull(ratingOrdinal) ? null : reader.GetValue(ratingOrdinal) as byte[]));
                    }
                    // This uses indexer assignment, not Add, so a repeated pid replaces the
                    // earlier record instead of throwing. For pids 4, 9, 4 the dictionary holds
                    // two records, and key 4 points at the third row.
                    result[item.id] = item;
                }
            }
            return result;
        }
    }
}
