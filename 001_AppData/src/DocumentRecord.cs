/*
 * Loads every row returned by one stored query into DocumentRecord objects, keyed by their 64-bit
 * id. ReadAll builds a command from text looked up in StringTable by numeric key. It resolves each
 * column's ordinal once, then walks the reader and copies each row into a non-null integer id,
 * twelve nullable integer fields, one text field and two blob fields. In this class, nothing
 * outside ReadAll assigns the fields, and callers read them only through getter properties, so
 * each record is a snapshot of one row at load time.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;

namespace App.Data
{
    /// <summary>
    /// Instances are created only inside ReadAll. A new instance starts with id at 0 and every
    /// other field null, and keeps those defaults for any column that ReadAll skips.
    /// </summary>
    internal class DocumentRecord
    {
        /// <summary>
        /// Used as the dictionary key in ReadAll. Unlike the other integer columns it is not
        /// nullable, so it stays 0 if its column's ordinal is negative.
        /// </summary>
        private Int64 id;
        private Int64? parentId;
        private Int64? ownerId;
        private Int64? priority;
        private Int64? rank;
        private Int64? weight;
        private Int64? offset;
        private Int64? limit;
        private Int64? total;
        private Int64? threshold;
        private Int64? level;
        private Int64? quota;
        private Int64? score;
        private string label;
        private byte[] payload;
        private byte[] attachment;

        internal Int64 Id { get { return this.id; } }

        internal Int64? ParentId { get { return this.parentId; } }

        internal Int64? OwnerId { get { return this.ownerId; } }

        internal Int64? Priority { get { return this.priority; } }

        internal Int64? Rank { get { return this.rank; } }

        internal Int64? Weight { get { return this.weight; } }

        internal Int64? Offset { get { return this.offset; } }

        internal Int64? Limit { get { return this.limit; } }

        internal Int64? Total { get { return this.total; } }

        internal Int64? Threshold { get { return this.threshold; } }

        internal Int64? Level { get { return this.level; } }

        internal Int64? Quota { get { return this.quota; } }

        internal Int64? Score { get { return this.score; } }

        internal string Label { get { return this.label; } }

        internal byte[] Payload { get { return this.payload; } }

        internal byte[] Attachment { get { return this.attachment; } }

        /// <summary>
        /// Load data into collection.
        /// </summary>
        /// <param name="aSQLiteClass">Container class including the SQL queries to use.</param>
        /// <param name="aConnection">SQLite connection to use.</param>
        /// <param name="aTransaction">DB transaction.</param>
        /// <returns>Dictionary containing the created objects with their ID numbers as keys.</returns>
        internal static Dictionary<Int64, DocumentRecord> ReadAll(Database aSQLiteClass, DbConnection aConnection, DbTransaction aTransaction = null)
        {
            // If the query yields no rows, this empty dictionary is returned rather than null.
            Dictionary<Int64, DocumentRecord> Collection = new Dictionary<Int64, DocumentRecord>();
            // The command text comes from StringTable by numeric key, and the optional
            // transaction, which defaults to null, is passed straight to CreateCommand. The reader
            // declared inside this block is disposed when the block closes, before the command is.
            using (DbCommand Command = aSQLiteClass.CreateCommand(StringTable.GetString(33811), aConnection, aTransaction))
            {
                using DbDataReader Reader = Command.ExecuteReader();
                // Ordinals are looked up once, before the loop, so each row reads by index instead
                // of by name. The keys for the id, parent and owner columns are the same ones
                // PageRecord.ReadAll uses.
                int idIndex = Reader.GetOrdinal(StringTable.GetString(32855));
                int parentIdIndex = Reader.GetOrdinal(StringTable.GetString(32864));
                int ownerIdIndex = Reader.GetOrdinal(StringTable.GetString(32875));
                int priorityIndex = Reader.GetOrdinal(StringTable.GetString(33866));
                int rankIndex = Reader.GetOrdinal(StringTable.GetString(33891));
                int weightIndex = Reader.GetOrdinal(StringTable.GetString(33928));
                int offsetIndex = Reader.GetOrdinal(StringTable.GetString(33965));
                int limitIndex = Reader.GetOrdinal(StringTable.GetString(33677));
                int totalIndex = Reader.GetOrdinal(StringTable.GetString(33976));
                int thresholdIndex = Reader.GetOrdinal(StringTable.GetString(34011));
                int levelIndex = Reader.GetOrdinal(StringTable.GetString(35561));
                int quotaIndex = Reader.GetOrdinal(StringTable.GetString(34055));
                int scoreIndex = Reader.GetOrdinal(StringTable.GetString(34102));
                int labelIndex = Reader.GetOrdinal(StringTable.GetString(34157));
                int payloadIndex = Reader.GetOrdinal(StringTable.GetString(33405));
                int attachmentIndex = Reader.GetOrdinal(StringTable.GetString(34170));
                // Each call advances to the next row and returns false once the rows run out,
                // which ends the loop.
                while (Reader.Read())
                {
                    DocumentRecord NewItem = new DocumentRecord();
                    // The id is unboxed directly, so a NULL or any value that is not a boxed Int64
                    // throws InvalidCastException. That exception leaves ReadAll before it
                    // returns, so the caller gets no partial dictionary.
                    if (idIndex >= 0) NewItem.id = (Int64)Reader.GetValue(idIndex);
                    // IsDBNull turns SQL NULL into null. The as Int64? cast also yields null,
                    // instead of throwing, when the reader returns a boxed value of another type
                    // such as Int32. The eleven lines below follow the same pattern.
                    if (parentIdIndex >= 0) NewItem.parentId = Reader.IsDBNull(parentIdIndex) ? (Int64?)null : Reader.GetValue(parentIdIndex) as Int64?;
                    if (ownerIdIndex >= 0) NewItem.ownerId = Reader.IsDBNull(ownerIdIndex) ? (Int64?)null : Reader.GetValue(ownerIdIndex) as Int64?;
                    if (priorityIndex >= 0) NewItem.priority = Reader.IsDBNull(priorityIndex) ? (Int64?)null : Reader.GetValue(priorityIndex) as Int64?;
                    if (rankIndex >= 0) NewItem.rank = Reader.IsDBNull(rankIndex) ? (Int64?)null : Reader.GetValue(rankIndex) as Int64?;
                    if (weightIndex >= 0) NewItem.weight = Reader.IsDBNull(weightIndex) ? (Int64?)null : Reader.GetValue(weightIndex) as Int64?;
                    if (offsetIndex >= 0) NewItem.offset = Reader.IsDBNull(offsetIndex) ? (Int64?)null : Reader.GetValue(offsetIndex) as Int64?;
                    if (limitIndex >= 0) NewItem.limit = Reader.IsDBNull(limitIndex) ? (Int64?)null : Reader.GetValue(limitIndex) as Int64?;
                    if (totalIndex >= 0) NewItem.total = Reader.IsDBNull(totalIndex) ? (Int64?)null : Reader.GetValue(totalIndex) as Int64?;
                    if (thresholdIndex >= 0) NewItem.threshold = Reader.IsDBNull(thresholdIndex) ? (Int64?)null : Reader.GetValue(thresholdIndex) as Int64?;
                    if (levelIndex >= 0) NewItem.level = Reader.IsDBNull(levelIndex) ? (Int64?)null : Reader.GetValue(levelIndex) as Int64?;
                    if (quotaIndex >= 0) NewItem.quota = Reader.IsDBNull(quotaIndex) ? (Int64?)null : Reader.GetValue(quotaIndex) as Int64?;
                    if (scoreIndex >= 0) NewItem.score = Reader.IsDBNull(scoreIndex) ? (Int64?)null : Reader.GetValue(scoreIndex) as Int64?;
                    // Text is kept only when the reader returns a string; a value of any other
                    // type becomes null through the as cast.
                    if (labelIndex >= 0) NewItem.label = Reader.IsDBNull(labelIndex) ? null : Reader.GetValue(labelIndex) as string;
                    // Blob columns follow the same pattern and keep only values that the reader
                    // returns as byte arrays.
                    if (payloadIndex >= 0) NewItem.payload = Reader.IsDBNull(payloadIndex) ? null : Reader.GetValue(payloadIndex) as byte[];
                    if (attachmentIndex >= 0) NewItem.attachment = Reader.IsDBNull(attachmentIndex) ? null : Reader.GetValue(attachmentIndex) as byte[];

                    // Indexer assignment is used rather than Add. If two rows both have id 7, the
                    // later row replaces the earlier one instead of throwing ArgumentException.
                    Collection[NewItem.id] = NewItem;
                }
            }

            return Collection;
        }

    }
}
