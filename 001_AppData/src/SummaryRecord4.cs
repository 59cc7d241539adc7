using System;
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    /// <summary>
    /// Represents a row of the <c>modified_date_info</c> table.
    /// </summary>
    internal class SummaryRecord4
    {
        #region Private variables / Backing store

        private long _id;
        private Nullable<long> _parentId;
        private Nullable<long> _ownerId;
        private Nullable<long> _persistentId;
        private Nullable<long> _groupId;
        private Nullable<long> _categoryId;
        private Nullable<long> _typeId;
        private String _title;
        private byte[] _thumbnail;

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

        internal Nullable<long> PersistentId
        {
            get { return _persistentId; }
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

        internal String Title
        {
            get { return _title; }
        }

        internal byte[] Thumbnail
        {
            get { return _thumbnail; }
        }

        #endregion

        internal static Dictionary<long, SummaryRecord4> LoadAll(Database database, DbConnection sharedConnection, DbTransaction existingTransaction = null)
        {
            Dictionary<long, SummaryRecord4> CL = new Dictionary<long, SummaryRecord4>();

            using (var command = database.CreateCommand("SELECT * from modified_date_info", sharedConnection, existingTransaction))
            {
                using var reader = command.ExecuteReader();

                // Ordinal column positions:
                var colId = reader.GetOrdinal("id");
                var colParentId = reader.GetOrdinal("fk_db_item_modified_item_info_id");
                var colOwnerId = reader.GetOrdinal("fk_db_item_modified_file_info_id");
                var colPersistentId = reader.GetOrdinal("persistent_id");
                var colGroupId = reader.GetOrdinal("fk_db_item_modifyinfo_id");
                var colCategoryId = reader.GetOrdinal("dd_operation");
                var colTypeId = reader.GetOrdinal("fk_db_item_modified_dir_info_id");
                var colTitle = reader.GetOrdinal("db_item_id");
                var colThumbnail = reader.GetOrdinal("artwork_image");

                while (reader.Read())
                {
                    var loadedFromDb = new SummaryRecord4();

                    // Populate object from database:
                    if (colId >= 0)
                        loadedFromDb._id = (long) reader.GetValue(colId);
                    if (colParentId >= 0)
                        loadedFromDb._parentId = reader.IsDBNull(colParentId) ? (long?) null : reader.GetValue(colParentId) as long?;
                    if (colOwnerId >= 0)
                        loadedFromDb._ownerId = reader.IsDBNull(colOwnerId) ? (long?) null : reader.GetValue(colOwnerId) as long?;
                    if (colPersistentId >= 0)
                        loadedFromDb._persistentId = reader.IsDBNull(colPersistentId) ? (long?) null : reader.GetValue(colPersistentId) as long?;
                    if (colGroupId >= 0)
                        loadedFromDb._groupId = reader.IsDBNull(colGroupId) ? (long?) null : reader.GetValue(colGroupId) as long?;
                    if (colCategoryId >= 0)
                        loadedFromDb._categoryId = reader.IsDBNull(colCategoryId) ? (long?) null : reader.GetValue(colCategoryId) as long?;
                    if (colTypeId >= 0)
                        loadedFromDb._typeId = reader.IsDBNull(colTypeId) ? (long?) null : reader.GetValue(colTypeId) as long?;
                    if (colTitle >= 0)
                        loadedFromDb._title = reader.IsDBNull(colTitle) ? null : reader.GetValue(colTitle) as string;
                    if (colThumbnail >= 0)
                        loadedFromDb._thumbnail = reader.IsDBNull(colThumbnail) ? null : reader.GetValue(colThumbnail) as byte[];

                    CL[loadedFromDb.Id] = loadedFromDb;
                }
            }

            return CL;
        }
    }
}
