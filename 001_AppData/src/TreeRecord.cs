/*
 * Builds a dictionary of TreeRecord objects keyed by Id from the rows of the query named by
 * TreeRecord.Pids.Select. Each record holds a title and two optional ids. The positions of the
 * four columns are looked up once, and then every row becomes a new record.
 */
namespace App.Data
{
    using System.Collections.Generic;
    using System.Data.Common;

    internal partial class TreeRecord
    {
        internal long Id { get; private set; }

        internal string Title { get; private set; }

        /// <summary>
        /// Both ids are nullable. A database null, or a value that is not a boxed long, leaves them
        /// null.
        /// </summary>
        internal long? ParentId { get; private set; }
        internal long? OwnerId { get; private set; }

        internal static Dictionary<long, TreeRecord> LoadById(Database context, DbConnection connection, DbTransaction transaction = null)
        {
            Dictionary<long, TreeRecord> items = new Dictionary<long, TreeRecord>();

            using (DbCommand command = context.CreateCommand(TreeRecord.Pids.Select, connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                int Id = reader.GetOrdinal(TreeRecord.Pids.Id);
                int Title = reader.GetOrdinal(TreeRecord.Pids.Title);
                int ParentId = reader.GetOrdinal(TreeRecord.Pids.ParentId);
                int OwnerId = reader.GetOrdinal(TreeRecord.Pids.OwnerId);

                while (reader.Read())
                {
                    TreeRecord item = new TreeRecord();

                    if (Id >= 0)
                    {
                        // The cast requires a non-null 64-bit integer. A null or a value of
                        // another type throws and stops the load.
                        item.Id = (long)reader.GetValue(Id);
                    }
                    if (Title >= 0)
                    {
                        item.Title = reader.IsDBNull(Title) ? null : reader.GetValue(Title) as string;
                    }
                    if (ParentId >= 0)
                    {
                        item.ParentId = reader.IsDBNull(ParentId) ? default(long?) : reader.GetValue(ParentId) as long?;
                    }
                    if (OwnerId >= 0)
                    {
                        item.OwnerId = reader.IsDBNull(OwnerId) ? default(long?) : reader.GetValue(OwnerId) as long?;
                    }

                    // A later row overwrites an earlier one with the same Id.
                    items[item.Id] = item;
                }
            }

            return items;
        }
    }
}
