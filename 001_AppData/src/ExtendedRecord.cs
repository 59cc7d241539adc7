using System;
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    /// <summary>
    /// Represents a row of the <c>modified_item_link</c> table.
    /// </summary>
    internal class ExtendedRecord
    {
        #region Private variables / Backing store

        private long _id;
        private Nullable<long> _parentId;
        private Nullable<long> _ownerId;
        private Nullable<long> _managerId;
        private Nullable<long> _groupId;
        private Nullable<long> _categoryId;
        private Nullable<long> _typeId;
        private Nullable<long> _statusId;
        private Nullable<long> _classId;
        private Nullable<long> _regionId;
        private Nullable<long> _zoneId;
        private Nullable<long> _levelId;
        private Nullable<long> _rankId;
        private Nullable<long> _archiveId;
        private Double? _score;
        private String _title;
        private String _description;
        private String _note;
        private byte[] _thumbnail;
        private Byte[] _attachment;

        #endregion

        #region Public Properties

        internal long Id
        {
            get { return _id; }
        }

        internal Nullable<long> ParentId
        {
            get { return _parentId; }
        }

        internal Nullable<long> OwnerId
        {
            get { return _ownerId; }
        }

        internal Nullable<long> ManagerId
        {
            get { return _managerId; }
        }

        internal Nullable<long> GroupId
        {
            get { return _groupId; }
        }

        internal Nullable<long> CategoryId
        {
            get { return _categoryId; }
        }

        internal Nullable<long> TypeId
        {
            get { return _typeId; }
        }

        internal Nullable<long> StatusId
        {
            get { return _statusId; }
        }

        internal Nullable<long> ClassId
        {
            get { return _classId; }
        }

        internal Nullable<long> RegionId
        {
            get { return _regionId; }
        }

        internal Nullable<long> ZoneId
        {
            get { return _zoneId; }
        }

        internal Nullable<long> LevelId
        {
            get { return _levelId; }
        }

        internal Nullable<long> RankId
        {
            get { return _rankId; }
        }

        internal Nullable<long> ArchiveId
        {
            get { return _archiveId; }
        }

        internal Double? Score
        {
            get { return _score; }
        }

        internal String Title
        {
            get { return _title; }
        }

        internal String Description
        {
            get { return _description; }
        }

        internal String Note
        {
            get { return _note; }
        }

        internal byte[] Thumbnail
        {
            get { return _thumbnail; }
        }

        internal Byte[] Attachment
        {
            get { return _attachment; }
        }

        #endregion

        internal static Dictionary<long, ExtendedRecord> LoadAll(Database database, DbConnection sharedConnection, DbTransaction existingTransaction = null)
        {
            Dictionary<long, ExtendedRecord> CL = new Dictionary<long, ExtendedRecord>();

            using (var command = database.CreateCommand("SELECT * from modified_item_link", sharedConnection, existingTransaction))
            {
                using var reader = command.ExecuteReader();

                // Ordinal column positions:
                var colId = reader.GetOrdinal("id");
                var colParentId = reader.GetOrdinal("fk_db_item_modified_item_info_id");
                var colOwnerId = reader.GetOrdinal("fk_db_item_modified_file_info_id");
                var colManagerId = reader.GetOrdinal("fk_db_item_modified_dir_info_id");
                var colGroupId = reader.GetOrdinal("fk_db_item_modified_playlist_info_id");
                var colCategoryId = reader.GetOrdinal("fk_db_item_modified_app_info_id");
                var colTypeId = reader.GetOrdinal("fk_db_item_modified_station_info_id");
                var colStatusId = reader.GetOrdinal("fk_db_item_modified_podcast_info_id");
                var colClassId = reader.GetOrdinal("fk_db_item_modified_vod_info_id");
                var colRegionId = reader.GetOrdinal("fk_db_item_modified_tones_info_id");
                var colZoneId = reader.GetOrdinal("fk_db_item_modified_book_info_id");
                var colLevelId = reader.GetOrdinal("fk_db_item_modified_db_item_attributes_id");
                var colRankId = reader.GetOrdinal("fk_db_item_modifyinfo_id");
                var colArchiveId = reader.GetOrdinal("dd_operation");
                var colScore = reader.GetOrdinal("transfer_identifier");
                var colTitle = reader.GetOrdinal("db_media_path");
                var colDescription = reader.GetOrdinal("db_item_id");
                var colNote = reader.GetOrdinal("client_item_id");
                var colThumbnail = reader.GetOrdinal("artwork_image");
                var colAttachment = reader.GetOrdinal("md5_sum");

                while (reader.Read())
                {
                    var loadedFromDb = new ExtendedRecord();

                    // Populate object from database:
                    if (colId >= 0)
                        loadedFromDb._id = (long) reader.GetValue(colId);
                    if (colParentId >= 0)
                        loadedFromDb._parentId = reader.IsDBNull(colParentId) ? (long?) null : reader.GetValue(colParentId) as long?;
                    if (colOwnerId >= 0)
                        loadedFromDb._ownerId = reader.IsDBNull(colOwnerId) ? (long?) null : reader.GetValue(colOwnerId) as long?;
                    if (colManagerId >= 0)
                        loadedFromDb._managerId = reader.IsDBNull(colManagerId) ? (long?) null : reader.GetValue(colManagerId) as long?;
                    if (colGroupId >= 0)
                        loadedFromDb._groupId = reader.IsDBNull(colGroupId) ? (long?) null : reader.GetValue(colGroupId) as long?;
                    if (colCategoryId >= 0)
                        loadedFromDb._categoryId = reader.IsDBNull(colCategoryId) ? (long?) null : reader.GetValue(colCategoryId) as long?;
                    if (colTypeId >= 0)
                        loadedFromDb._typeId = reader.IsDBNull(colTypeId) ? (long?) null : reader.GetValue(colTypeId) as long?;
                    if (colStatusId >= 0)
                        loadedFromDb._statusId = reader.IsDBNull(colStatusId) ? (long?) null : reader.GetValue(colStatusId) as long?;
                    if (colClassId >= 0)
                        loadedFromDb._classId = reader.IsDBNull(colClassId) ? (long?) null : reader.GetValue(colClassId) as long?;
                    if (colRegionId >= 0)
                        loadedFromDb._regionId = reader.IsDBNull(colRegionId) ? (long?) null : reader.GetValue(colRegionId) as long?;
                    if (colZoneId >= 0)
                        loadedFromDb._zoneId = reader.IsDBNull(colZoneId) ? (long?) null : reader.GetValue(colZoneId) as long?;
                    if (colLevelId >= 0)
                        loadedFromDb._levelId = reader.IsDBNull(colLevelId) ? (long?) null : reader.GetValue(colLevelId) as long?;
                    if (colRankId >= 0)
                        loadedFromDb._rankId = reader.IsDBNull(colRankId) ? (long?) null : reader.GetValue(colRankId) as long?;
                    if (colArchiveId >= 0)
                        loadedFromDb._archiveId = reader.IsDBNull(colArchiveId) ? (long?) null : reader.GetValue(colArchiveId) as long?;
                    if (colScore >= 0)
                        loadedFromDb._score = reader.IsDBNull(colScore) ? (double?) null : reader.GetValue(colScore) as double?;
                    if (colTitle >= 0)
                        loadedFromDb._title = reader.IsDBNull(colTitle) ? null : reader.GetValue(colTitle) as string;
                    if (colDescription >= 0)
                        loadedFromDb._description = reader.IsDBNull(colDescription) ? null : reader.GetValue(colDescription) as string;
                    if (colNote >= 0)
                        loadedFromDb._note = reader.IsDBNull(colNote) ? null : reader.GetValue(colNote) as string;
                    if (colThumbnail >= 0)
                        loadedFromDb._thumbnail = reader.IsDBNull(colThumbnail) ? null : reader.GetValue(colThumbnail) as byte[];
                    if (colAttachment >= 0)
                        loadedFromDb._attachment = reader.IsDBNull(colAttachment) ? null : reader.GetValue(colAttachment) as byte[];

                    CL[loadedFromDb.Id] = loadedFromDb;
                }
            }

            return CL;
        }
    }
}
