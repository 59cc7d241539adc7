/*
 * Loads every row of the TrackMediaFeatures table into read-only records keyed by track_key.
 * LoadAll builds each record by writing its private fields directly, so the getters only expose
 * what one query returned. Each call creates a new dictionary and shares no state with other
 * calls.
 */
using System.Collections.Generic;
using System.Data.Common;
namespace App.Data
{
	internal class ItemRecord3
	{
		private long id;
		/// <summary>
		/// Like the next two fields, this is null either when the column holds database NULL or
		/// when the stored value is not a boxed long, because the read uses an as cast.
		/// </summary>
		private long? isMusicShow;
		private long? isVideo;
		private long? isAudiobook;
		/// <summary>
		/// Kept as whatever object the data provider returns, with database NULL turned into null,
		/// so callers must test its runtime type.
		/// </summary>
		private object mediaAttributes;
		
		internal long Id
		{
			get { return id; }
		}

		internal long? IsMusicShow
		{
			get { return isMusicShow; }
		}

		internal long? IsVideo
		{
			get { return isVideo; }
		}

		internal long? IsAudiobook
		{
			get { return isAudiobook; }
		}

		internal object MediaAttributes
		{
			get { return mediaAttributes; }
		}


		internal static Dictionary<long, ItemRecord3> LoadAll(Database database, global::System.Data.Common.DbConnection connection, global::System.Data.Common.DbTransaction transaction = null)
		{
			Dictionary<long, ItemRecord3> result = new Dictionary<long, ItemRecord3>();
			using (global::System.Data.Common.DbCommand command = database.CreateCommand(@"SELECT `track_key`, `is_music_show`, `is_video`, `is_audiobook`, `media_attributes` FROM `TrackMediaFeatures`", connection, transaction))
			{
				using global::System.Data.Common.DbDataReader reader = command.ExecuteReader();
				int idOrdinal = reader.GetOrdinal("track_key");
				int isMusicShowOrdinal = reader.GetOrdinal("is_music_show");
				int isVideoOrdinal = reader.GetOrdinal("is_video");
				int isAudiobookOrdinal = reader.GetOrdinal("is_audiobook");
				int mediaAttributesOrdinal = reader.GetOrdinal("media_attributes");
				while(reader.Read())
				{
					ItemRecord3 record = new ItemRecord3();
					if (idOrdinal >= 0)
					{
						// Unboxing cast: a NULL or non-long key here throws InvalidCastException
						// and ends the load.
						record.id = (long)(reader.GetValue(idOrdinal));
					}
					if (isMusicShowOrdinal >= 0)
					{
						record.isMusicShow = reader.IsDBNull(isMusicShowOrdinal) ? (long?) null : reader.GetValue(isMusicShowOrdinal) as long?;
					}
					if (isVideoOrdinal >= 0)
					{
						record.isVideo = reader.IsDBNull(isVideoOrdinal) ? (long?) null : reader.GetValue(isVideoOrdinal) as long?;
					}
					if (isAudiobookOrdinal >= 0)
					{
						record.isAudiobook = reader.IsDBNull(isAudiobookOrdinal) ? (long?) null : reader.GetValue(isAudiobookOrdinal) as long?;
					}
					if (mediaAttributesOrdinal >= 0)
					{
						record.mediaAttributes = reader.IsDBNull(mediaAttributesOrdinal) ? null : reader.GetValue(mediaAttributesOrdinal);
					}
					// A repeated key overwrites the earlier record, so the last row read wins.
					result[record.id] = record;
				}
			}
			return result;
		}
	}
}
