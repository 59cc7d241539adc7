/*
 * Loads every row of a fixed table into SummaryRecord objects keyed by Id, each holding two
 * optional ids and a label. Column positions are found by name once, and then each row is copied
 * into a new record, with database nulls kept as null.
 */
namespace App.Data
{
    using System.Collections.Generic;
    using System.Data.Common;

    internal partial class SummaryRecord
    {
        internal long Id { get; private set; }

        internal long? ParentId { get; private set; }
        internal long? OwnerId { get; private set; }

        internal string Label { get; private set; }

        internal static Dictionary<long, SummaryRecord> LoadById(Database context, DbConnection connection, DbTransaction transaction = null)
        {
            Dictionary<long, SummaryRecord> items = new Dictionary<long, SummaryRecord>();

            // Because the query selects all columns, positions are resolved by name next, and any
            // table columns not named there are ignored.
            using (DbCommand command = context.CreateCommand("SELECT * FROM Z_17STYLESONGDISCS", connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                int Id = reader.GetOrdinal(SummaryRecord.Pids.Id);
                int ParentId = reader.GetOrdinal(SummaryRecord.Pids.ParentId);
                int OwnerId = reader.GetOrdinal(SummaryRecord.Pids.OwnerId);
                int Label = reader.GetOrdinal(SummaryRecord.Pids.Label);

                while (reader.Read())
                {
                    SummaryRecord item = new SummaryRecord();

                    if (Id >= 0)
                    {
                        item.Id = (long)reader.GetValue(Id);
                    }
                    if (ParentId >= 0)
                    {
                        // A stored value that is not a boxed long, such as an int, becomes null
                        // through as instead of throwing.
                        item.ParentId = reader.IsDBNull(ParentId) ? default(long?) : reader.GetValue(ParentId) as long?;
                    }
                    if (OwnerId >= 0)
                    {
                        item.OwnerId = reader.IsDBNull(OwnerId) ? default(long?) : reader.GetValue(OwnerId) as long?;
                    }
                    if (Label >= 0)
                    {
                        item.Label = reader.IsDBNull(Label) ? null : reader.GetValue(Label) as string;
                    }

                    // Duplicate ids overwrite one another, so the last row read for an id wins.
                    items[item.Id] = item;
                }
            }

            return items;
        }
    }
}
