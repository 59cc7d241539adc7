/*
 * Reads a query's rows into DocumentRecord2 objects held in a dictionary keyed by id, using the
 * caller's connection and optional transaction. Each field is set from its column only when that
 * column's ordinal is non-negative. Nullable columns map database nulls to null.
 */
#nullable disable
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    internal class DocumentRecord2
    {
        private long _id;
        private long? _parentId;
        private byte[] _payload;
        /// <summary>
        /// Sequence and Rank stay 0 when their column is not read. A database null in the column
        /// sets them to null instead.
        /// </summary>
        private long? _sequence = 0L;
        private long? _rank = 0L;

        internal long Id => _id;
        internal long? ParentId => _parentId;
        internal long? Sequence => _sequence;
        internal long? Rank => _rank;
        internal byte[] Payload => _payload;

        internal static Dictionary<long, DocumentRecord2> LoadAll(CommandFactory2 factory, DbConnection connection, DbTransaction transaction = null)
        {
            var result = new Dictionary<long, DocumentRecord2>();
            using (DbCommand command = factory.CreateCommand(StringTable.Get(40037), connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                int idOrdinal = reader.GetOrdinal(StringTable.Get(40092));
                int parentOrdinal = reader.GetOrdinal(StringTable.Get(40097));
                int sequenceOrdinal = reader.GetOrdinal(StringTable.Get(40112));
                int rankOrdinal = reader.GetOrdinal(StringTable.Get(40151));
                int payloadOrdinal = reader.GetOrdinal(StringTable.Get(40182));
                while (reader.Read())
                {
                    var record = new DocumentRecord2();
                    if (idOrdinal >= 0)
                        record._id = (long)reader.GetValue(idOrdinal);
                    if (parentOrdinal >= 0)
                        record._parentId = reader.IsDBNull(parentOrdinal) ? null : reader.GetValue(parentOrdinal) as long?;
                    if (sequenceOrdinal >= 0)
                        record._sequence = reader.IsDBNull(sequenceOrdinal) ? null : reader.GetValue(sequenceOrdinal) as long?;
                    if (rankOrdinal >= 0)
                        record._rank = reader.IsDBNull(rankOrdinal) ? null : reader.GetValue(rankOrdinal) as long?;
                    if (payloadOrdinal >= 0)
                        record._payload = reader.IsDBNull(payloadOrdinal) ? null : reader.GetValue(payloadOrdinal) as byte[];
                    // A later row with the same id overwrites the earlier one.
                    result[record._id] = record;
                }
            }
            return result;
        }
    }
}
