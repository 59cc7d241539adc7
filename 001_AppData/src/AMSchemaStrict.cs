/*
 * Reads three kinds of rows from the database into objects that other code can only read, one
 * dictionary per kind, keyed by id. Each class has a static LoadAll that gets its query text and
 * column names from StringTable by numeric key and runs the query on the caller's connection and
 * optional transaction. It looks up each column's ordinal once, then reads every row into a new
 * instance. Fields have no setters and are private, so only LoadAll of the same class fills them.
 * Calls share no state, and each call returns a new dictionary.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Data;
using Common.Core;

namespace App.Data
{
    /// <summary>
    /// Holds one row with a required id and optional parent id, number and notes; a nullable member
    /// stays null when its column holds a database null.
    /// </summary>
    internal class SummaryRecord3
    {
        /// <summary>
        /// The constructor leaves id at 0 and every other field null; the real values are written
        /// only by LoadAll.
        /// </summary>
        public SummaryRecord3() { }

        private long id;
        internal long Id
        {
            get { return this.id; }
        }

        private System.Nullable<long> parentId;
        internal System.Nullable<long> ParentId
        {
            get { return this.parentId; }
        }

        private System.Nullable<long> firstNumber;
        internal System.Nullable<long> FirstNumber
        {
            get { return this.firstNumber; }
        }

        private string notes;
        internal string Notes
        {
            get { return this.notes; }
        }

        /// <summary>
        /// Returns every row of the query keyed by id, and an empty result gives an empty
        /// dictionary. An exception from the command, the reader or a value conversion propagates,
        /// and the partly filled dictionary is discarded.
        /// </summary>
        internal static Dictionary<long, SummaryRecord3> LoadAll(Database database, DbConnection connection, DbTransaction  transaction = null)
        {
            var records = new Dictionary<long, SummaryRecord3>();
            #region variables
            string query = null;
            DbCommand command = null;
            DbDataReader reader = null;
            // -1 only marks "not yet looked up"; each ordinal is replaced from GetOrdinal before
            // the first row is read.
            int ordinal_of_id = -1;
            int ordinal_of_parent_id = -1;
            int ordinal_of_first_number = -1;
            int ordinal_of_notes = -1;
            #endregion
            query = StringTable.Get(34960);
            // The stacked using blocks dispose the reader and then the command even when a row
            // fails to convert; the connection is not disposed here and stays with the caller.
            using (command = database.CreateCommand(query, connection, transaction))
            using (reader = command.ExecuteReader())
            {
                // Ordinals are resolved once per call, so the row loop reads each column by
                // position instead of looking up its name on every row.
                ordinal_of_id = reader.GetOrdinal(StringTable.Get(32855));
                ordinal_of_parent_id = reader.GetOrdinal(StringTable.Get(32864));
                ordinal_of_first_number = reader.GetOrdinal(StringTable.Get(32875));
                ordinal_of_notes = reader.GetOrdinal(StringTable.Get(34157));
                while (reader.Read())
                {
                    var record = new SummaryRecord3();
                    if (ordinal_of_id >= 0)
                    {
                        // The unboxing cast needs the value to be a boxed long, so a database null
                        // or another boxed type such as int throws InvalidCastException.
                        record.id = (long)reader.GetValue(ordinal_of_id);
                    }
                    if (ordinal_of_parent_id >= 0)
                    {
                        // IsDBNull is tested first because DBNull.Value is not a long; after that,
                        // the as-conversion also turns any value that is not a boxed long into
                        // null without an error.
                        record.parentId = reader.IsDBNull(ordinal_of_parent_id) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_parent_id) as System.Nullable<long>;
                    }
                    if (ordinal_of_first_number >= 0)
                    {
                        record.firstNumber = reader.IsDBNull(ordinal_of_first_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_first_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_notes >= 0)
                    {
                        // A non-null value that is not a string also ends up as null through the
                        // as-conversion.
                        record.notes = reader.IsDBNull(ordinal_of_notes) ? (string) null : reader.GetValue(ordinal_of_notes) as string;
                    }
                    // The indexer overwrites existing keys, so rows with ids 5, 7, 5 give two
                    // entries, and key 5 holds the third row.
                    records[record.id] = record;
                }
            }
            return records;
        }
    }
    /// <summary>
    /// Holds one row with a required id, an optional name and an optional binary payload.
    /// </summary>
    internal class BlobRecord
    {
        public BlobRecord() { }

        private long id;
        internal long Id
        {
            get { return this.id; }
        }

        private string name;
        internal string Name
        {
            get { return this.name; }
        }

        private byte[] payload;
        internal byte[] Payload
        {
            get { return this.payload; }
        }

        internal static Dictionary<long, BlobRecord> LoadAll(Database database, DbConnection connection, DbTransaction  transaction = null)
        {
            var records = new Dictionary<long, BlobRecord>();
            #region variables
            string query = null;
            DbCommand command = null;
            DbDataReader reader = null;
            int ordinal_of_id = -1;
            int ordinal_of_name = -1;
            int ordinal_of_payload = -1;
            #endregion
            query = StringTable.Get(35219);
            using (command = database.CreateCommand(query, connection, transaction))
            using (reader = command.ExecuteReader())
            {
                ordinal_of_id = reader.GetOrdinal(StringTable.Get(35268));
                ordinal_of_name = reader.GetOrdinal(StringTable.Get(35287));
                ordinal_of_payload = reader.GetOrdinal(StringTable.Get(35300));
                while (reader.Read())
                {
                    var record = new BlobRecord();
                    if (ordinal_of_id >= 0)
                    {
                        // Same rule as the other loaders: the id must be a non-null boxed long, or
                        // the cast throws.
                        record.id = (long)reader.GetValue(ordinal_of_id);
                    }
                    if (ordinal_of_name >= 0)
                    {
                        record.name = reader.IsDBNull(ordinal_of_name) ? (string) null : reader.GetValue(ordinal_of_name) as string;
                    }
                    if (ordinal_of_payload >= 0)
                    {
                        // The byte array returned by the reader is stored as is, and any value
                        // that is not a byte array becomes null.
                        record.payload = reader.IsDBNull(ordinal_of_payload) ? (byte[]) null : reader.GetValue(ordinal_of_payload) as byte[];
                    }
                    // A later row with the same id replaces the earlier one.
                    records[record.id] = record;
                }
            }
            return records;
        }
    }
    /// <summary>
    /// Holds one row with a required id, an optional label and two optional numbers.
    /// </summary>
    internal class ReferenceRecord
    {
        public ReferenceRecord() { }

        private long id;
        internal long Id
        {
            get { return this.id; }
        }

        private string label;
        internal string Label
        {
            get { return this.label; }
        }

        private System.Nullable<long> firstNumber;
        internal System.Nullable<long> FirstNumber
        {
            get { return this.firstNumber; }
        }

        private System.Nullable<long> secondNumber;
        internal System.Nullable<long> SecondNumber
        {
            get { return this.secondNumber; }
        }

        internal static Dictionary<long, ReferenceRecord> LoadAll(Database database, DbConnection connection, DbTransaction  transaction = null)
        {
            var records = new Dictionary<long, ReferenceRecord>();
            #region variables
            string query = null;
            DbCommand command = null;
            DbDataReader reader = null;
            int ordinal_of_id = -1;
            int ordinal_of_label = -1;
            int ordinal_of_first_number = -1;
            int ordinal_of_second_number = -1;
            #endregion
            query = StringTable.Get(35127);
            using (command = database.CreateCommand(query, connection, transaction))
            using (reader = command.ExecuteReader())
            {
                ordinal_of_id = reader.GetOrdinal(StringTable.Get(32864));
                ordinal_of_label = reader.GetOrdinal(StringTable.Get(35180));
                ordinal_of_first_number = reader.GetOrdinal(StringTable.Get(35193));
                ordinal_of_second_number = reader.GetOrdinal(StringTable.Get(35208));
                while (reader.Read())
                {
                    var record = new ReferenceRecord();
                    if (ordinal_of_id >= 0)
                    {
                        // The id must be a non-null boxed long, or the cast throws and the whole
                        // load fails.
                        record.id = (long)reader.GetValue(ordinal_of_id);
                    }
                    if (ordinal_of_label >= 0)
                    {
                        record.label = reader.IsDBNull(ordinal_of_label) ? (string) null : reader.GetValue(ordinal_of_label) as string;
                    }
                    if (ordinal_of_first_number >= 0)
                    {
                        record.firstNumber = reader.IsDBNull(ordinal_of_first_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_first_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_second_number >= 0)
                    {
                        // Both numbers follow the same rule: a database null or a value that is
                        // not a boxed long is stored as null.
                        record.secondNumber = reader.IsDBNull(ordinal_of_second_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_second_number) as System.Nullable<long>;
                    }
                    // Duplicate ids keep only the last row read.
                    records[record.id] = record;
                }
            }
            return records;
        }
    }
}
