using System.Collections.Generic;
using System.Data.Common;
namespace App.Data
{
	/// <summary>
	/// Read-only snapshot of one Genre row.
	/// </summary>
	internal class NoteRecord
	{
		private long id;
		private string body;
		private object extra;
		
		internal long Id
		{
			get { return id; }
		}

		internal string Body
		{
			get { return body; }
		}

		internal object Extra
		{
			get { return extra; }
		}


		/// <summary>
		/// Maps Genre rows by ROWID, and the transaction may be null.
		/// </summary>
		internal static Dictionary<long, NoteRecord> LoadAll(Database database, global::System.Data.Common.DbConnection connection, global::System.Data.Common.DbTransaction transaction = null)
		{
			Dictionary<long, NoteRecord> result = new Dictionary<long, NoteRecord>();
			using (global::System.Data.Common.DbCommand command = database.CreateCommand(@"SELECT `ROWID`, `name`, `type` FROM `Genre`", connection, transaction))
			{
				using global::System.Data.Common.DbDataReader reader = command.ExecuteReader();
				int idOrdinal = reader.GetOrdinal("ROWID");
				int bodyOrdinal = reader.GetOrdinal("name");
				int extraOrdinal = reader.GetOrdinal("type");
				while(reader.Read())
				{
					NoteRecord record = new NoteRecord();
					if (idOrdinal >= 0)
					{
						record.id = (long)(reader.GetValue(idOrdinal));
					}
					if (bodyOrdinal >= 0)
					{
						record.body = reader.IsDBNull(bodyOrdinal) ? null : reader.GetValue(bodyOrdinal) as string;
					}
					if (extraOrdinal >= 0)
					{
						// type is kept as the reader's raw object, so callers have to check its
						// runtime type. NULL becomes null.
						record.extra = reader.IsDBNull(extraOrdinal) ? null : reader.GetValue(extraOrdinal);
					}
					// A repeated ROWID overwrites the earlier entry.
					result[record.id] = record;
				}
			}
			return result;
		}
	}
}
