/*
 * Reads every row of one query into a list of NullableRecord objects whose four fields (a string,
 * two optional longs and a byte array) all accept database NULL. Unlike the other loaders, no cell
 * here goes through a direct cast, so neither a NULL nor an unexpected type throws; both simply
 * leave the field null.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace App.Data
{
    internal class NullableRecord
    {
        private string text;
        private long? startValue;
        private long? endValue;
        private byte[] payload;
        internal string Text
        {
            get
            {
                return this.text;
            }
        }
        internal long? StartValue
        {
            get
            {
                return this.startValue;
            }
        }
        internal long? EndValue
        {
            get
            {
                return this.endValue;
            }
        }
        internal byte[] Payload
        {
            get
            {
                return this.payload;
            }
        }
        internal static List<NullableRecord> LoadNullableRecords(CommandFactory2 commandFactory, DbConnection connection, DbTransaction transaction = null)
        {
            List<NullableRecord> result = new List<NullableRecord>();
            using (DbCommand cmd = commandFactory.CreateCommand(
            StringTable.GetString(42555), connection, transaction))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                // The variable names do not describe the fields they feed: pnameOrdinal fills
                // text, idOrdinal fills startValue, currentOrdinal fills endValue and
                // previewdataOrdinal fills payload.
                var pnameOrdinal = reader.GetOrdinal(StringTable.GetString(42600));
                var idOrdinal = reader.GetOrdinal(StringTable.GetString(42609));
                var currentOrdinal = reader.GetOrdinal(StringTable.GetString(42630));
                var previewdataOrdinal = reader.GetOrdinal(StringTable.GetString(42655));
                while (reader.Read())
                {
                    NullableRecord item = new NullableRecord();
                    if (pnameOrdinal >= 0)
                    {
                        item.text = reader.IsDBNull(pnameOrdinal) ? default(string) : reader.GetValue(pnameOrdinal) as string;
                    }
                    if (idOrdinal >= 0)
                    {
                        // A cell boxed as int rather than long comes back null through the as cast
                        // instead of being widened, so StartValue cannot tell that case apart from
                        // a real NULL.
                        item.startValue = reader.IsDBNull(idOrdinal) ? default(long?) : reader.GetValue(idOrdinal) as long?;
                    }
                    if (currentOrdinal >= 0)
                    {
                        item.endValue = reader.IsDBNull(currentOrdinal) ? default(long?) : reader.GetValue(currentOrdinal) as long?;
                    }
                    if (previewdataOrdinal >= 0)
                    {
                        item.payload = reader.IsDBNull(previewdataOrdinal) ? default(byte[]) : reader.GetValue(previewdataOrdinal) as byte[];
                    }

                    // Because no field is required, a row whose cells are all NULL still produces
                    // a record with every property null.
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
