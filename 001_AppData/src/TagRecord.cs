/*
 * Maps each row of one query to a TagRecord and returns them in a dictionary keyed by id, using
 * the caller's connection and optional transaction.
 */
#nullable disable
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    internal class TagRecord
    {
        private long _id;
        private string _name;

        internal long Id => _id;
        internal string Name => _name;

        internal static Dictionary<long, TagRecord> LoadAll(CommandFactory2 factory, DbConnection connection, DbTransaction transaction = null)
        {
            var result = new Dictionary<long, TagRecord>();
            using (DbCommand command = factory.CreateCommand(StringTable.Get(40514), connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                int idOrdinal = reader.GetOrdinal(StringTable.Get(40569));
                int nameOrdinal = reader.GetOrdinal(StringTable.Get(32055));
                while (reader.Read())
                {
                    var record = new TagRecord();
                    if (idOrdinal >= 0)
                        record._id = (long)reader.GetValue(idOrdinal);
                    if (nameOrdinal >= 0)
                        record._name = reader.IsDBNull(nameOrdinal) ? null : reader.GetValue(nameOrdinal) as string;
                    // A repeated id overwrites the earlier tag.
                    result[record._id] = record;
                }
            }
            return result;
        }
    }
}
