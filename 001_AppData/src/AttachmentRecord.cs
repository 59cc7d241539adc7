/*
 * Reads every row returned by the query named by AttachmentRecord.Pids.Select and turns each into
 * an AttachmentRecord with an id, a code string and a byte payload, keyed by id.
 */
namespace App.Data
{
    using System.Collections.Generic;
    using System.Data.Common;

    internal partial class AttachmentRecord
    {
        internal long Id { get; private set; }

        internal string Code { get; private set; }

        internal byte[] Payload { get; private set; }

        /// <summary>
        /// Column positions are looked up once by name before the loop, and then each row is copied
        /// field by field. An empty result gives an empty dictionary, and the optional transaction
        /// is passed to the command as given.
        /// </summary>
        internal static Dictionary<long, AttachmentRecord> LoadById(Database context, DbConnection connection, DbTransaction transaction = null)
        {
            Dictionary<long, AttachmentRecord> items = new Dictionary<long, AttachmentRecord>();

            using (DbCommand command = context.CreateCommand(AttachmentRecord.Pids.Select, connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                int Id = reader.GetOrdinal(AttachmentRecord.Pids.Id);
                int Code = reader.GetOrdinal(AttachmentRecord.Pids.Code);
                int Payload = reader.GetOrdinal(AttachmentRecord.Pids.Payload);

                while (reader.Read())
                {
                    AttachmentRecord item = new AttachmentRecord();

                    if (Id >= 0)
                    {
                        item.Id = (long)reader.GetValue(Id);
                    }
                    if (Code >= 0)
                    {
                        item.Code = reader.IsDBNull(Code) ? null : reader.GetValue(Code) as string;
                    }
                    if (Payload >= 0)
                    {
                        item.Payload = reader.IsDBNull(Payload) ? null : reader.GetValue(Payload) as byte[];
                    }

                    // The indexer is used here rather than Add, so a repeated id overwrites the
                    // earlier entry: two rows with Id 7 leave only the second.
                    items[item.Id] = item;
                }
            }

            return items;
        }
    }
}
