/*
 * Loads the rows of a second query into RecordSummary3 objects keyed by id, the same way
 * RecordDetail3.LoadByKey does but with four columns: an id, two nullable integers and one string.
 * Column ordinals are resolved once from StringTable names, and each row becomes one instance. The
 * fields are set only there, so the properties are read-only views.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace App.Data
{
    internal class RecordSummary3
    {
        #region "Fields"

        private long id;
        private Nullable<long> optionalLong1;
        private Nullable<long> optionalLong2;
        private string text1;

        #endregion
        #region "Properties"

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

        internal string Text1
        {
            get { return this.text1; }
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
        internal static Dictionary<long, RecordSummary3> LoadByKey(Database database, DbConnection connection, DbTransaction transaction = null)
        {
            Dictionary<long, RecordSummary3> list = new Dictionary<long, RecordSummary3>();
            // Uses its own command text but reuses three column-name entries and one text-column
            // entry that RecordDetail3's loader also resolves.
            using (DbCommand cmd = database.CreateCommand(StringTable.Get(34960), connection, transaction))
            {
                using DbDataReader r = cmd.ExecuteReader();
                int i0 = r.GetOrdinal(StringTable.Get(32855));
                int i1 = r.GetOrdinal(StringTable.Get(32864));
                int i2 = r.GetOrdinal(StringTable.Get(32875));
                int i3 = r.GetOrdinal(StringTable.Get(34157));
                while (r.Read())
                {
                    RecordSummary3 inst = new RecordSummary3();
                    if (i0 >= 0)
                    {
                        // A NULL or non-long id throws InvalidCastException from the unboxing cast
                        // and aborts the load.
                        inst.id = (long)r.GetValue(i0);
                    }
                    if (i1 >= 0)
                    {
                        // A value not boxed as a long, such as an int, becomes null here.
                        inst.optionalLong1 = r.IsDBNull(i1) ? (long?)null : r.GetValue(i1) as long?;
                    }
                    if (i2 >= 0)
                    {
                        inst.optionalLong2 = r.IsDBNull(i2) ? (long?)null : r.GetValue(i2) as long?;
                    }
                    if (i3 >= 0)
                    {
                        inst.text1 = r.IsDBNull(i3) ? null : r.GetValue(i3) as string;
                    }
                    // Duplicate ids overwrite: the last row read with a given id is the one kept.
                    list[inst.id] = inst;
                }
            }
            return list;
        }

        #endregion
    }

}
