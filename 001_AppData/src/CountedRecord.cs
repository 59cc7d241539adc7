/*
 * Reads every row of one query into a list of CountedRecord objects, each with an id, a count and
 * an optional limit. The query text and the column names both come from StringTable. The caller
 * supplies the command factory, an open connection and, optionally, a transaction, and gets back
 * the rows in the order the reader returns them.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace App.Data
{
    internal class CountedRecord
    {
        private long countedId;
        private long count;
        /// <summary>
        /// Starts at 0 rather than null, so Limit reads 0 whenever the ordinal check skips
        /// assignment; only a database NULL in the column yields null.
        /// </summary>
        private long? limit = 0;
        internal long CountedId
        {
            get
            {
                return this.countedId;
            }
        }
        internal long Count
        {
            get
            {
                return this.count;
            }
        }
        internal long? Limit
        {
            get
            {
                return this.limit;
            }
        }
        internal static List<CountedRecord> LoadCountedRecords(CommandFactory2 commandFactory, DbConnection connection, DbTransaction transaction = null)
        {
            List<CountedRecord> result = new List<CountedRecord>();
            using (DbCommand cmd = commandFactory.CreateCommand(
            StringTable.GetString(42672), connection, transaction))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                var artistOrdinal = reader.GetOrdinal(StringTable.GetString(42437));
                var coverOrdinal = reader.GetOrdinal(StringTable.GetString(40467));
                var previewDataOrdinal = reader.GetOrdinal(StringTable.GetString(42729));
                while (reader.Read())
                {
                    CountedRecord item = new CountedRecord();
                    if (artistOrdinal >= 0)
                    {
                        // Direct cast: throws InvalidCastException if the cell is DBNull or holds
                        // a boxed type other than long, such as int.
                        item.countedId = (long)reader.GetValue(artistOrdinal);
                    }
                    if (coverOrdinal >= 0)
                    {
                        item.count = (long)reader.GetValue(coverOrdinal);
                    }
                    if (previewDataOrdinal >= 0)
                    {
                        item.limit = reader.IsDBNull(previewDataOrdinal) ? default(long?) : reader.GetValue(previewDataOrdinal) as long?;
                    }

                    result.Add(item);
                }
            }
            return result;
        }
    }
}
