namespace App.Data {
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    /// <summary>
    /// One [container_item] row: FirstId is container_pid, SecondId is item_pid and ThirdId is
    /// position.
    /// </summary>
    internal class PairRecord2 {
        
        private long firstId;
        
        private long secondId;
        
        private System.Nullable<long> thirdId;

        public PairRecord2() {
        }
        
        internal long FirstId {
            get {
                return this.firstId;
            }
        }
        
        internal long SecondId {
            get {
                return this.secondId;
            }
        }
        
        internal System.Nullable<long> ThirdId {
            get {
                return this.thirdId;
            }
        }
        
        /// <summary>
        /// Returns one entry per row with duplicates kept. There is no ORDER BY, so list order is
        /// not playlist order, and callers that need order must sort by ThirdId. An empty table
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
                        item.firstId = ((long)(reader.GetValue(containerPidOrdinal)));
                    }
                    if ((itemPidOrdinal >= 0)) {
                        item.secondId = ((long)(reader.GetValue(itemPidOrdinal)));
                    }
                    if ((positionOrdinal >= 0)) {
                        // ThirdId is null when position is NULL or not a long.
                        item.thirdId = ((System.Nullable<long>)(reader.IsDBNull(positionOrdinal) ? null : reader.GetValue(positionOrdinal) as System.Nullable<long>));
                    }
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
