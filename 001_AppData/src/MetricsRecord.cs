/*
 * Turns each row of a single query into a MetricsRecord holding a title, a score, an optional
 * minimum and maximum, and five long counters, and returns them as a list in reader order. The SQL
 * text and all nine column names are looked up in StringTable. The ordinals are resolved once
 * before the loop and reused for every row. Fields are set only inside the loader, so records are
 * read-only once returned.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace App.Data
{
    internal class MetricsRecord
    {
        private string title;
        private long score;
        /// <summary>
        /// Null when the row's cell is NULL; the non-nullable fields have no such state and stay 0
        /// when their column check is skipped.
        /// </summary>
        private long? minValue;
        private long? maxValue;
        private long total;
        private long hits;
        private long misses;
        private long retries;
        private long timeouts;
        internal string Title
        {
            get
            {
                return this.title;
            }
        }
        internal long Score
        {
            get
            {
                return this.score;
            }
        }
        internal long? MinValue
        {
            get
            {
                return this.minValue;
            }
        }
        internal long? MaxValue
        {
            get
            {
                return this.maxValue;
            }
        }
        internal long Total
        {
            get
            {
                return this.total;
            }
        }
        internal long Hits
        {
            get
            {
                return this.hits;
            }
        }
        internal long Misses
        {
            get
            {
                return this.misses;
            }
        }
        internal long Retries
        {
            get
            {
                return this.retries;
            }
        }
        internal long Timeouts
        {
            get
            {
                return this.timeouts;
            }
        }
        internal static List<MetricsRecord> LoadMetricsRecords(CommandFactory2 commandFactory, DbConnection connection, DbTransaction transaction = null)
        {
            List<MetricsRecord> result = new List<MetricsRecord>();
            using (DbCommand cmd = commandFactory.CreateCommand(
            StringTable.GetString(42750), connection, transaction))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                // Resolving all nine ordinals up front avoids a name lookup per column per row.
                // Each ordinal is paired with a field only by the assignments below; for example,
                // checksumOrdinal fills title and formatOrdinal fills timeouts.
                var checksumOrdinal = reader.GetOrdinal(StringTable.GetString(42803));
                var fileOrdinal = reader.GetOrdinal(StringTable.GetString(42820));
                var widthOrdinal = reader.GetOrdinal(StringTable.GetString(40861));
                var heightOrdinal = reader.GetOrdinal(StringTable.GetString(25747));
                var dataoffsetOrdinal = reader.GetOrdinal(StringTable.GetString(42839));
                var datasizeOrdinal = reader.GetOrdinal(StringTable.GetString(42864));
                var paletteoffsetOrdinal = reader.GetOrdinal(StringTable.GetString(42893));
                var palettesizeOrdinal = reader.GetOrdinal(StringTable.GetString(42924));
                var formatOrdinal = reader.GetOrdinal(StringTable.GetString(42959));
                while (reader.Read())
                {
                    MetricsRecord item = new MetricsRecord();
                    if (checksumOrdinal >= 0)
                    {
                        item.title = reader.IsDBNull(checksumOrdinal) ? default(string) : reader.GetValue(checksumOrdinal) as string;
                    }
                    if (fileOrdinal >= 0)
                    {
                        // Score and the five counters use a direct cast, so a NULL or non-long
                        // cell in any of those columns throws InvalidCastException. That exception
                        // leaves the method, so no partial list is returned.
                        item.score = (long)reader.GetValue(fileOrdinal);
                    }
                    if (widthOrdinal >= 0)
                    {
                        // A cell holding a boxed int or other non-long value becomes null through
                        // the as cast, exactly like a database NULL.
                        item.minValue = reader.IsDBNull(widthOrdinal) ? default(long?) : reader.GetValue(widthOrdinal) as long?;
                    }
                    if (heightOrdinal >= 0)
                    {
                        item.maxValue = reader.IsDBNull(heightOrdinal) ? default(long?) : reader.GetValue(heightOrdinal) as long?;
                    }
                    if (dataoffsetOrdinal >= 0)
                    {
                        item.total = (long)reader.GetValue(dataoffsetOrdinal);
                    }
                    if (datasizeOrdinal >= 0)
                    {
                        item.hits = (long)reader.GetValue(datasizeOrdinal);
                    }
                    if (paletteoffsetOrdinal >= 0)
                    {
                        item.misses = (long)reader.GetValue(paletteoffsetOrdinal);
                    }
                    if (palettesizeOrdinal >= 0)
                    {
                        item.retries = (long)reader.GetValue(palettesizeOrdinal);
                    }
                    if (formatOrdinal >= 0)
                    {
                        item.timeouts = (long)reader.GetValue(formatOrdinal);
                    }

                    // Every row yields a new record even if every column check was skipped; such a
                    // record has a null title and zeros elsewhere.
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
