/*
 * Reads every row of one query into objects that other code can only read, each holding an id plus
 * optional numbers, ratios, text values and binary values, and returns them in a dictionary keyed
 * by id. LoadAll gets the query text and every column name from StringTable by numeric key. It
 * runs the command on the caller's connection and optional transaction and resolves all
 * twenty-four column ordinals before the first row. Then it copies each row's columns into a new
 * instance's private fields. Nothing else sets those fields, and no state is kept between calls.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Common.Core;

namespace App.Data
{
    /// <summary>
    /// One instance holds one row: the id is required, and every other member is null when its
    /// column holds a database null.
    /// </summary>
    internal class FullRecord2
    {
        /// <summary>
        /// The constructor leaves id at 0 and all other fields null; LoadAll is the only code that
        /// fills them.
        /// </summary>
        public FullRecord2() { }

        /// <summary>
        /// The key the row is stored under in the dictionary that LoadAll returns.
        /// </summary>
        private long id;
        internal long Id
        {
            get { return this.id; }
        }

        /// <summary>
        /// The nullable long members are all filled by the same pattern: null for a database null,
        /// otherwise the boxed value if it is a long.
        /// </summary>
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

        private System.Nullable<long> secondNumber;
        internal System.Nullable<long> SecondNumber
        {
            get { return this.secondNumber; }
        }

        private System.Nullable<long> thirdNumber;
        internal System.Nullable<long> ThirdNumber
        {
            get { return this.thirdNumber; }
        }

        private System.Nullable<long> fourthNumber;
        internal System.Nullable<long> FourthNumber
        {
            get { return this.fourthNumber; }
        }

        private System.Nullable<long> fifthNumber;
        internal System.Nullable<long> FifthNumber
        {
            get { return this.fifthNumber; }
        }

        private System.Nullable<long> sixthNumber;
        internal System.Nullable<long> SixthNumber
        {
            get { return this.sixthNumber; }
        }

        private System.Nullable<long> seventhNumber;
        internal System.Nullable<long> SeventhNumber
        {
            get { return this.seventhNumber; }
        }

        private System.Nullable<long> eighthNumber;
        internal System.Nullable<long> EighthNumber
        {
            get { return this.eighthNumber; }
        }

        private System.Nullable<long> ninthNumber;
        internal System.Nullable<long> NinthNumber
        {
            get { return this.ninthNumber; }
        }

        private System.Nullable<long> tenthNumber;
        internal System.Nullable<long> TenthNumber
        {
            get { return this.tenthNumber; }
        }

        /// <summary>
        /// The three ratios are nullable doubles, but the third is read differently from the first
        /// two; see LoadAll.
        /// </summary>
        private System.Nullable<double> firstRatio;
        internal System.Nullable<double> FirstRatio
        {
            get { return this.firstRatio; }
        }

        private System.Nullable<double> secondRatio;
        internal System.Nullable<double> SecondRatio
        {
            get { return this.secondRatio; }
        }

        private System.Nullable<double> thirdRatio;
        internal System.Nullable<double> ThirdRatio
        {
            get { return this.thirdRatio; }
        }

        /// <summary>
        /// The four text members hold whatever string the reader returns, or null.
        /// </summary>
        private string label;
        internal string Label
        {
            get { return this.label; }
        }

        private string description;
        internal string Description
        {
            get { return this.description; }
        }

        private string notes;
        internal string Notes
        {
            get { return this.notes; }
        }

        private string tag;
        internal string Tag
        {
            get { return this.tag; }
        }

        /// <summary>
        /// The five binary members hold the byte array the reader returns, or null; this class does
        /// not copy it.
        /// </summary>
        private byte[] payload;
        internal byte[] Payload
        {
            get { return this.payload; }
        }

        private byte[] thumbnail;
        internal byte[] Thumbnail
        {
            get { return this.thumbnail; }
        }

        private byte[] signature;
        internal byte[] Signature
        {
            get { return this.signature; }
        }

        private byte[] attachment;
        internal byte[] Attachment
        {
            get { return this.attachment; }
        }

        private byte[] checksum;
        internal byte[] Checksum
        {
            get { return this.checksum; }
        }

        /// <summary>
        /// Returns a new dictionary with one entry per distinct id, which is empty when the query
        /// returns no rows. Any exception from the command, the reader or a conversion propagates,
        /// and the partly built dictionary is discarded. The transaction is only passed through to
        /// CreateCommand.
        /// </summary>
        internal static Dictionary<long, FullRecord2> LoadAll(Database database, DbConnection connection, DbTransaction  transaction = null)
        {
            var records = new Dictionary<long, FullRecord2>();
            #region variables
            string query = null;
            DbCommand command = null;
            DbDataReader reader = null;
            // Every ordinal starts at -1 and is overwritten by GetOrdinal before any row is read.
            int ordinal_of_id = -1;
            int ordinal_of_parent_id = -1;
            int ordinal_of_first_number = -1;
            int ordinal_of_second_number = -1;
            int ordinal_of_third_number = -1;
            int ordinal_of_fourth_number = -1;
            int ordinal_of_fifth_number = -1;
            int ordinal_of_sixth_number = -1;
            int ordinal_of_seventh_number = -1;
            int ordinal_of_eighth_number = -1;
            int ordinal_of_ninth_number = -1;
            int ordinal_of_tenth_number = -1;
            int ordinal_of_first_ratio = -1;
            int ordinal_of_second_ratio = -1;
            int ordinal_of_third_ratio = -1;
            int ordinal_of_label = -1;
            int ordinal_of_description = -1;
            int ordinal_of_notes = -1;
            int ordinal_of_tag = -1;
            int ordinal_of_payload = -1;
            int ordinal_of_thumbnail = -1;
            int ordinal_of_signature = -1;
            int ordinal_of_attachment = -1;
            int ordinal_of_checksum = -1;
            #endregion
            // The query and column names are not written here; each comes from StringTable by its
            // numeric key.
            query = StringTable.Get(34425);
            // The reader is disposed before the command, both even when an exception is thrown;
            // the connection is left open for the caller.
            using (command = database.CreateCommand(query, connection, transaction))
            using (reader = command.ExecuteReader())
            {
                // All names are resolved to positions once, so the loop body reads only by index.
                ordinal_of_id = reader.GetOrdinal(StringTable.Get(32855));
                ordinal_of_parent_id = reader.GetOrdinal(StringTable.Get(32864));
                ordinal_of_first_number = reader.GetOrdinal(StringTable.Get(32875));
                ordinal_of_second_number = reader.GetOrdinal(StringTable.Get(34480));
                ordinal_of_third_number = reader.GetOrdinal(StringTable.Get(34499));
                ordinal_of_fourth_number = reader.GetOrdinal(StringTable.Get(34516));
                ordinal_of_fifth_number = reader.GetOrdinal(StringTable.Get(33965));
                ordinal_of_sixth_number = reader.GetOrdinal(StringTable.Get(34531));
                ordinal_of_seventh_number = reader.GetOrdinal(StringTable.Get(34556));
                ordinal_of_eighth_number = reader.GetOrdinal(StringTable.Get(34587));
                ordinal_of_ninth_number = reader.GetOrdinal(StringTable.Get(34618));
                ordinal_of_tenth_number = reader.GetOrdinal(StringTable.Get(34631));
                ordinal_of_first_ratio = reader.GetOrdinal(StringTable.Get(34674));
                ordinal_of_second_ratio = reader.GetOrdinal(StringTable.Get(34699));
                ordinal_of_third_ratio = reader.GetOrdinal(StringTable.Get(34734));
                ordinal_of_label = reader.GetOrdinal(StringTable.Get(34755));
                ordinal_of_description = reader.GetOrdinal(StringTable.Get(34776));
                ordinal_of_notes = reader.GetOrdinal(StringTable.Get(34157));
                ordinal_of_tag = reader.GetOrdinal(StringTable.Get(34795));
                ordinal_of_payload = reader.GetOrdinal(StringTable.Get(34840));
                ordinal_of_thumbnail = reader.GetOrdinal(StringTable.Get(34170));
                ordinal_of_signature = reader.GetOrdinal(StringTable.Get(34871));
                ordinal_of_attachment = reader.GetOrdinal(StringTable.Get(34898));
                ordinal_of_checksum = reader.GetOrdinal(StringTable.Get(34925));
                // Each iteration builds one instance from the current row; Read returning false
                // ends the loop, so the loop body never runs when the query returns no rows.
                while (reader.Read())
                {
                    var record = new FullRecord2();
                    if (ordinal_of_id >= 0)
                    {
                        // The unboxing cast needs a non-null boxed long; a database null or a
                        // boxed int throws InvalidCastException and stops the whole load.
                        record.id = (long)reader.GetValue(ordinal_of_id);
                    }
                    if (ordinal_of_parent_id >= 0)
                    {
                        // IsDBNull comes first because DBNull.Value is not a long; the
                        // as-conversion then also yields null for any value of another boxed type,
                        // with no error.
                        record.parentId = reader.IsDBNull(ordinal_of_parent_id) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_parent_id) as System.Nullable<long>;
                    }
                    if (ordinal_of_first_number >= 0)
                    {
                        record.firstNumber = reader.IsDBNull(ordinal_of_first_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_first_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_second_number >= 0)
                    {
                        record.secondNumber = reader.IsDBNull(ordinal_of_second_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_second_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_third_number >= 0)
                    {
                        record.thirdNumber = reader.IsDBNull(ordinal_of_third_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_third_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_fourth_number >= 0)
                    {
                        record.fourthNumber = reader.IsDBNull(ordinal_of_fourth_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_fourth_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_fifth_number >= 0)
                    {
                        record.fifthNumber = reader.IsDBNull(ordinal_of_fifth_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_fifth_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_sixth_number >= 0)
                    {
                        record.sixthNumber = reader.IsDBNull(ordinal_of_sixth_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_sixth_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_seventh_number >= 0)
                    {
                        record.seventhNumber = reader.IsDBNull(ordinal_of_seventh_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_seventh_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_eighth_number >= 0)
                    {
                        record.eighthNumber = reader.IsDBNull(ordinal_of_eighth_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_eighth_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_ninth_number >= 0)
                    {
                        record.ninthNumber = reader.IsDBNull(ordinal_of_ninth_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_ninth_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_tenth_number >= 0)
                    {
                        // All ten numbered columns follow the same rule, so a column stored as a
                        // 32-bit integer would load as null rather than fail.
                        record.tenthNumber = reader.IsDBNull(ordinal_of_tenth_number) ? (System.Nullable<long>) null : reader.GetValue(ordinal_of_tenth_number) as System.Nullable<long>;
                    }
                    if (ordinal_of_first_ratio >= 0)
                    {
                        // GetDouble asks the reader for a double directly, so whether another
                        // stored type is converted or throws depends on the data provider.
                        record.firstRatio = reader.IsDBNull(ordinal_of_first_ratio) ? (System.Nullable<double>) null : reader.GetDouble(ordinal_of_first_ratio);
                    }
                    if (ordinal_of_second_ratio >= 0)
                    {
                        // Same as the first ratio: a database null gives null, and any other value
                        // goes through GetDouble.
                        record.secondRatio = reader.IsDBNull(ordinal_of_second_ratio) ? (System.Nullable<double>) null : reader.GetDouble(ordinal_of_second_ratio);
                    }
                    if (ordinal_of_third_ratio >= 0)
                    {
                        // Unlike the first two ratios, this one goes through GetValue and as, so a
                        // value that is not a boxed double becomes null instead of being passed to
                        // GetDouble.
                        record.thirdRatio = reader.IsDBNull(ordinal_of_third_ratio) ? (System.Nullable<double>) null : reader.GetValue(ordinal_of_third_ratio) as Nullable<double>;
                    }
                    if (ordinal_of_label >= 0)
                    {
                        // A non-null value that is not a string becomes null through the
                        // as-conversion; the same holds for the other three text columns.
                        record.label = reader.IsDBNull(ordinal_of_label) ? (string) null : reader.GetValue(ordinal_of_label) as string;
                    }
                    if (ordinal_of_description >= 0)
                    {
                        record.description = reader.IsDBNull(ordinal_of_description) ? (string) null : reader.GetValue(ordinal_of_description) as string;
                    }
                    if (ordinal_of_notes >= 0)
                    {
                        record.notes = reader.IsDBNull(ordinal_of_notes) ? (string) null : reader.GetValue(ordinal_of_notes) as string;
                    }
                    if (ordinal_of_tag >= 0)
                    {
                        record.tag = reader.IsDBNull(ordinal_of_tag) ? (string) null : reader.GetValue(ordinal_of_tag) as string;
                    }
                    if (ordinal_of_payload >= 0)
                    {
                        // The array from GetValue is stored as is; a value that is not a byte
                        // array becomes null, and the other four binary columns work the same way.
                        record.payload = reader.IsDBNull(ordinal_of_payload) ? (byte[]) null : reader.GetValue(ordinal_of_payload) as byte[];
                    }
                    if (ordinal_of_thumbnail >= 0)
                    {
                        record.thumbnail = reader.IsDBNull(ordinal_of_thumbnail) ? (byte[]) null : reader.GetValue(ordinal_of_thumbnail) as byte[];
                    }
                    if (ordinal_of_signature >= 0)
                    {
                        record.signature = reader.IsDBNull(ordinal_of_signature) ? (byte[]) null : reader.GetValue(ordinal_of_signature) as byte[];
                    }
                    if (ordinal_of_attachment >= 0)
                    {
                        record.attachment = reader.IsDBNull(ordinal_of_attachment) ? (byte[]) null : reader.GetValue(ordinal_of_attachment) as byte[];
                    }
                    if (ordinal_of_checksum >= 0)
                    {
                        // Last column of the row; after it the record is complete and is stored by
                        // id.
                        record.checksum = reader.IsDBNull(ordinal_of_checksum) ? (byte[]) null : reader.GetValue(ordinal_of_checksum) as byte[];
                    }
                    // The indexer replaces existing keys, so rows with ids 3, 3 leave one entry,
                    // holding the second row.
                    records[record.id] = record;
                }
            }
            // The dictionary is new on each call, and the caller owns it and the records in it.
            return records;
        }
    }
}
