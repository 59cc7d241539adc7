namespace App.Data {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	/// <summary>
	/// One row of the category query, holding an id and a name that LoadAll sets once per row.
	/// </summary>
	internal class CategoryRecord2 {
		private System.Int64 id;
		private System.String name;
		
		/// <summary>
		/// Reads all records from the required data source.
		/// </summary>
		/// <param name="context">The context to read data from.</param>
		/// <param name="connection">The connection to use.</param>
		/// <param name="transaction">The transaction to use, if any.</param>
		/// <returns>The read entries, indexed by their primary keys.</returns>
		internal static Dictionary<System.Int64, CategoryRecord2> LoadAll(CommandFactory2 context, DbConnection connection, DbTransaction transaction = null) {
			Dictionary<System.Int64, CategoryRecord2> results = new Dictionary<System.Int64, CategoryRecord2>();
			
			using (DbCommand command = context.CreateCommand((StringTable.Get(41997)), connection, transaction))
			using (DbDataReader reader = command.ExecuteReader()) {
				// The id column of this query is looked up under its own name key, not the one the
				// product and image queries share.
				System.Int32 idOrdinal = reader.GetOrdinal((StringTable.Get(41662)));
				System.Int32 nameOrdinal = reader.GetOrdinal((StringTable.Get(42042)));
				
				while (reader.Read()) {
					CategoryRecord2 item = new CategoryRecord2();
					
					if (idOrdinal >= 0) {
						// A NULL or non-Int64 id throws InvalidCastException and stops the load.
						item.id = (System.Int64)reader.GetValue(idOrdinal);
					}
					
					if (nameOrdinal >= 0) {
						// NULL cells and values that are not strings both give a null name.
						item.name = reader.IsDBNull(nameOrdinal) ? (System.String)null : reader.GetValue(nameOrdinal) as System.String;
					}
					
					
					// Duplicate ids overwrite earlier entries, so the last row read is kept.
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
		/// Gets the value of Name.
		/// </summary>
		/// <value>The Name.</value>
		internal System.String Name {
			get {
				return name;
			}
		}
	}
}
