/*
 * Builds a lookup from id to label by reading every row of one StringTable-supplied query into
 * NameRecord objects keyed by their id.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace App.Data
{
    internal class NameRecord
    {
        private long nameId;
        private string nameLabel;
        internal long NameId
        {
            get
            {
                return this.nameId;
            }
        }
        internal string NameLabel
        {
            get
            {
                return this.nameLabel;
            }
        }
        internal static Dictionary<long, NameRecord> LoadNamesById(CommandFactory2 commandFactory, DbConnection connection, DbTransaction transaction = null)
        {
            Dictionary<long, NameRecord> result = new Dictionary<long, NameRecord>();
            using (DbCommand cmd = commandFactory.CreateCommand(
            StringTable.GetString(42491), connection, transaction))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                var rgidOrdinal = reader.GetOrdinal(StringTable.GetString(41685));
                var nameOrdinal = reader.GetOrdinal(StringTable.GetString(42546));
                while (reader.Read())
                {
                    NameRecord item = new NameRecord();
                    if (rgidOrdinal >= 0)
                    {
                        // A NULL or non-long id throws InvalidCastException here, ending the load
                        // before any key is stored for that row.
                        item.nameId = (long)reader.GetValue(rgidOrdinal);
                    }
                    if (nameOrdinal >= 0)
                    {
                        // A NULL label is stored as null, so a key that is present does not
                        // guarantee a non-null NameLabel.
                        item.nameLabel = reader.IsDBNull(nameOrdinal) ? default(string) : reader.GetValue(nameOrdinal) as string;
                    }

                    // Duplicate ids overwrite, so the last row read for an id wins; if the id
                    // column check is skipped, all rows share key 0.
                    result[item.nameId] = item;
                }
            }
            return result;
        }
    }
}
