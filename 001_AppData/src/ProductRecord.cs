namespace App.Data {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	/// <summary>
	/// One row of the product query. Fields are set only inside LoadAll and exposed through getters
	/// alone, so a record keeps the values read at load time.
	/// </summary>
	internal class ProductRecord {
		private System.Int64 id;
		/// <summary>
		/// These ids start at 0, not null. A value of 0 stays only when the column is absent from
		/// the result, while a NULL cell sets null. For example, a missing ownerId column gives 0,
		/// but a NULL ownerId gives null.
		/// </summary>
		private System.Nullable<System.Int64> parentId = 0L;
		private System.Nullable<System.Int64> ownerId = 0L;
		private System.Nullable<System.Int64> categoryId = 0L;
		private System.Nullable<System.Int64> supplierId = 0L;
		private System.Nullable<System.Int64> shipperId = 0L;
		private System.Nullable<System.Int64> warehouseId = 0L;
		private System.Nullable<System.Int64> regionId = 0L;
		private System.Nullable<System.Int64> statusId = 0L;
		private System.Nullable<System.Int64> typeId = 0L;
		/// <summary>
		/// Score has no initializer, so an absent column and a NULL cell both leave it null.
		/// </summary>
		private System.Nullable<System.Double> score;
		private System.Int64 revision;
		private System.String description;
		
		/// <summary>
		/// Reads all records from the required data source.
		/// </summary>
		/// <param name="context">The context to read data from.</param>
		/// <param name="connection">The connection to use.</param>
		/// <param name="transaction">The transaction to use, if any.</param>
		/// <returns>The read entries, indexed by their primary keys.</returns>
		internal static Dictionary<System.Int64, ProductRecord> LoadAll(CommandFactory2 context, DbConnection connection, DbTransaction transaction = null) {
			Dictionary<System.Int64, ProductRecord> results = new Dictionary<System.Int64, ProductRecord>();
			
			// The reader is disposed before the command, and both are disposed before the
			// dictionary is returned, so no record depends on an open reader.
			using (DbCommand command = context.CreateCommand((StringTable.Get(41718)), connection, transaction))
			using (DbDataReader reader = command.ExecuteReader()) {
				// Ordinals are looked up once, before the first row. A negative ordinal switches
				// off the read of that field for every row.
				System.Int32 idOrdinal = reader.GetOrdinal((StringTable.Get(40467)));
				System.Int32 parentIdOrdinal = reader.GetOrdinal((StringTable.Get(37972)));
				System.Int32 ownerIdOrdinal = reader.GetOrdinal((StringTable.Get(41767)));
				System.Int32 categoryIdOrdinal = reader.GetOrdinal((StringTable.Get(38038)));
				System.Int32 supplierIdOrdinal = reader.GetOrdinal((StringTable.Get(38003)));
				System.Int32 shipperIdOrdinal = reader.GetOrdinal((StringTable.Get(41790)));
				System.Int32 warehouseIdOrdinal = reader.GetOrdinal((StringTable.Get(38104)));
				System.Int32 regionIdOrdinal = reader.GetOrdinal((StringTable.Get(38069)));
				System.Int32 scoreOrdinal = reader.GetOrdinal((StringTable.Get(41815)));
				System.Int32 statusIdOrdinal = reader.GetOrdinal((StringTable.Get(40965)));
				System.Int32 typeIdOrdinal = reader.GetOrdinal((StringTable.Get(41848)));
				System.Int32 revisionOrdinal = reader.GetOrdinal((StringTable.Get(41861)));
				System.Int32 descriptionOrdinal = reader.GetOrdinal((StringTable.Get(41890)));
				
				while (reader.Read()) {
					ProductRecord item = new ProductRecord();
					
					// A field is read only when its ordinal is non-negative. If the id ordinal is
					// negative, every item keeps id 0 and the dictionary ends with one entry.
					if (idOrdinal >= 0) {
						// The unboxing cast needs a non-NULL 64-bit integer. A DBNull or any other
						// boxed type throws InvalidCastException and ends the whole load.
						item.id = (System.Int64)reader.GetValue(idOrdinal);
					}
					
					if (parentIdOrdinal >= 0) {
						// IsDBNull is checked first because a DBNull cell is not a long. The as
						// conversion also yields null for a boxed value of another type, such as
						// an Int32, so null here does not prove the cell was NULL.
						item.parentId = reader.IsDBNull(parentIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(parentIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (ownerIdOrdinal >= 0) {
						item.ownerId = reader.IsDBNull(ownerIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(ownerIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (categoryIdOrdinal >= 0) {
						item.categoryId = reader.IsDBNull(categoryIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(categoryIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (supplierIdOrdinal >= 0) {
						item.supplierId = reader.IsDBNull(supplierIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(supplierIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (shipperIdOrdinal >= 0) {
						item.shipperId = reader.IsDBNull(shipperIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(shipperIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (warehouseIdOrdinal >= 0) {
						item.warehouseId = reader.IsDBNull(warehouseIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(warehouseIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (regionIdOrdinal >= 0) {
						item.regionId = reader.IsDBNull(regionIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(regionIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (scoreOrdinal >= 0) {
						// A cell returned as any type other than double becomes null here and is
						// not converted.
						item.score = reader.IsDBNull(scoreOrdinal) ? (System.Nullable<System.Double>)null : reader.GetValue(scoreOrdinal) as System.Nullable<System.Double>;
					}
					
					if (statusIdOrdinal >= 0) {
						item.statusId = reader.IsDBNull(statusIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(statusIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (typeIdOrdinal >= 0) {
						item.typeId = reader.IsDBNull(typeIdOrdinal) ? (System.Nullable<System.Int64>)null : reader.GetValue(typeIdOrdinal) as System.Nullable<System.Int64>;
					}
					
					if (revisionOrdinal >= 0) {
						// Revision must be a non-NULL 64-bit integer, like the id. It stays 0 only
						// when the column is absent.
						item.revision = (System.Int64)reader.GetValue(revisionOrdinal);
					}
					
					if (descriptionOrdinal >= 0) {
						// A value that is not a string also gives null.
						item.description = reader.IsDBNull(descriptionOrdinal) ? (System.String)null : reader.GetValue(descriptionOrdinal) as System.String;
					}
					
					
					// The indexer overwrites, so when two rows share an id the last row read is
					// kept and no exception is raised.
					results[item.id] = item;
				}
			}
			
			// A query with no rows returns an empty dictionary, never null.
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
		/// Gets the value of ParentId.
		/// </summary>
		/// <value>The ParentId.</value>
		internal System.Nullable<System.Int64> ParentId {
			get {
				return parentId;
			}
		}
		
		/// <summary>
		/// Gets the value of OwnerId.
		/// </summary>
		/// <value>The OwnerId.</value>
		internal System.Nullable<System.Int64> OwnerId {
			get {
				return ownerId;
			}
		}
		
		/// <summary>
		/// Gets the value of CategoryId.
		/// </summary>
		/// <value>The CategoryId.</value>
		internal System.Nullable<System.Int64> CategoryId {
			get {
				return categoryId;
			}
		}
		
		/// <summary>
		/// Gets the value of SupplierId.
		/// </summary>
		/// <value>The SupplierId.</value>
		internal System.Nullable<System.Int64> SupplierId {
			get {
				return supplierId;
			}
		}
		
		/// <summary>
		/// Gets the value of ShipperId.
		/// </summary>
		/// <value>The ShipperId.</value>
		internal System.Nullable<System.Int64> ShipperId {
			get {
				return shipperId;
			}
		}
		
		/// <summary>
		/// Gets the value of WarehouseId.
		/// </summary>
		/// <value>The WarehouseId.</value>
		internal System.Nullable<System.Int64> WarehouseId {
			get {
				return warehouseId;
			}
		}
		
		/// <summary>
		/// Gets the value of RegionId.
		/// </summary>
		/// <value>The RegionId.</value>
		internal System.Nullable<System.Int64> RegionId {
			get {
				return regionId;
			}
		}
		
		/// <summary>
		/// Gets the value of Score.
		/// </summary>
		/// <value>The Score.</value>
		internal System.Nullable<System.Double> Score {
			get {
				return score;
			}
		}
		
		/// <summary>
		/// Gets the value of StatusId.
		/// </summary>
		/// <value>The StatusId.</value>
		internal System.Nullable<System.Int64> StatusId {
			get {
				return statusId;
			}
		}
		
		/// <summary>
		/// Gets the value of TypeId.
		/// </summary>
		/// <value>The TypeId.</value>
		internal System.Nullable<System.Int64> TypeId {
			get {
				return typeId;
			}
		}
		
		/// <summary>
		/// Gets the value of Revision.
		/// </summary>
		/// <value>The Revision.</value>
		internal System.Int64 Revision {
			get {
				return revision;
			}
		}
		
		/// <summary>
		/// Gets the value of Description.
		/// </summary>
		/// <value>The Description.</value>
		internal System.String Description {
			get {
				return description;
			}
		}
	}
}
