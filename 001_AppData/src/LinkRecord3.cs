namespace App.Data {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	/// <summary>
	/// A link row with source, target and sort order. No field is nullable, so each column that is
	/// present must hold a non-NULL 64-bit integer in every row.
	/// </summary>
	internal class LinkRecord3 {
		private System.Int64 id;
		private System.Int64 sourceId;
		private System.Int64 targetId;
		private System.Int64 sortOrder;
		
		/// <summary>
		/// Reads all records from the required data source.
		/// </summary>
		/// <param name="context">The context to read data from.</param>
		/// <param name="connection">The connection to use.</param>
		/// <param name="transaction">The transaction to use, if any.</param>
		/// <returns>The read entries, indexed by their primary keys.</returns>
		internal static Dictionary<System.Int64, LinkRecord3> LoadAll(CommandFactory2 context, DbConnection connection, DbTransaction transaction = null) {
			Dictionary<System.Int64, LinkRecord3> results = new Dictionary<System.Int64, LinkRecord3>();
			
			using (DbCommand command = context.CreateCommand((StringTable.Get(42059)), connection, transaction))
			using (DbDataReader reader = command.ExecuteReader()) {
				System.Int32 idOrdinal = reader.GetOrdinal((StringTable.Get(6383)));
				System.Int32 sourceIdOrdinal = reader.GetOrdinal((StringTable.Get(42118)));
				System.Int32 targetIdOrdinal = reader.GetOrdinal((StringTable.Get(42139)));
				System.Int32 sortOrderOrdinal = reader.GetOrdinal((StringTable.Get(42154)));
				
				while (reader.Read()) {
					LinkRecord3 item = new LinkRecord3();
					
					if (idOrdinal >= 0) {
						item.id = (System.Int64)reader.GetValue(idOrdinal);
					}
					
					if (sourceIdOrdinal >= 0) {
						// A NULL source throws InvalidCastException rather than reading as 0. Only
						// an absent column leaves the field at 0.
						item.sourceId = (System.Int64)reader.GetValue(sourceIdOrdinal);
					}
					
					if (targetIdOrdinal >= 0) {
						// The same rule applies to the target id.
						item.targetId = (System.Int64)reader.GetValue(targetIdOrdinal);
					}
					
					if (sortOrderOrdinal >= 0) {
						// If the sort order column is absent, every link has order 0.
						item.sortOrder = (System.Int64)reader.GetValue(sortOrderOrdinal);
					}
					
					
					// Entries are keyed by the link's own id, not by source or target, so several
					// links between the same pair stay separate.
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
		/// Gets the value of SourceId.
		/// </summary>
		/// <value>The SourceId.</value>
		internal System.Int64 SourceId {
			get {
				return sourceId;
			}
		}
		
		/// <summary>
		/// Gets the value of TargetId.
		/// </summary>
		/// <value>The TargetId.</value>
		internal System.Int64 TargetId {
			get {
				return targetId;
			}
		}
		
		/// <summary>
		/// Gets the value of SortOrder.
		/// </summary>
		/// <value>The SortOrder.</value>
		internal System.Int64 SortOrder {
			get {
				return sortOrder;
			}
		}
	}
}
