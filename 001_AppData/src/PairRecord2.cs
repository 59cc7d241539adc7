namespace App.Data {
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    /// <summary>
    /// One [container_item] row: ContainerId is container_pid, ItemId is item_pid and Position is
    /// position.
    /// </summary>
    internal class PairRecord2 {
        
        private long containerId;
        
        private long itemId;
        
        private System.Nullable<long> position;

        public PairRecord2() {
        }
        
        internal long ContainerId {
            get {
                return this.containerId;
            }
        }
        
        internal long ItemId {
            get {
                return this.itemId;
            }
        }
        
        internal System.Nullable<long> Position {
            get {
                return this.position;
            }
        }
        
        /// <summary>
        /// Returns one entry per row with duplicates kept. There is no ORDER BY, so list order is
        /// not playlist order, and callers that need order must sort by Position. An empty table
        /// gives an empty list.
        /// </summary>
        internal static List<PairRecord2> LoadAll(Database database, DbConnection connection, DbTransaction transaction = null) {
            List<PairRecord2> result = new List<PairRecord2>();
            using (DbCommand cmd = database.CreateCommand("SELECT t.[container_pid], t.[item_pid], t.[position] FROM  [container_item] t ", connection, transaction)) {
                using DbDataReader reader = cmd.ExecuteReader();
                int containerPidOrdinal = reader.GetOrdinal("container_pid");
                int itemPidOrdinal = reader.GetOrdinal("item_pid");
                int positionOrdinal = reader.GetOrdinal("position");
                while (reader.Read()) {
                    PairRecord2 item = new PairRecord2();
                    if ((containerPidOrdinal >= 0)) {
                        // A NULL or non-long container or item pid throws InvalidCastException and
                        // ends the load.
                        item.containerId = ((long)(reader.GetValue(containerPidOrdinal)));
                    }
                    if ((itemPidOrdinal >= 0)) {
                        item.itemId = ((long)(reader.GetValue(itemPidOrdinal)));
                    }
                    if ((positionOrdinal >= 0)) {
                        // Position is null when position is NULL or not a long.
                        item.position = ((System.Nullable<long>)(reader.IsDBNull(positionOrdinal) ? null : reader.GetValue(positionOrdinal) as System.Nullable<long>));
                    }
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
