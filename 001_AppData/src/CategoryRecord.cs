/*
 * Loads every row returned by one query into CategoryRecord objects keyed by id. The command comes
 * from CommandFactory2 and runs on the caller's connection and optional transaction. Column
 * ordinals are looked up once, and each row then fills only the fields whose ordinal is
 * non-negative.
 */
#nullable disable
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    internal class CategoryRecord
    {
        private long _id;
        private long? _quota;
        private string _label;

        internal long Id => _id;
        internal long? Quota => _quota;
        internal string Label => _label;

        internal static Dictionary<long, CategoryRecord> LoadAll(CommandFactory2 factory, DbConnection connection, DbTransaction transaction = null)
        {
            var result = new Dictionary<long, CategoryRecord>();
            using (DbCommand command = factory.CreateCommand(StringTable.Get(40426), connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                int idOrdinal = reader.GetOrdinal(StringTable.Get(40467));
                int quotaOrdinal = reader.GetOrdinal(StringTable.Get(40484));
                int labelOrdinal = reader.GetOrdinal(StringTable.Get(40501));
                while (reader.Read())
                {
                    var record = new CategoryRecord();
                    // If the id column is not read, _id stays 0, so every row shares key 0 and
                    // only the last one survives.
                    if (idOrdinal >= 0)
                        record._id = (long)reader.GetValue(idOrdinal);
                    if (quotaOrdinal >= 0)
                        record._quota = reader.IsDBNull(quotaOrdinal) ? null : reader.GetValue(quotaOrdinal) as long?;
                    if (labelOrdinal >= 0)
                        record._label = reader.IsDBNull(labelOrdinal) ? null : reader.GetValue(labelOrdinal) as string;
                    // The indexer is used rather than Add, so a repeated id replaces the earlier
                    // record instead of throwing.
                    result[record._id] = record;
                }
            }
            return result;
        }
    }
}
