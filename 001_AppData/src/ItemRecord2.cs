/*
 * Loads every row of T_EquipmentCategory into records keyed by each row's IDEquipmentCategory
 * value. ReadAll runs one SELECT on the caller's connection and optional transaction, looks up the
 * column ordinals once, and then fills one record per row. The key is read as a non-null long, the
 * parent, process, row-action, row-state and favorite-rule columns as nullable longs, and the two
 * timestamps as byte arrays. Fields are assigned only inside ReadAll, and the getters expose them
 * read-only.
 */
namespace App.Data {
    using System;
    using System.Data.Common;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Holds one row of T_EquipmentCategory. A record built with the public constructor reports Id
    /// 0 and null for everything else.
    /// </summary>
    internal class ItemRecord2 {
        
        /// <summary>
        /// Primary key and dictionary key. ReadAll reads it with a plain unboxing cast, so it is
        /// never null here.
        /// </summary>
        private long _IDEquipmentCategory;
        
        /// <summary>
        /// Null when the row's IDParent is DBNull. The dictionary itself stores only this ID and
        /// does not link a record to its parent record.
        /// </summary>
        private System.Nullable<long> _IDParent;
        
        private System.Nullable<long> _IDCimMachineProcess;
        
        private System.Nullable<long> _IDDefRowAction;
        
        private System.Nullable<long> _IDDefRowState;
        
        private System.Nullable<long> _IDFavoriteRule;
        
        /// <summary>
        /// Null when the column was DBNull. The getter hands out this same array, not a copy.
        /// </summary>
        private byte[] _RowTimestamp;
        
        private byte[] _RowDeleteTimestamp;
        
        public ItemRecord2() {
        }
        
        internal long Id {
            get {
                return this._IDEquipmentCategory;
            }
        }
        
        internal System.Nullable<long> ParentId {
            get {
                return this._IDParent;
            }
        }
        
        internal System.Nullable<long> CimMachineProcessId {
            get {
                return this._IDCimMachineProcess;
            }
        }
        
        internal System.Nullable<long> DefRowActionId {
            get {
                return this._IDDefRowAction;
            }
        }
        
        internal System.Nullable<long> DefRowStateId {
            get {
                return this._IDDefRowState;
            }
        }
        
        internal System.Nullable<long> FavoriteRuleId {
            get {
                return this._IDFavoriteRule;
            }
        }
        
        internal byte[] RowTimestamp {
            get {
                return this._RowTimestamp;
            }
        }
        
        /// <summary>
        /// Exposes the RowDeleteTimestamp column, shared with callers the same way as RowTimestamp.
        /// </summary>
        internal byte[] RowDeleteTimestamp {
            get {
                return this._RowDeleteTimestamp;
            }
        }
        
        /// <summary>
        /// Returns a fresh dictionary on each call, empty for an empty table. There is no ORDER BY,
        /// so when two rows share a key the row read last wins. dbTransaction defaults to null and
        /// is passed on unchanged.
        /// </summary>
        internal static System.Collections.Generic.Dictionary<long, ItemRecord2> ReadAll(Database daoFactory, System.Data.Common.DbConnection dbConnection, System.Data.Common.DbTransaction dbTransaction = null) {
            System.Collections.Generic.Dictionary<long, ItemRecord2> dictionary = new System.Collections.Generic.Dictionary<long, ItemRecord2>();
            using (System.Data.Common.DbCommand cmd = daoFactory.CreateCommand(@"SELECT IDEquipmentCategory, IDParent, IDCimMachineProcess, IDDefRowAction, IDDefRowState, IDFavoriteRule, RowTimestamp, RowDeleteTimestamp" +
                    " FROM T_EquipmentCategory", dbConnection, dbTransaction)) {
                using global::System.Data.Common.DbDataReader rdr = cmd.ExecuteReader();
                // Ordinals are looked up once, before any row is read, so the loop accesses
                // columns by index only.
                int _IDEquipmentCategoryOrdinal = rdr.GetOrdinal("IDEquipmentCategory");
                int _IDParentOrdinal = rdr.GetOrdinal("IDParent");
                int _IDCimMachineProcessOrdinal = rdr.GetOrdinal("IDCimMachineProcess");
                int _IDDefRowActionOrdinal = rdr.GetOrdinal("IDDefRowAction");
                int _IDDefRowStateOrdinal = rdr.GetOrdinal("IDDefRowState");
                int _IDFavoriteRuleOrdinal = rdr.GetOrdinal("IDFavoriteRule");
                int _RowTimestampOrdinal = rdr.GetOrdinal("RowTimestamp");
                int _RowDeleteTimestampOrdinal = rdr.GetOrdinal("RowDeleteTimestamp");
                while (rdr.Read()) {
                    ItemRecord2 document = new ItemRecord2();
                    // Each assignment runs only for a non-negative ordinal. Otherwise the field
                    // keeps its default of 0 or null.
                    if ((_IDEquipmentCategoryOrdinal >= 0)) {
                        // The unboxing cast throws InvalidCastException on a NULL key or on a key
                        // the provider returns as a type other than long, such as int, which ends
                        // the whole read.
                        document._IDEquipmentCategory = ((long)(rdr.GetValue(_IDEquipmentCategoryOrdinal)));
                    }
                    // DBNull becomes null. Because of `as`, a non-null value that is not a boxed
                    // long also becomes null instead of throwing.
                    if ((_IDParentOrdinal >= 0)) {
                        document._IDParent = ((rdr.IsDBNull(_IDParentOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDParentOrdinal)) as System.Nullable<long>);
                    }
                    if ((_IDCimMachineProcessOrdinal >= 0)) {
                        document._IDCimMachineProcess = ((rdr.IsDBNull(_IDCimMachineProcessOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDCimMachineProcessOrdinal)) as System.Nullable<long>);
                    }
                    if ((_IDDefRowActionOrdinal >= 0)) {
                        document._IDDefRowAction = ((rdr.IsDBNull(_IDDefRowActionOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDDefRowActionOrdinal)) as System.Nullable<long>);
                    }
                    if ((_IDDefRowStateOrdinal >= 0)) {
                        document._IDDefRowState = ((rdr.IsDBNull(_IDDefRowStateOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDDefRowStateOrdinal)) as System.Nullable<long>);
                    }
                    if ((_IDFavoriteRuleOrdinal >= 0)) {
                        document._IDFavoriteRule = ((rdr.IsDBNull(_IDFavoriteRuleOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDFavoriteRuleOrdinal)) as System.Nullable<long>);
                    }
                    // Timestamp columns map DBNull, or any value that is not a byte array, to
                    // null.
                    if ((_RowTimestampOrdinal >= 0)) {
                        document._RowTimestamp = ((rdr.IsDBNull(_RowTimestampOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_RowTimestampOrdinal)) as byte[]);
                    }
                    if ((_RowDeleteTimestampOrdinal >= 0)) {
                        document._RowDeleteTimestamp = ((rdr.IsDBNull(_RowDeleteTimestampOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_RowDeleteTimestampOrdinal)) as byte[]);
                    }
                    // The indexer replaces the entry for a repeated key. Keys 3, 3 give one entry
                    // holding the second row.
                    dictionary[document._IDEquipmentCategory] = document;
                }
            }
            return dictionary;
        }
    }
}
