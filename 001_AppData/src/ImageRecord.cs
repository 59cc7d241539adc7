namespace App.Data {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	/// <summary>
	/// One row of the image query: an id and the bytes of the data cell, both set only by LoadAll.
	/// </summary>
	internal class ImageRecord {
		private System.Int64 id;
		private System.Byte[] data;

		/// <summary>
		/// Reads all records from the required data source.
		/// </summary>
		/// <param name="context">The context to read data from.</param>
		/// <param name="connection">The connection to use.</param>
		/// <param name="transaction">The transaction to use, if any.</param>
		/// <returns>The read entries, indexed by their primary keys.</returns>
		internal static Dictionary<System.Int64, ImageRecord> LoadAll(CommandFactory2 context, DbConnection connection, DbTransaction transaction = null) {
			Dictionary<System.Int64, ImageRecord> results = new Dictionary<System.Int64, ImageRecord>();

			using (DbCommand command = context.CreateCommand((StringTable.Get(41929)), connection, transaction))
			using (DbDataReader reader = command.ExecuteReader()) {
				System.Int32 idOrdinal = reader.GetOrdinal((StringTable.Get(40467)));
				System.Int32 dataOrdinal = reader.GetOrdinal((StringTable.Get(41972)));

				while (reader.Read()) {
					ImageRecord item = new ImageRecord();

					if (idOrdinal >= 0) {
						// The id must be a non-NULL 64-bit integer, or the unboxing cast throws
						// and the load stops.
						item.id = (System.Int64)reader.GetValue(idOrdinal);
					}

					if (dataOrdinal >= 0) {
						// A NULL cell and a value that is not a byte array both give null data.
						item.data = reader.IsDBNull(dataOrdinal) ? (System.Byte[])null : reader.GetValue(dataOrdinal) as System.Byte[];
					}


					// Rows with a repeated id replace earlier ones, so the last row read is kept.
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
		/// Gets the value of Data.
		/// </summary>
		/// <value>The Data.</value>
		internal System.Byte[] Data {
			get {
				return data;
			}
		}
	}
}
