/*
 * Reads the Artist table's ROWID and name columns into TagRecord2 objects. The call returns a new
 * dictionary keyed by ROWID, which is empty when the table has no rows.
 */
using System.Collections.Generic;
using System.Data.Common;
namespace App.Data
{
	internal class TagRecord2
	{
		private long id;
		private string name;
		
		internal long Id
		{
			get { return id; }
		}

		internal string Name
		{
			get { return name; }
		}


		internal static Dictionary<long, TagRecord2> LoadAll(Database database, global::System.Data.Common.DbConnection connection, global::System.Data.Common.DbTransaction transaction = null)
		{
			Dictionary<long, TagRecord2> result = new Dictionary<long, TagRecord2>();
			using (global::System.Data.Common.DbCommand command = database.CreateCommand(@"SELECT `ROWID`, `name` FROM `Artist`", connection, transaction))
			{
				using global::System.Data.Common.DbDataReader reader = command.ExecuteReader();
				int idOrdinal = reader.GetOrdinal("ROWID");
				int nameOrdinal = reader.GetOrdinal("name");
				while(reader.Read())
				{
					TagRecord2 record = new TagRecord2();
					if (idOrdinal >= 0)
					{
						// Unboxing cast, so ROWID must come back as a boxed long or the load
						// throws.
						record.id = (long)(reader.GetValue(idOrdinal));
					}
					if (nameOrdinal >= 0)
					{
						// NULL or non-string names become null.
						record.name = reader.IsDBNull(nameOrdinal) ? null : reader.GetValue(nameOrdinal) as string;
					}
					// Duplicate keys overwrite, keeping the last row read.
					result[record.id] = record;
				}
			}
			return result;
		}
	}
}
