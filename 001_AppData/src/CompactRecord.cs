using System;
using System.Collections.Generic;
using System.Data.Common;

namespace App.Data
{
    /// <summary>
    /// Represents a row of the <c>modified_item_info</c> table.
    /// </summary>
    internal class CompactRecord
    {
        #region Private variables / Backing store

        private long _id;
        private Nullable<long> _parentId;
        private Nullable<long> _ownerId;
        private Nullable<long> _persistentId;
        private Nullable<long> _version;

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

        internal Nullable<long> Version
        {
            get { return _version; }
        }

        #endregion

        internal static Dictionary<long, CompactRecord> LoadAll(Database database, DbConnection sharedConnection, DbTransaction existingTransaction = null)
        {
            Dictionary<long, CompactRecord> CL = new Dictionary<long, CompactRecord>();

            using (var command = database.CreateCommand("SELECT * from modified_item_info", sharedConnection, existingTransaction))
            {
                using var reader = command.ExecuteReader();

                // Ordinal column positions:
                var colId = reader.GetOrdinal("id");
                var colParentId = reader.GetOrdinal("fk_db_item_modified_item_info_id");
                var colOwnerId = reader.GetOrdinal("fk_db_item_modified_file_info_id");
                var colPersistentId = reader.GetOrdinal("persistent_id");
                var colVersion = reader.GetOrdinal("version");

                while (reader.Read())
                {
                    var loadedFromDb = new CompactRecord();

                    // Populate object from database:
                    if (colId >= 0)
                        loadedFromDb._id = (long) reader.GetValue(colId);
                    if (colParentId >= 0)
                        loadedFromDb._parentId = reader.IsDBNull(colParentId) ? (long?) null : reader.GetValue(colParentId) as long?;
                    if (colOwnerId >= 0)
                        loadedFromDb._ownerId = reader.IsDBNull(colOwnerId) ? (long?) null : reader.GetValue(colOwnerId) as long?;
                    if (colPersistentId >= 0)
                        loadedFromDb._persistentId = reader.IsDBNull(colPersistentId) ? (long?) null : reader.GetValue(colPersistentId) as long?;
                    if (colVersion >= 0)
                        loadedFromDb._version = reader.IsDBNull(colVersion) ? (long?) null : reader.GetValue(colVersion) as long?;

                    CL[loadedFromDb.Id] = loadedFromDb;
                }
            }

            return CL;
        }
    }
}
