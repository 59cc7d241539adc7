/*
 * Loads every row of one StringTable-supplied query into a dictionary of FileRecord objects keyed
 * by file id, each holding a name, a byte array and two long values. Each row's cells are copied
 * into private fields through ordinals resolved once before the loop. The finished records expose
 * those fields only through read-only properties.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace App.Data
{
    internal class FileRecord
    {
        private long fileId;
        private string fileName;
        private byte[] fileContent;
        private long fileOffset;
        private long fileLength;
        internal long FileId
        {
            get
            {
                return this.fileId;
            }
        }
        internal string FileName
        {
            get
            {
                return this.fileName;
            }
        }
        /// <summary>
        /// Returns the array held by the record itself, so a caller that writes into it changes
        /// this record's content.
        /// </summary>
        internal byte[] FileContent
        {
            get
            {
                return this.fileContent;
            }
        }
        internal long FileOffset
        {
            get
            {
                return this.fileOffset;
            }
        }
        internal long FileLength
        {
            get
            {
                return this.fileLength;
            }
        }
        internal static Dictionary<long, FileRecord> LoadFilesById(CommandFactory2 commandFactory, DbConnection connection, DbTransaction transaction = null)
        {
            Dictionary<long, FileRecord> result = new Dictionary<long, FileRecord>();
            using (DbCommand cmd = commandFactory.CreateCommand(
            StringTable.GetString(42339), connection, transaction))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                var rgidOrdinal = reader.GetOrdinal(StringTable.GetString(41556));
                var nameOrdinal = reader.GetOrdinal(StringTable.GetString(37206));
                var dataOrdinal = reader.GetOrdinal(StringTable.GetString(40329));
                var visualOrdinal = reader.GetOrdinal(StringTable.GetString(40354));
                var thumbDataOrdinal = reader.GetOrdinal(StringTable.GetString(40379));
                while (reader.Read())
                {
                    FileRecord item = new FileRecord();
                    if (rgidOrdinal >= 0)
                    {
                        item.fileId = (long)reader.GetValue(rgidOrdinal);
                    }
                    if (nameOrdinal >= 0)
                    {
                        // The as cast turns a cell that is not a string into null instead of
                        // throwing, while IsDBNull catches a database NULL before that.
                        item.fileName = reader.IsDBNull(nameOrdinal) ? default(string) : reader.GetValue(nameOrdinal) as string;
                    }
                    if (dataOrdinal >= 0)
                    {
                        item.fileContent = reader.IsDBNull(dataOrdinal) ? default(byte[]) : reader.GetValue(dataOrdinal) as byte[];
                    }
                    if (visualOrdinal >= 0)
                    {
                        // Unlike the name and content, the offset and length are cast directly, so
                        // a NULL cell here throws InvalidCastException.
                        item.fileOffset = (long)reader.GetValue(visualOrdinal);
                    }
                    if (thumbDataOrdinal >= 0)
                    {
                        item.fileLength = (long)reader.GetValue(thumbDataOrdinal);
                    }

                    // Uses indexer assignment rather than Add, so a second row with the same id
                    // replaces the first instead of throwing. If the id column check is skipped,
                    // every row lands on key 0 and only the last one survives.
                    result[item.fileId] = item;
                }
            }
            return result;
        }
    }
}
