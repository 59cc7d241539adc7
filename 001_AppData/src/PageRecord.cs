/*
 * Reads every row of one query into PageRecord objects keyed by id, using the same steps as
 * DocumentRecord.ReadAll. The command text is looked up in StringTable by numeric key, and the
 * column ordinals are resolved once before the rows are read. Each row becomes a non-null id, five
 * nullable integers and two blob fields, which the class exposes only through getters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using System.Data.Common;

namespace App.Data
{
    /// <summary>
    /// Fields keep their defaults (id 0, all others null) for any column whose ordinal is negative,
    /// because ReadAll skips it.
    /// </summary>
    internal class PageRecord
    {
        private Int64 id;
        private Int64? parentId;
        private Int64? ownerId;
        private Int64? version;
        private Int64? revision;
        private Int64? size;
        private byte[] content;
        private byte[] thumbnail;

        internal Int64 Id { get { return this.id; } }

        internal Int64? ParentId { get { return this.parentId; } }

        internal Int64? OwnerId { get { return this.ownerId; } }

        internal Int64? Version { get { return this.version; } }

        internal Int64? Revision { get { return this.revision; } }

        internal Int64? Size { get { return this.size; } }

        internal byte[] Content { get { return this.content; } }

        internal byte[] Thumbnail { get { return this.thumbnail; } }

        /// <summary>
        /// Load data into collection.
        /// </summary>
        /// <param name="aSQLiteClass">Container class including the SQL queries to use.</param>
        /// <param name="aConnection">SQLite connection to use.</param>
        /// <param name="aTransaction">DB transaction.</param>
        /// <returns>Dictionary containing the created objects with their ID numbers as keys.</returns>
        internal static Dictionary<Int64, PageRecord> ReadAll(Database aSQLiteClass, DbConnection aConnection, DbTransaction aTransaction = null)
        {
            // The result is an empty dictionary, never null, when the query returns no rows.
            Dictionary<Int64, PageRecord> Collection = new Dictionary<Int64, PageRecord>();
            // Command text comes from StringTable by key. The optional transaction is forwarded
            // unchanged to CreateCommand.
            using (DbCommand Command = aSQLiteClass.CreateCommand(StringTable.GetString(33714), aConnection, aTransaction))
            {
                using DbDataReader Reader = Command.ExecuteReader();
                // The first three keys match DocumentRecord's id, parent and owner columns; the
                // remaining five are used only by this query.
                int idIndex = Reader.GetOrdinal(StringTable.GetString(32855));
                int parentIdIndex = Reader.GetOrdinal(StringTable.GetString(32864));
                int ownerIdIndex = Reader.GetOrdinal(StringTable.GetString(32875));
                int versionIndex = Reader.GetOrdinal(StringTable.GetString(33528));
                int revisionIndex = Reader.GetOrdinal(StringTable.GetString(33259));
                int sizeIndex = Reader.GetOrdinal(StringTable.GetString(35542));
                int contentIndex = Reader.GetOrdinal(StringTable.GetString(33753));
                int thumbnailIndex = Reader.GetOrdinal(StringTable.GetString(33774));
                while (Reader.Read())
                {
                    PageRecord NewItem = new PageRecord();
                    // Direct unboxing means a NULL or non-Int64 id throws InvalidCastException,
                    // and the exception leaves ReadAll without returning any records.
                    if (idIndex >= 0) NewItem.id = (Int64)Reader.GetValue(idIndex);
                    // SQL NULL maps to null through IsDBNull. The as Int64? cast also gives null
                    // for a boxed value of another type, and the next four lines work the same
                    // way.
                    if (parentIdIndex >= 0) NewItem.parentId = Reader.IsDBNull(parentIdIndex) ? (Int64?)null : Reader.GetValue(parentIdIndex) as Int64?;
                    if (ownerIdIndex >= 0) NewItem.ownerId = Reader.IsDBNull(ownerIdIndex) ? (Int64?)null : Reader.GetValue(ownerIdIndex) as Int64?;
                    if (versionIndex >= 0) NewItem.version = Reader.IsDBNull(versionIndex) ? (Int64?)null : Reader.GetValue(versionIndex) as Int64?;
                    if (revisionIndex >= 0) NewItem.revision = Reader.IsDBNull(revisionIndex) ? (Int64?)null : Reader.GetValue(revisionIndex) as Int64?;
                    if (sizeIndex >= 0) NewItem.size = Reader.IsDBNull(sizeIndex) ? (Int64?)null : Reader.GetValue(sizeIndex) as Int64?;
                    // The content and thumbnail blobs are kept only when the reader returns byte
                    // arrays; any other type becomes null.
                    if (contentIndex >= 0) NewItem.content = Reader.IsDBNull(contentIndex) ? null : Reader.GetValue(contentIndex) as byte[];
                    if (thumbnailIndex >= 0) NewItem.thumbnail = Reader.IsDBNull(thumbnailIndex) ? null : Reader.GetValue(thumbnailIndex) as byte[];

                    // Duplicate ids overwrite each other. With two rows whose id is 3, only the
                    // later row remains in the dictionary.
                    Collection[NewItem.id] = NewItem;
                }
            }

            return Collection;
        }

    }
}
