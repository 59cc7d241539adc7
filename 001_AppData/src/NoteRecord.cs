/*
 * Reads the Genre table into NoteRecord objects keyed by the table's ROWID, one query per LoadAll
 * call. The call returns a new dictionary, which is empty when the table has no rows.
 */
using System.Collections.Generic;
using System.Data.Common;
namespace App.Data
{
	internal class NoteRecord
	{
		private long id;
		private string name;
		/// <summary>
		/// Raw provider value of the type column; database NULL becomes null and no conversion is
		/// applied.
		/// </summary>
		private object type;
		
		internal long Id
		{
			get { return id; }
		}

		internal string Name
		{
			get { return name; }
		}

		internal object Type
		{
			get { return type; }
		}


		internal static Dictionary<long, NoteRecord> LoadAll(Database database, global::System.Data.Common.DbConnection connection, global::System.Data.Common.DbTransaction transaction = null)
		{
			Dictionary<long, NoteRecord> result = new Dictionary<long, NoteRecord>();
			using (global::System.Data.Common.DbCommand command = database.CreateCommand(@"SELECT `ROWID`, `name`, `type` FROM `Genre`", connection, transaction))
			{
				using global::System.Data.Common.DbDataReader reader = command.ExecuteReader();
				int idOrdinal = reader.GetOrdinal("ROWID");
				int nameOrdinal = reader.GetOrdinal("name");
				int typeOrdinal = reader.GetOrdinal("type");
				while(reader.Read())
				{
					NoteRecord record = new NoteRecord();
					if (idOrdinal >= 0)
					{
						record.id = (long)(reader.GetValue(idOrdinal));
					}
					if (nameOrdinal >= 0)
					{
						// The as cast turns a non-string value into null instead of throwing.
						record.name = reader.IsDBNull(nameOrdinal) ? null : reader.GetValue(nameOrdinal) as string;
					}
					if (typeOrdinal >= 0)
					{
						record.type = reader.IsDBNull(typeOrdinal) ? null : reader.GetValue(typeOrdinal);
					}
					// Indexer assignment rather than Add, so a duplicate ROWID replaces the
					// earlier entry rather than throwing.
					result[record.id] = record;
				}
			}
			return result;
		}
	}
}
