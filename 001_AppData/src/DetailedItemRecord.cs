/*
 * Loads every row of T_MachineControlVariable into in-memory records keyed by each row's
 * IDMachineControlVariable value. ReadAll runs one SELECT on the caller's connection and optional
 * transaction and looks up each column's ordinal once. It then builds one record per row, copying
 * the key as a non-null long, the other numeric columns as nullable longs, ExtID as a string and
 * the two timestamp columns as byte arrays. The private fields are written only inside ReadAll, so
 * outside this class a record can only be read through its getters. The caller keeps ownership of
 * the connection and transaction, while the command and reader are disposed before the dictionary
 * is returned.
 */
namespace App.Data {
    using System;
    using System.Data.Common;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Holds one row of T_MachineControlVariable. A record made with the public constructor has Id
    /// 0 and every other property null, because nothing but ReadAll assigns the fields.
    /// </summary>
    internal class DetailedItemRecord {
        
        /// <summary>
        /// Primary key of the row. ReadAll reads it with a plain unboxing cast, never as nullable,
        /// and uses it as the dictionary key.
        /// </summary>
        private long _IDMachineControlVariable;
        
        /// <summary>
        /// This and the other nullable long fields hold null when the matching column was DBNull in
        /// the row read.
        /// </summary>
        private System.Nullable<long> _IDCimVariableControl;
        
        private System.Nullable<long> _IDMachineControlAction;
        
        private System.Nullable<long> _IDDefControlMode;
        
        private System.Nullable<long> _Persistent;
        
        private System.Nullable<long> _PersistentDirty;
        
        private System.Nullable<long> _NotVisible;
        
        private System.Nullable<long> _IDDefRowAction;
        
        private System.Nullable<long> _IDDefRowState;
        
        private System.Nullable<long> _IDDefDataType;
        
        private System.Nullable<long> _IDFavoriteRule;
        
        private System.Nullable<long> _IDLinked;
        
        private System.Nullable<long> _IDTicket;
        
        /// <summary>
        /// Null when the ExtID column was DBNull, otherwise the string the reader returned.
        /// </summary>
        private string _ExtID;
        
        /// <summary>
        /// Null when the column was DBNull, otherwise the byte array the reader returned for this
        /// row.
        /// </summary>
        private byte[] _RowTimestamp;
        
        private byte[] _RowDeleteTimestamp;
        
        public DetailedItemRecord() {
        }
        
        /// <summary>
        /// Returns 0 for a record that ReadAll did not fill, since the field then keeps its
        /// default.
        /// </summary>
        internal long Id {
            get {
                return this._IDMachineControlVariable;
            }
        }
        
        internal System.Nullable<long> CimVariableControlId {
            get {
                return this._IDCimVariableControl;
            }
        }
        
        internal System.Nullable<long> MachineControlActionId {
            get {
                return this._IDMachineControlAction;
            }
        }
        
        internal System.Nullable<long> DefControlModeId {
            get {
                return this._IDDefControlMode;
            }
        }
        
        internal System.Nullable<long> Persistent {
            get {
                return this._Persistent;
            }
        }
        
        internal System.Nullable<long> PersistentDirty {
            get {
                return this._PersistentDirty;
            }
        }
        
        internal System.Nullable<long> NotVisible {
            get {
                return this._NotVisible;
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
        
        internal System.Nullable<long> DefDataTypeId {
            get {
                return this._IDDefDataType;
            }
        }
        
        internal System.Nullable<long> FavoriteRuleId {
            get {
                return this._IDFavoriteRule;
            }
        }
        
        internal System.Nullable<long> LinkedId {
            get {
                return this._IDLinked;
            }
        }
        
        internal System.Nullable<long> TicketId {
            get {
                return this._IDTicket;
            }
        }
        
        internal string ExtId {
            get {
                return this._ExtID;
            }
        }
        
        /// <summary>
        /// Returns the stored array reference itself rather than a copy, so a caller that changes
        /// its bytes changes what this record reports.
        /// </summary>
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
        /// Returns a new dictionary on every call, empty if the table has no rows. The SQL has no
        /// ORDER BY, so rows arrive in whatever order the database chooses, and when two rows share
        /// a key the one read last is kept. dbTransaction defaults to null and is passed to
        /// CreateCommand unchanged together with the connection.
        /// </summary>
        internal static System.Collections.Generic.Dictionary<long, DetailedItemRecord> ReadAll(Database daoFactory, System.Data.Common.DbConnection dbConnection, System.Data.Common.DbTransaction dbTransaction = null) {
            System.Collections.Generic.Dictionary<long, DetailedItemRecord> dictionary = new System.Collections.Generic.Dictionary<long, DetailedItemRecord>();
            // The SQL text is a constant with no parameters. The command's using block ends before
            // the return, so the command and the reader declared inside it are both disposed by
            // then.
            using (System.Data.Common.DbCommand cmd = daoFactory.CreateCommand(@"SELECT IDMachineControlVariable, IDCimVariableControl, IDMachineControlAction, IDDefControlMode, Persistent, PersistentDirty, NotVisible, IDDefRowAction, IDDefRowState, IDDefDataType, IDFavoriteRule, IDLinked, IDTicket, ExtID, RowTimestamp, RowDeleteTimestamp" +
                    " FROM T_MachineControlVariable", dbConnection, dbTransaction)) {
                using global::System.Data.Common.DbDataReader rdr = cmd.ExecuteReader();
                // Ordinals are looked up once before the loop, so each row reads its columns by
                // index instead of searching by name for all sixteen columns on every row.
                int _IDMachineControlVariableOrdinal = rdr.GetOrdinal("IDMachineControlVariable");
                int _IDCimVariableControlOrdinal = rdr.GetOrdinal("IDCimVariableControl");
                int _IDMachineControlActionOrdinal = rdr.GetOrdinal("IDMachineControlAction");
                int _IDDefControlModeOrdinal = rdr.GetOrdinal("IDDefControlMode");
                int _PersistentOrdinal = rdr.GetOrdinal("Persistent");
                int _PersistentDirtyOrdinal = rdr.GetOrdinal("PersistentDirty");
                int _NotVisibleOrdinal = rdr.GetOrdinal("NotVisible");
                int _IDDefRowActionOrdinal = rdr.GetOrdinal("IDDefRowAction");
                int _IDDefRowStateOrdinal = rdr.GetOrdinal("IDDefRowState");
                int _IDDefDataTypeOrdinal = rdr.GetOrdinal("IDDefDataType");
                int _IDFavoriteRuleOrdinal = rdr.GetOrdinal("IDFavoriteRule");
                int _IDLinkedOrdinal = rdr.GetOrdinal("IDLinked");
                int _IDTicketOrdinal = rdr.GetOrdinal("IDTicket");
                int _ExtIDOrdinal = rdr.GetOrdinal("ExtID");
                int _RowTimestampOrdinal = rdr.GetOrdinal("RowTimestamp");
                int _RowDeleteTimestampOrdinal = rdr.GetOrdinal("RowDeleteTimestamp");
                // Each Read moves to the next row. The loop ends when no rows remain, and an empty
                // result simply leaves the dictionary empty.
                while (rdr.Read()) {
                    // A new record is made for every row, so no field value carries over from one
                    // row to the next.
                    DetailedItemRecord document = new DetailedItemRecord();
                    // Each assignment runs only when its ordinal is non-negative. Otherwise the
                    // field keeps its default of 0 or null.
                    if ((_IDMachineControlVariableOrdinal >= 0)) {
                        // The unboxing cast needs the value to be a boxed long. A NULL key, or a
                        // key the provider returns as another type such as int, throws
                        // InvalidCastException here and stops the whole read.
                        document._IDMachineControlVariable = ((long)(rdr.GetValue(_IDMachineControlVariableOrdinal)));
                    }
                    if ((_IDCimVariableControlOrdinal >= 0)) {
                        // A DBNull column becomes null through the ternary. The `as` conversion
                        // also yields null for a non-null value that is not a boxed long; a boxed
                        // int, for example, becomes null rather than throwing.
                        document._IDCimVariableControl = ((rdr.IsDBNull(_IDCimVariableControlOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDCimVariableControlOrdinal)) as System.Nullable<long>);
                    }
                    if ((_IDMachineControlActionOrdinal >= 0)) {
                        document._IDMachineControlAction = ((rdr.IsDBNull(_IDMachineControlActionOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDMachineControlActionOrdinal)) as System.Nullable<long>);
                    }
                    if ((_IDDefControlModeOrdinal >= 0)) {
                        document._IDDefControlMode = ((rdr.IsDBNull(_IDDefControlModeOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDDefControlModeOrdinal)) as System.Nullable<long>);
                    }
                    // Persistent, PersistentDirty and NotVisible are read exactly like the ID
                    // columns, as nullable longs, not as booleans.
                    if ((_PersistentOrdinal >= 0)) {
                        document._Persistent = ((rdr.IsDBNull(_PersistentOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_PersistentOrdinal)) as System.Nullable<long>);
                    }
                    if ((_PersistentDirtyOrdinal >= 0)) {
                        document._PersistentDirty = ((rdr.IsDBNull(_PersistentDirtyOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_PersistentDirtyOrdinal)) as System.Nullable<long>);
                    }
                    if ((_NotVisibleOrdinal >= 0)) {
                        document._NotVisible = ((rdr.IsDBNull(_NotVisibleOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_NotVisibleOrdinal)) as System.Nullable<long>);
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
                    if ((_IDDefDataTypeOrdinal >= 0)) {
                        document._IDDefDataType = ((rdr.IsDBNull(_IDDefDataTypeOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDDefDataTypeOrdinal)) as System.Nullable<long>);
                    }
                    if ((_IDFavoriteRuleOrdinal >= 0)) {
                        document._IDFavoriteRule = ((rdr.IsDBNull(_IDFavoriteRuleOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDFavoriteRuleOrdinal)) as System.Nullable<long>);
                    }
                    if ((_IDLinkedOrdinal >= 0)) {
                        document._IDLinked = ((rdr.IsDBNull(_IDLinkedOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDLinkedOrdinal)) as System.Nullable<long>);
                    }
                    if ((_IDTicketOrdinal >= 0)) {
                        document._IDTicket = ((rdr.IsDBNull(_IDTicketOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_IDTicketOrdinal)) as System.Nullable<long>);
                    }
                    if ((_ExtIDOrdinal >= 0)) {
                        // Same null mapping for the text column: DBNull, or a value that is not a
                        // string, gives a null ExtId.
                        document._ExtID = ((rdr.IsDBNull(_ExtIDOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_ExtIDOrdinal)) as string);
                    }
                    if ((_RowTimestampOrdinal >= 0)) {
                        // Both timestamp columns follow the same pattern: DBNull, or a value that
                        // is not a byte array, leaves the field null.
                        document._RowTimestamp = ((rdr.IsDBNull(_RowTimestampOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_RowTimestampOrdinal)) as byte[]);
                    }
                    if ((_RowDeleteTimestampOrdinal >= 0)) {
                        document._RowDeleteTimestamp = ((rdr.IsDBNull(_RowDeleteTimestampOrdinal)
                                    ? ((object)(null))
                                    : rdr.GetValue(_RowDeleteTimestampOrdinal)) as byte[]);
                    }
                    // The indexer assignment overwrites instead of throwing on a repeated key. For
                    // example, rows with keys 7, 9 and 7 give two entries, and key 7 holds the
                    // record from the third row.
                    dictionary[document._IDMachineControlVariable] = document;
                }
            }
            // The records hold only values copied out of the reader, so they stay usable after the
            // reader and command have been disposed.
            return dictionary;
        }
    }
}
