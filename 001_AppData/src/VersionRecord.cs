namespace App.Data {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	/// <summary>
	/// A version row with optional previous, next and parent ids and raw content. The nullable ids
	/// have no initializer, so an absent column and a NULL cell both read as null.
	/// </summary>
	internal class VersionRecord {
		private System.Int64 id;
		private System.Nullable<System.Int64> previousId;
		private System.Nullable<System.Int64> nextId;
		private System.Nullable<System.Int64> parentId;
		private System.Byte[] content;
		
		/// <summary>
		/// Reads all records from the required data source.
		/// </summary>
		/// <param name="context">The context to read data from.</param>
		/// <param name="connection">The connection to use.</param>
		/// <param name="transaction">The transaction to use, if any.</param>
		/// <returns>The read entries, indexed by their primary keys.</returns>
		internal static Dictionary<System.Int64, VersionRecord> LoadAll(CommandFactory2 context, DbConnection connection, DbTransaction transaction = null) {
			Dictionary<System.Int64, VersionRecord> results = new Dictionary<System.Int64, VersionRecord>();
			
			using (DbCommand command = context.CreateCommand((StringTable.Get(42165)), connection, transaction))
			using (DbDataReader reader = command.ExecuteReader()) {
				System.Int32 idOrdinal = reader.GetOrdinal((StringTable.Get(42224)));
				System.Int32 previousIdOrdinal = reader.GetOrdinal((StringTable.Get(42243)));
				System.Int32 nextIdOrdinal = reader.GetOrdinal((StringTable.Get(40097)));
				System.Int32 parentIdOrdinal = reader.GetOrdinal((StringTable.Get(40484)));
				System.Int32 contentOrdinal = reader.GetOrdinal((StringTable.Get(40182)));
				
				while (reader.Read()) {
					VersionRecord item = new VersionRecord();
					
					if (idOrdinal >= 0) {
						// The id must be a non-NULL 64-bit integer, or the unboxing cast throws
						// and the load stops.
						item.id = (System.Int64)reader.GetValue(idOrdinal);
					}
					
					if (previousIdOrdinal >= 0) {
						// A NULL cell and a boxed value that is not a long both give null, so null
						// previousId does not prove the cell was NULL.
						item.previousId = reader.IsDBNull(previousIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(previousIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (nextIdOrdinal >= 0) {
						item.nextId = reader.IsDBNull(nextIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(nextIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (parentIdOrdinal >= 0) {
						item.parentId = reader.IsDBNull(parentIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(parentIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (contentOrdinal >= 0) {
						// A NULL cell and a value that is not a byte array both give null content.
						item.content = reader.IsDBNull(contentOrdinal) ? (System.Byte[])null : reader.GetValue(contentOrdinal) as System.Byte[];
					}
					
					
					// The last row with a given id is kept. Entries are only indexed, with no
					// check that previous, next or parent ids match loaded rows.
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
		/// Gets the value of PreviousId.
		/// </summary>
		/// <value>The PreviousId.</value>
		internal System.Nullable<System.Int64> PreviousId {
			get {
				return previousId;
			}
		}
		
		/// <summary>
		/// Gets the value of NextId.
		/// </summary>
		/// <value>The NextId.</value>
		internal System.Nullable<System.Int64> NextId {
			get {
				return nextId;
			}
		}
		
		/// <summary>
		/// Gets the value of ParentId.
		/// </summary>
		/// <value>The ParentId.</value>
		internal System.Nullable<System.Int64> ParentId {
			get {
				return parentId;
			}
		}
		
		/// <summary>
		/// Gets the value of Content.
		/// </summary>
		/// <value>The Content.</value>
		internal System.Byte[] Content {
			get {
				return content;
			}
		}
	}
}
