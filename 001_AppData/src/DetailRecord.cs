/*
 * Loads every row of one fixed table into DetailRecord objects keyed by Id. Each record carries
 * eleven optional ids, three optional numbers, four strings and five byte arrays. LoadById
 * resolves all column positions by name once, then walks the reader row by row, copying each
 * column into the matching property and turning database nulls into null. The setters are private,
 * so code outside the class cannot change a loaded record.
 */
namespace App.Data
{
    using System.Collections.Generic;
    using System.Data.Common;

    internal partial class DetailRecord
    {
        /// <summary>
        /// This is the key of the dictionary that LoadById returns. It stays 0 when the Id column
        /// is not read, so all such rows would share key 0.
        /// </summary>
        internal long Id { get; private set; }

        /// <summary>
        /// These ids are nullable so that a database null arrives as null rather than 0. A stored
        /// value that is not a boxed long also ends up null, because LoadById converts it with as.
        /// </summary>
        internal long? ParentId { get; private set; }
        internal long? OwnerId { get; private set; }
        internal long? GroupId { get; private set; }
        internal long? TypeId { get; private set; }
        internal long? StatusId { get; private set; }
        internal long? KindId { get; private set; }
        internal long? CategoryId { get; private set; }
        internal long? RegionId { get; private set; }
        internal long? ChannelId { get; private set; }
        internal long? LevelId { get; private set; }
        internal long? RankId { get; private set; }

        /// <summary>
        /// Weight and Score are read with GetDouble, but Ratio is read with GetValue and as, so a
        /// non-double value stored in Ratio becomes null.
        /// </summary>
        internal double? Weight { get; private set; }
        internal double? Score { get; private set; }
        internal double? Ratio { get; private set; }

        /// <summary>
        /// Each string is null when its column holds a database null or something other than a
        /// string.
        /// </summary>
        internal string Title { get; private set; }
        internal string Label { get; private set; }
        internal string Code { get; private set; }
        internal string Note { get; private set; }

        /// <summary>
        /// Each array is null for a database null or for a value that is not a byte array.
        /// </summary>
        internal byte[] Payload { get; private set; }
        internal byte[] Thumbnail { get; private set; }
        internal byte[] Signature { get; private set; }
        internal byte[] Checksum { get; private set; }
        internal byte[] Attachment { get; private set; }

        /// <summary>
        /// Runs the fixed SELECT on the given connection, inside the transaction when one is
        /// passed, and returns the records keyed by Id. An empty table gives an empty dictionary.
        /// </summary>
        internal static Dictionary<long, DetailRecord> LoadById(Database context, DbConnection connection, DbTransaction transaction = null)
        {
            Dictionary<long, DetailRecord> items = new Dictionary<long, DetailRecord>();

            // The query selects all columns, so this code does not fix their order. That is why
            // every column is located by name below rather than by position.
            using (DbCommand command = context.CreateCommand("SELECT * FROM Z_17SONGS", connection, transaction))
            {
                using DbDataReader reader = command.ExecuteReader();
                // Each local holds the position of the column with the same name, so Id is a
                // column index while item.Id is the value read from it.
                int Id = reader.GetOrdinal(DetailRecord.Pids.Id);
                int ParentId = reader.GetOrdinal(DetailRecord.Pids.ParentId);
                int OwnerId = reader.GetOrdinal(DetailRecord.Pids.OwnerId);
                int GroupId = reader.GetOrdinal(DetailRecord.Pids.GroupId);
                int TypeId = reader.GetOrdinal(DetailRecord.Pids.TypeId);
                int StatusId = reader.GetOrdinal(DetailRecord.Pids.StatusId);
                int KindId = reader.GetOrdinal(DetailRecord.Pids.KindId);
                int CategoryId = reader.GetOrdinal(DetailRecord.Pids.CategoryId);
                int RegionId = reader.GetOrdinal(DetailRecord.Pids.RegionId);
                int ChannelId = reader.GetOrdinal(DetailRecord.Pids.ChannelId);
                int LevelId = reader.GetOrdinal(DetailRecord.Pids.LevelId);
                int RankId = reader.GetOrdinal(DetailRecord.Pids.RankId);
                int Weight = reader.GetOrdinal(DetailRecord.Pids.Weight);
                int Score = reader.GetOrdinal(DetailRecord.Pids.Score);
                int Ratio = reader.GetOrdinal(DetailRecord.Pids.Ratio);
                int Title = reader.GetOrdinal(DetailRecord.Pids.Title);
                int Label = reader.GetOrdinal(DetailRecord.Pids.Label);
                int Code = reader.GetOrdinal(DetailRecord.Pids.Code);
                int Note = reader.GetOrdinal(DetailRecord.Pids.Note);
                int Payload = reader.GetOrdinal(DetailRecord.Pids.Payload);
                int Thumbnail = reader.GetOrdinal(DetailRecord.Pids.Thumbnail);
                int Signature = reader.GetOrdinal(DetailRecord.Pids.Signature);
                int Checksum = reader.GetOrdinal(DetailRecord.Pids.Checksum);
                int Attachment = reader.GetOrdinal(DetailRecord.Pids.Attachment);

                // Each pass builds a new record from the current row. The loop ends when Read
                // returns false.
                while (reader.Read())
                {
                    DetailRecord item = new DetailRecord();

                    // Each >= 0 guard skips a column whose position is negative, and the property
                    // then keeps its default value.
                    if (Id >= 0)
                    {
                        // This is an unboxing cast, so the Id column must hold a non-null 64-bit
                        // integer. A null or an int stored there throws, and the load stops.
                        item.Id = (long)reader.GetValue(Id);
                    }
                    if (ParentId >= 0)
                    {
                        // IsDBNull is checked first so that DBNull.Value becomes null. The
                        // remaining id columns repeat the same two-step pattern.
                        item.ParentId = reader.IsDBNull(ParentId) ? default(long?) : reader.GetValue(ParentId) as long?;
                    }
                    if (OwnerId >= 0)
                    {
                        item.OwnerId = reader.IsDBNull(OwnerId) ? default(long?) : reader.GetValue(OwnerId) as long?;
                    }
                    if (GroupId >= 0)
                    {
                        item.GroupId = reader.IsDBNull(GroupId) ? default(long?) : reader.GetValue(GroupId) as long?;
                    }
                    if (TypeId >= 0)
                    {
                        item.TypeId = reader.IsDBNull(TypeId) ? default(long?) : reader.GetValue(TypeId) as long?;
                    }
                    if (StatusId >= 0)
                    {
                        item.StatusId = reader.IsDBNull(StatusId) ? default(long?) : reader.GetValue(StatusId) as long?;
                    }
                    if (KindId >= 0)
                    {
                        item.KindId = reader.IsDBNull(KindId) ? default(long?) : reader.GetValue(KindId) as long?;
                    }
                    if (CategoryId >= 0)
                    {
                        item.CategoryId = reader.IsDBNull(CategoryId) ? default(long?) : reader.GetValue(CategoryId) as long?;
                    }
                    if (RegionId >= 0)
                    {
                        item.RegionId = reader.IsDBNull(RegionId) ? default(long?) : reader.GetValue(RegionId) as long?;
                    }
                    if (ChannelId >= 0)
                    {
                        item.ChannelId = reader.IsDBNull(ChannelId) ? default(long?) : reader.GetValue(ChannelId) as long?;
                    }
                    if (LevelId >= 0)
                    {
                        item.LevelId = reader.IsDBNull(LevelId) ? default(long?) : reader.GetValue(LevelId) as long?;
                    }
                    if (RankId >= 0)
                    {
                        item.RankId = reader.IsDBNull(RankId) ? default(long?) : reader.GetValue(RankId) as long?;
                    }
                    if (Weight >= 0)
                    {
                        // GetDouble asks the reader for a double directly, unlike the GetValue and
                        // as conversion used for Ratio.
                        item.Weight = reader.IsDBNull(Weight) ? default(double?) : reader.GetDouble(Weight);
                    }
                    if (Score >= 0)
                    {
                        item.Score = reader.IsDBNull(Score) ? default(double?) : reader.GetDouble(Score);
                    }
                    if (Ratio >= 0)
                    {
                        // A stored float, for example, gives null here instead of a number,
                        // because a boxed float does not convert to double? through as.
                        item.Ratio = reader.IsDBNull(Ratio) ? default(double?) : reader.GetValue(Ratio) as double?;
                    }
                    if (Title >= 0)
                    {
                        // The string columns follow the same pattern: a database null gives null,
                        // and otherwise the value is converted with as.
                        item.Title = reader.IsDBNull(Title) ? null : reader.GetValue(Title) as string;
                    }
                    if (Label >= 0)
                    {
                        item.Label = reader.IsDBNull(Label) ? null : reader.GetValue(Label) as string;
                    }
                    if (Code >= 0)
                    {
                        item.Code = reader.IsDBNull(Code) ? null : reader.GetValue(Code) as string;
                    }
                    if (Note >= 0)
                    {
                        item.Note = reader.IsDBNull(Note) ? null : reader.GetValue(Note) as string;
                    }
                    if (Payload >= 0)
                    {
                        // The byte-array columns use the same null check before converting the
                        // value with as.
                        item.Payload = reader.IsDBNull(Payload) ? null : reader.GetValue(Payload) as byte[];
                    }
                    if (Thumbnail >= 0)
                    {
                        item.Thumbnail = reader.IsDBNull(Thumbnail) ? null : reader.GetValue(Thumbnail) as byte[];
                    }
                    if (Signature >= 0)
                    {
                        item.Signature = reader.IsDBNull(Signature) ? null : reader.GetValue(Signature) as byte[];
                    }
                    if (Checksum >= 0)
                    {
                        item.Checksum = reader.IsDBNull(Checksum) ? null : reader.GetValue(Checksum) as byte[];
                    }
                    if (Attachment >= 0)
                    {
                        item.Attachment = reader.IsDBNull(Attachment) ? null : reader.GetValue(Attachment) as byte[];
                    }

                    // The indexer overwrites, so if two rows both have Id 42, the dictionary holds
                    // a single entry taken from the later row.
                    items[item.Id] = item;
                }
            }

            // The connection passed in stays open. Only the command and reader created here are
            // disposed.
            return items;
        }
    }
}
