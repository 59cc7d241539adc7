namespace App.Data
{
    internal class DetailedRecord
    {
        private long id;
        private System.Nullable<long> parentId;
        private System.Nullable<long> ownerId;
        private System.Nullable<long> groupId;
        private System.Nullable<long> linkId;
        private System.Nullable<long> refId;
        private System.Nullable<long> sourceId;
        private System.Nullable<long> targetId;
        private System.Nullable<long> batchId;
        private System.Nullable<long> channelId;
        private System.Nullable<long> regionId;
        private System.Nullable<long> unitId;
        private System.Nullable<long> typeId;
        private System.Nullable<long> statusId;
        private System.Nullable<double> score;
        private string title;
        private string label;
        private string description;
        private byte[] payload;
        private byte[] thumbnail;

        internal long Id
        {
            get
            {
                return this.id;
            }
        }

        internal System.Nullable<long> ParentId
        {
            get
            {
                return this.parentId;
            }
        }

        internal System.Nullable<long> OwnerId
        {
            get
            {
                return this.ownerId;
            }
        }

        internal System.Nullable<long> GroupId
        {
            get
            {
                return this.groupId;
            }
        }

        internal System.Nullable<long> LinkId
        {
            get
            {
                return this.linkId;
            }
        }

        internal System.Nullable<long> RefId
        {
            get
            {
                return this.refId;
            }
        }

        internal System.Nullable<long> SourceId
        {
            get
            {
                return this.sourceId;
            }
        }

        internal System.Nullable<long> TargetId
        {
            get
            {
                return this.targetId;
            }
        }

        internal System.Nullable<long> BatchId
        {
            get
            {
                return this.batchId;
            }
        }

        internal System.Nullable<long> ChannelId
        {
            get
            {
                return this.channelId;
            }
        }

        internal System.Nullable<long> RegionId
        {
            get
            {
                return this.regionId;
            }
        }

        internal System.Nullable<long> UnitId
        {
            get
            {
                return this.unitId;
            }
        }

        internal System.Nullable<long> TypeId
        {
            get
            {
                return this.typeId;
            }
        }

        internal System.Nullable<long> StatusId
        {
            get
            {
                return this.statusId;
            }
        }

        internal System.Nullable<double> Score
        {
            get
            {
                return this.score;
            }
        }

        internal string Title
        {
            get
            {
                return this.title;
            }
        }

        internal string Label
        {
            get
            {
                return this.label;
            }
        }

        internal string Description
        {
            get
            {
                return this.description;
            }
        }

        internal byte[] Payload
        {
            get
            {
                return this.payload;
            }
        }

        internal byte[] Thumbnail
        {
            get
            {
                return this.thumbnail;
            }
        }

        internal static System.Collections.Generic.Dictionary<long, DetailedRecord> Load(Database database, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction = null)
        {
            System.Collections.Generic.Dictionary<long, DetailedRecord> returnValue = new System.Collections.Generic.Dictionary<long, DetailedRecord>();

            using (System.Data.Common.DbCommand cmd = database.CreateCommand(StringTable.GetString(32774), connection, transaction))
            {
                using System.Data.Common.DbDataReader reader = cmd.ExecuteReader();

                int ordinal_id = reader.GetOrdinal(StringTable.GetString(32855));
                int ordinal_parentId = reader.GetOrdinal(StringTable.GetString(32864));
                int ordinal_ownerId = reader.GetOrdinal(StringTable.GetString(32875));
                int ordinal_groupId = reader.GetOrdinal(StringTable.GetString(32886));
                int ordinal_linkId = reader.GetOrdinal(StringTable.GetString(32935));
                int ordinal_refId = reader.GetOrdinal(StringTable.GetString(32984));
                int ordinal_sourceId = reader.GetOrdinal(StringTable.GetString(33033));
                int ordinal_targetId = reader.GetOrdinal(StringTable.GetString(33080));
                int ordinal_batchId = reader.GetOrdinal(StringTable.GetString(33123));
                int ordinal_channelId = reader.GetOrdinal(StringTable.GetString(33158));
                int ordinal_regionId = reader.GetOrdinal(StringTable.GetString(33189));
                int ordinal_unitId = reader.GetOrdinal(StringTable.GetString(33230));
                int ordinal_typeId = reader.GetOrdinal(StringTable.GetString(33259));
                int ordinal_statusId = reader.GetOrdinal(StringTable.GetString(33272));
                int ordinal_score = reader.GetOrdinal(StringTable.GetString(33291));
                int ordinal_title = reader.GetOrdinal(StringTable.GetString(33310));
                int ordinal_label = reader.GetOrdinal(StringTable.GetString(33343));
                int ordinal_description = reader.GetOrdinal(StringTable.GetString(33378));
                int ordinal_payload = reader.GetOrdinal(StringTable.GetString(33405));
                int ordinal_thumbnail = reader.GetOrdinal(StringTable.GetString(33438));

                while (reader.Read())
                {
                    DetailedRecord obj = new DetailedRecord();

                    if (ordinal_id >= 0)
                    {
                        obj.id = ((long)(reader.GetValue(ordinal_id)));
                    }

                    if (ordinal_parentId >= 0)
                    {
                        obj.parentId = (reader.IsDBNull(ordinal_parentId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_parentId) as long?));
                    }

                    if (ordinal_ownerId >= 0)
                    {
                        obj.ownerId = (reader.IsDBNull(ordinal_ownerId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_ownerId) as long?));
                    }

                    if (ordinal_groupId >= 0)
                    {
                        obj.groupId = (reader.IsDBNull(ordinal_groupId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_groupId) as long?));
                    }

                    if (ordinal_linkId >= 0)
                    {
                        obj.linkId = (reader.IsDBNull(ordinal_linkId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_linkId) as long?));
                    }

                    if (ordinal_refId >= 0)
                    {
                        obj.refId = (reader.IsDBNull(ordinal_refId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_refId) as long?));
                    }

                    if (ordinal_sourceId >= 0)
                    {
                        obj.sourceId = (reader.IsDBNull(ordinal_sourceId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_sourceId) as long?));
                    }

                    if (ordinal_targetId >= 0)
                    {
                        obj.targetId = (reader.IsDBNull(ordinal_targetId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_targetId) as long?));
                    }

                    if (ordinal_batchId >= 0)
                    {
                        obj.batchId = (reader.IsDBNull(ordinal_batchId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_batchId) as long?));
                    }

                    if (ordinal_channelId >= 0)
                    {
                        obj.channelId = (reader.IsDBNull(ordinal_channelId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_channelId) as long?));
                    }

                    if (ordinal_regionId >= 0)
                    {
                        obj.regionId = (reader.IsDBNull(ordinal_regionId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_regionId) as long?));
                    }

                    if (ordinal_unitId >= 0)
                    {
                        obj.unitId = (reader.IsDBNull(ordinal_unitId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_unitId) as long?));
                    }

                    if (ordinal_typeId >= 0)
                    {
                        obj.typeId = (reader.IsDBNull(ordinal_typeId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_typeId) as long?));
                    }

                    if (ordinal_statusId >= 0)
                    {
                        obj.statusId = (reader.IsDBNull(ordinal_statusId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_statusId) as long?));
                    }

                    if (ordinal_score >= 0)
                    {
                        obj.score = (reader.IsDBNull(ordinal_score) ? default(System.Nullable<double>) : (reader.GetValue(ordinal_score) as double?));
                    }

                    if (ordinal_title >= 0)
                    {
                        obj.title = ((reader.IsDBNull(ordinal_title) ? default(string) : (reader.GetValue(ordinal_title) as string)));
                    }

                    if (ordinal_label >= 0)
                    {
                        obj.label = ((reader.IsDBNull(ordinal_label) ? default(string) : (reader.GetValue(ordinal_label) as string)));
                    }

                    if (ordinal_description >= 0)
                    {
                        obj.description = ((reader.IsDBNull(ordinal_description) ? default(string) : (reader.GetValue(ordinal_description) as string)));
                    }

                    if (ordinal_payload >= 0)
                    {
                        obj.payload = ((reader.IsDBNull(ordinal_payload) ? default(byte[]) : (reader.GetValue(ordinal_payload) as byte[])));
                    }

                    if (ordinal_thumbnail >= 0)
                    {
                        obj.thumbnail = ((reader.IsDBNull(ordinal_thumbnail) ? default(byte[]) : (reader.GetValue(ordinal_thumbnail) as byte[])));
                    }

                    returnValue[obj.id] = obj;
                }
            }
            return returnValue;
        }
    }

    internal class SummaryRecord2
    {
        private long id;
        private System.Nullable<long> parentId;
        private System.Nullable<long> ownerId;
        private System.Nullable<long> groupId;
        private System.Nullable<long> typeId;
        private System.Nullable<long> statusId;
        private System.Nullable<long> refId;
        private string title;
        private byte[] payload;

        internal long Id
        {
            get
            {
                return this.id;
            }
        }

        internal System.Nullable<long> ParentId
        {
            get
            {
                return this.parentId;
            }
        }

        internal System.Nullable<long> OwnerId
        {
            get
            {
                return this.ownerId;
            }
        }

        internal System.Nullable<long> GroupId
        {
            get
            {
                return this.groupId;
            }
        }

        internal System.Nullable<long> TypeId
        {
            get
            {
                return this.typeId;
            }
        }

        internal System.Nullable<long> StatusId
        {
            get
            {
                return this.statusId;
            }
        }

        internal System.Nullable<long> RefId
        {
            get
            {
                return this.refId;
            }
        }

        internal string Title
        {
            get
            {
                return this.title;
            }
        }

        internal byte[] Payload
        {
            get
            {
                return this.payload;
            }
        }

        internal static System.Collections.Generic.Dictionary<long, SummaryRecord2> Load(Database database, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction = null)
        {
            System.Collections.Generic.Dictionary<long, SummaryRecord2> returnValue = new System.Collections.Generic.Dictionary<long, SummaryRecord2>();

            using (System.Data.Common.DbCommand cmd = database.CreateCommand(StringTable.GetString(33477), connection, transaction))
            {
                using System.Data.Common.DbDataReader reader = cmd.ExecuteReader();

                int ordinal_id = reader.GetOrdinal(StringTable.GetString(32855));
                int ordinal_parentId = reader.GetOrdinal(StringTable.GetString(32864));
                int ordinal_ownerId = reader.GetOrdinal(StringTable.GetString(32875));
                int ordinal_groupId = reader.GetOrdinal(StringTable.GetString(33528));
                int ordinal_typeId = reader.GetOrdinal(StringTable.GetString(33259));
                int ordinal_statusId = reader.GetOrdinal(StringTable.GetString(33272));
                int ordinal_refId = reader.GetOrdinal(StringTable.GetString(33551));
                int ordinal_title = reader.GetOrdinal(StringTable.GetString(33574));
                int ordinal_payload = reader.GetOrdinal(StringTable.GetString(33597));

                while (reader.Read())
                {
                    SummaryRecord2 obj = new SummaryRecord2();

                    if (ordinal_id >= 0)
                    {
                        obj.id = ((long)(reader.GetValue(ordinal_id)));
                    }

                    if (ordinal_parentId >= 0)
                    {
                        obj.parentId = (reader.IsDBNull(ordinal_parentId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_parentId) as long?));
                    }

                    if (ordinal_ownerId >= 0)
                    {
                        obj.ownerId = (reader.IsDBNull(ordinal_ownerId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_ownerId) as long?));
                    }

                    if (ordinal_groupId >= 0)
                    {
                        obj.groupId = (reader.IsDBNull(ordinal_groupId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_groupId) as long?));
                    }

                    if (ordinal_typeId >= 0)
                    {
                        obj.typeId = (reader.IsDBNull(ordinal_typeId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_typeId) as long?));
                    }

                    if (ordinal_statusId >= 0)
                    {
                        obj.statusId = (reader.IsDBNull(ordinal_statusId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_statusId) as long?));
                    }

                    if (ordinal_refId >= 0)
                    {
                        obj.refId = (reader.IsDBNull(ordinal_refId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_refId) as long?));
                    }

                    if (ordinal_title >= 0)
                    {
                        obj.title = ((reader.IsDBNull(ordinal_title) ? default(string) : (reader.GetValue(ordinal_title) as string)));
                    }

                    if (ordinal_payload >= 0)
                    {
                        obj.payload = ((reader.IsDBNull(ordinal_payload) ? default(byte[]) : (reader.GetValue(ordinal_payload) as byte[])));
                    }

                    returnValue[obj.id] = obj;
                }
            }
            return returnValue;
        }
    }

    internal class BriefRecord
    {
        private long id;
        private System.Nullable<long> parentId;
        private System.Nullable<long> ownerId;
        private System.Nullable<long> groupId;
        private System.Nullable<long> sourceId;

        internal long Id
        {
            get
            {
                return this.id;
            }
        }

        internal System.Nullable<long> ParentId
        {
            get
            {
                return this.parentId;
            }
        }

        internal System.Nullable<long> OwnerId
        {
            get
            {
                return this.ownerId;
            }
        }

        internal System.Nullable<long> GroupId
        {
            get
            {
                return this.groupId;
            }
        }

        internal System.Nullable<long> SourceId
        {
            get
            {
                return this.sourceId;
            }
        }

        internal static System.Collections.Generic.Dictionary<long, BriefRecord> Load(Database database, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction = null)
        {
            System.Collections.Generic.Dictionary<long, BriefRecord> returnValue = new System.Collections.Generic.Dictionary<long, BriefRecord>();

            using (System.Data.Common.DbCommand cmd = database.CreateCommand(StringTable.GetString(33628), connection, transaction))
            {
                using System.Data.Common.DbDataReader reader = cmd.ExecuteReader();

                int ordinal_id = reader.GetOrdinal(StringTable.GetString(32855));
                int ordinal_parentId = reader.GetOrdinal(StringTable.GetString(32864));
                int ordinal_ownerId = reader.GetOrdinal(StringTable.GetString(32875));
                int ordinal_groupId = reader.GetOrdinal(StringTable.GetString(33528));
                int ordinal_sourceId = reader.GetOrdinal(StringTable.GetString(33677));

                while (reader.Read())
                {
                    BriefRecord obj = new BriefRecord();

                    if (ordinal_id >= 0)
                    {
                        obj.id = ((long)(reader.GetValue(ordinal_id)));
                    }

                    if (ordinal_parentId >= 0)
                    {
                        obj.parentId = (reader.IsDBNull(ordinal_parentId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_parentId) as long?));
                    }

                    if (ordinal_ownerId >= 0)
                    {
                        obj.ownerId = (reader.IsDBNull(ordinal_ownerId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_ownerId) as long?));
                    }

                    if (ordinal_groupId >= 0)
                    {
                        obj.groupId = (reader.IsDBNull(ordinal_groupId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_groupId) as long?));
                    }

                    if (ordinal_sourceId >= 0)
                    {
                        obj.sourceId = (reader.IsDBNull(ordinal_sourceId) ? default(System.Nullable<long>) : (reader.GetValue(ordinal_sourceId) as long?));
                    }

                    returnValue[obj.id] = obj;
                }
            }
            return returnValue;
        }
    }
}
