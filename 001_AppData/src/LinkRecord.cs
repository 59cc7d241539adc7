/*
 * Reads every [genius_info] row into a list of LinkRecord objects, one per row in the order the
 * reader returns them. Each record holds two required long ids and one optional reference id.
 * LoadAll is the only writer of the fields and runs a single query on the caller's connection and
 * optional transaction.
 */
namespace App.Data {
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    /// <summary>
    /// One [genius_info] row: Kdid is genius_kdid, ItemId is genius_item_pid and RefItemId is
    /// genius_ref_item_pid.
    /// </summary>
    internal class LinkRecord {
        
        private long kdid;
        
        private long itemId;
        
        private System.Nullable<long> refItemId;

        public LinkRecord() {
        }
        
        internal long Kdid {
            get {
                return this.kdid;
            }
        }
        
        internal long ItemId {
            get {
                return this.itemId;
            }
        }
        
        internal System.Nullable<long> RefItemId {
            get {
                return this.refItemId;
            }
        }
        
        /// <summary>
        /// Results go into a list, not a keyed dictionary, so repeated rows are all kept; an empty
        /// table gives an empty list.
        /// </summary>
        internal static List<LinkRecord> LoadAll(Database database, DbConnection connection, DbTransaction transaction = null) {
            List<LinkRecord> result = new List<LinkRecord>();
            using (DbCommand cmd = database.CreateCommand("SELECT t.[genius_kdid], t.[genius_item_pid], t.[genius_ref_item_pid] FROM  [genius" +
                        "_info] t ", connection, transaction)) {
                using DbDataReader reader = cmd.ExecuteReader();
                int kdidOrdinal = reader.GetOrdinal("genius_kdid");
                int itemPidOrdinal = reader.GetOrdinal("genius_item_pid");
                int refItemPidOrdinal = reader.GetOrdinal("genius_ref_item_pid");
                while (reader.Read()) {
                    LinkRecord item = new LinkRecord();
                    if ((kdidOrdinal >= 0)) {
                        // Both required ids use an unboxing cast, so a NULL value or one boxed as
                        // int throws InvalidCastException and no list is returned.
                        item.kdid = ((long)(reader.GetValue(kdidOrdinal)));
                    }
                    if ((itemPidOrdinal >= 0)) {
                        item.itemId = ((long)(reader.GetValue(itemPidOrdinal)));
                    }
                    if ((refItemPidOrdinal >= 0)) {
                        // RefItemId is null when genius_ref_item_pid is NULL or not a long.
                        item.refItemId = ((System.Nullable<long>)(reader.IsDBNull(refItemPidOrdinal) ? null : reader.GetValue(refItemPidOrdinal) as System.Nullable<long>));
                    }
                    // Add keeps the reader's row order, and the list has no ordering guarantee
                    // beyond that, since the query has no ORDER BY.
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
