/*
 * Loads every row returned by one query into read-only RecordDetail3 objects keyed by their id.
 * LoadByKey builds the command through database.CreateCommand with the caller's connection and
 * optional transaction. It resolves each column's ordinal once by name from StringTable, then
 * walks the rows, copying each column into the matching private field. The fields are written only
 * inside LoadByKey, so an instance does not change after it is placed in the dictionary, and the
 * properties only hand the stored values back. A NULL maps to null for every column except the id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace App.Data
{
    /// <summary>
    /// Holds one row: a required 64-bit id, eleven nullable integers, three nullable doubles, four
    /// strings and five byte arrays.
    /// </summary>
    internal class RecordDetail3
    {
        #region "Fields"

        /// <summary>
        /// Key of the row in the dictionary LoadByKey returns; left at its default 0 when the id
        /// ordinal is negative.
        /// </summary>
        private long id;
        private Nullable<long> optionalLong1;
        private Nullable<long> optionalLong2;
        private Nullable<long> optionalLong3;
        private Nullable<long> optionalLong4;
        private Nullable<long> optionalLong5;
        private Nullable<long> optionalLong6;
        private Nullable<long> optionalLong7;
        private Nullable<long> optionalLong8;
        private Nullable<long> optionalLong9;
        private Nullable<long> optionalLong10;
        private Nullable<long> optionalLong11;
        private Nullable<double> optionalDouble1;
        private Nullable<double> optionalDouble2;
        private Nullable<double> optionalDouble3;
        private string text1;
        private string text2;
        private string text3;
        private string text4;
        private byte[] blob1;
        private byte[] blob2;
        private byte[] blob3;
        private byte[] blob4;
        private byte[] blob5;
        #endregion
        #region "Properties"

        /// <summary>
        /// All properties are getter-only; their values come solely from LoadByKey.
        /// </summary>
        internal long Id
        {
            get { return this.id; }
        }

        internal Nullable<long> OptionalLong1
        {
            get { return this.optionalLong1; }
        }

        internal Nullable<long> OptionalLong2
        {
            get { return this.optionalLong2; }
        }

        internal Nullable<long> OptionalLong3
        {
            get { return this.optionalLong3; }
        }

        internal Nullable<long> OptionalLong4
        {
            get { return this.optionalLong4; }
        }

        internal Nullable<long> OptionalLong5
        {
            get { return this.optionalLong5; }
        }

        internal Nullable<long> OptionalLong6
        {
            get { return this.optionalLong6; }
        }

        internal Nullable<long> OptionalLong7
        {
            get { return this.optionalLong7; }
        }

        internal Nullable<long> OptionalLong8
        {
            get { return this.optionalLong8; }
        }

        internal Nullable<long> OptionalLong9
        {
            get { return this.optionalLong9; }
        }

        internal Nullable<long> OptionalLong10
        {
            get { return this.optionalLong10; }
        }

        internal Nullable<long> OptionalLong11
        {
            get { return this.optionalLong11; }
        }

        internal Nullable<double> OptionalDouble1
        {
            get { return this.optionalDouble1; }
        }

        internal Nullable<double> OptionalDouble2
        {
            get { return this.optionalDouble2; }
        }

        internal Nullable<double> OptionalDouble3
        {
            get { return this.optionalDouble3; }
        }

        internal string Text1
        {
            get { return this.text1; }
        }

        internal string Text2
        {
            get { return this.text2; }
        }

        internal string Text3
        {
            get { return this.text3; }
        }

        internal string Text4
        {
            get { return this.text4; }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so writes through it change this instance's
        /// data.
        /// </summary>
        internal byte[] Blob1
        {
            get { return this.blob1; }
        }

        internal byte[] Blob2
        {
            get { return this.blob2; }
        }

        internal byte[] Blob3
        {
            get { return this.blob3; }
        }

        internal byte[] Blob4
        {
            get { return this.blob4; }
        }

        internal byte[] Blob5
        {
            get { return this.blob5; }
        }

        #endregion
        #region "DataReader"

        /// <summary>
        /// Reads all rows into a dictionary keyed by id.
        /// </summary>
        /// <param name="database">The database helper.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="transaction">The transaction.</param>
        /// <returns>The records keyed by id.</returns>
        internal static Dictionary<long, RecordDetail3> LoadByKey(Database database, DbConnection connection, DbTransaction transaction = null)
        {
            Dictionary<long, RecordDetail3> list = new Dictionary<long, RecordDetail3>();
            // The command text and every column name come from StringTable by number. The same
            // numbers for the id, the first two integers and one text column are also used by
            // RecordSummary3's loader. The transaction is null unless the caller passes one, and
            // it is handed on unchanged.
            using (DbCommand cmd = database.CreateCommand(StringTable.Get(34425), connection, transaction))
            {
                using DbDataReader r = cmd.ExecuteReader();
                // Ordinals are looked up once, before the loop, so each row is read by index
                // instead of by name. The reader, declared with a using declaration above, is
                // disposed when the command's block ends, before the command itself.
                int i0 = r.GetOrdinal(StringTable.Get(32855));
                int i1 = r.GetOrdinal(StringTable.Get(32864));
                int i2 = r.GetOrdinal(StringTable.Get(32875));
                int i3 = r.GetOrdinal(StringTable.Get(34480));
                int i4 = r.GetOrdinal(StringTable.Get(34499));
                int i5 = r.GetOrdinal(StringTable.Get(34516));
                int i6 = r.GetOrdinal(StringTable.Get(33965));
                int i7 = r.GetOrdinal(StringTable.Get(34531));
                int i8 = r.GetOrdinal(StringTable.Get(34556));
                int i9 = r.GetOrdinal(StringTable.Get(34587));
                int i10 = r.GetOrdinal(StringTable.Get(34618));
                int i11 = r.GetOrdinal(StringTable.Get(34631));
                int i12 = r.GetOrdinal(StringTable.Get(34674));
                int i13 = r.GetOrdinal(StringTable.Get(34699));
                int i14 = r.GetOrdinal(StringTable.Get(34734));
                int i15 = r.GetOrdinal(StringTable.Get(34755));
                int i16 = r.GetOrdinal(StringTable.Get(34776));
                int i17 = r.GetOrdinal(StringTable.Get(34157));
                int i18 = r.GetOrdinal(StringTable.Get(34795));
                int i19 = r.GetOrdinal(StringTable.Get(34840));
                int i20 = r.GetOrdinal(StringTable.Get(34170));
                int i21 = r.GetOrdinal(StringTable.Get(34871));
                int i22 = r.GetOrdinal(StringTable.Get(34898));
                int i23 = r.GetOrdinal(StringTable.Get(34925));
                // Each Read advances one row; an empty result skips the loop and returns an empty
                // dictionary.
                while (r.Read())
                {
                    // A fresh instance per row; a field whose ordinal is negative keeps its
                    // default, 0 for the id and null for the rest.
                    RecordDetail3 inst = new RecordDetail3();
                    if (i0 >= 0)
                    {
                        // The id has no null check. The unboxing cast throws InvalidCastException
                        // unless the value is a boxed long, so a NULL or differently typed id
                        // stops the whole load.
                        inst.id = (long)r.GetValue(i0);
                    }
                    if (i1 >= 0)
                    {
                        // Nullable columns go through IsDBNull first. The as long? conversion then
                        // yields null for any value not boxed as a long; for example, a boxed int
                        // 5 becomes null rather than 5.
                        inst.optionalLong1 = r.IsDBNull(i1) ? (long?)null : r.GetValue(i1) as long?;
                    }
                    if (i2 >= 0)
                    {
                        inst.optionalLong2 = r.IsDBNull(i2) ? (long?)null : r.GetValue(i2) as long?;
                    }
                    if (i3 >= 0)
                    {
                        inst.optionalLong3 = r.IsDBNull(i3) ? (long?)null : r.GetValue(i3) as long?;
                    }
                    if (i4 >= 0)
                    {
                        inst.optionalLong4 = r.IsDBNull(i4) ? (long?)null : r.GetValue(i4) as long?;
                    }
                    if (i5 >= 0)
                    {
                        inst.optionalLong5 = r.IsDBNull(i5) ? (long?)null : r.GetValue(i5) as long?;
                    }
                    if (i6 >= 0)
                    {
                        inst.optionalLong6 = r.IsDBNull(i6) ? (long?)null : r.GetValue(i6) as long?;
                    }
                    if (i7 >= 0)
                    {
                        inst.optionalLong7 = r.IsDBNull(i7) ? (long?)null : r.GetValue(i7) as long?;
                    }
                    if (i8 >= 0)
                    {
                        inst.optionalLong8 = r.IsDBNull(i8) ? (long?)null : r.GetValue(i8) as long?;
                    }
                    if (i9 >= 0)
                    {
                        inst.optionalLong9 = r.IsDBNull(i9) ? (long?)null : r.GetValue(i9) as long?;
                    }
                    if (i10 >= 0)
                    {
                        inst.optionalLong10 = r.IsDBNull(i10) ? (long?)null : r.GetValue(i10) as long?;
                    }
                    if (i11 >= 0)
                    {
                        inst.optionalLong11 = r.IsDBNull(i11) ? (long?)null : r.GetValue(i11) as long?;
                    }
                    if (i12 >= 0)
                    {
                        // The first two doubles are read with GetDouble, which leaves any
                        // conversion to the provider. OptionalDouble3 below instead uses as
                        // double? and becomes null for anything not boxed as a double.
                        inst.optionalDouble1 = r.IsDBNull(i12) ? (double?)null : r.GetDouble(i12);
                    }
                    if (i13 >= 0)
                    {
                        inst.optionalDouble2 = r.IsDBNull(i13) ? (double?)null : r.GetDouble(i13);
                    }
                    if (i14 >= 0)
                    {
                        inst.optionalDouble3 = r.IsDBNull(i14) ? (double?)null : r.GetValue(i14) as double?;
                    }
                    if (i15 >= 0)
                    {
                        // Text and blob columns also map DBNull to null. The as string and as
                        // byte[] conversions give null for a value of another type.
                        inst.text1 = r.IsDBNull(i15) ? null : r.GetValue(i15) as string;
                    }
                    if (i16 >= 0)
                    {
                        inst.text2 = r.IsDBNull(i16) ? null : r.GetValue(i16) as string;
                    }
                    if (i17 >= 0)
                    {
                        inst.text3 = r.IsDBNull(i17) ? null : r.GetValue(i17) as string;
                    }
                    if (i18 >= 0)
                    {
                        inst.text4 = r.IsDBNull(i18) ? null : r.GetValue(i18) as string;
                    }
                    if (i19 >= 0)
                    {
                        inst.blob1 = r.IsDBNull(i19) ? null : r.GetValue(i19) as byte[];
                    }
                    if (i20 >= 0)
                    {
                        inst.blob2 = r.IsDBNull(i20) ? null : r.GetValue(i20) as byte[];
                    }
                    if (i21 >= 0)
                    {
                        inst.blob3 = r.IsDBNull(i21) ? null : r.GetValue(i21) as byte[];
                    }
                    if (i22 >= 0)
                    {
                        inst.blob4 = r.IsDBNull(i22) ? null : r.GetValue(i22) as byte[];
                    }
                    if (i23 >= 0)
                    {
                        inst.blob5 = r.IsDBNull(i23) ? null : r.GetValue(i23) as byte[];
                    }
                    // The indexer overwrites, so if two rows share an id the later row replaces
                    // the earlier one and no exception is raised. With ids 7, 9, 7 the dictionary
                    // ends with two entries, and the second row with id 7 is the one kept.
                    list[inst.id] = inst;
                }
            }
            // Returned after both the reader and the command are disposed; the instances keep the
            // values in their own fields and need no open reader afterwards.
            return list;
        }

        #endregion
    }

}
