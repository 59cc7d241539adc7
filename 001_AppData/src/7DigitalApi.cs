/*
 * Reads cached release, track and artist rows from the database into in-memory dictionaries, with
 * one class per query. Each class has a static Load that builds a command through
 * database.CreateCommand on the caller's connection and optional transaction. Load reads every
 * row, copies the columns into private fields by ordinal and returns a dictionary keyed by one id
 * column. Outside the class the fields are exposed only through getters, so an item stays as Load
 * filled it. The connection must already be open for ExecuteReader to run, and rows that share a
 * key overwrite each other, so only the last one read survives.
 */
namespace App.Data {
    using System;
    using System.Data.Common;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// One joined cachetrack/apitrack row, held under field names that differ from the column
    /// names; the column-to-field mapping exists only in Load below, which reads each column by
    /// ordinal.
    /// </summary>
    internal class RecordDetail2 {
        
        /// <summary>
        /// ReleaseId of the row and the dictionary key used by Load; stays 0 if never assigned.
        /// </summary>
        private long recordId;
        
        /// <summary>
        /// parentId through revisionId take, in order, LabelId, ArtistId, ArtistNonFeatured1Id,
        /// ArtistFeatured1Id, ArtistFeatured2Id, RemixerId, ConductorId, OrchestraId, PerformerId,
        /// PerformerFeatured1Id and AlbumPosition; each is null for a NULL column or for a value
        /// that is not a boxed long.
        /// </summary>
        private System.Nullable<long> parentId;
        
        private System.Nullable<long> ownerId;
        
        private System.Nullable<long> groupId;
        
        private System.Nullable<long> reviewerId;
        
        private System.Nullable<long> editorId;
        
        private System.Nullable<long> sourceId;
        
        private System.Nullable<long> targetId;
        
        private System.Nullable<long> previousId;
        
        private System.Nullable<long> nextId;
        
        private System.Nullable<long> archiveId;
        
        private System.Nullable<long> revisionId;
        
        /// <summary>
        /// score, weight and ratio take TrackCount, at.KnownLastDigit and EditorialReleaseDate.
        /// </summary>
        private System.Nullable<double> score;
        
        private System.Nullable<double> weight;
        
        private System.Nullable<double> ratio;
        
        /// <summary>
        /// title, summary and author take GlobalReleaseDate, at.TrackPosition and Version as
        /// strings, and notes takes ct.KnownLastDigit; a value of another type gives null.
        /// </summary>
        private string title;
        
        private string summary;
        
        private string author;
        
        private string notes;
        
        /// <summary>
        /// The five byte arrays take AlbumPrimaryArtLarge, AlbumPrimaryArtSmall,
        /// AlbumPrimaryArtTiny, AlbumSecondaryArtLarge and AlbumSecondaryArtSmall, in that order.
        /// </summary>
        private byte[] thumbnail;
        
        private byte[] content;
        
        private byte[] signature;
        
        private byte[] checksum;
        
        private byte[] preview;
        
        internal long RecordId {
            get {
                return this.recordId;
            }
        }

        internal System.Nullable<long> ParentId {
            get {
                return this.parentId;
            }
        }

        internal System.Nullable<long> OwnerId {
            get {
                return this.ownerId;
            }
        }

        internal System.Nullable<long> GroupId {
            get {
                return this.groupId;
            }
        }

        internal System.Nullable<long> ReviewerId {
            get {
                return this.reviewerId;
            }
        }

        internal System.Nullable<long> EditorId {
            get {
                return this.editorId;
            }
        }

        internal System.Nullable<long> SourceId {
            get {
                return this.sourceId;
            }
        }

        internal System.Nullable<long> TargetId {
            get {
                return this.targetId;
            }
        }

        internal System.Nullable<long> PreviousId {
            get {
                return this.previousId;
            }
        }

        internal System.Nullable<long> NextId {
            get {
                return this.nextId;
            }
        }

        internal System.Nullable<long> ArchiveId {
            get {
                return this.archiveId;
            }
        }

        internal System.Nullable<long> RevisionId {
            get {
                return this.revisionId;
            }
        }

        internal System.Nullable<double> Score {
            get {
                return this.score;
            }
        }

        internal System.Nullable<double> Weight {
            get {
                return this.weight;
            }
        }

        internal System.Nullable<double> Ratio {
            get {
                return this.ratio;
            }
        }

        internal string Title {
            get {
                return this.title;
            }
        }

        internal string Summary {
            get {
                return this.summary;
            }
        }

        internal string Author {
            get {
                return this.author;
            }
        }

        internal string Notes {
            get {
                return this.notes;
            }
        }

        internal byte[] Thumbnail {
            get {
                return this.thumbnail;
            }
        }

        internal byte[] Content {
            get {
                return this.content;
            }
        }

        internal byte[] Signature {
            get {
                return this.signature;
            }
        }

        internal byte[] Checksum {
            get {
                return this.checksum;
            }
        }

        internal byte[] Preview {
            get {
                return this.preview;
            }
        }
        
        /// <summary>
        /// Runs the join once and returns one item per distinct ReleaseId. The reader is disposed
        /// at the end of the command's using block, so the dictionary holds only copied values and
        /// references. An empty result gives an empty dictionary.
        /// </summary>
        internal static Dictionary<long, RecordDetail2> Load(Database database, DbConnection connection, DbTransaction transaction = null) {
            Dictionary<long, RecordDetail2> retval = new Dictionary<long, RecordDetail2>();
            // The inner join pairs each cachetrack row with every apitrack row that has the same
            // ReleaseId and TrackPosition; a cachetrack row with no such match yields no row.
            using (DbCommand command = database.CreateCommand(@"
                select ct.ReleaseId, ct.LabelId, ct.ArtistId, ct.ArtistNonFeatured1Id
                      ,ct.ArtistFeatured1Id, ct.ArtistFeatured2Id, ct.RemixerId
                      ,ct.ConductorId, ct.OrchestraId, ct.PerformerId, ct.PerformerFeatured1Id
                      ,at.AlbumPosition, at.TrackCount, at.KnownLastDigit
                      ,at.EditorialReleaseDate, at.GlobalReleaseDate, at.TrackPosition, at.Version
                      ,ct.KnownLastDigit, ct.AlbumPrimaryArtLarge, ct.AlbumPrimaryArtSmall, 
                       ct.AlbumPrimaryArtTiny, ct.AlbumSecondaryArtLarge, ct.AlbumSecondaryArtSmall, 
                       ct.AlbumSecondaryArtTiny, at.PrimaryArtLarge, at.PrimaryArtSmall, at.PrimaryArtTiny
                            from cachetrack ct join apitrack at on at.ReleaseId = ct.ReleaseId and at.TrackPosition = ct.TrackPosition
                            ", connection, transaction)) {
                using DbDataReader reader = command.ExecuteReader();
                // Each column is looked up by name once, before the loop, so the reads inside each
                // row go by index.
                int recordIdOrdinal = reader.GetOrdinal("ReleaseId");
                int parentIdOrdinal = reader.GetOrdinal("LabelId");
                int ownerIdOrdinal = reader.GetOrdinal("ArtistId");
                int groupIdOrdinal = reader.GetOrdinal("ArtistNonFeatured1Id");
                int reviewerIdOrdinal = reader.GetOrdinal("ArtistFeatured1Id");
                int editorIdOrdinal = reader.GetOrdinal("ArtistFeatured2Id");
                int sourceIdOrdinal = reader.GetOrdinal("RemixerId");
                int targetIdOrdinal = reader.GetOrdinal("ConductorId");
                int previousIdOrdinal = reader.GetOrdinal("OrchestraId");
                int nextIdOrdinal = reader.GetOrdinal("PerformerId");
                int archiveIdOrdinal = reader.GetOrdinal("PerformerFeatured1Id");
                int revisionIdOrdinal = reader.GetOrdinal("AlbumPosition");
                int scoreOrdinal = reader.GetOrdinal("TrackCount");
                // The select names KnownLastDigit twice. GetOrdinal gives the first, at.KnownLastDigit,
                // which weight reads; notes reads ct.KnownLastDigit, the column after Version.
                int weightOrdinal = reader.GetOrdinal("KnownLastDigit");
                int ratioOrdinal = reader.GetOrdinal("EditorialReleaseDate");
                int titleOrdinal = reader.GetOrdinal("GlobalReleaseDate");
                int summaryOrdinal = reader.GetOrdinal("TrackPosition");
                int authorOrdinal = reader.GetOrdinal("Version");
                // Version sits at index 17 of the select list, so notes reads index 18, the second
                // KnownLastDigit. This depends on the column order in the query text: inserting a
                // column right after Version changes what notes reads.
                int notesOrdinal = authorOrdinal + 1;
                int thumbnailOrdinal = reader.GetOrdinal("AlbumPrimaryArtLarge");
                int contentOrdinal = reader.GetOrdinal("AlbumPrimaryArtSmall");
                int signatureOrdinal = reader.GetOrdinal("AlbumPrimaryArtTiny");
                int checksumOrdinal = reader.GetOrdinal("AlbumSecondaryArtLarge");
                int previewOrdinal = reader.GetOrdinal("AlbumSecondaryArtSmall");
                // Each pass builds a fresh item; a field whose ordinal check fails keeps its
                // default, which is null, or 0 for recordId.
                while (reader.Read()) {
                    RecordDetail2 item = new RecordDetail2();
                    if ((recordIdOrdinal >= 0)) {
                        // The cast unboxes directly, so a NULL ReleaseId, or one the provider
                        // returns as a type other than long, throws InvalidCastException and ends
                        // the load.
                        item.recordId = ((long)(reader.GetValue(recordIdOrdinal)));
                    }
                    if ((parentIdOrdinal >= 0)) {
                        // IsDBNull is tested first so that DBNull.Value becomes null; the as-cast
                        // then turns any boxed value other than long into null as well, so a boxed
                        // int 5 yields null, not 5.
                        item.parentId = (reader.IsDBNull(parentIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(parentIdOrdinal) as System.Nullable<long>));
                    }
                    if ((ownerIdOrdinal >= 0)) {
                        item.ownerId = (reader.IsDBNull(ownerIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(ownerIdOrdinal) as System.Nullable<long>));
                    }
                    if ((groupIdOrdinal >= 0)) {
                        item.groupId = (reader.IsDBNull(groupIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(groupIdOrdinal) as System.Nullable<long>));
                    }
                    if ((reviewerIdOrdinal >= 0)) {
                        item.reviewerId = (reader.IsDBNull(reviewerIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(reviewerIdOrdinal) as System.Nullable<long>));
                    }
                    if ((editorIdOrdinal >= 0)) {
                        item.editorId = (reader.IsDBNull(editorIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(editorIdOrdinal) as System.Nullable<long>));
                    }
                    if ((sourceIdOrdinal >= 0)) {
                        item.sourceId = (reader.IsDBNull(sourceIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(sourceIdOrdinal) as System.Nullable<long>));
                    }
                    if ((targetIdOrdinal >= 0)) {
                        item.targetId = (reader.IsDBNull(targetIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(targetIdOrdinal) as System.Nullable<long>));
                    }
                    if ((previousIdOrdinal >= 0)) {
                        item.previousId = (reader.IsDBNull(previousIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(previousIdOrdinal) as System.Nullable<long>));
                    }
                    if ((nextIdOrdinal >= 0)) {
                        item.nextId = (reader.IsDBNull(nextIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(nextIdOrdinal) as System.Nullable<long>));
                    }
                    if ((archiveIdOrdinal >= 0)) {
                        item.archiveId = (reader.IsDBNull(archiveIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(archiveIdOrdinal) as System.Nullable<long>));
                    }
                    if ((revisionIdOrdinal >= 0)) {
                        item.revisionId = (reader.IsDBNull(revisionIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(revisionIdOrdinal) as System.Nullable<long>));
                    }
                    if ((scoreOrdinal >= 0)) {
                        // TrackCount goes through GetDouble rather than an as-cast, so the
                        // provider decides how a value that is not a double is handled, instead of
                        // it quietly becoming null.
                        item.score = (reader.IsDBNull(scoreOrdinal) ? ((System.Nullable<double>)(null)) : ((System.Nullable<double>)(reader.GetDouble(scoreOrdinal))));
                    }
                    if ((weightOrdinal >= 0)) {
                        item.weight = (reader.IsDBNull(weightOrdinal) ? ((System.Nullable<double>)(null)) : ((System.Nullable<double>)(reader.GetDouble(weightOrdinal))));
                    }
                    if ((ratioOrdinal >= 0)) {
                        // Unlike score and weight, ratio uses an as-cast, so an
                        // EditorialReleaseDate that is not a boxed double gives null.
                        item.ratio = (reader.IsDBNull(ratioOrdinal) ? ((System.Nullable<double>)(null)) : (reader.GetValue(ratioOrdinal) as System.Nullable<double>));
                    }
                    if ((titleOrdinal >= 0)) {
                        // GlobalReleaseDate lands in title only when the reader returns it as a
                        // string; a date or number type gives null.
                        item.title = (reader.IsDBNull(titleOrdinal) ? ((string)(null)) : (reader.GetValue(titleOrdinal) as string));
                    }
                    if ((summaryOrdinal >= 0)) {
                        item.summary = (reader.IsDBNull(summaryOrdinal) ? ((string)(null)) : (reader.GetValue(summaryOrdinal) as string));
                    }
                    if ((authorOrdinal >= 0)) {
                        item.author = (reader.IsDBNull(authorOrdinal) ? ((string)(null)) : (reader.GetValue(authorOrdinal) as string));
                    }
                    if ((notesOrdinal >= 0)) {
                        item.notes = (reader.IsDBNull(notesOrdinal) ? ((string)(null)) : (reader.GetValue(notesOrdinal) as string));
                    }
                    if ((thumbnailOrdinal >= 0)) {
                        // The item keeps the array reference that GetValue returns; no copy is
                        // made here.
                        item.thumbnail = (reader.IsDBNull(thumbnailOrdinal) ? ((byte[])(null)) : (reader.GetValue(thumbnailOrdinal) as byte[]));
                    }
                    if ((contentOrdinal >= 0)) {
                        item.content = (reader.IsDBNull(contentOrdinal) ? ((byte[])(null)) : (reader.GetValue(contentOrdinal) as byte[]));
                    }
                    if ((signatureOrdinal >= 0)) {
                        item.signature = (reader.IsDBNull(signatureOrdinal) ? ((byte[])(null)) : (reader.GetValue(signatureOrdinal) as byte[]));
                    }
                    if ((checksumOrdinal >= 0)) {
                        item.checksum = (reader.IsDBNull(checksumOrdinal) ? ((byte[])(null)) : (reader.GetValue(checksumOrdinal) as byte[]));
                    }
                    if ((previewOrdinal >= 0)) {
                        item.preview = (reader.IsDBNull(previewOrdinal) ? ((byte[])(null)) : (reader.GetValue(previewOrdinal) as byte[]));
                    }
                    // Indexer assignment, not Add, so a ReleaseId seen again replaces the earlier
                    // item instead of throwing; when a release has several joined rows, only the
                    // last row read is kept.
                    retval[item.recordId] = item;
                }
            }
            return retval;
        }
    }
    
    /// <summary>
    /// One release from cachetrack with its LabelId, ArtistId and DisplayArtist, the last kept in
    /// author.
    /// </summary>
    internal class RecordSummary {
        
        private long recordId;
        
        private System.Nullable<long> parentId;
        
        private System.Nullable<long> ownerId;
        
        private string author;
        
        internal long RecordId {
            get {
                return this.recordId;
            }
        }

        internal System.Nullable<long> ParentId {
            get {
                return this.parentId;
            }
        }

        internal System.Nullable<long> OwnerId {
            get {
                return this.ownerId;
            }
        }

        internal string Author {
            get {
                return this.author;
            }
        }
        
        /// <summary>
        /// Reads one row per release because the query groups by releaseid, then keys the result by
        /// ReleaseId. The same null rules as in RecordDetail2.Load apply: a NULL ReleaseId throws,
        /// and other NULLs or values of another type give null.
        /// </summary>
        internal static Dictionary<long, RecordSummary> Load(Database database, DbConnection connection, DbTransaction transaction = null) {
            Dictionary<long, RecordSummary> retval = new Dictionary<long, RecordSummary>();
            // LabelId, ArtistId and DisplayArtist are neither grouped nor aggregated, so the
            // database engine picks which track of each release supplies them.
            using (DbCommand command = database.CreateCommand(@"
                select ReleaseId, LabelId, ArtistId, DisplayArtist
                            from cachetrack group by releaseid order by trackid ", connection, transaction)) {
                using DbDataReader reader = command.ExecuteReader();
                // Ordinals are resolved once by name; GetOrdinal throws when a name is not in the
                // result set.
                int recordIdOrdinal = reader.GetOrdinal("ReleaseId");
                int parentIdOrdinal = reader.GetOrdinal("LabelId");
                int ownerIdOrdinal = reader.GetOrdinal("ArtistId");
                int authorOrdinal = reader.GetOrdinal("DisplayArtist");
                while (reader.Read()) {
                    RecordSummary item = new RecordSummary();
                    if ((recordIdOrdinal >= 0)) {
                        item.recordId = ((long)(reader.GetValue(recordIdOrdinal)));
                    }
                    if ((parentIdOrdinal >= 0)) {
                        item.parentId = (reader.IsDBNull(parentIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(parentIdOrdinal) as System.Nullable<long>));
                    }
                    if ((ownerIdOrdinal >= 0)) {
                        item.ownerId = (reader.IsDBNull(ownerIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(ownerIdOrdinal) as System.Nullable<long>));
                    }
                    if ((authorOrdinal >= 0)) {
                        item.author = (reader.IsDBNull(authorOrdinal) ? ((string)(null)) : (reader.GetValue(authorOrdinal) as string));
                    }
                    // Grouping makes each ReleaseId appear once, so the indexer here replaces no
                    // earlier item.
                    retval[item.recordId] = item;
                }
            }
            return retval;
        }
    }
    
    /// <summary>
    /// One cacheartist row: the artist id, the display name and the large art bytes.
    /// </summary>
    internal class Attachment {
        
        private long artistId;
        
        private string displayArtist;
        
        private byte[] primaryArtLarge;
        
        internal long ArtistId {
            get {
                return this.artistId;
            }
        }

        internal string DisplayArtist {
            get {
                return this.displayArtist;
            }
        }

        internal byte[] PrimaryArtLarge {
            get {
                return this.primaryArtLarge;
            }
        }
        
        /// <summary>
        /// Reads every cacheartist row and keys it by ArtistId; a repeated ArtistId keeps the last
        /// row read, and a NULL ArtistId makes the unboxing cast throw.
        /// </summary>
        internal static Dictionary<long, Attachment> Load(Database database, DbConnection connection, DbTransaction transaction = null) {
            Dictionary<long, Attachment> retval = new Dictionary<long, Attachment>();
            using (DbCommand command = database.CreateCommand(@"
                select ArtistId, DisplayArtist, PrimaryArtLarge
                            from cacheartist ", connection, transaction)) {
                using DbDataReader reader = command.ExecuteReader();
                int artistIdOrdinal = reader.GetOrdinal("ArtistId");
                int displayArtistOrdinal = reader.GetOrdinal("DisplayArtist");
                int primaryArtLargeOrdinal = reader.GetOrdinal("PrimaryArtLarge");
                while (reader.Read()) {
                    Attachment item = new Attachment();
                    if ((artistIdOrdinal >= 0)) {
                        item.artistId = ((long)(reader.GetValue(artistIdOrdinal)));
                    }
                    if ((displayArtistOrdinal >= 0)) {
                        // A NULL DisplayArtist, or a value that is not a string, gives a null
                        // displayArtist.
                        item.displayArtist = (reader.IsDBNull(displayArtistOrdinal) ? ((string)(null)) : (reader.GetValue(displayArtistOrdinal) as string));
                    }
                    if ((primaryArtLargeOrdinal >= 0)) {
                        // A NULL PrimaryArtLarge, or a value that is not a byte array, gives null
                        // primaryArtLarge.
                        item.primaryArtLarge = (reader.IsDBNull(primaryArtLargeOrdinal) ? ((byte[])(null)) : (reader.GetValue(primaryArtLargeOrdinal) as byte[]));
                    }
                    retval[item.artistId] = item;
                }
            }
            return retval;
        }
    }
    
    /// <summary>
    /// One cachetrack row reduced to its ReleaseId, Title, RemixerId and ArtistId, held as
    /// referenceId, label, targetId and sourceId.
    /// </summary>
    internal class RecordReference {
        
        private long referenceId;
        
        private string label;
        
        private System.Nullable<long> targetId;
        
        private System.Nullable<long> sourceId;
        
        internal long ReferenceId {
            get {
                return this.referenceId;
            }
        }

        internal string Label {
            get {
                return this.label;
            }
        }

        internal System.Nullable<long> TargetId {
            get {
                return this.targetId;
            }
        }

        internal System.Nullable<long> SourceId {
            get {
                return this.sourceId;
            }
        }
        
        /// <summary>
        /// Reads cachetrack without grouping, so every track row is visited, but the dictionary
        /// keeps one item per ReleaseId: the last track read for that release. For a release with
        /// three tracks, three items are built and the first two are replaced.
        /// </summary>
        internal static Dictionary<long, RecordReference> Load(Database database, DbConnection connection, DbTransaction transaction = null) {
            Dictionary<long, RecordReference> retval = new Dictionary<long, RecordReference>();
            using (DbCommand command = database.CreateCommand(@"select ReleaseId, Title, RemixerId, ArtistId
                            from cachetrack; ", connection, transaction)) {
                using DbDataReader reader = command.ExecuteReader();
                int referenceIdOrdinal = reader.GetOrdinal("ReleaseId");
                int labelOrdinal = reader.GetOrdinal("Title");
                int targetIdOrdinal = reader.GetOrdinal("RemixerId");
                int sourceIdOrdinal = reader.GetOrdinal("ArtistId");
                while (reader.Read()) {
                    RecordReference item = new RecordReference();
                    if ((referenceIdOrdinal >= 0)) {
                        // Unboxing cast as in the other loaders: a NULL ReleaseId, or one that is
                        // not a boxed long, throws.
                        item.referenceId = ((long)(reader.GetValue(referenceIdOrdinal)));
                    }
                    if ((labelOrdinal >= 0)) {
                        item.label = (reader.IsDBNull(labelOrdinal) ? ((string)(null)) : (reader.GetValue(labelOrdinal) as string));
                    }
                    if ((targetIdOrdinal >= 0)) {
                        // targetId is null when RemixerId is NULL or is not a boxed long, and so
                        // is sourceId for ArtistId below.
                        item.targetId = (reader.IsDBNull(targetIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(targetIdOrdinal) as System.Nullable<long>));
                    }
                    if ((sourceIdOrdinal >= 0)) {
                        item.sourceId = (reader.IsDBNull(sourceIdOrdinal) ? ((System.Nullable<long>)(null)) : (reader.GetValue(sourceIdOrdinal) as System.Nullable<long>));
                    }
                    retval[item.referenceId] = item;
                }
            }
            // The caller owns the returned dictionary; Load keeps no reference to it or to its
            // items.
            return retval;
        }
    }
}
