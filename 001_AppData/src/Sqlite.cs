/*
 * Loads two database lookup tables into dictionaries. Each loader gets a command for a stored
 * query text from the factory and reads every row with a data reader. It copies the named columns
 * into a new record and files that record under its key. The optional transaction is passed
 * through, so the loaders can run inside a caller's open transaction.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace App.Data
{
    /// <summary>
    /// Holds one name/value row. Its fields are set only by LoadByName, so other code sees the
    /// record as read-only.
    /// </summary>
    internal class LookupRecord
    {
        private string name;
        private string value;

        public LookupRecord()
        {

        }

        internal string Name { get { return name; } }
        internal string Value { get { return value; } }

        /// <summary>
        /// Builds a map keyed by name from every row that has a name. A later row with the same
        /// name replaces the earlier one.
        /// </summary>
        internal static Dictionary<string, LookupRecord> LoadByName(
           CommandFactory2 factory,
           DbConnection connection,
           DbTransaction transaction = null
       )
        {
            Dictionary<string, LookupRecord> result = new Dictionary<string, LookupRecord>();

            using (DbCommand command = factory.CreateCommand(
          StringTable.GetString(46340),
          connection,
          transaction
      ))
            {
                using DbDataReader reader = command.ExecuteReader();

                // Ordinals are looked up once before the loop, so each row reads its columns by
                // index instead of by name.
                int nameOrdinal = reader.GetOrdinal(StringTable.GetString(46411));
                int valueOrdinal = reader.GetOrdinal(StringTable.GetString(32677));

                while (reader.Read())
                {
                    LookupRecord record = new LookupRecord();

                    if (nameOrdinal >= 0)
                    {
                        // The as cast turns any non-string value into null, so a non-text name is
                        // treated like a missing one and the row is skipped below.
                        record.name = reader.IsDBNull(nameOrdinal) ? null : reader.GetValue(nameOrdinal) as string;
                    }

                    if (valueOrdinal >= 0)
                    {

                        record.value = reader.IsDBNull(valueOrdinal) ? null : reader.GetValue(valueOrdinal) as string;
                    }

                    // A row with a null name has no key to go under, so it is left out.
                    if (record.name != null)
                    {
                        result[record.name] = record;
                    }
                }

            }

            return result;
        }
    }

    /// <summary>
    /// Holds one row keyed by a long value. Like LookupRecord, its fields are filled only by its
    /// own loader.
    /// </summary>
    internal class IndexedRecord
    {
        private long key;
        private string text;

        public IndexedRecord()
        {

        }

        internal long Key { get { return key; } }
        internal string Text { get { return text; } }

        internal static Dictionary<long, IndexedRecord> LoadByKey(
            CommandFactory2 factory,
            DbConnection connection,
            DbTransaction transaction = null
        )
        {
            Dictionary<long, IndexedRecord> result = new Dictionary<long, IndexedRecord>();

            using (DbCommand command = factory.CreateCommand(
                StringTable.GetString(46418),
                connection,
                transaction
           ))
            {
                using DbDataReader reader = command.ExecuteReader();

                int keyOrdinal = reader.GetOrdinal(StringTable.GetString(41635));
                int textOrdinal = reader.GetOrdinal(StringTable.GetString(46467));

                while (reader.Read())
                {
                    IndexedRecord record = new IndexedRecord();

                    if (keyOrdinal >= 0)
                    {
                        // The unboxing cast needs the reader to return a boxed long. A database
                        // null, or a value of another numeric type, makes the cast throw rather
                        // than skip the row.
                        record.key = (long)reader.GetValue(keyOrdinal);
                    }

                    if (textOrdinal >= 0)
                    {
                        record.text = reader.IsDBNull(textOrdinal) ? null : reader.GetValue(textOrdinal) as string;
                    }

                    // Unlike LoadByName, no row is skipped. If the key column is not read, every
                    // record has key 0 and only the last row is kept. Duplicate keys likewise keep
                    // the last row.
                    result[record.key] = record;
                }

            }

            return result;
        }
    }
}
