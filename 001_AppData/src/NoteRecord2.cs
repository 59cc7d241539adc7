/*
 * Builds an id-keyed dictionary of NoteRecord2 objects from one query, run through CommandFactory2
 * on the given connection and optional transaction. The text and byte-array columns may be null.
 * When the id and the two tick columns are read, they must hold boxed long values.
 */
#nullable disable
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    internal class NoteRecord2
    {
        private long _id;
        private string _reference;
        private byte[] _thumbnail;
        private long _startTicks;
        private long _endTicks;
        /// <summary>
        /// Summary is empty, not null, when its column is absent. A database null still sets it to
        /// null.
        /// </summary>
        private string _summary = "";

        internal long Id => _id;
        internal string Summary => _summary;
        internal string Reference => _reference;
        internal byte[] Thumbnail => _thumbnail;
        internal long StartTicks => _startTicks;
        internal long EndTicks => _endTicks;

        internal static Dictionary<long, NoteRecord2> LoadAll(CommandFactory2 factory, DbConnection connection, DbTransaction transaction = null)
        {
            var result = new Dictionary<long, NoteRecord2>();
            using (DbCommand command = factory.CreateCommand(StringTable.Get(40602), connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                int idOrdinal = reader.GetOrdinal(StringTable.Get(40647));
                int summaryOrdinal = reader.GetOrdinal(StringTable.Get(37162));
                int referenceOrdinal = reader.GetOrdinal(StringTable.Get(37179));
                // The thumbnail, start and end columns use the same StringTable keys as the icon,
                // created and updated columns in ProjectRecord.
                int thumbnailOrdinal = reader.GetOrdinal(StringTable.Get(40329));
                int startOrdinal = reader.GetOrdinal(StringTable.Get(40354));
                int endOrdinal = reader.GetOrdinal(StringTable.Get(40379));
                while (reader.Read())
                {
                    var record = new NoteRecord2();
                    if (idOrdinal >= 0)
                        record._id = (long)reader.GetValue(idOrdinal);
                    if (summaryOrdinal >= 0)
                        record._summary = reader.IsDBNull(summaryOrdinal) ? null : reader.GetValue(summaryOrdinal) as string;
                    if (referenceOrdinal >= 0)
                        record._reference = reader.IsDBNull(referenceOrdinal) ? null : reader.GetValue(referenceOrdinal) as string;
                    if (thumbnailOrdinal >= 0)
                        record._thumbnail = reader.IsDBNull(thumbnailOrdinal) ? null : reader.GetValue(thumbnailOrdinal) as byte[];
                    // There is no DBNull check here, so a null start or end value fails the
                    // unboxing cast with InvalidCastException and the exception ends the whole
                    // load.
                    if (startOrdinal >= 0)
                        record._startTicks = (long)reader.GetValue(startOrdinal);
                    if (endOrdinal >= 0)
                        record._endTicks = (long)reader.GetValue(endOrdinal);
                    // Records are keyed by id, so a duplicate id keeps only the last row read, and
                    // an unread id column puts every row under key 0.
                    result[record._id] = record;
                }
            }
            return result;
        }
    }
}
