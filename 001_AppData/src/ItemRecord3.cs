using System.Collections.Generic;
using System.Data.Common;
namespace App.Data
{
	/// <summary>
	/// Read-only snapshot of one TrackMediaFeatures row, keyed by the same track_key column that
	/// PageRecord2 uses.
	/// </summary>
	internal class ItemRecord3
	{
		private long id;
		private long? parentId;
		private long? ownerId;
		private long? groupId;
		private object payload;
		
		internal long Id
		{
			get { return id; }
		}

		internal long? ParentId
		{
			get { return parentId; }
		}

		internal long? OwnerId
		{
			get { return ownerId; }
		}

		internal long? GroupId
		{
			get { return groupId; }
		}

		internal object Payload
		{
			get { return payload; }
		}


		/// <summary>
		/// Reads all TrackMediaFeatures rows into a map keyed by Id, and an empty table gives an
		/// empty map.
		/// </summary>
		internal static Dictionary<long, ItemRecord3> LoadAll(Database database, global::System.Data.Common.DbConnection connection, global::System.Data.Common.DbTransaction transaction = null)
		{
			Dictionary<long, ItemRecord3> result = new Dictionary<long, ItemRecord3>();
			using (global::System.Data.Common.DbCommand command = database.CreateCommand(@"SELECT `track_key`, `is_music_show`, `is_video`, `is_audiobook`, `media_attributes` FROM `TrackMediaFeatures`", connection, transaction))
			{
				using global::System.Data.Common.DbDataReader reader = command.ExecuteReader();
				int idOrdinal = reader.GetOrdinal("track_key");
				int parentIdOrdinal = reader.GetOrdinal("is_music_show");
				int ownerIdOrdinal = reader.GetOrdinal("is_video");
				int groupIdOrdinal = reader.GetOrdinal("is_audiobook");
				int payloadOrdinal = reader.GetOrdinal("media_attributes");
				while(reader.Read())
				{
					ItemRecord3 record = new ItemRecord3();
					if (idOrdinal >= 0)
					{
						// Unboxing throws on a NULL key or on a key stored as another type.
						record.id = (long)(reader.GetValue(idOrdinal));
					}
					if (parentIdOrdinal >= 0)
					{
						// A flag stored as anything but a boxed long reads as null, the same as
						// NULL.
						record.parentId = reader.IsDBNull(parentIdOrdinal) ? (long?) null : reader.GetValue(parentIdOrdinal) as long?;
					}
					if (ownerIdOrdinal >= 0)
					{
						record.ownerId = reader.IsDBNull(ownerIdOrdinal) ? (long?) null : reader.GetValue(ownerIdOrdinal) as long?;
					}
					if (groupIdOrdinal >= 0)
					{
						record.groupId = reader.IsDBNull(groupIdOrdinal) ? (long?) null : reader.GetValue(groupIdOrdinal) as long?;
					}
					if (payloadOrdinal >= 0)
					{
						// This is kept as whatever object the reader returns, and only NULL is
						// mapped to null.
						record.payload = reader.IsDBNull(payloadOrdinal) ? null : reader.GetValue(payloadOrdinal);
					}
					// The last row with a given key wins.
					result[record.id] = record;
				}
			}
			return result;
		}
	}
}
