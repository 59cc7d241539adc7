namespace App.Data
{
    internal partial class AttachmentRecord
    {
        /// <summary>
        /// The query and the column names LoadById reads.
        /// </summary>
        internal static class Pids
        {
            internal const string Select = "SELECT id, code, payload FROM attachment_record";
            internal const string Id = "id";
            internal const string Code = "code";
            internal const string Payload = "payload";
        }
    }

    internal partial class TreeRecord
    {
        /// <summary>
        /// The query and the column names LoadById reads.
        /// </summary>
        internal static class Pids
        {
            internal const string Select = "SELECT id, title, parent_id, owner_id FROM tree_record";
            internal const string Id = "id";
            internal const string Title = "title";
            internal const string ParentId = "parent_id";
            internal const string OwnerId = "owner_id";
        }
    }

    internal partial class DetailRecord
    {
        /// <summary>
        /// The column names LoadById reads from Z_17SONGS.
        /// </summary>
        internal static class Pids
        {
            internal const string Id = "id";
            internal const string ParentId = "parent_id";
            internal const string OwnerId = "owner_id";
            internal const string GroupId = "group_id";
            internal const string TypeId = "type_id";
            internal const string StatusId = "status_id";
            internal const string KindId = "kind_id";
            internal const string CategoryId = "category_id";
            internal const string RegionId = "region_id";
            internal const string ChannelId = "channel_id";
            internal const string LevelId = "level_id";
            internal const string RankId = "rank_id";
            internal const string Weight = "weight";
            internal const string Score = "score";
            internal const string Ratio = "ratio";
            internal const string Title = "title";
            internal const string Label = "label";
            internal const string Code = "code";
            internal const string Note = "note";
            internal const string Payload = "payload";
            internal const string Thumbnail = "thumbnail";
            internal const string Signature = "signature";
            internal const string Checksum = "checksum";
            internal const string Attachment = "attachment";
        }
    }

    internal partial class SummaryRecord
    {
        /// <summary>
        /// The column names LoadById reads from Z_17STYLESONGDISCS.
        /// </summary>
        internal static class Pids
        {
            internal const string Id = "id";
            internal const string ParentId = "parent_id";
            internal const string OwnerId = "owner_id";
            internal const string Label = "label";
        }
    }
}
