using System;
using System.Collections.Generic;
using System.Data.Common;
namespace App.Data
{
	/// <summary>
	/// Read-only snapshot of one MusicTrack row. Its fields are set only inside LoadAll, and every
	/// column except the key may be null.
	/// </summary>
	internal class PageRecord2
	{
		private long id;
		private long? parentId;
		private string title;
		private double? score;
		private long? ownerId;
		private long? revision;
		private long? sortOrder;
		private long? groupId;
		private long? rank;
		private long? lastEditId;
		private string slug;
		private string summary;
		private double? weight;
		private double? ratio;
		
		internal long Id
		{
			get { return id; }
		}

		internal long? ParentId
		{
			get { return parentId; }
		}

		internal string Title
		{
			get { return title; }
		}

		internal double? Score
		{
			get { return score; }
		}

		internal long? OwnerId
		{
			get { return ownerId; }
		}

		internal long? Revision
		{
			get { return revision; }
		}

		internal long? SortOrder
		{
			get { return sortOrder; }
		}

		internal long? GroupId
		{
			get { return groupId; }
		}

		internal long? Rank
		{
			get { return rank; }
		}

		internal long? LastEditId
		{
			get { return lastEditId; }
		}

		internal string Slug
		{
			get { return slug; }
		}

		internal string Summary
		{
			get { return summary; }
		}

		internal double? Weight
		{
			get { return weight; }
		}

		internal double? Ratio
		{
			get { return ratio; }
		}


		/// <summary>
		/// Reads every MusicTrack row into a map keyed by Id, and an empty table gives an empty
		/// map. The transaction, null by default, is handed to CreateCommand unchanged.
		/// </summary>
		internal static Dictionary<long, PageRecord2> LoadAll(Database database, global::System.Data.Common.DbConnection connection, global::System.Data.Common.DbTransaction transaction = null)
		{
			Dictionary<long, PageRecord2> result = new Dictionary<long, PageRecord2>();
			using (global::System.Data.Common.DbCommand command = database.CreateCommand(@"SELECT `track_key`, `album_key`, `name`, `duration`, `media_type`, `extern_format`, `album_track_number`, `total_album_tracks`, `disk_number`, `total_album_discs`, `genre`, `extern_sync_id`, `volume_adjustment`, `playback_gain` FROM `MusicTrack`", connection, transaction))
			{
				using global::System.Data.Common.DbDataReader reader = command.ExecuteReader();
				// Each field below is filled only when its ordinal is non-negative. Otherwise it
				// keeps its default, which is null, or 0 for Id.
				int idOrdinal = reader.GetOrdinal("track_key");
				int parentIdOrdinal = reader.GetOrdinal("album_key");
				int titleOrdinal = reader.GetOrdinal("name");
				int scoreOrdinal = reader.GetOrdinal("duration");
				int ownerIdOrdinal = reader.GetOrdinal("media_type");
				int revisionOrdinal = reader.GetOrdinal("extern_format");
				int sortOrderOrdinal = reader.GetOrdinal("album_track_number");
				int groupIdOrdinal = reader.GetOrdinal("total_album_tracks");
				int rankOrdinal = reader.GetOrdinal("disk_number");
				int lastEditIdOrdinal = reader.GetOrdinal("total_album_discs");
				int slugOrdinal = reader.GetOrdinal("genre");
				int summaryOrdinal = reader.GetOrdinal("extern_sync_id");
				int weightOrdinal = reader.GetOrdinal("volume_adjustment");
				int ratioOrdinal = reader.GetOrdinal("playback_gain");
				while(reader.Read())
				{
					PageRecord2 record = new PageRecord2();
					if (idOrdinal >= 0)
					{
						// Unboxing to long throws InvalidCastException on a NULL key or on a key
						// stored as any other type.
						record.id = (long)(reader.GetValue(idOrdinal));
					}
					if (parentIdOrdinal >= 0)
					{
						// The as-cast yields null for a value of any other boxed type, such as
						// text, just as it does for NULL.
						record.parentId = reader.IsDBNull(parentIdOrdinal) ? (long?) null : reader.GetValue(parentIdOrdinal) as long?;
					}
					if (titleOrdinal >= 0)
					{
						record.title = reader.IsDBNull(titleOrdinal) ? null : reader.GetValue(titleOrdinal) as string;
					}
					if (scoreOrdinal >= 0)
					{
						// A boxed long, such as a whole-number duration, gives null here rather
						// than being converted to double.
						record.score = reader.IsDBNull(scoreOrdinal) ? (double?) null : reader.GetValue(scoreOrdinal) as double?;
					}
					if (ownerIdOrdinal >= 0)
					{
						record.ownerId = reader.IsDBNull(ownerIdOrdinal) ? (long?) null : reader.GetValue(ownerIdOrdinal) as long?;
					}
					if (revisionOrdinal >= 0)
					{
						record.revision = reader.IsDBNull(revisionOrdinal) ? (long?) null : reader.GetValue(revisionOrdinal) as long?;
					}
					if (sortOrderOrdinal >= 0)
					{
						record.sortOrder = reader.IsDBNull(sortOrderOrdinal) ? (long?) null : reader.GetValue(sortOrderOrdinal) as long?;
					}
					if (groupIdOrdinal >= 0)
					{
						record.groupId = reader.IsDBNull(groupIdOrdinal) ? (long?) null : reader.GetValue(groupIdOrdinal) as long?;
					}
					if (rankOrdinal >= 0)
					{
						record.rank = reader.IsDBNull(rankOrdinal) ? (long?) null : reader.GetValue(rankOrdinal) as long?;
					}
					if (lastEditIdOrdinal >= 0)
					{
						record.lastEditId = reader.IsDBNull(lastEditIdOrdinal) ? (long?) null : reader.GetValue(lastEditIdOrdinal) as long?;
					}
					if (slugOrdinal >= 0)
					{
						record.slug = reader.IsDBNull(slugOrdinal) ? null : reader.GetValue(slugOrdinal) as string;
					}
					if (summaryOrdinal >= 0)
					{
						record.summary = reader.IsDBNull(summaryOrdinal) ? null : reader.GetValue(summaryOrdinal) as string;
					}
					if (weightOrdinal >= 0)
					{
						record.weight = reader.IsDBNull(weightOrdinal) ? (double?) null : reader.GetValue(weightOrdinal) as double?;
					}
					if (ratioOrdinal >= 0)
					{
						// This is read with GetDouble instead of an as-cast, so a non-double value
						// is left to the reader rather than becoming null.
						record.ratio = reader.IsDBNull(ratioOrdinal) ? (double?) null : new global::System.Double?(reader.GetDouble(ratioOrdinal));
					}
					// A repeated key replaces the earlier row, so the last row read wins. Without
					// a key column every row lands on key 0.
					result[record.id] = record;
				}
			}
			return result;
		}
	}
}
