/*
 * Maps each id returned by one StringTable-supplied query to a ThumbnailRecord2 holding that id
 * and an optional byte array. The id column name is looked up with the same StringTable key that
 * CountedRecord uses for its id column.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace App.Data
{
    internal class ThumbnailRecord2
    {
        private long thumbnailId;
        private byte[] thumbnailData;
        internal long ThumbnailId
        {
            get
            {
                return this.thumbnailId;
            }
        }
        internal byte[] ThumbnailData
        {
            get
            {
                return this.thumbnailData;
            }
        }
        internal static Dictionary<long, ThumbnailRecord2> LoadThumbnailsById(CommandFactory2 commandFactory, DbConnection connection, DbTransaction transaction = null)
        {
            Dictionary<long, ThumbnailRecord2> result = new Dictionary<long, ThumbnailRecord2>();
            using (DbCommand cmd = commandFactory.CreateCommand(
            StringTable.GetString(42378), connection, transaction))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                var idOrdinal = reader.GetOrdinal(StringTable.GetString(42437));
                var plexPreviewDataOrdinal = reader.GetOrdinal(StringTable.GetString(42464));
                while (reader.Read())
                {
                    ThumbnailRecord2 item = new ThumbnailRecord2();
                    if (idOrdinal >= 0)
                    {
                        // A NULL or non-long id throws InvalidCastException, so every stored key
                        // is a real value from the row, unless the column check is skipped and the
                        // key stays 0.
                        item.thumbnailId = (long)reader.GetValue(idOrdinal);
                    }
                    if (plexPreviewDataOrdinal >= 0)
                    {
                        item.thumbnailData = reader.IsDBNull(plexPreviewDataOrdinal) ? default(byte[]) : reader.GetValue(plexPreviewDataOrdinal) as byte[];
                    }

                    // A repeated id replaces the earlier entry, keeping only the data from the
                    // last row read.
                    result[item.thumbnailId] = item;
                }
            }
            return result;
        }
    }
}
