namespace App.Data {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	/// <summary>
	/// One thumbnail row: an id and the picture bytes, both set only by LoadAll.
	/// </summary>
	internal class ThumbnailRecord {
		private System.Int64 id;
		private System.Byte[] picture;
		
		/// <summary>
		/// Reads all records from the required data source.
		/// </summary>
		/// <param name="context">The context to read data from.</param>
		/// <param name="connection">The connection to use.</param>
		/// <param name="transaction">The transaction to use, if any.</param>
		/// <returns>The read entries, indexed by their primary keys.</returns>
		internal static Dictionary<System.Int64, ThumbnailRecord> LoadAll(CommandFactory2 context, DbConnection connection, DbTransaction transaction = null) {
			Dictionary<System.Int64, ThumbnailRecord> results = new Dictionary<System.Int64, ThumbnailRecord>();
			
			using (DbCommand command = context.CreateCommand((StringTable.Get(42272)), connection, transaction))
			using (DbDataReader reader = command.ExecuteReader()) {
				System.Int32 idOrdinal = reader.GetOrdinal((StringTable.Get(42224)));
				System.Int32 pictureOrdinal = reader.GetOrdinal((StringTable.Get(40182)));
				
				while (reader.Read()) {
					ThumbnailRecord item = new ThumbnailRecord();
					
					if (idOrdinal >= 0) {
						// A NULL or non-Int64 id throws InvalidCastException and stops the load.
						item.id = (System.Int64)reader.GetValue(idOrdinal);
					}
					
					if (pictureOrdinal >= 0) {
						// A NULL cell and a value that is not a byte array both give a null
						// picture.
						item.picture = reader.IsDBNull(pictureOrdinal) ? (System.Byte[])null : reader.GetValue(pictureOrdinal) as System.Byte[];
					}
					
					
					// The last row with a given id is kept. If the id column is absent, every row
					// lands on key 0.
					results[item.id] = item;
				}
			}
			
			return results;
		}
		
		/// <summary>
		/// Gets the value of Id.
		/// </summary>
		/// <value>The Id.</value>
		internal System.Int64 Id {
			get {
				return id;
			}
		}
		
		/// <summary>
		/// Gets the value of Picture.
		/// </summary>
		/// <value>The Picture.</value>
		internal System.Byte[] Picture {
			get {
				return picture;
			}
		}
	}
}
